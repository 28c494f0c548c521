/*
 * Drives the gameplay level with touches, tilts and forced animator states, then checks speed,
 * nitro, stunts and cash. The constants hold the boost and stunt touch positions and a state
 * command that puts Bike0 into drivestart, which motor, nitro and stunts all need.
 */
using UnityEngine;
using Xunit;

/// <summary>The gameplay level: start, riding, nitro, stunts and cash.</summary>
public class RaceTests : Game
{
	const string Boost = "touch 100 700", Stunt = "touch 70 580", Drive = "state Bike0 \"Base Layer.drivestart\"";

	BikeControl Bike => Get<BikeControl>("Bike0");

	[Fact]
	public void Race_starts_the_chosen_bike_with_the_camera_behind_it()
	{
		// Bike_Num 2 shows Bike2 and hides Bike0; the follow camera targets it and sits 5.5 behind
		// in z, level in x and above it.
		PlayerPrefs.SetInt("Bike_Num", 2);
		Open("gameplay");
		Run("wait 2");
		Assert.True(Obj("Bike2").active);
		Assert.False(Obj("Bike0").active);
		SmoothFollow cam = Get<SmoothFollow>("MainCamera");
		Assert.Same(Obj("Bike2").transform, cam.target);
		Vector3 bike = Obj("Bike2").transform.position, at = cam.transform.position;
		Assert.Equal(bike.z - 5.5f, at.z, 2);
		Assert.Equal(bike.x, at.x, 2);
		Assert.True(at.y > bike.y);
	}

	[Fact]
	public void Tilt_steers_and_leans_within_the_lanes_and_the_hud_shows_speed_and_distance()
	{
		// Tilt x 0.5 steers: after one second the HUD prints 4 km/h and 0 km twice, the bike has
		// moved 1 in x and leans 40 * 0.05 = 2 degrees.
		string hud = Open("gameplay") + Run("tilt 0.5 0 0", "wait 1");
		Assert.Contains("label \"4 km/h \\n  0 km\" | label \"4 km/h \\n  0 km\"", hud);
		Assert.Equal(5, Bike.a.x);
		Assert.Equal(1, Obj("Bike0").transform.position.x, 1);
		Assert.Equal(40 * 0.05f, Obj("Bike0").transform.eulerAngles.z, 0);
		Assert.True(PlayerPrefs.GetFloat("HighScore") > 0);
		// At speed 30 the bike reaches exactly x 11 in one second, and tilting back for two
		// seconds reaches exactly -6; the lane bounds must allow both values.
		Obj("Bike0").rigidbody.velocity = new Vector3(0, 0, 30);
		Run("wait 1");
		Assert.Equal(11, Obj("Bike0").transform.position.x);
		Run("tilt -0.5 0 0", "wait 2");
		Assert.Equal(-6, Obj("Bike0").transform.position.x);
	}

	[Fact]
	public void Motor_drives_only_after_drivestart_and_brakes_above_speed()
	{
		// Before drivestart the front wheel gets no torque and 300 brake; in drivestart it gets
		// -1050 with no back brake, and at speed 40 the motor is cut and the back wheel brakes
		// with 300.
		Open("gameplay");
		Run("wait 0.1");
		Assert.Equal(0, Bike.wheel_front.motorTorque);
		Assert.Equal(300, Bike.wheel_front.brakeTorque);
		Run(Drive, "wait 0.1");
		Assert.Equal(-1050, Bike.wheel_front.motorTorque);
		Assert.Equal(0, Bike.wheel_back.brakeTorque);
		Obj("Bike0").rigidbody.velocity = new Vector3(0, 0, 40);
		Run("wait 0.1");
		Assert.Equal(0, Bike.wheel_front.motorTorque);
		Assert.Equal(300, Bike.wheel_back.brakeTorque);
	}

