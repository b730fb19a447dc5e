// The engine's part that no script plays: it creates the objects the game's scenes hold and fills
// their public fields as the inspector does. No game logic lives here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Every object made through Obj, and so through Add, Img, Txt and Cnv, is listed here so that
	/// Unload can destroy one scene's objects in one pass.
	/// </summary>
	static List<GameObject> loaded = new List<GameObject>();

	/// <summary>
	/// With a null parent the object is a root; any given parent makes it a child, and it is
	/// destroyed with that parent.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		loaded.Add(go);
		return go;
	}

	/// <summary>
	/// Each component gets an object of its own, named as given.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	public static Sprite Spr(string name) { return new Sprite { name = name }; }
	/// <summary>
	/// Numbered names from 0: Sprs("Black", 5) gives Black0 to Black4.
	/// </summary>
	public static Sprite[] Sprs(string name, int count) { return Enumerable.Range(0, count).Select(i => Spr(name + i)).ToArray(); }
	public static Image Img(string name) { return Add<Image>(name); }
	public static Text Txt(string name) { return Add<Text>(name); }
	public static Canvas Cnv(string name) { return Add<Canvas>(name); }

	/// <summary>Leaves the current scene: every object but the ones kept across loads goes.</summary>
	public static void Unload()
	{
		// Destroying an object also removes its children and its components, so components added
		// to listed objects go with them.
		loaded.ForEach(g => Object.Destroy(g));
		loaded.Clear();
	}

	/// <summary>"SoundObject" and "ForAdd", kept across scenes.</summary>
	public static BGsound Persistent()
	{
		// Made directly and not listed, so Unload never reaches this object or "ForAdd".
		GameObject sound = new GameObject("SoundObject");
		BGsound bg = sound.AddComponent<BGsound>();
		bg.ButtonSound = sound.AddComponent<AudioSource>();
		bg.CheckPointSound = sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioListener>();
		new GameObject("ForAdd").AddComponent<GoogleMobileAdsDemoScript>();
		return bg;
	}

	public static LevelSelect LevelMenu(int levels = 10)
	{
		LevelSelect menu = Add<LevelSelect>("LevelSelect");
		// One entry per level, with index i standing for level i + 1: Lock1 sits at index 0.
		menu.lockImage = Enumerable.Range(1, levels).Select(i => Img("Lock" + i)).ToArray();
		// Index 0 is the closed lock and index 1 the open one; Program.PrintLevels tests against
		// index 1.
		menu.LockOpen = new[] { Spr("LockClosed"), Spr("LockOpen") };
		menu.timeText = Enumerable.Range(1, levels).Select(i => Txt("Time" + i)).ToArray();
		menu.starImage = Enumerable.Range(1, levels).Select(i => Img("Star" + i)).ToArray();
		menu.oneStar = Spr("OneStar");
		menu.twoStar = Spr("TwoStar");
		menu.threeStar = Spr("ThreeStar");
		menu.ShareCanvas = Cnv("ShareCanvas");
		menu.MainCanvas = Cnv("MainCanvas");
		return menu;
	}

	public static Loading LoadingScreen()
	{
		Loading loading = Add<Loading>("Loading");
		loading.LevelSCR = Img("LoadingBar");
		// The bar starts empty, before any frame of the loading script runs.
		loading.LevelSCR.fillAmount = 0;
		loading.LevelText = Txt("LoadingText");
		return loading;
	}

	/// <summary>The "Main" scene: camera, level checkpoints, the flying car, the other cars, the
	/// truck with its trailer, the park spot, a building and the menus.</summary>
	public static MainScene MainLevel(int levels = 10)
	{
		// MainScene holds only references, so Program can reach the scene's parts without
		// searching for them.
		MainScene m = new MainScene();
		m.camera = Obj("Main Camera");
		m.camera.AddComponent<Camera>();
		m.cam = m.camera.AddComponent<carcamcsharp>();
		m.play = m.camera.AddComponent<PlayArea>();
		carcamcsharp cam = m.cam;
		cam.MainMenu = Cnv("MainMenu");
		cam.PauseMenu = Cnv("PauseMenu");
		cam.CrashMenu = Cnv("CrashMenu");
		cam.TimesUp = Cnv("TimesUp");
		cam.WinnMenu = Cnv("LevelComplete");
		cam.LoaderMenu = Cnv("Loader");
		cam.OpenGate = Add<Animation>("Gate");
		cam.DownFlore = Add<Animation>("Floor");
		cam.R = new[] { Obj("Ramp1").transform, Obj("Ramp2").transform };
		cam.MainJoyStick = Obj("JoyStick");
		cam.textTime = Txt("Clock");
		cam.yourTimeText = Txt("YourTime");
		cam.targetTimeText = Txt("TargetTime");
		cam.yourBestTimeText = Txt("BestTime");
		cam.Star = Img("ResultStar");
		cam.star1Sprite = Spr("Star1");
		cam.star2Sprite = Spr("Star2");
		cam.star3Sprite = Spr("Star3");
		cam.GearBallImg = Obj("GearBall").AddComponent<RectTransform>().gameObject.AddComponent<Image>();
		cam.Forward = Img("Forward");
		cam.Reverse = Img("Reverse");
		cam.Neutral = Img("Neutral");
		cam.ForwardT = Sprs("ForwardT", 2);
		cam.ReverseT = Sprs("ReverseT", 2);
		cam.NeutralT = Sprs("NeutralT", 2);
		cam.AngleImage = Enumerable.Range(0, 5).Select(i => Img("View" + i)).ToArray();
		cam.BlackAngleSpr = Sprs("Black", 5);
		cam.GreenAngleSpr = Sprs("Green", 5);
		Add<RCC_MobileButtons>("MobileButtons");

		// The flying car, hidden until the camera hands it over.
		m.car = Obj("Car_1", null, "PlayerCar");
		m.car.AddComponent<BoxCollider>();
		m.body = m.car.AddComponent<Rigidbody>();
		m.car.AddComponent<Animation>();
		// Wheels are made in the order FL, FR, RL, RR, so indexes 2 and 3 are the rear wheels
		// handed to the car controller below.
		m.wheels = new[] { "FL", "FR", "RL", "RR" }.Select(w => Add<WheelCollider>("Wheel" + w, m.car.transform)).ToArray();
		m.rcc = m.car.AddComponent<RCC_CarControllerV3>();
		m.rcc.RearLeftWheelCollider = m.wheels[2].gameObject.AddComponent<RCC_WheelCollider>();
		m.rcc.RearRightWheelCollider = m.wheels[3].gameObject.AddComponent<RCC_WheelCollider>();
		DriveMe drive = m.drive = m.car.AddComponent<DriveMe>();
		drive.AllCollider = m.wheels;
		// The knob is a child of the joystick object, so its localPosition is measured from the
		// stick's centre.
		drive.JoyObject = Obj("Knob", cam.MainJoyStick.transform).transform;
		drive.mainJoyStics = cam.MainJoyStick;
		drive.planeimg = Img("PlaneButton");
		drive.planegreen = Spr("PlaneGreen");
		drive.planered = Spr("PlaneRed");
		drive.particle = new[] { Obj("Jet1", m.car.transform), Obj("Jet2", m.car.transform) };
		drive.DestroySmoke = new[] { Obj("Smoke", m.car.transform) };
		drive.loaderCanvas = cam.LoaderMenu;
		drive.loaderTimeImage = Img("LoaderBar");
		drive.MainCanvas = cam.MainMenu;
		drive.levelCompleteCanvas = cam.WinnMenu;
		drive.trolly = Obj("Trolly", m.car.transform);
		drive.trolly.AddComponent<Rigidbody>();
		drive.trolly.AddComponent<ConfigurableJoint>();
		// While the car is inactive, Engine.Step does not wake or start its behaviours; that
		// happens in the first frame after something activates it.
		m.car.SetActive(false);

		m.truck = Obj("Truck");
		m.truck.AddComponent<Rigidbody>();
		m.truck.AddComponent<RCC_CarControllerV3>();
		// The trailer is a child of the truck and carries the "Trailer" tag that FindWithTag looks
		// up.
		m.trailer = Obj("Trailer", m.truck.transform, "Trailer");
		m.trailer.AddComponent<Rigidbody>();
		m.trailer.AddComponent<BoxCollider>();
		m.trailer.AddComponent<RCC_TruckTrailer>();
		cam.Trailer = m.trailer.transform;
		// All the fields from Level1Car to Level20Car get this same two-element array, car first
		// and truck second; GetField returns null for a name the class lacks, and SetValue then
		// throws.
		Transform[] cars = { m.car.transform, m.truck.transform };
		for (int level = 1; level <= 20; level++)
		{
			typeof(carcamcsharp).GetField("Level" + level + "Car").SetValue(cam, cars);
		}

		PlayArea play = m.play;
		// Level roots Level1 to LevelN, each with Point1 to Point4 children carrying
		// CheckPointCollision; several objects share each point name, which is why Find depends on
		// which level is active.
		play.Levels = Enumerable.Range(1, levels).Select(i => Obj("Level" + i).transform).ToArray();
		foreach (Transform level in play.Levels)
		{
			for (int k = 1; k <= 4; k++)
			{
				Obj("Point" + k, level).AddComponent<CheckPointCollision>();
			}
			// Every level starts inactive, hiding it and its checkpoints from Find and from the
			// frame loop until the scripts activate one.
			level.gameObject.SetActive(false);
		}
		play.YelloCar = m.car.transform;
		play.AmericanCar = Obj("American car").transform;
		play.GreenCar = Obj("Car_2").transform;
		play.BlueCar = Obj("Car_3").transform;
		play.Truck = m.truck.transform;
		// The park spot is tagged "FinalPark"; Program later grounds the wheels on this same
		// collider.
		m.finalPark = Add<BoxCollider>("ParkPlace", null, "FinalPark");
		play.parkPlace = m.finalPark.transform;
		play.car1Posision = Places(levels, 1); play.car1Rotation = Turns(levels, 1);
		play.car2Posision = Places(levels, 2); play.car2Rotation = Turns(levels, 2);
		play.car3Posision = Places(levels, 3); play.car3Rotation = Turns(levels, 3);
		play.car4Posision = Places(levels, 4); play.car4Rotation = Turns(levels, 4);
		play.TruckPosision = Places(levels, 5); play.truckRotation = Turns(levels, 5);
		play.ParkPlacePosision = Places(levels, 6); play.ParkPlaceRotation = Turns(levels, 6);
		// Six skybox materials, Sky0 to Sky5, independent of the number of levels.
		play.skyBox = Enumerable.Range(0, 6).Select(i => new Material { name = "Sky" + i }).ToArray();
		m.building = Add<BoxCollider>("Tower", null, "Building");
		return m;
	}

	// Vehicle k's spot and heading on each level.
	static Vector3[] Places(int levels, int k) { return Enumerable.Range(0, levels).Select(i => new Vector3(100 * i + 10 * k, 0, 5 * k)).ToArray(); }
	/// <summary>
	/// Entry i belongs to level index i; with levels 10 and k 5, index 2 gives Places (210, 0, 25)
	/// and here (0, 25, 0), a turn of 25 degrees about y.
	/// </summary>
	static Vector3[] Turns(int levels, int k) { return Enumerable.Range(0, levels).Select(i => new Vector3(0, 10 * i + k, 0)).ToArray(); }
}

public class MainScene
{
	public GameObject camera, car, truck, trailer;
	public carcamcsharp cam;
	public PlayArea play;
	public DriveMe drive;
	public Rigidbody body;
	public RCC_CarControllerV3 rcc;
	public WheelCollider[] wheels;
	public Collider finalPark, building;

	/// <summary>What the physics reports when a collider touches the car.</summary>
	public static Collision Hit(Collider other, Collider own = null, float speed = 0)
	{
		// One contact point whose thisCollider is own, which is null when none is given; the
		// relative velocity lies only along z, so speed is its magnitude.
		return new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { thisCollider = own } }, relativeVelocity = new Vector3(0, 0, speed) };
	}

	public void Ground(Collider surface)
	{
		// All the wheels report the same collider as their ground, as if the whole car rested on
		// that surface.
		foreach (WheelCollider w in wheels)
		{
			w.ground = surface;
		}
	}
}
