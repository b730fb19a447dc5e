/*
 * Plays the game's scripts through scripted scenes and checks each job a player can see. A test
 * sets saved values or input, builds a scene, advances frames with Engine.Step, calls the handler
 * a button or the engine would call, and asserts on what the scripts leave behind. Results are
 * read from static state in the engine types: PlayerPrefs, Application.loadedLevelName,
 * Engine.OpenedUrl, the Input fields, Time.timeScale and the InterstitialAd.Shown counter.
 * Counters such as Shown are compared with the value read just before the action, so the assertion
 * holds whatever earlier tests added. Wheel contacts, velocities and collisions are assigned or
 * sent directly rather than arising from motion.
 */
using System.Linq;
using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, started where the engine or a button starts it.</summary>
public class JobTests : SceneTest
{
	[Fact]
	public void Job01_LevelMenu_UnlocksFirstLevelAndShowsBestTimeAndStar()
	{
		// UserMode picks which saved times and stars the menu reads; with mode 2, the first
		// level's card uses the keys ending in 12.
		PlayerPrefs.SetInt("UserMode", 2);
		PlayerPrefs.SetInt("BestTime12", 125);
		PlayerPrefs.SetInt("BestStar12", 2);
		LevelSelect menu = Scenes.LevelMenu();
		Engine.Step();
		// One step lets the menu's startup write unlockLevel1 to unlockLevel4, and each of them
		// reads 1 afterwards.
		Assert.Equal(new[] { 1, 1, 1, 1 }, Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetInt("unlockLevel" + i)));
		// The first lock shows the open sprite LockOpen[1], while the second slot gets no sprite
		// at all.
		Assert.Same(menu.LockOpen[1], menu.lockImage[0].sprite);
		Assert.Null(menu.lockImage[1].sprite);
		// 125 saved seconds format as minutes and seconds: 125 = 2*60 + 5, giving "02:05".
		Assert.Equal("02:05", menu.timeText[0].text);
		Assert.Same(menu.twoStar, menu.starImage[0].sprite);
	}

	[Fact]
	public void Job02_ChooseLevel_SavesAnUnlockedOneAndLoads()
	{
		// Persistent supplies the sound object whose click is checked after a level that cannot be
		// chosen.
		BGsound sound = Scenes.Persistent();
		PlayerPrefs.SetInt("UserMode", 1);
		LevelSelect menu = Scenes.LevelMenu();
		Engine.Step();
		menu.NextClick();
		// Level 2 is not unlocked, so choosing it loads nothing, yet the click sound still plays.
		menu.AllLevel(2);
		Assert.Null(Application.loadedLevelName);
		Assert.True(Clicked(sound));
		// Level 1 is unlocked, so its number is saved under Level and the Loading scene is
		// requested, which LoadLevel records as loadedLevelName.
		menu.AllLevel(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// Clearing the recorded name proves that the next click loads Loading again, rather than
		// the test reading the earlier value.
		Application.loadedLevelName = null;
		menu.NextClick();
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_MenuButtons_AdThenModeSelect_ShareCanvas_RateUs()
	{
		BGsound sound = Scenes.Persistent();
		LevelSelect menu = Scenes.LevelMenu();
		Engine.Step();
		// Shown is static and counts across tests, so the check compares against the count read
		// before the click.
		int shown = InterstitialAd.Shown;
		// Back loads ModeSelect at once, while the interstitial is counted only after 11 more
		// steps.
		menu.backClick();
		Assert.True(Clicked(sound));
		Assert.Equal("ModeSelect", Application.loadedLevelName);
		Engine.Step(11);
		Assert.Equal(shown + 1, InterstitialAd.Shown);
		// Share and Close swap which of the two canvases is enabled.
		menu.ShareClick();
		Assert.True(menu.ShareCanvas.enabled && !menu.MainCanvas.enabled);
		menu.CloseClick();
		Assert.True(!menu.ShareCanvas.enabled && menu.MainCanvas.enabled);
		// OpenURL records its argument in Engine.OpenedUrl, which the prefix check reads.
		menu.rateUsClick();
		Assert.StartsWith("https://play.google.com/store/apps/details", Engine.OpenedUrl);
	}

	[Fact]
	public void Job04_Loading_HidesBannerAndClimbsToMain()
	{
		Scenes.Persistent();
		Loading loading = Scenes.LoadingScreen();
		// After 11 steps the banner is hidden and the bar reads 20%: fillAmount is 0.2 and the
		// text is "20%".
		Engine.Step(11);
		Assert.False(Get<BannerView>(GoogleMobileAdsDemoScript.Instance, "bannerView").IsShown);
		Assert.Equal("20%", loading.LevelText.text);
		Assert.Equal(0.2f, loading.LevelSCR.fillAmount, 3);
		// 50 steps in all still leave loadedLevelName null; the 51st step reaches 100% and loads
		// Main.
		Engine.Step(39);
		Assert.Null(Application.loadedLevelName);
		Engine.Step();
		Assert.Equal("100%", loading.LevelText.text);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void Job05_LevelSetup_PlacesTheLevelsCheckpointsVehiclesAndSky()
	{
		// Level 2 uses index 1 of the per-level arrays: Levels, car1Posision, TruckPosision and
		// ParkPlaceRotation.
		MainScene m = Level(2);
		Transform level = m.play.Levels[1];
		Assert.True(level.gameObject.activeSelf && !m.play.Levels[0].gameObject.activeSelf);
		// Skipping index 0, points 1 and 2 are active and points 3 and 4 are hidden.
		Assert.Equal(new[] { true, true, false, false }, m.play.point_objs.Skip(1).Select(p => p.gameObject.activeSelf));
		Assert.Equal(m.play.car1Posision[1], m.car.transform.position);
		Assert.Equal(m.play.TruckPosision[1], m.truck.transform.position);
		Assert.Equal(m.play.ParkPlaceRotation[1].y, m.finalPark.transform.eulerAngles.y, 3);
		Assert.True(RenderSettings.fog);
		Assert.Contains(RenderSettings.skybox, m.play.skyBox);
		// The AudioListener moves from the persistent SoundObject onto the level camera; Job15
		// checks the way back.
		Assert.Null(GameObject.Find("SoundObject").GetComponent<AudioListener>());
		Assert.NotNull(m.camera.GetComponent<AudioListener>());
	}

	[Fact]
	public void Job06_Checkpoints_OnlyTheNextOneAndOnlyForThePlayerCar()
	{
		MainScene m = Level(1);
		BGsound sound = GameObject.Find("SoundObject").GetComponent<BGsound>();
		GameObject p1 = GameObject.Find("Point1"), p2 = GameObject.Find("Point2");
		// Point2 is not the next checkpoint and the building is not the player car, so neither
		// counts: forArrow stays 1, both points stay active and no sound plays.
		p2.SendMessage("OnTriggerEnter", m.car.GetComponent<Collider>());
		p1.SendMessage("OnTriggerEnter", m.building);
		Assert.Equal(1, m.play.forArrow);
		Assert.True(p1.activeSelf && p2.activeSelf && !sound.CheckPointSound.isPlaying);
		// The player car passing through Point1 advances forArrow to 2, hides Point1, shows Point3
		// and plays CheckPointSound.
		p1.SendMessage("OnTriggerEnter", m.car.GetComponent<Collider>());
		Assert.Equal(2, m.play.forArrow);
		Assert.False(p1.activeSelf);
		Assert.True(GameObject.Find("Point3").activeSelf);
		Assert.True(sound.CheckPointSound.isPlaying);
	}

	[Fact]
	public void Job07_GuideArrows_PointAtCheckpointThenTrailerPartAndSpot()
	{
		MainScene m = Level(1);
		// The arrow is a child of the car, so its position follows the car; after one step it must
		// face checkpoint point_objs[1].
		ArrowScript arrow = Scenes.Add<ArrowScript>("Arrow", m.car.transform);
		arrow.Indecation = m.finalPark.transform;
		arrow.transform.localPosition = new Vector3(0, 2, 0);
		Engine.Step();
		AssertLooksAt(arrow.transform, m.play.point_objs[1]);

		// These saved values are set before the TruckArrow is added, so they are already in place
		// when it first reads them.
		PlayerPrefs.SetInt("CarLevel", 1);
		PlayerPrefs.SetInt("CAR", 15);
		PlayerPrefs.SetInt("PART", 1);
		TruckArrow truckArrow = Scenes.Add<TruckArrow>("TruckArrow");
		truckArrow.transform.position = new Vector3(3, 1, -7);
		truckArrow.LevelPark = new[] { Scenes.Obj("Spot") };
		truckArrow.PartObject = new[] { Scenes.Obj("Part") };
		truckArrow.MyTruckPart = new[] { Scenes.Obj("TruckPart") };
		truckArrow.LevelPark[0].transform.position = new Vector3(40, 0, 40);
		truckArrow.PartObject[0].transform.position = new Vector3(-20, 0, 5);
		// The truck's own part starts hidden. The guide's targets run in order: trailer, then the
		// part to pick up, then the parking spot.
		truckArrow.MyTruckPart[0].SetActive(false);
		m.trailer.transform.position = new Vector3(0, 0, 30);
		Engine.Step();
		// After one step, both targets are scaled to 0.8 along z.
		Assert.Equal(0.8f, truckArrow.LevelPark[0].transform.localScale.z);
		Assert.Equal(0.8f, truckArrow.PartObject[0].transform.localScale.z);
		AssertLooksAt(truckArrow.transform, m.trailer.transform);
		// StartM moves the guide from the trailer to the part. LoadTruckItem then hides the part,
		// shows the truck's copy and moves the guide to the spot.
		m.trailer.GetComponent<RCC_TruckTrailer>().StartM();
		Engine.Step();
		AssertLooksAt(truckArrow.transform, truckArrow.PartObject[0].transform);
		truckArrow.LoadTruckItem();
		Engine.Step();
		Assert.True(!truckArrow.PartObject[0].activeSelf && truckArrow.MyTruckPart[0].activeSelf);
		AssertLooksAt(truckArrow.transform, truckArrow.LevelPark[0].transform);
	}

	[Fact]
	public void Job08_CarsOntoTruck_ParkedCarHandsOverToTruckAndHitchConnects()
	{
		MainScene m = Level(1);
		Assert.Same(m.car.transform, m.cam.car);
		Assert.True(m.car.activeSelf);

		Truck2 parked = Scenes.Add<Truck2>("Car_1");
		// Two wheel colliders are enough for the parked car, and both get a ground before the
		// handover is checked.
		parked.WheelColl = new[] { Scenes.Add<WheelCollider>("W1", parked.transform), Scenes.Add<WheelCollider>("W2", parked.transform) };
		parked.Car = Scenes.Obj("LoadedCar");
		parked.CarPlane = Scenes.Obj("DrivenCar");
		parked.DownFlore = m.cam.DownFlore;
		// The first step runs with the wheels in the air, because GetGroundHit returns false while
		// ground is null.
		Engine.Step();
		// Grounding both wheels on ParkPlace2 triggers the handover. The loaded car appears, the
		// parked one is hidden and the driven copy reads false. Camera, control and the PlayerCar
		// tag pass to the truck, and the trailer's body and collider are switched on.
		parked.WheelColl[0].ground = Surface("ParkPlace2");
		parked.WheelColl[1].ground = Surface("ParkPlace2");
		Engine.Step();
		Assert.True(parked.Car.activeSelf && !parked.gameObject.activeSelf && !parked.CarPlane);
		Assert.True(m.cam.DownFlore.IsPlaying("secondFloreCloseAnim"));
		Assert.Same(m.truck.transform, m.cam.car);
		Assert.Equal("PlayerCar", m.truck.tag);
		Assert.False(m.trailer.GetComponent<Rigidbody>().isKinematic);
		Assert.True(m.trailer.GetComponent<BoxCollider>().enabled);
		Assert.True(m.cam.OpenGate.IsPlaying("closeTruckPi6u"));
		Assert.Null(m.cam.R[0].GetComponent<MeshCollider>());
		Assert.Equal(16f, m.cam.distance);

		// Unparenting keeps the trailer's world pose, because the parent setter restores the
		// position and rotation it saved.
		m.trailer.transform.parent = null;
		Scenes.Add<Attach>("Hitch", m.truck.transform);
		Collider hook = Surface("Attach");
		Engine.Step();
		// The hitch touching the collider named Attach parents the trailer to the truck, marks it
		// Connected and removes the hook's BoxCollider.
		GameObject.Find("Hitch").SendMessage("OnTriggerEnter", hook);
		Assert.Same(m.truck.transform, m.trailer.transform.parent);
		Assert.True(m.trailer.GetComponent<RCC_TruckTrailer>().Connected);
		Assert.Null(hook.GetComponent<BoxCollider>());
	}

	[Fact]
	public void Job09_LevelClock_CountsDownInMode1AndEndsInTimesUp()
	{
		// Level(1, 1) starts the timed mode; after 47 steps the clock reads 02:54.
		MainScene m = Level(1, 1);
		Engine.Step(47);
		Assert.Equal("02:54", m.cam.textTime.text);
		// Setting tempTimeDecrese to 0.03 lets the clock run out within three more steps. The
		// level then ends in the TimesUp canvas, with the car frozen and the joystick hidden.
		Set(m.cam, "tempTimeDecrese", 0.03f);
		Engine.Step(3);
		Assert.True(m.cam.TimesUp.enabled && !m.cam.MainMenu.enabled);
		Assert.True(m.rcc.isFlying);
		Assert.Equal(RigidbodyConstraints.FreezeAll, m.body.constraints);
		Assert.False(m.cam.MainJoyStick.activeSelf);
	}

	[Fact]
	public void Job10_CrashEnd_BuildingHitInMode1StopsCarAndShowsCrashMenu()
	{
		MainScene m = Level(1, 1);
		int shown = InterstitialAd.Shown;
		// Hit wraps the building in a collision. The car stops at once (isFlying, FreezeAll), but
		// the crash menu waits.
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Assert.True(m.rcc.isFlying);
		Assert.Equal(RigidbodyConstraints.FreezeAll, m.body.constraints);
		// The crash menu is still off after 149 steps and on by 161, with one interstitial shown.
		Engine.Step(149);
		Assert.False(m.cam.CrashMenu.enabled);
		Engine.Step(12);
		Assert.True(m.cam.CrashMenu.enabled);
		Assert.Equal(shown + 1, InterstitialAd.Shown);
	}

	[Fact]
	public void Job11_LevelComplete_ParkedStillOnFinalParkSavesAndUnlocks()
	{
		MainScene m = Level(1, 1);
		// Standing on finalPark opens the loader. After 103 steps in all, fillAmount reads 1,
		// which Image keeps as its upper bound.
		m.Ground(m.finalPark);
		Engine.Step();
		Assert.True(m.cam.LoaderMenu.enabled);
		Engine.Step(102);
		Assert.Equal(1f, m.drive.loaderTimeImage.fillAmount);
		// Completion saves level 2 as unlocked and as the next level, with a best time of 2 and 3
		// stars. It shows the target 02:55 with the three-star sprite, and the win menu follows
		// within 201 more steps.
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, PlayerPrefs.GetInt("BestTime11"));
		Assert.Equal(3, PlayerPrefs.GetInt("BestStar11"));
		Assert.Equal("02:55", m.cam.targetTimeText.text);
		Assert.Same(m.cam.star3Sprite, m.cam.Star.sprite);
		Assert.False(m.cam.WinnMenu.enabled);
		Engine.Step(201);
		Assert.True(m.cam.WinnMenu.enabled);
	}

	[Fact]
	public void Job12_ChaseCamera_FollowsWidensWithSpeedAndViewsSetTheirValues()
	{
		MainScene m = Level(1);
		// With velocity 20 along z for 300 steps, the camera settles at distance behind the car in
		// the flat plane and at height above it. It faces the car with a field of view of 70.
		m.body.velocity = new Vector3(0, 0, 20);
		Engine.Step(300);
		Transform cam = m.camera.transform;
		Vector3 flat = cam.position - m.car.transform.position;
		Assert.Equal(m.cam.distance, new Vector3(flat.x, 0, flat.z).magnitude, 2);
		Assert.Equal(m.cam.height, flat.y, 1);
		AssertLooksAt(cam, m.car.transform);
		Assert.Equal(70f, m.camera.GetComponent<Camera>().fieldOfView, 3);
		// LeftViewClick sets angle 90, distance 16 and height 8, and greens only AngleImage[2].
		// TopViewClick sets distance 0 and height 18 and greens AngleImage[0].
		m.cam.LeftViewClick();
		Assert.Equal(90, Get<int>(m.cam, "angle"));
		Assert.Equal(new[] { 16f, 8f }, new[] { m.cam.distance, m.cam.height });
		Assert.Equal(new[] { "Black0", "Black1", "Green2", "Black3", "Black4" }, m.cam.AngleImage.Select(i => i.sprite.name));
		m.cam.TopViewClick();
		Assert.Equal(new[] { 0f, 18f }, new[] { m.cam.distance, m.cam.height });
		Assert.Equal("Green0", m.cam.AngleImage[0].sprite.name);
	}

	[Fact]
	public void Job13_Gearbox_ForwardNeutralReverseNeutral()
	{
		MainScene m = Level(1);
		// From gear 5, one click gives gear 0 with NGear off (forward), the forward sprite and a
		// ball pivot y of -0.5.
		m.rcc.currentGear = 5;
		m.cam.GearBoxClick();
		Assert.Equal(0, m.rcc.currentGear);
		Assert.False(m.rcc.NGear);
		Assert.Same(m.cam.ForwardT[1], m.cam.Forward.sprite);
		Assert.Equal(-0.5f, m.cam.GearBallImg.GetComponent<RectTransform>().pivot.y);
		// The cycle continues to neutral, then reverse at gear -1 with forward greyed out, then
		// neutral again with GB 0 and semi-automatic gear on.
		m.cam.GearBoxClick();
		Assert.True(m.rcc.NGear);
		Assert.Same(m.cam.NeutralT[1], m.cam.Neutral.sprite);
		m.cam.GearBoxClick();
		Assert.Equal(-1, m.rcc.currentGear);
		Assert.Same(m.cam.ReverseT[1], m.cam.Reverse.sprite);
		Assert.Same(m.cam.ForwardT[0], m.cam.Forward.sprite);
		m.cam.GearBoxClick();
		Assert.Equal(0, m.cam.GB);
		Assert.True(m.rcc.NGear);
		Assert.True(m.rcc.semiAutomaticGear);
	}

	[Fact]
	public void Job14_PauseAndResume_StopsTimeSwapsMenusAndGivesJoystickBack()
	{
		MainScene m = Level(1);
		m.cam.MainJoyStick.SetActive(true);
		// While paused, the clock text stays the same over 100 steps. The pause canvas replaces
		// the main one, the car is held and the joystick is hidden.
		m.cam.PauseClick();
		string clock = m.cam.textTime.text;
		Engine.Step(100);
		Assert.Equal(clock, m.cam.textTime.text);
		Assert.True(m.cam.PauseMenu.enabled && !m.cam.MainMenu.enabled);
		Assert.True(m.rcc.isFlying && !m.cam.MainJoyStick.activeSelf);
		// Resume restores timeScale 1, the main canvas and the joystick, and the clock moves again
		// within 50 steps.
		m.cam.ResumeClick();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!m.cam.PauseMenu.enabled && m.cam.MainMenu.enabled);
		Assert.True(m.cam.MainJoyStick.activeSelf);
		Engine.Step(50);
		Assert.NotEqual(clock, m.cam.textTime.text);
	}

	[Fact]
	public void Job15_Navigation_LoadsNamedScenesAndOpensLinks()
	{
		// Each handler is checked by the scene name or link it records; from this level,
		// RestartLevelUpGameClick also saves Level 2.
		MainScene m = Level(3);
		m.cam.HomeClick();
		Assert.Equal("Splash", Application.loadedLevelName);
		m.cam.RestartLevelUpGameClick();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		m.cam.LevelClick();
		Assert.Equal("Level", Application.loadedLevelName);
		m.cam.FlyTankClick();
		Assert.Contains("tankflyingsimulator", Engine.OpenedUrl);
		m.cam.MoreGameClick();
		Assert.Contains("developer?id=", Engine.OpenedUrl);
		// Back returns to LevelSelect and moves the AudioListener from the camera back to
		// SoundObject.
		m.play.BackClick();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SoundObject").GetComponent<AudioListener>());
		Assert.Null(m.camera.GetComponent<AudioListener>());
	}

	[Fact]
	public void Job16_SwitchAndReset_ControlMovesBetweenCarAndTruck()
	{
		MainScene m = Level(1);
		// The tags decide which vehicle is driven. Each ChangeCarTruck swaps the camera target and
		// the enabled controller between the two vehicles.
		m.car.tag = "DragCar";
		m.truck.tag = "PlayerCar";
		m.cam.ChangeCarTruck();
		Assert.Same(m.truck.transform, m.cam.car);
		Assert.True(m.truck.GetComponent<RCC_CarControllerV3>().enabled && !m.rcc.enabled);
		m.cam.ChangeCarTruck();
		Assert.Same(m.car.transform, m.cam.car);
		Assert.True(!m.truck.GetComponent<RCC_CarControllerV3>().enabled && m.rcc.enabled);
		// ResetCar keeps the yaw of 30, zeroes pitch and roll, lifts the truck from y 2 to 3 and
		// leaves x at 0 or 1.
		m.truck.transform.position = new Vector3(1, 2, 3);
		m.truck.transform.eulerAngles = new Vector3(20, 30, 40);
		m.cam.ResetCar();
		Vector3 e = m.truck.transform.eulerAngles;
		Assert.Equal(new[] { 0f, 30f, 0f }, new[] { e.x, e.y, e.z }.Select(a => (float)System.Math.Round(a, 3)));
		Assert.Equal(3f, m.truck.transform.position.y, 3);
		Assert.Contains(m.truck.transform.position.x, new[] { 0f, 1f });
	}

	[Fact]
	public void Job17_FlyingCar_OpensTakesOffSteersAndFoldsOnABuilding()
	{
		MainScene m = Level(1);
		// The plane button plays the wing animation and sets the wing flags. A forward speed of 6
		// is then enough to fly: gravity goes off, the trolly joint locks and the third wheel gets
		// 1500 brake torque.
		m.play.planeBTClick();
		Assert.True(m.car.GetComponent<Animation>().IsPlaying("Take 001"));
		Assert.True(DriveMe.IsWingsRotate && Object.FindObjectOfType<RCC_MobileButtons>().isflying);
		m.body.velocity = new Vector3(0, 0, 6);
		Engine.Step();
		Assert.True(DriveMe.IsFlyCar && m.rcc.isFlying && !m.body.useGravity);
		Assert.Equal(ConfigurableJointMotion.Locked, m.drive.trolly.GetComponent<ConfigurableJoint>().angularXMotion);
		Assert.Equal(1500f, m.wheels[2].brakeTorque);
		Assert.True(m.cam.MainJoyStick.activeSelf);
		// Raising the joystick knob to y 3 pitches the car, so after 10 steps eulerAngles.x reads
		// 350, that is -10 degrees.
		m.drive.JoyObject.localPosition = new Vector3(0, 3, 0);
		Engine.Step(10);
		Assert.Equal(350f, m.car.transform.eulerAngles.x, 2);
		// Hitting a building folds the wings by playing Take 001 backwards from its end (speed -1,
		// time = length). It also clears the flight flags, turns gravity back on and shows the red
		// plane icon.
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Assert.False(DriveMe.IsFlyCar || DriveMe.IsWingsRotate || m.rcc.isFlying);
		AnimationState wings = m.car.GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, wings.speed);
		Assert.Equal(wings.length, wings.time);
		Assert.Same(m.drive.planered, m.drive.planeimg.sprite);
		Assert.True(m.body.useGravity);
	}

	[Fact]
	public void Job18_FanCar_TakesOffAt50AndBlowsUpAfterHardBuildingHits()
	{
		BGsound sound = Scenes.Persistent();
		DriveMeForCar fan = FanCar();
		Engine.Step();
		fan.PlaneTakeClick();
		Assert.True(Clicked(sound));
		Rigidbody body = fan.GetComponent<Rigidbody>();
		// A speed of 13 stays on the ground and 14 takes off, so the take-off threshold lies
		// between them.
		body.velocity = new Vector3(0, 0, 13);
		Engine.Step();
		Assert.False(DriveMeForCar.IsFlyCar);
		body.velocity = new Vector3(0, 0, 14);
		Engine.Step();
		Assert.True(DriveMeForCar.IsFlyCar && fan.mainJoyStics.activeSelf && !body.useGravity);
		Collider tower = Surface("Building");
		// Four building hits are sent; after them the car is hidden, smoke shows and a Bomb_Blast
		// clone exists.
		for (int i = 0; i < 4; i++)
		{
			fan.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(tower));
		}
		Assert.True(fan.DestroySmoke[0].activeSelf);
		Assert.False(fan.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Bomb_Blast(Clone)"));
	}

	[Fact]
	public void Job19_PlaneCar_FliesAndWinsAfter100FramesOnParkPlace()
	{
		// Level 2, CarLevel 3 and SUBMODE 1 choose the start position (38.9, 65.42, 257.3) and the
		// icon LevelIconImg[1].
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetInt("CarLevel", 3);
		PlayerPrefs.SetInt("SUBMODE", 1);
		CarPlane p = PlaneCar();
		Engine.Step();
		Assert.Equal(new Vector3(38.9f, 65.42f, 257.3f), p.transform.position);
		p.PlaneTakeClick();
		p.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 14);
		Engine.Step();
		Assert.True(CarPlane.IsFlyCar && p.GetComponent<RCC_CarControllerV3>().isFlying);
		Engine.Step(155);
		// The contact's own collider is the car's Body, so the CITY hit folds the wings and ends
		// flight.
		p.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(Surface("CITY"), Scenes.Add<BoxCollider>("Body", p.transform)));
		AnimationState wings = p.GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, wings.speed);
		Assert.Equal(wings.length, wings.time);
		Assert.True(!CarPlane.IsFlyCar && p.GetComponent<Rigidbody>().useGravity);
		Collider spot = Surface("ParkPlace");
		// All four wheels must rest on ParkPlace. The loader then fills by 0.01 a step, reaching
		// 0.99 after 99 steps, and the 100th step shows the win menu.
		foreach (WheelCollider w in new[] { p.FrontLeftWheel, p.FrontRightWheel, p.RearLeftWheel, p.RearRightWheel })
		{
			w.ground = spot;
		}
		Engine.Step(99);
		Assert.False(p.GameWinnMenu.enabled);
		Assert.Equal(0.99f, p.LoaderScrImg.fillAmount, 3);
		Engine.Step();
		Assert.True(p.GameWinnMenu.enabled && !p.MainMenu.enabled);
		Assert.Equal("05:00", p.WinnTargetTimeTXT.text);
		Assert.Same(p.LevelIconImg[1], p.WiinLevelImg.sprite);
		p.TrollyOpenClick();
		Assert.True(p.TrollyDoor.GetComponent<Animation>().IsPlaying("DoorOpen"));
	}

	[Fact]
	public void Job20_BreakableParts_WingCopyDoorsFreedAndObstacleCrash()
	{
		PlayerPrefs.SetInt("Level", 1);
		CarPlane p = PlaneCar();
		// The wing points back at the plane through DM. ItsMe hides the wing, sets IsMainFan and
		// spawns a loose wing clone, which is gone after 251 steps.
		Fan wing = Scenes.Add<Fan>("Wing", p.transform);
		wing.DM = p;
		wing.Imain = 1;
		wing.Wings = Scenes.Obj("LooseWing");
		HeadParent head = p.gameObject.AddComponent<HeadParent>();
		head.FDoorLeft = Scenes.Add<ConfigurableJoint>("DoorL").gameObject;
		head.FDoorRight = Scenes.Add<ConfigurableJoint>("DoorR").gameObject;
		ChildDestroy bumper = Scenes.Add<ChildDestroy>("Bumper", p.transform);
		bumper.gameObject.AddComponent<BoxCollider>();
		bumper.MyPrefab = Scenes.Obj("LooseBumper");
		Engine.Step();
		Assert.Equal(ConfigurableJointMotion.Locked, head.FDoorLeft.GetComponent<ConfigurableJoint>().angularYMotion);

		wing.ItsMe();
		Assert.True(p.IsMainFan && !wing.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("LooseWing(Clone)"));
		Engine.Step(251);
		Assert.Null(GameObject.Find("LooseWing(Clone)"));

		Collider tower = Surface("Building");
		// The doors start locked on the Y axis. A building hit on the bumper's collider, with 12
		// as the third argument, destroys the bumper, spawns loose bumper and TirePop clones, and
		// frees the right door.
		p.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(tower, bumper.GetComponent<Collider>(), 12));
		Assert.False(bumper);
		Assert.NotNull(GameObject.Find("LooseBumper(Clone)"));
		Assert.NotNull(GameObject.Find("TirePop(Clone)"));
		Assert.Equal(ConfigurableJointMotion.Free, head.FDoorRight.GetComponent<ConfigurableJoint>().angularYMotion);

		// An Obstacle hit opens the crash menu.
		p.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(Surface("Obstacle")));
		Assert.True(p.CrashMenu.enabled);
	}

	[Fact]
	public void Job21_TrafficAndEffects_AiCarTyreWheelWingsAndCameraZone()
	{
		MainScene m = Level(1);
		// The wing flags are static, so earlier tests may have left them set; clearing them keeps
		// the rotor still at y 0 until the flag is set again below.
		DriveMe.IsWingsRotate = CarPlane.IsWingsRotate = false;
		AIFLY ai = Scenes.Add<AIFLY>("AICarGreen");
		ai.gameObject.AddComponent<Animation>();
		TyreBlast tyre = Scenes.Add<Rigidbody>("Tyre").gameObject.AddComponent<TyreBlast>();
		tyre.GetComponent<Rigidbody>().mass = 2;
		WheelCollider wc = Scenes.Add<WheelCollider>("WheelCollider");
		wc.rpm = 100;
		wc.steerAngle = 10;
		WheelAlignment mesh = Scenes.Add<WheelAlignment>("WheelMesh");
		mesh.correspondingCollider = wc;
		WingsRotate wings = Scenes.Add<WingsRotate>("Rotor");
		wings.RotateY = 5;
		// Over 50 steps the AI car reaches z 15, 0.3 a step on average. The tyre's velocity.y of 5
		// on mass 2 means its pushes add up to 10, since AddForce adds force/mass. The wheel mesh
		// turns 600 degrees, what 100 rpm turns in one second (100*360/60).
		Engine.Step(50);
		Assert.Equal(15f, ai.transform.position.z, 2);
		Assert.True(ai.GetComponent<Animation>().IsPlaying("Take 001"));
		Assert.Equal(5f, tyre.GetComponent<Rigidbody>().velocity.y);
		Assert.Equal(600f, mesh.rotationValue, 1);
		float spun = mesh.rotationValue;
		wc.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Step();
		// The mesh's rotation is the collider's rotation, then the spin about x, then the steer
		// angle of 10 about y. Comparing forward vectors avoids failing on equal rotations written
		// with different Euler angles.
		Vector3 expected = wc.transform.rotation * Quaternion.Euler(spun, 10, 0) * Vector3.forward;
		Assert.True((expected - mesh.transform.rotation * Vector3.forward).magnitude < 1e-3f);
		Assert.Equal(0f, wings.transform.eulerAngles.y);
		// The END trigger sends the AI car back to z 0; touching the player car hides it and
		// spawns a blast clone.
		ai.gameObject.SendMessage("OnTriggerEnter", Surface("END"));
		Assert.Equal(0f, ai.transform.position.z);
		ai.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(m.car.GetComponent<Collider>()));
		Assert.False(ai.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("AICarGreenBlast(Clone)"));

		// With the flag on, the rotor turns by RotateY, 5 degrees, each step, so two steps add 10.
		DriveMe.IsWingsRotate = true;
		float turned = wings.transform.eulerAngles.y;
		Engine.Step(2);
		Assert.Equal(turned + 10f, wings.transform.eulerAngles.y, 3);

		TruckCamSettings zone = Scenes.Add<TruckCamSettings>("Zone");
		// The camera zone sets height 4 while the player car is inside and 8 again on exit.
		zone.gameObject.SendMessage("OnTriggerEnter", m.car.GetComponent<Collider>());
		Assert.Equal(4f, m.cam.height);
		zone.gameObject.SendMessage("OnTriggerExit", m.car.GetComponent<Collider>());
		Assert.Equal(8f, m.cam.height);
	}

	[Fact]
	public void Job22_Ads_OneInstanceBannerAndInterstitialsWithSoundRestored()
	{
		// Initialised is static, so the check counts one initialisation from this point on.
		int initialised = Tutela.TutelaSDK.Initialised;
		Scenes.Persistent();
		// A second ads object is added. After one step it is destroyed and reads false, and
		// Instance is the persistent one.
		GoogleMobileAdsDemoScript copy = new GameObject("ForAdd").AddComponent<GoogleMobileAdsDemoScript>();
		Engine.Step();
		GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
		Assert.False(copy);
		Assert.Equal(initialised + 1, Tutela.TutelaSDK.Initialised);
		BannerView banner = Get<BannerView>(ads, "bannerView");
		ads.HideBannerAds();
		Assert.False(banner.IsShown);
		ads.showB();
		Assert.True(banner.IsShown);

		InterstitialAd first = Get<InterstitialAd>(ads, "interstitial");
		float mutedTo = -1;
		// The handler records the volume at the moment the ad opens: it is 0 then, and is restored
		// to 1 after the ad.
		first.AdOpened += (s, e) => mutedTo = AudioListener.volume;
		int shown = InterstitialAd.Shown;
		ads.showI();
		Engine.Step(11);
		Assert.Equal(shown + 1, InterstitialAd.Shown);
		Assert.Equal(0f, mutedTo);
		Assert.Equal(1f, AudioListener.volume);
		// Each shown interstitial is replaced by a new one, and the video interstitial is loaded.
		Assert.NotSame(first, Get<InterstitialAd>(ads, "interstitial"));
		Assert.True(Get<InterstitialAd>(ads, "interstitialVideo").IsLoaded());
	}

	[Fact]
	public void Job23_OnScreenControls_VirtualButtonAndDpadAxes()
	{
		// Null event data is passed, and the button's state is read back through CnInputManager
		// under the name Jump.
		SimpleButton button = Scenes.Add<SimpleButton>("JumpButton");
		Canvas canvas = Scenes.Cnv("Controls");
		Scenes.Add<EventSystem>("EventSystem");
		GameObject pad = Scenes.Obj("Dpad", canvas.transform);
		// Each axis area is 100 wide and centred on x -50 or 50, so x from -100 to 0 is Left and 0
		// to 100 is Right. The multiplier is the value a press gives.
		DpadAxis left = Axis("Left", pad, -50, -1), right = Axis("Right", pad, 50, 1);
		pad.AddComponent<Dpad>().DpadAxis = new[] { left, right };
		pad.AddComponent<DpadInputHelper>();
		Engine.Step();
		button.OnPointerDown(null);
		Assert.True(CnInputManager.GetButton("Jump"));
		button.OnPointerUp(null);
		Assert.False(CnInputManager.GetButton("Jump"));

		// A touch at (60, 10) falls in Right (0..100, -50..50), giving right 1 and left 0. Ending
		// the touch with the same fingerId releases Right, even though the touch ends over Left.
		Input.touches = new[] { new Touch { position = new Vector2(60, 10), fingerId = 3, phase = TouchPhase.Began } };
		Engine.Step();
		Assert.Equal(new[] { 0f, 1f }, new[] { left.Value, right.Value });
		Input.touches = new[] { new Touch { position = new Vector2(-60, 10), fingerId = 3, phase = TouchPhase.Ended } };
		Engine.Step();
		Assert.Equal(0f, right.Value);
		Input.touches = new Touch[0];
		// With no touches, the mouse is read: button 0 down at (-60, -10) presses Left to -1, and
		// button up releases it.
		Input.mousePosition = new Vector3(-60, -10, 0);
		Input.mouseButtonDown = true;
		Engine.Step();
		Assert.Equal(-1f, left.Value);
		Input.mouseButtonDown = false;
		Input.mouseButtonUp = true;
		Engine.Step();
		Assert.Equal(0f, left.Value);
	}

	/// <summary>
	/// Builds one axis area under the pad at position x, 100 by 100 with the default pivot of 0.5,
	/// so it spans x-50 to x+50 and -50 to 50.
	/// </summary>
	static DpadAxis Axis(string name, GameObject pad, float x, float multiplier)
	{
		RectTransform area = Scenes.Obj(name, pad.transform).AddComponent<RectTransform>();
		area.position = new Vector3(x, 0, 0);
		area.sizeDelta = new Vector2(100, 100);
		DpadAxis axis = area.gameObject.AddComponent<DpadAxis>();
		axis.AxisMultiplier = multiplier;
		return axis;
	}
}
