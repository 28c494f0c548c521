/*
 * Drives the gameplay level through Game's text commands and checks combat and ending rules by
 * reading components, PlayerPrefs and the printed log. Each test opens its own level, so its state
 * comes only from the prefs the base constructor clears and the commands the test sends. Commands
 * inside one Run call execute in order, and the returned text holds only what was printed since
 * the previous Open or Run, so each output assertion must follow the call that printed it.
 */
using UnityEngine;
using Xunit;

/// <summary>The gameplay level: kicks, shooting, the opponent car, crashes, game over and pause.</summary>
public class FightTests : Game
{
	/// <summary>
	/// Player bike animator; its Hit integer follows the side the head faces, as the look 270, 90
	/// and 0 steps show with 1, 2 and 0.
	/// </summary>
	Animator Anim => Get<Animator>("Bike0");

	[Fact]
	public void Kick_to_the_side_looked_at_hits_an_enemy_bike_there_and_pays_100()
	{
		Open("gameplay");
		Run("look 270");
		Assert.Equal(1, Anim.GetInteger("Hit"));
		Assert.Equal(5, Get<Animator>("Biker").GetInteger("special"));
		// A trigger contact with no kick pending pays nothing; only after HitEnemyLeft does the
		// contact pay 100, and hit_left is cleared, so one kick pays once.
		Run("send Bike0 OnTriggerStay EnemyBike");
		Assert.Equal(0, Pref("Cash"));
		Run("send Bike0 HitEnemyLeft", "send Bike0 OnTriggerStay EnemyBike");
		Assert.Equal(100, Pref("Cash"));
		Assert.False(Get<BikeControl>("Bike0").hit_left);
		Run("look 90");
		Assert.Equal(2, Anim.GetInteger("Hit"));
		// The right kick at the starting spot pays nothing, yet stays pending: moving the bike to
		// x -5 puts the enemy on its right, and the same contact then pays a further 100, reaching
		// 200.
		Run("wait 2", "send Bike0 HitEnemyRight", "send Bike0 OnTriggerStay EnemyBike");
		Assert.Equal(100, Pref("Cash"));
		Obj("Bike0").transform.position = new Vector3(-5, 0, 0);
		Run("send Bike0 OnTriggerStay EnemyBike");
		Assert.Equal(200, Pref("Cash"));
		Run("look 0");
		Assert.Equal(0, Anim.GetInteger("Hit"));
	}

	[Fact]
	public void Shooting_aims_at_the_nearest_enemy_and_spends_rounds_on_bullets()
	{
		Open("gameplay");
		// Firing with no rounds only logs; Obj throws ArgumentException for a name not in the
		// scene, which is how the absent bullet is checked.
		string empty = Run("send Biker FireGun");
		Assert.Contains("log: Thuss Thuss", empty);
		Assert.Throws<System.ArgumentException>(() => Obj("Bullet(Clone)"));
		// The Ammo pickup gives 12 rounds, and IKEnable then aims the right hand at full weight at
		// EnemyBike, the nearest enemy; vectors are compared as text so they match at printed
		// precision.
		Run("send Bike0 OnTriggerEnter Ammo", "send Biker IKEnable");
		BikerControl biker = Get<BikerControl>("Biker");
		Assert.Equal(12, biker.ammo_count);
		Assert.Same(Obj("EnemyBike"), biker.target_obj);
		Assert.Equal(1, biker.animator.ikPositionWeight[(int)AvatarIKGoal.RightHand]);
		Assert.Equal(new Vector3(-2, 1.2f, 6).ToString(), biker.animator.ikPosition[(int)AvatarIKGoal.RightHand].ToString());
		Assert.Equal(1, biker.animator.lookAtWeight);
		Run("send Biker FireGun");
		Assert.Equal(11, biker.ammo_count);
		// Each shot costs one round and spawns an unparented bullet at the BulletPoint's x, at
		// most 0.05 behind it along z.
		GameObject bullet = Obj("Bullet(Clone)");
		Assert.Null(bullet.transform.parent);
		Vector3 point = Obj("BulletPoint").transform.position;
		Assert.Equal(point.x, bullet.transform.position.x);
		Assert.InRange(bullet.transform.position.z, point.z - 0.05f, point.z);
		// GunEnable and GunDisable swap which of the hand and pocket guns is shown.
		Run("send Biker GunEnable");
		Assert.True(Obj("GunInHand").active);
		Assert.False(Obj("GunPocket").active);
		Run("send Biker GunDisable");
		Assert.False(Obj("GunInHand").active);
	}

