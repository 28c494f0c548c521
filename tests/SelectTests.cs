/*
 * Checks the bike select screen through taps and the printed GUI lines, which list the textures,
 * buttons and labels drawn, separated by |. Buy and Play share the tap spot 1150,750, so what it
 * does depends on whether the shown bike is locked. Bike_Num, Cash, BikeLock2 and Help live in
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class SelectTests : Game
{
	const string Right = "tap 1150 400", Left = "tap 100 400", Buy = "tap 1150 750", Play = "tap 1150 750", Back = "tap 100 750";

	[Fact]
	public void Browse_steps_the_bike_and_slides_old_out_and_new_in()
	{
		// On the first bike no left button is drawn, and after 4 seconds Bike0 rests at (0.4, 1,
		// -7).
		string first = Open("select") + Run("wait 4");
		Assert.DoesNotContain("button left_", first);
		Assert.Equal(new Vector3(0.4f, 1, -7).ToString(), Obj("Bike0").transform.position.ToString());
		// Right sets Bike_Num 1 and slides Bike0 out to x -10 and Bike1 in to 0.4; at 2 seconds
		// both are still on the way.
		Run(Right, "wait 2");
		Assert.Equal(1, Pref("Bike_Num"));
		Assert.InRange(Obj("Bike0").transform.position.x, -9.9f, -0.1f);
		Assert.InRange(Obj("Bike1").transform.position.x, 0.5f, 9.9f);
		Run("wait 2.1");
		Assert.Equal(-10, Obj("Bike0").transform.position.x, 3);
		Assert.Equal(0.4f, Obj("Bike1").transform.position.x, 3);
		// At the last bike, 2, no right button is drawn; Left then slides Bike2 out to x 10 and
		// brings Bike1 back to 0.4.
		Run(Right);
		string last = Run("wait 0.1");
		Assert.DoesNotContain("button right_", last);
		Assert.Equal(2, Pref("Bike_Num"));
		Run(Left, "wait 4.1");
		Assert.Equal(1, Pref("Bike_Num"));
		Assert.Equal(10, Obj("Bike2").transform.position.x, 3);
		Assert.Equal(0.4f, Obj("Bike1").transform.position.x, 3);
	}

	[Fact]
	public void Buy_takes_the_price_and_unlocks_the_bike()
	{
		// The price works out to 100: 150 cash leaves 50 and sets BikeLock2 to 1, and the screen
		// swaps the locked title and buy button for the unlocked title and play button.
		PlayerPrefs.SetInt("Cash", 150);
		PlayerPrefs.SetInt("Bike_Num", 2);
		string locked = Open("select");
		Assert.Contains("label \"150\" | texture title_locked2 | button buy_", locked);
		string bought = Run(Buy, "wait 0.1");
		Assert.Contains("sound: purchase_sound", bought);
		Assert.Equal(50, Pref("Cash"));
		Assert.Equal(1, Pref("BikeLock2"));
		Assert.Contains("label \"50\" | texture title_unlocked2 | button play_", bought);
	}

	[Fact]
	public void Too_little_cash_buys_nothing_and_buzzes()
	{
		// 99 cash is short of the price, so only a buzz plays and cash and lock stay as they were.
		PlayerPrefs.SetInt("Cash", 99);
		PlayerPrefs.SetInt("Bike_Num", 2);
		Open("select");
		Assert.Contains("sound: buzz_", Run(Buy));
		Assert.Equal(99, Pref("Cash"));
		Assert.Equal(0, Pref("BikeLock2"));
	}

	[Fact]
	public void Play_shows_help_pages_then_loading_then_gameplay()
	{
		// With Help at 0, Play opens help page 0; the tap at 1000,50 toggles the don't-show box,
		// setting Help to 1 and then back to 0.
		Open("select");
		Assert.Contains("texture help_tex0 | button dont_show | button next_btn", Run(Play, "wait 0.1"));
		Run("tap 1000 50");
		Assert.Equal(1, Pref("Help"));
		Assert.Contains("button dont_show_tick", Run("tap 1000 50"));
		Assert.Equal(0, Pref("Help"));
		// Next shows page 1 and Back returns to page 0; Play on page 1 starts loading with a 3
		// countdown that loads gameplay between 3.1 and 3.6 seconds.
		Assert.Contains("texture help_tex1 | button dont_show | button play_ | button back_", Run("tap 1150 750", "wait 0.1"));
		Assert.Contains("texture help_tex0", Run(Back, "wait 0.1"));
		Run("tap 1150 750");
		string loading = Run(Play, "wait 0.1");
		Assert.Contains("texture loading_Tex | label \"3\" | button loading_style", loading);
		Assert.DoesNotContain("level:", Run("wait 3"));
		Assert.Contains("level: gameplay", Run("wait 0.5"));
	}

	[Fact]
	public void Tap_on_loading_loads_at_once_and_help_1_skips_the_help()
	{
		// Help at 1 skips the help pages, and a tap at 600,400 on the loading screen loads
		// gameplay at once.
		PlayerPrefs.SetInt("Help", 1);
		Open("select");
		Assert.Contains("texture loading_Tex", Run(Play, "wait 0.1"));
		Assert.Contains("level: gameplay", Run("tap 600 400", "wait 0.5"));
	}

	[Fact]
	public void Back_and_escape_load_the_menu()
	{
		// The Back tap and Escape both load the menu.
		Open("select");
		Assert.Contains("level: menu", Run(Back, "wait 0.5"));
		Run("open select");
		Assert.Contains("level: menu", Run("key Escape", "wait 0.5"));
	}

	[Fact]
	public void Background_scrolls_and_puts_the_current_road_back_ahead()
	{
		// After one second the two roads are 62 apart; by 6.2 seconds Road0 has been moved to x
		// 124 ahead of Road1, which sits near 0.
		Open("select");
		Run("wait 1");
		Transform road0 = Obj("Road0").transform, road1 = Obj("Road1").transform;
		Assert.Equal(-10.2f, road0.position.x, 1);
		Assert.Equal(51.8f, road1.position.x, 1);
		Run("wait 5.2");
		Assert.Equal(124, road0.position.x);
		Assert.InRange(road1.position.x, -0.2f, 0.02f);
		Assert.Equal(0, Get<BgScript_BikeSelect1>("Background").i);
	}
}