	[Fact]
	public void Nitro_from_the_boost_zone_fires_in_the_nitro_state_and_ends_on_release()
	{
		// Boost touch after a Boost pickup raises speed_ from 140 to 220, but the flames, Nitro
		// sound, pitch 1.6 and camera distance 7.5 come only in the Nitro state; release restores
		// pitch 1, distance 5.5 and 140.
		Open("gameplay");
		Run(Drive, "send Bike0 OnTriggerEnter Boost", Boost);
		Assert.Equal(220, Bike.speed_);
		Assert.False(Obj("Nos0").active);
		string nitro = Run("state Bike0 \"Base Layer.Nitro\"", "wait 1");
		Assert.Contains("sound: Nitro", nitro);
		Assert.True(Obj("Nos0").active && Obj("Nos1").active);
		Assert.Equal(1.6f, Obj("Bike0").audio.pitch);
		Assert.Equal(7.5f, Get<SmoothFollow>("MainCamera").distance_set);
		Assert.True(Get<SmoothFollow>("MainCamera").distance > 7);
		Run("release", "wait 0.1");
		Assert.Equal(1, Obj("Bike0").audio.pitch);
		Assert.Equal(5.5f, Get<SmoothFollow>("MainCamera").distance_set);
		Assert.False(Obj("Nos0").active);
		Assert.Equal(140, Bike.speed_);
	}

	[Fact]
	public void Nitro_needs_boost_and_the_start_and_a_forward_nod_holds_it()
	{
		// Nitro needs drivestart and boost: before drivestart, and with boost_amoutn at 0, the
		// touch leaves 140. A forward nod, tilt z -0.5, fires it with no touch, and levelling
		// drops back to 140.
		Open("gameplay");
		Run("send Bike0 OnTriggerEnter Boost", Boost, "wait 0.2");
		Assert.Equal(140, Bike.speed_);
		Run("release", Drive);
		Bike.boost_amoutn = 0;
		Run(Boost, "wait 0.2");
		Assert.Equal(140, Bike.speed_);
		Run("release", "send Bike0 OnTriggerEnter Boost", "tilt 0 0 -0.5", "wait 0.2");
		Assert.Equal(220, Bike.speed_);
		Run("tilt 0 0 0", "wait 0.1");
		Assert.Equal(140, Bike.speed_);
	}

	[Fact]
	public void Boost_pickups_add_35_up_to_100()
	{
		// Each Boost pickup adds 35: two give 70 and a third is capped at 100.
		Open("gameplay");
		Run("send Bike0 OnTriggerEnter Boost", "send Bike0 OnTriggerEnter Boost");
		Assert.Equal(70, Bike.boost_amoutn);
		Run("send Bike0 OnTriggerEnter Boost");
		Assert.Equal(100, Bike.boost_amoutn);
	}

	[Fact]
	public void Stunt_pays_10_once_per_action_and_steps_to_the_next_stunt()
	{
		// The Stunt touch in drivestart sets special 1; Action pays 10 once though held for a
		// second, then Blend Tree with tilt z 0.5 steps special to 2 and the next Action pays 10
		// more.
		Open("gameplay");
		Animator anim = Get<Animator>("Bike0");
		Run(Drive, Stunt, "wait 0.1");
		Assert.Equal(1, anim.GetInteger("special"));
		Run("state Bike0 \"Base Layer.Action\"", "wait 1");
		Assert.Equal(10, Pref("Cash"));
		Run("release", "state Bike0 \"Base Layer.Blend Tree\"", "tilt 0 0 0.5", "wait 0.1");
		Assert.Equal(2, anim.GetInteger("special"));
		Run("state Bike0 \"Base Layer.Action\"", "wait 0.1");
		Assert.Equal(20, Pref("Cash"));
	}

	[Fact]
	public void Cash_beside_a_car_pays_15_or_100_in_a_stunt_at_most_once_in_2_seconds()
	{
		// Two contacts beside a Car pay 15 only once; after 2 seconds, a contact in Stunt1 pays
		// 100 and sets Help to 1, and Hurdle contacts pay nothing.
		Open("gameplay");
		Run("send Bike0 OnTriggerStay Car", "send Bike0 OnTriggerStay Car");
		Assert.Equal(15, Pref("Cash"));
		Run("wait 2", "state Bike0 \"Base Layer.Stunt1\" Stunt", "send Bike0 OnTriggerStay Car");
		Assert.Equal(115, Pref("Cash"));
		Assert.Equal(1, Pref("Help"));
		Run("send Bike0 OnTriggerStay Hurdle", "wait 2", "send Bike0 OnTriggerStay Hurdle");
		Assert.Equal(115, Pref("Cash"));
	}
}
