// The start: plays the engine's part for one run of the game with a fresh save in mode 1 — level
// menu, loading, level 1 flown and parked, and back to the menu. Every value printed is computed by
// the game's scripts in src/.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Clears the objects, timers, saves and clock of any earlier run, so the game starts from
		// an empty save.
		Engine.Reset();
		// The mode menu (not part of these scripts) saves the chosen mode.
		PlayerPrefs.SetInt("UserMode", 1);
		// The sound and ads objects are built with new GameObject, not Scenes.Obj, so they are not
		// in the list that Scenes.Unload empties and last the whole run.
		Scenes.Persistent();

		Console.WriteLine("== Level menu ==");
		LevelSelect menu = Scenes.LevelMenu();
		// One frame lets the new menu's Awake, OnEnable and Start run before its images and texts
		// are read.
		Engine.Step();
		PrintLevels(menu, 3);
		menu.AllLevel(1);
		Console.WriteLine("chose level " + PlayerPrefs.GetInt("Level") + ", loading scene: " + Application.loadedLevelName);

		Console.WriteLine("== Loading ==");
		Scenes.Unload();
		Loading loading = Scenes.LoadingScreen();
		while (Application.loadedLevelName != "Main")
		{
			Engine.Step();
			// Only texts ending in "0%" are printed, so the loop shows a few steps of the bar
			// instead of every frame.
			if (loading.LevelText.text != null && loading.LevelText.text.EndsWith("0%"))
			{
				Console.WriteLine("bar " + loading.LevelSCR.fillAmount.ToString("0.0") + "  " + loading.LevelText.text);
			}
		}
		Console.WriteLine("scene activated: " + Application.loadedLevelName);

		Console.WriteLine("== Main, level " + PlayerPrefs.GetInt("Level") + " ==");
		Scenes.Unload();
		MainScene m = Scenes.MainLevel();
		// Two frames, so that whatever the scripts switch on during the first frame is woken and
		// started in the second.
		Engine.Step(2);
		Console.WriteLine("camera follows " + m.cam.car.name + ", clock " + m.cam.textTime.text);
		for (int k = 1; k <= 4; k++)
		{
			// Find returns only active objects, and every level root starts inactive, so this gets
			// the point under whichever level the scripts switched on.
			GameObject point = GameObject.Find("Point" + k);
			point.SendMessage("OnTriggerEnter", m.car.GetComponent<Collider>());
			// At time scale 1, 50 frames of 0.02 s move the clock on by one second between
			// checkpoints.
			Engine.Step(50);
			Console.WriteLine("checkpoint " + k + " passed, next arrow index " + m.play.forArrow + ", clock " + m.cam.textTime.text);
		}

		m.play.planeBTClick();
		m.body.velocity = new Vector3(0, 0, 6);
		Engine.Step();
		Console.WriteLine("wings open, speed " + m.drive.speed.ToString("0.0") + " km/h, flying " + m.rcc.isFlying);
		// The knob, a child of the joystick object, is held 4 units along x for 10 frames (0.2 s),
		// then centred for 20 frames.
		m.drive.JoyObject.localPosition = new Vector3(4, 0, 0);
		Engine.Step(10);
		m.drive.JoyObject.localPosition = new Vector3(0, 0, 0);
		Engine.Step(20);
		Console.WriteLine("flew to " + m.car.transform.position + ", heading " + m.car.transform.eulerAngles);

		m.play.planeBTClick();
		m.body.velocity = new Vector3(0, 0, 0);
		m.Ground(m.finalPark);
		Console.WriteLine("wings closed, wheels on the park spot");
		// Frames run one at a time until the scripts enable the level-complete canvas.
		while (!m.cam.WinnMenu.enabled)
		{
			Engine.Step();
		}
		Console.WriteLine("loader " + m.drive.loaderTimeImage.fillAmount + ", clock " + m.cam.textTime.text);
		Console.WriteLine("your time " + m.cam.yourTimeText.text + ", target " + m.cam.targetTimeText.text + ", best " + m.cam.yourBestTimeText.text + ", star " + m.cam.Star.sprite.name);
		Console.WriteLine("level-complete canvas shown: " + m.cam.WinnMenu.enabled);

		Console.WriteLine("== Back to the level menu ==");
		m.cam.LevelClick();
		Scenes.Unload();
		menu = Scenes.LevelMenu();
		Engine.Step();
		PrintLevels(menu, 3);
	}

	static void PrintLevels(LevelSelect menu, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Sprite star = menu.starImage[i].sprite;
			// Index 1 of LockOpen is the open sprite; a null time prints as "--:--", and a null
			// star tests false through Object's bool conversion.
			Console.WriteLine("level " + (i + 1) + ": " + (menu.lockImage[i].sprite == menu.LockOpen[1] ? "open" : "locked") + ", best " + (menu.timeText[i].text ?? "--:--") + ", star " + (star ? star.name : "none"));
		}
	}
}
