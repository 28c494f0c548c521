/*
 * Checks the endless road, the cleaner triggers, the shadow, wheel spin, rider placement and the
 * head camera's ray in the gameplay level. Each road piece spawns as a clone of the last, one
 * (Clone) longer in name and 23.44677 further in z.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The gameplay level: the endless road, the cleaners and the helpers.</summary>
public class WorldTests : Game
{
	[Fact]
	public void Road_spawns_the_next_piece_ahead_and_cleaners_remove_what_is_behind()
	{
		Open("gameplay");
		Run("wait 0.1");
		// The first clone is at z 23.44677 after 0.1 seconds; the second appears only once the
		// bike moves, at twice that, 46.89354.
		Assert.Equal(23.44677f, Obj("Road(Clone)").transform.position.z);
		Assert.Throws<System.ArgumentException>(() => Obj("Road(Clone)(Clone)"));
		Run("wait 0.1");
		Obj("Bike0").rigidbody.velocity = new Vector3(0, 0, 30);
		Run("wait 1");
		Assert.Equal(46.89354f, Obj("Road(Clone)(Clone)").transform.position.z, 3);
		Assert.NotNull(Obj("Car"));
		// At speed 30 the Car is gone within two more seconds, and a bike at z 110 removes the
		// starting Road but keeps the first clone.
		Run("wait 1");
		Assert.Throws<System.ArgumentException>(() => Obj("Car"));
		Obj("Bike0").transform.position = new Vector3(0, 0, 110);
		Run("wait 0.1");
		Assert.Throws<System.ArgumentException>(() => Obj("Road"));
		Assert.NotNull(Obj("Road(Clone)"));
		// HurdleCleaner removes a Hurdle on contact but leaves a Boost.
		Run("send HurdleCleaner OnTriggerEnter Boost", "send HurdleCleaner OnTriggerEnter Hurdle");
		Assert.NotNull(Obj("Boost"));
		Assert.Throws<System.ArgumentException>(() => Obj("Hurdle"));
	}

	[Fact]
	public void Shadow_follows_its_active_target_and_wheels_turn_by_rpm()
	{
		Open("gameplay");
		// Shadow0 follows the active bike in x and z, while Shadow1, whose bike is hidden, stays
		// at z 0.
		Run("tilt 0.5 0 0", "wait 1");
		Vector3 bike = Obj("Bike0").transform.position, shade = Obj("Shadow0").transform.position;
		Assert.Equal(bike.x, shade.x);
		Assert.Equal(bike.z, shade.z, 1);
		Assert.Equal(0, Obj("Shadow1").transform.position.z);
		// -10 rpm is 10 × 360 / 60 = 60 degrees a second in size, and the test expects the wheel's
		// z angle to reach positive 60.
		Get<WheelCollider>("FrontWheel").rpm = -10;
		Run("wait 1");
		Assert.Equal(60, Obj("FrontWheel").transform.localEulerAngles.z, 0);
	}

	[Fact]
	public void Rider_is_kept_at_the_bike_in_the_blend_tree()
	{
		// Outside the Blend Tree state the rider sits 0.8 up; entering it snaps the local position
		// to zero.
		Open("gameplay");
		Run("wait 0.1");
		Assert.Equal(0.8f, Obj("Biker").transform.localPosition.y);
		Run("state Biker \"Base Layer.Blend Tree\"");
		Assert.Equal(Vector3.zero.ToString(), Obj("Biker").transform.localPosition.ToString());
	}

	[Fact]
	public void Head_ray_sets_the_look_side_from_an_enemy_bike_and_enemy_bikes_near_are_told()
	{
		Open("gameplay");
		// withRayCast is called directly after resetting look_left: looking 341.57 hits EnemyBike
		// on the left, from (-5, 1, 6) facing +x it is on the right, and facing +z neither side is
		// set.
		CamRayCast head = Get<CamRayCast>("HeadCamera");
		Run("look 341.57");
		head.look_left = false;
		head.withRayCast();
		Assert.Equal("EnemyBike", head.name_);
		Assert.True(head.look_left);
		Obj("HeadCamera").transform.position = new Vector3(-5, 1, 6);
		Obj("HeadCamera").transform.eulerAngles = new Vector3(0, 90, 0);
		head.withRayCast();
		Assert.True(head.look_right);
		Obj("HeadCamera").transform.eulerAngles = Vector3.zero;
		head.withRayCast();
		Assert.False(head.look_right || head.look_left);
		// checkEnemyPos is false until EnemyBike carries the EnemyBike tag, and false again once
		// the bike is moved to x 5.
		Assert.False(head.checkEnemyPos());
		Obj("EnemyBike").tag = "EnemyBike";
		Assert.True(head.checkEnemyPos());
		Obj("EnemyBike").transform.position = new Vector3(5, 1, 6);
		Assert.False(head.checkEnemyPos());
	}
}
