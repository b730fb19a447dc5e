using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in has one scene and one set of saves: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Clears the scene and the saves around every test, and builds the vehicles that the
/// level scene (example/Scenes.cs) does not hold.</summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Engine.Reset();
		Scenes.Unload();
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	protected static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }
	protected static void Set(object o, string field, object value) { o.GetType().GetField(field, Any).SetValue(o, value); }

	/// <summary>Level menu, loading or level scene in the given mode and level, with the kept
	/// sound and ad objects.</summary>
	protected static MainScene Level(int level, int mode = 1)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UserMode", mode);
		Scenes.Persistent();
		MainScene m = Scenes.MainLevel(Math.Max(10, level));
		Engine.Step(2);
		return m;
	}

	protected static void AssertLooksAt(Transform t, Transform target)
	{
		Vector3 to = target.position - t.position;
		Vector3 forward = t.rotation * Vector3.forward;
		Assert.True((forward - to / to.magnitude).magnitude < 1e-3f, "looks at " + target.name);
	}

	protected static bool Clicked(BGsound sound) { return sound.ButtonSound.isPlaying; }

	/// <summary>The fan car, tagged DragCar, with its controller, wings and effects.</summary>
	protected static DriveMeForCar FanCar()
	{
		GameObject car = Scenes.Obj("FanCar", null, "DragCar");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Animation>();
		car.AddComponent<RCC_CarControllerV3>();
		DriveMeForCar fan = car.AddComponent<DriveMeForCar>();
		fan.JoyObject = Scenes.Obj("Knob").transform;
		fan.mainJoyStics = Scenes.Obj("JoyStick");
		fan.planeimg = Scenes.Img("PlaneButton");
		fan.planegreen = Scenes.Spr("green");
		fan.planered = Scenes.Spr("red");
		fan.BoostEffect = new[] { Scenes.Obj("Boost") };
		fan.DestroySmoke = new[] { Scenes.Obj("Smoke") };
		return fan;
	}

	/// <summary>The plane car, tagged PlayerCar, with its wheels, menus, texts and parts.</summary>
	protected static CarPlane PlaneCar()
	{
		GameObject car = Scenes.Obj("PlaneCar", null, "PlayerCar");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Animation>();
		WheelCollider[] wheels = Enumerable.Range(0, 4).Select(i => Scenes.Add<WheelCollider>("Wheel" + i, car.transform)).ToArray();
		RCC_CarControllerV3 rcc = car.AddComponent<RCC_CarControllerV3>();
		rcc.RearLeftWheelCollider = wheels[2].gameObject.AddComponent<RCC_WheelCollider>();
		rcc.RearRightWheelCollider = wheels[3].gameObject.AddComponent<RCC_WheelCollider>();
		CarPlane p = car.AddComponent<CarPlane>();
		p.FrontLeftWheel = wheels[0];
		p.FrontRightWheel = wheels[1];
		p.RearLeftWheel = wheels[2];
		p.RearRightWheel = wheels[3];
		p.WheelOriginal = new[] { Scenes.Obj("Tyre", car.transform).transform };
		p.WheelColider = new[] { wheels[0].transform };
		p.SpawnWheel = new[] { Scenes.Obj("LooseTyre") };
		p.JoyObject = Scenes.Obj("Knob").transform;
		p.mainJoyStics = Scenes.Obj("JoyStick");
		p.planeimg = Scenes.Img("PlaneButton");
		p.planegreen = Scenes.Spr("green");
		p.planered = Scenes.Spr("red");
		p.DestroySmoke = new[] { Scenes.Obj("Smoke1"), Scenes.Obj("Smoke2") };
		p.AfterBurnerArray = new[] { Scenes.Obj("Burner") };
		p.TrollyOfTruck = new GameObject[0];
		p.TrollyDoor = Scenes.Add<Animation>("TrollyDoor").gameObject;
		p.LevelIconImg = Scenes.Sprs("Icon", 3);
		foreach (FieldInfo f in typeof(CarPlane).GetFields())
		{
			if (f.FieldType == typeof(Canvas))
			{
				f.SetValue(p, Scenes.Cnv(f.Name));
			}
			else if (f.FieldType == typeof(Text))
			{
				f.SetValue(p, Scenes.Txt(f.Name));
			}
			else if (f.FieldType == typeof(Image) && f.GetValue(p) == null)
			{
				f.SetValue(p, Scenes.Img(f.Name));
			}
		}
		return p;
	}

	protected static Collider Surface(string tag) { return Scenes.Add<BoxCollider>(tag, null, tag); }
}
