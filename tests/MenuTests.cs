/*
 * Checks the menu level's traffic, lane changes, spinning objects and ad log lines by waiting in
 * game time and reading positions, angles and output. Spawned cars carry a (Clone) suffix; CarB
 * exists at one second and CarA only by three.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void Traffic_spawns_cars_in_turn_and_each_takes_a_lane()
	{
		Open("menu");
		Run("wait 1");
		Opponent_AI_Main car = Get<Opponent_AI_Main>("CarB(Clone)");
		Assert.Throws<System.ArgumentException>(() => Obj("CarA(Clone)"));
		Run("wait 1.5");
		Assert.Equal(100, car.wheels_[0].motorTorque);
		// By 2.5 seconds the car drives with torque 100, has left the centre line by no more than
		// 3.5, and both w_l and the body are turned away from straight ahead.
		Assert.InRange(System.Math.Abs(car.transform.position.x), 0.1f, 3.5f);
		Assert.NotEqual(0, car.w_l.localEulerAngles.y);
		Assert.NotEqual(270, car.transform.localEulerAngles.y);
		Run("wait 0.5");
		Assert.NotNull(Obj("CarA(Clone)"));
	}

	[Fact]
	public void Car_with_no_wall_in_ray_reach_changes_lane()
	{
		Open("menu");
		// The raycast only sees boxes on running objects, so with both walls disabled the side ray
		// finds nothing in reach and the car changes lane.
		Obj("WallLeft").active = false;
		Obj("WallRight").active = false;
		Run("wait 2");
		Assert.NotEqual(0, Obj("CarB(Clone)").transform.position.x);
	}

	[Fact]
	public void Car_turns_back_to_the_middle_when_off_centre()
	{
		Open("menu");
		Run("wait 1");
		Transform car = Obj("CarB(Clone)").transform;
		// Put at x 3, the car steers back toward the middle and is between 0 and 2.8 three seconds
		// later.
		car.position = new Vector3(3, 0, 0);
		Run("wait 3");
		Assert.InRange(car.position.x, 0, 2.8f);
	}

	[Fact]
	public void Menu_bike_rides_and_wheels_and_pickups_spin()
	{
		Open("menu");
		// Per-second rates: the menu bike advances 30 in z, a car wheel rolls 150 degrees, wrapped
		// by % 360, and the gameplay Ammo pickup spins 150 degrees about y.
		Run("wait 1");
		Transform wheel = Obj("CarB(Clone)").transform.children[0];
		float bike = Obj("MenuBike").transform.position.z, roll = wheel.localEulerAngles.z;
		Run("wait 1");
		Assert.Equal(bike + 30, Obj("MenuBike").transform.position.z, 1);
		Assert.Equal((roll + 150) % 360, wheel.localEulerAngles.z, 0);
		Run("open gameplay");
		float spin = Obj("Ammo").transform.eulerAngles.y;
		Run("wait 1");
		Assert.Equal(spin + 150, Obj("Ammo").transform.eulerAngles.y, 0);
	}

	[Fact]
	public void Ads_show_admob_once_chartboost_at_start_and_on_escape_heyzap_at_start()
	{
		// Each of the three interstitial lines appears once at start; a later Escape repeats only
		// the Default one, not displayInterstitial.
		string start = Open("menu") + Run("wait 1");
		Assert.Contains("playintads(YOUR_ADMOB_INTERSTITIAL_UNIT_ID)", start);
		Assert.Single(Regex.Matches(start, "displayInterstitial"));
		Assert.Single(Regex.Matches(start, "Chartboost interstitial Default"));
		Assert.Single(Regex.Matches(start, "Heyzap interstitial"));
		string escape = Run("key Escape", "wait 1");
		Assert.Single(Regex.Matches(escape, "Chartboost interstitial Default"));
		Assert.DoesNotContain("displayInterstitial", escape);
	}

	[Fact]
	public void Ads_1_shows_no_admob_ad()
	{
		// With Ads at 1 no java: line is printed and no error appears.
		PlayerPrefs.SetInt("Ads", 1);
		string output = Open("menu") + Run("wait 1");
		Assert.DoesNotContain("java:", output);
		Assert.DoesNotContain("error", output);
	}
}
