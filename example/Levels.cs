// The three levels, built as their scenes would hold them: objects, components, names and values.
// Art is blank: textures, clips and styles are empty placeholders named after the field that holds
// them, and an AudioSource's own clip is named after its object.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder makes its objects with new GameObject, which adds them to Engine.scene; Engine.Open
/// clears the scene before it calls Build.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The order sets the level indexes: Application.loadedLevel is the position in this array, and
	/// LoadLevel(1) opens "select".
	/// </summary>
	public static readonly string[] names = { "menu", "select", "gameplay" };

	public static void Build(string level)
	{
		switch (level)
		{
			case "menu": Menu(); break;
			case "select": Select(); break;
			case "gameplay": Gameplay(); break;
			default: throw new ArgumentException("no level " + level);
		}
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world place; in
	/// the other order, x, y and z would be taken as world coordinates.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag, activeSelf = active };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Prefab(GameObject g)
	{
		// A flagged root counts as inactive in the hierarchy, so it never runs; copies made by
		// Instantiate don't carry the flag.
		g.isPrefab = true;
		return g;
	}

	/// <summary>Adds the component, with blank art in its empty texture, clip and style fields.</summary>
	static T Add<T>(GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		// The fields are read after AddComponent, so field initialisers have already run. Only
		// fields still null get art, and a Texture field named f gets a Texture named f.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
		{
			if (f.FieldType == typeof(Texture))
				f.SetValue(c, new Texture(f.Name));
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip(f.Name));
			else if (f.FieldType == typeof(GUIStyle))
				f.SetValue(c, new GUIStyle(f.Name));
		}
		// The loop above has already given the clip field a clip named clip. This renames it after
		// the object, so Sound("Cheer", bike) plays as "sound: Cheer".
		if (c is AudioSource source)
			source.clip = new AudioClip(g.name);
		return c;
	}

	static Texture[] Textures(string name, int count)
	{
		// Textures("vr_timer", 3) gives vr_timer0, vr_timer1 and vr_timer2.
		return Enumerable.Range(0, count).Select(i => new Texture(name + i)).ToArray();
	}

	static GameObject Box(GameObject g, Vector3 size, Vector3 center = default(Vector3))
	{
		// The collider is added directly rather than through Add, and one object may take several
		// boxes, as SideHurdle does.
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		return g;
	}

	static AudioSource Sound(string name, GameObject parent)
	{
		// The source sits on its own child named for the sound, so its clip takes that name.
		return Add<AudioSource>(Obj(name, parent: parent));
	}

	/// <summary>A car and its driver T (Opponent_AI or Opponent_AI_Main): four wheels, the front ones steering.</summary>
	static T Car<T>(GameObject car) where T : MonoBehaviour
	{
		Add<Rigidbody>(car);
		Box(car, new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0));
		// Wheels 0 and 1 sit at z 1.3, ahead of the car since forward is +z, and become w_l and
		// w_r; wheels 2 and 3 are the rear pair.
		WheelCollider[] wheels = new[] { (-1, 1.3f), (1, 1.3f), (-1, -1.3f), (1, -1.3f) }.Select((p, i) =>
		{
			GameObject wheel = Obj("Wheel" + i, p.Item1, 0.4f, p.Item2, car);
			Add<wheelspining>(wheel);
			return Add<WheelCollider>(wheel);
		}).ToArray();
		// The driver is dynamic because T is only known to be a MonoBehaviour. The fields are set
		// by name at run time, and a field missing on T throws RuntimeBinderException.
		dynamic driver = Add<T>(car);
		driver.wheels_ = wheels;
		driver.w_l = wheels[0].transform;
		driver.w_r = wheels[1].transform;
		driver.Ai_ = true;
		driver.timer_AI = 2f;
		driver.m_torq = 100f;
		return driver;
	}

	static void Menu()
	{
		MainMenuSpawn spawner = Add<MainMenuSpawn>(Obj("Spawner"));
		// The cars are prefabs, so they never run themselves. Instantiate copies their children
		// too, and wheels_ in a copy points at the copy's own wheels.
		spawner.cars = new[] { Prefab(Obj("CarA")), Prefab(Obj("CarB")) };
		foreach (GameObject car in spawner.cars)
			Car<Opponent_AI_Main>(car);
		spawner.time = 2;
		Add<BikeControlMain>(Obj("MenuBike", 3.5f));
		GameObject ads = Obj("Ads");
		Add<AdmobInterstitial>(ads);
		Add<ChartBoost>(ads);
		Add<HeyZap>(ads);
		// These walls use the same side limits, x -8 and 13, as SideHurdle in the gameplay level.
		Box(Obj("WallLeft", -8), new Vector3(1, 10, 4000));
		Box(Obj("WallRight", 13), new Vector3(1, 10, 4000));
	}

	static void Select()
	{
		BikeSelect select = Add<BikeSelect>(Obj("BikeSelect"));
		Add<AudioSource>(select.gameObject);
		// All three bikes stand at the same place, (10, 1, -7).
		select.biker_ = Enumerable.Range(0, 3).Select(i => Obj("Bike" + i, 10, 1, -7)).ToArray();
		select.price_ = new[] { 0, 0, 100 };
		select.title_locked = Textures("title_locked", 3);
		select.title_unlocked = Textures("title_unlocked", 3);
		select.help_tex = Textures("help_tex", 2);
		select.Loading_time = 3;
		select.objsound_ = Obj("Music");
		Add<AudioSource>(select.objsound_);
		BgScript_BikeSelect1 background = Add<BgScript_BikeSelect1>(Obj("Background"));
		// The second road starts 62 along x.
		background.road_ = new[] { Obj("Road0"), Obj("Road1", 62) };
		background.speed = 10;
	}

	static void Gameplay()
	{
		// It is tagged GameController so that scripts can reach it with FindWithTag.
		GameObject control = Obj("GameControl", tag: "GameController");
		GameControl game = Add<GameControl>(control);
		Add<b>(control);
		game.vr_timer = Textures("vr_timer", 3);
		// The camera starts where SmoothFollow's defaults would put it behind a target at the
		// origin: 2 up and 5.5 back.
		game.cam_ = Add<SmoothFollow>(Obj("MainCamera", 0, 2, -5.5f, tag: "MainCamera"));
		GameObject head = Obj("HeadCamera", 0, 1, 0);
		Add<CamRayCast>(head);
		GameObject crash = Obj("CrashCamera", 0, 3, -8, active: false);
		// One prefab is shared by the three bikes' riders.
		GameObject bullet = Box(Prefab(Obj("Bullet", tag: "Bullet")), new Vector3(0.2f, 0.2f, 0.5f));
		// All three bikes are built inactive and share the head and crash cameras.
		game.bikes_ = Enumerable.Range(0, 3).Select(i => Bike(i, game, head, crash, bullet)).ToArray();

		GameObject car = Obj("Car", 0, 0, 20, tag: "Enemy");
		Opponent_AI ai = Car<Opponent_AI>(car);
		ai.explode = Prefab(Obj("Explosion"));
		Add<AudioSource>(car);
		Add<DestroyPoint>(car).distance = 30;
		// The pickups and obstacles lie ahead along z at 6, 30, 35 and 40, and are told apart by
		// their tags.
		Box(Obj("EnemyBike", -2, 0, 6, tag: "Enemy"), new Vector3(1, 2, 2), new Vector3(0, 1, 0));
		Box(Obj("Boost", 3, 0, 30, tag: "Boost"), new Vector3(1, 1, 1));
		Add<bullets>(Box(Obj("Ammo", -3, 0.5f, 35, tag: "Ammo"), new Vector3(1, 1, 1)));
		Box(Obj("Hurdle", 0, 0, 40, tag: "Hurdle"), new Vector3(4, 2, 1), new Vector3(0, 1, 0));
		// One object holds both side walls, as two boxes offset to x -8 and 13.
		GameObject walls = Obj("SideHurdle", tag: "SideHurdle");
		Box(walls, new Vector3(1, 10, 4000), new Vector3(-8, 0, 0));
		Box(walls, new Vector3(1, 10, 4000), new Vector3(13, 0, 0));
		GameObject road = Obj("Road");
		CreatRoad creat = Add<CreatRoad>(road);
		// CreatRoad gets its own object and that object's starting position, the origin.
		creat.road_ = road;
		creat.init_ = road.transform.position;
		// The cleaner sits 20 behind the start and spans 30 across the road.
		Add<DestroyMain>(Box(Obj("HurdleCleaner", 0, 0, -20), new Vector3(30, 10, 2)));
	}

	static GameObject Bike(int n, GameControl game, GameObject head, GameObject crash, GameObject bullet)
	{
		// The bike is inactive and tagged Player; n only picks the names of the bike and its
		// shadow.
		GameObject bike = Obj("Bike" + n, tag: "Player", active: false);
		BikeControl control = Add<BikeControl>(bike);
		Add<BikeSound>(bike);
		Add<Rigidbody>(bike);
		Add<AudioSource>(bike);
		Box(bike, new Vector3(1, 2, 2), new Vector3(0, 1, 0));
		control.anim = Add<Animator>(bike);
		control.wheel_front = Wheel("FrontWheel", bike, 0.8f);
		control.wheel_back = Wheel("BackWheel", bike, -0.8f);
		control.nos_ = new[] { Obj("Nos0", -0.2f, 0.5f, -1, bike, active: false), Obj("Nos1", 0.2f, 0.5f, -1, bike, active: false) };

		GameObject rider = Obj("Biker", 0, 0.8f, 0, bike);
		BikerControl biker = Add<BikerControl>(rider);
		// The rider's Animator is shared by BikerControl and BikeControl.anim_biker; the bike has
		// a second Animator of its own in anim.
		control.anim_biker = biker.animator = Add<Animator>(rider);
		Add<AudioSource>(rider);
		biker.gun_inhand = Obj("GunInHand", 0.3f, 0.6f, 0.3f, rider, active: false);
		biker.gun_pocket = Obj("GunPocket", 0.3f, 0, 0, rider);
		biker.bullet_point = Obj("BulletPoint", 0.3f, 0.6f, 0.6f, rider);
		biker.target_rotation = Obj("AimRotation", 0.3f, 0.6f, 0.3f, rider);
		biker.bullet = bullet;
		control.biker_ = biker;

		control.cur_body_hide = Obj("Body", parent: bike);
		// The ragdoll starts inactive, so RagdollBody and its Rigidbody stay still until the
		// ragdoll is switched on.
		control.rg_doll = Obj("Ragdoll", parent: bike, active: false);
		control.rg_doll_rigid = Obj("RagdollBody", 0, 1, 0, control.rg_doll);
		Add<Rigidbody>(control.rg_doll_rigid);
		control.showcash_anim = Obj("Cash100", 0, 2, 0, bike);
		control.showcash_anim10 = Obj("Cash10", 0, 2, 0, bike);
		control.showcash_anim15 = Obj("Cash15", 0, 2, 0, bike);
		control.cheer = Sound("Cheer", bike);
		control.ohNo = Sound("OhNo", bike);
		control.ammo_collect = Sound("AmmoCollect", bike);
		control.nitros_ = Sound("Nitro", bike);
		control.maincam = game.cam_;
		control.game_control = game;
		control.camRay = head.GetComponent<CamRayCast>();
		control.cam1 = head;
		control.cam2 = crash;
		// The shadow is a root object rather than a child of the bike, so it is active while the
		// bike is not and reaches the bike only through target.
		Add<shadow>(Obj("Shadow" + n)).target = bike.transform;
		return bike;
	}

	static WheelCollider Wheel(string name, GameObject bike, float z)
	{
		// The front wheel sits at z 0.8 and the back wheel at -0.8, each spinning its own
		// transform.
		GameObject wheel = Obj(name, 0, 0.4f, z, bike);
		Add<wheelspin>(wheel).wheelTransform = wheel.transform;
		return Add<WheelCollider>(wheel);
	}
}