	[Fact]
	public void Aim_skips_enemies_more_than_2_behind_and_clears_when_off()
	{
		Open("gameplay");
		Run("send Biker IKEnable");
		// EnemyBike sits near z 6, the aim point above, so a bike at z 9 is 3 past it; after the
		// next update the aim skips it and picks the Car.
		Obj("Bike0").transform.position = new Vector3(-2, 0, 9);
		Run("wait 0.1");
		Assert.Same(Obj("Car"), Get<BikerControl>("Biker").target_obj);
		// A second IKEnable turns aiming off and drops the look-at weight to 0.
		Run("send Biker IKEnable");
		Assert.Equal(0, Get<Animator>("Biker").lookAtWeight);
	}

	[Fact]
	public void Opponent_car_drives_changes_lane_stops_on_the_player_and_explodes_after_three_hits()
	{
		Open("gameplay");
		Opponent_AI car = Get<Opponent_AI>("Car");
		// After one second the car drives with torque 100 and has left x 0, so it has started a
		// lane change.
		Run("wait 1");
		Assert.Equal(100, car.wheels_[1].motorTorque);
		Assert.NotEqual(0, car.transform.position.x);
		// A collision with the player bike stops the car dead, and one second later the car has
		// flagged game over.
		car.rigidbody.velocity = new Vector3(0, 0, 5);
		Run("send Car OnCollisionEnter Bike0");
		Assert.Equal(0, car.rigidbody.velocity.magnitude);
		Run("wait 1");
		Assert.True(car.game_over);
		// Only bullet trigger entries count as hits: one trigger plus a collision gives no
		// explosion, and the third trigger does.
		Run("send Car OnTriggerEnter Bullet", "send Car OnCollisionEnter Bullet");
		Assert.Throws<System.ArgumentException>(() => Obj("Explosion(Clone)"));
		Run("send Car OnTriggerEnter Bullet", "send Car OnTriggerEnter Bullet");
		Assert.NotNull(Obj("Explosion(Clone)"));
		// The tag switches to CarDestroy only 0.8 seconds after the explosion, and exactly one
		// object carries it.
		Assert.Equal("Enemy", car.tag);
		Run("wait 0.8");
		Assert.Equal("CarDestroy", car.tag);
		Assert.Single(GameObject.FindGameObjectsWithTag("CarDestroy"));
	}

	[Fact]
	public void Opponent_car_brakes_and_goes_quiet_at_game_over()
	{
		Open("gameplay");
		// The wait lets the engine sound start, so the check after the hurdle shows it being
		// stopped.
		Run("wait 0.1");
		Assert.True(Obj("Car").audio.isPlaying);
		Run("send Bike0 OnCollisionStay Hurdle");
		Opponent_AI car = Get<Opponent_AI>("Car");
		// After the hurdle game over the car cuts motor torque, brakes with 100 and stops its
		// sound.
		Assert.Equal(0, car.wheels_[0].motorTorque);
		Assert.Equal(100, car.wheels_[3].brakeTorque);
		Assert.False(car.audio.isPlaying);
	}

	[Fact]
	public void Crash_switches_camera_throws_the_ragdoll_in_slow_motion_then_game_over()
	{
		Open("gameplay");
		Run("wait 0.1");
		// The bike needs forward speed before the side hurdle; the ragdoll is thrown faster than
		// the bike's 10 along z, while the bike's sideways speed is zeroed.
		Obj("Bike0").rigidbody.velocity = new Vector3(0, 0, 10);
		string crash = Run("wait 0.1", "send Bike0 OnCollisionEnter SideHurdle");
		Assert.Contains("sound: crash_clip", crash);
		Assert.False(Obj("HeadCamera").active);
		Assert.True(Obj("CrashCamera").active);
		Assert.False(Obj("Body").active);
		Assert.True(Obj("Ragdoll").active);
		Assert.True(Obj("RagdollBody").rigidbody.velocity.z > 10);
		Assert.Equal(0, Obj("Bike0").rigidbody.velocity.x);
		Assert.Same(Obj("RagdollBody").transform, Get<SmoothFollow>("MainCamera").target);
		// Slow motion runs at time scale 0.4; the OhNo sound comes within 2.6 seconds of waiting,
		// but game over, which restores scale 1, only after a further 7.5.
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Anim.GetBool("crash"));
		Assert.Contains("sound: OhNo", Run("wait 2.6"));
		Assert.False(Get<GameControl>("GameControl").gameOver);
		Assert.Contains("log: GAmeOverr", Run("wait 7.5"));
		Assert.Equal(1, Time.timeScale);
		// Right after reopening, with no speed set, a collision with an EnemyBike still plays the
		// crash sound.
		Assert.Contains("sound: crash_clip", Run("open gameplay", "send Bike0 OnCollisionEnter EnemyBike"));
	}

	[Fact]
	public void Hurdle_ends_the_run_at_once_and_game_over_counts_down_then_reloads()
	{
		Open("gameplay");
		// A hurdle ends the run at once without the crash sequence: no crash sound, the body stays
		// shown, and the screen draws the game-over texture with two timer 2 textures.
		string over = Run("send Bike0 OnCollisionStay Hurdle");
		Assert.Contains("log: GAmeOverr", over);
		Assert.Contains("screen: texture vr_gameOver | texture vr_timer2 | texture vr_timer2", over);
		Assert.DoesNotContain("crash_clip", over);
		Assert.True(Obj("Body").active);
		// The countdown steps to timer 1 and timer 0 at 1.5-second intervals and reloads gameplay
		// after the third, clearing gameOver.
		Assert.Contains("texture vr_timer1 | texture vr_timer1", Run("wait 1.5"));
		Assert.Contains("texture vr_timer0 | texture vr_timer0", Run("wait 1.5"));
		Assert.Contains("level: gameplay", Run("wait 1.5"));
		Assert.False(Get<GameControl>("GameControl").gameOver);
	}

	[Fact]
	public void Escape_pauses_and_the_popup_resumes_retries_or_leaves()
	{
		Open("gameplay");
		// Escape opens the pause popup, shows an interstitial and sets time scale 0, so the bike's
		// z stays put across a one-second wait.
		string pause = Run("key Escape");
		Assert.Contains("log: ad: Heyzap interstitial", pause);
		Assert.Contains("texture pause_bg | button menu_btn | button retry_btn | button resume_btn", pause);
		Assert.Equal(0, Time.timeScale);
		float z = Obj("Bike0").transform.position.z;
		Run("wait 1");
		Assert.Equal(z, Obj("Bike0").transform.position.z);
		// Popup buttons by tap position: 790,490 resumes, 640,490 reloads gameplay and 480,490
		// loads the menu, each leaving time scale at 1.
		Run("tap 790 490");
		Assert.False(Get<GameControl>("GameControl").pause_);
		Assert.Equal(1, Time.timeScale);
		// Escape twice toggles pause on and off again.
		Run("key Escape", "key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("level: gameplay", Run("key Escape", "tap 640 490"));
		Assert.Contains("level: menu", Run("key Escape", "tap 480 490"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void No_pause_after_game_over_and_no_heyzap_ad_with_ads_1()
	{
		// Ads set to 1 drops the pause interstitial but pausing still works; after a hurdle game
		// over, Escape no longer pauses.
		PlayerPrefs.SetInt("Ads", 1);
		Open("gameplay");
		Assert.DoesNotContain("Heyzap", Run("key Escape"));
		Assert.True(Get<GameControl>("GameControl").pause_);
		Run("key Escape", "send Bike0 OnCollisionStay Hurdle", "key Escape");
		Assert.False(Get<GameControl>("GameControl").pause_);
	}
}
