using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void LevelMenu_KeepsAnEarlierSaveAndShowsEachStarRating()
	{
		// This key is seeded so that a save already exists; the menu must then leave unlockLevel1
		// at 0 rather than writing a fresh save.
		PlayerPrefs.SetInt("new123", 3);
		PlayerPrefs.SetInt("UserMode", 3);
		PlayerPrefs.SetInt("unlockLevel3", 3);
		// Star keys join level and mode: with UserMode 3, BestStar13 is level 1 and BestStar23 is
		// level 2, so they fill starImage[0] and starImage[1], and level 3 has no key.
		PlayerPrefs.SetInt("BestStar13", 1);
		PlayerPrefs.SetInt("BestStar23", 3);
		LevelSelect menu = Scenes.LevelMenu();
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel1"));
		Assert.Same(menu.LockOpen[1], menu.lockImage[2].sprite);
		Assert.Same(menu.oneStar, menu.starImage[0].sprite);
		Assert.Same(menu.threeStar, menu.starImage[1].sprite);
		Assert.Null(menu.starImage[2].sprite);
		Assert.Equal("00:00", menu.timeText[2].text);
	}

	[Fact]
	public void Clock_CountsUpInMode2AndAnUnlistedLevelTimesUpAtOnce()
	{
		// Level(1, 2) picks mode 2, where the clock counts up; 50 steps show as 00:01, so 50 steps
		// make one displayed second.
		MainScene m = Level(1, 2);
		Engine.Step(50);
		Assert.Equal("00:01", m.cam.textTime.text);
		// The reset lets a second level be built in the same test.
		Engine.Reset();
		// Level 11 is past the levels the clock knows, so its time is up as soon as the scene
		// starts.
		m = Level(11, 1);
		Assert.True(m.cam.TimesUp.enabled);
	}

	[Fact]
	public void Results_StarThresholdsAndBestStarAndTimeNeverWorsen()
	{
		MainScene m = Level(1, 1);
		// The two private timers are set directly so that setTimeStars can be judged without
		// driving a lap.
		Set(m.cam, "tempTimeIncrese", 50f);
		Set(m.cam, "tempTimeDecrese", 12f);
		m.cam.setTimeStars();
		Assert.Same(m.cam.star3Sprite, m.cam.Star.sprite);
		// The second run is slower and gets fewer stars, yet the best time text keeps 00:50.
		Set(m.cam, "tempTimeIncrese", 80f);
		Set(m.cam, "tempTimeDecrese", 11.9f);
		m.cam.setTimeStars();
		Assert.Same(m.cam.star2Sprite, m.cam.Star.sprite);
		Assert.Equal("00:50", m.cam.yourBestTimeText.text);
		// The third run gets one star but is faster, so BestTime11 drops to 30 while BestStar11
		// stays 3.
		Set(m.cam, "tempTimeIncrese", 30f);
		Set(m.cam, "tempTimeDecrese", 6.9f);
		m.cam.setTimeStars();
		Assert.Same(m.cam.star1Sprite, m.cam.Star.sprite);
		Assert.Equal(3, PlayerPrefs.GetInt("BestStar11"));
		Assert.Equal(30, PlayerPrefs.GetInt("BestTime11"));
	}

	[Fact]
	public void Results_Mode2HasNoTargetAndLevel10UnlocksNothingAndReplaysItself()
	{
		// In mode 2, level 10 has no target time and takes three stars; the check on unlockLevel2
		// shows that nothing is unlocked.
		MainScene m = Level(10, 2);
		m.cam.setTimeStars();
		Assert.Equal("00:00", m.cam.targetTimeText.text);
		Assert.Equal(3, PlayerPrefs.GetInt("BestStar102"));
		Assert.Equal(10, PlayerPrefs.GetInt("Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel2"));
		// Restart keeps Level at 10 and goes through the Loading scene.
		m.cam.RestartLevelUpGameClick();
		Assert.Equal(10, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void Crash_OnlyEndsTheRoundInModes1And2()
	{
		MainScene m = Level(1, 3);
		// In mode 3 the crash is noted through oneTimeCall, but 200 steps later there is still no
		// crash menu and the car is not flying.
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Engine.Step(200);
		Assert.True(m.cam.oneTimeCall);
		Assert.False(m.cam.CrashMenu.enabled || m.rcc.isFlying);
	}

	[Fact]
	public void Loader_MovingOrAWheelOffTheSpotEmptiesIt()
	{
		MainScene m = Level(1);
		m.Ground(m.finalPark);
		// Any speed on the spot keeps the loader menu hidden.
		m.body.velocity = new Vector3(0, 0, 1);
		Engine.Step(2);
		Assert.False(m.cam.LoaderMenu.enabled);
		m.body.velocity = new Vector3(0, 0, 0);
		Engine.Step(30);
		// At rest, 30 steps fill more than a fifth of the loader.
		Assert.True(m.drive.loaderTimeImage.fillAmount > 0.2f);
		// Lifting one wheel off the spot empties the loader at once.
		m.wheels[3].ground = null;
		Engine.Step();
		Assert.Equal(0f, m.drive.loaderTimeImage.fillAmount);
		Assert.False(m.cam.LoaderMenu.enabled);
	}

	[Fact]
	public void FlyingCar_TakeOffNeedsOpenWingsIntactMainWingAnd20Kmh()
	{
		MainScene m = Level(1);
		// At 30 m/s with the wings still closed there is no flight.
		m.body.velocity = new Vector3(0, 0, 30);
		Engine.Step();
		Assert.False(DriveMe.IsFlyCar);
		m.play.planeBTClick();
		// With the wings open, 5.5 m/s is 19.8 km/h, under the 20 km/h take-off speed.
		m.body.velocity = new Vector3(0, 0, 5.5f);
		Engine.Step();
		Assert.False(DriveMe.IsFlyCar);
		// Setting IsMainFan blocks take-off even at 30 m/s.
		m.drive.IsMainFan = true;
		m.body.velocity = new Vector3(0, 0, 30);
		Engine.Step();
		Assert.False(DriveMe.IsFlyCar);
	}

	[Fact]
	public void FlyingCar_AWheelOnTheCityEndsTheFlight()
	{
		MainScene m = Level(1);
		m.play.planeBTClick();
		// 6 m/s is 21.6 km/h, just over the take-off speed.
		m.body.velocity = new Vector3(0, 0, 6);
		Engine.Step(10);
		Assert.True(DriveMe.IsFlyCar);
		// One wheel on a surface tagged CITY ends the flight, takes control back from the joystick
		// and turns the button red.
		m.wheels[1].ground = Surface("CITY");
		Engine.Step();
		Assert.False(DriveMe.IsFlyCar || m.rcc.isFlying || m.cam.MainJoyStick.activeSelf);
		AnimationState wings = m.car.GetComponent<Animation>()["Take 001"];
		// The wings play backward from their end, which folds them.
		Assert.Equal(-1f, wings.speed);
		Assert.Equal(wings.length, wings.time);
		Assert.Same(m.drive.planered, m.drive.planeimg.sprite);
	}

	[Fact]
	public void FlyingCar_FastBuildingHitsSmokeAtThreeAndBlowUpAtFour()
	{
		MainScene m = Level(1, 3);
		// The first hit comes at 8 m/s and the rest at 9 m/s. Smoke shows only after the fourth
		// call in all, and the car is replaced by the blasts after the fifth.
		m.body.velocity = new Vector3(0, 0, 8);
		Engine.Step();
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		m.body.velocity = new Vector3(0, 0, 9);
		Engine.Step();
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Assert.False(m.drive.DestroySmoke[0].activeSelf);
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Assert.True(m.drive.DestroySmoke[0].activeSelf);
		Assert.True(m.car.activeSelf);
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(m.building));
		Assert.False(m.car.activeSelf);
		Assert.NotNull(GameObject.Find("Car_1Blast(Clone)"));
		Assert.NotNull(GameObject.Find("Bomb_Blast(Clone)"));
	}

	[Fact]
	public void FlyingCar_SecondClickFoldsFromTheEndAndWaterFreezesAfterSixSeconds()
	{
		MainScene m = Level(1);
		// A second click folds the wings, locks the trolley joint, stops the fan effects and
		// resets the plane key.
		m.play.planeBTClick();
		m.play.planeBTClick();
		AnimationState wings = m.car.GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, wings.speed);
		Assert.Equal(wings.length, wings.time);
		Assert.Equal(ConfigurableJointMotion.Limited, m.drive.trolly.GetComponent<ConfigurableJoint>().angularYMotion);
		Assert.False(m.drive.IsFan || m.drive.particle[0].activeSelf || Object.FindObjectOfType<RCC_MobileButtons>().isflying);
		Assert.Equal(0, PlayerPrefs.GetInt("plane"));
		// After a hit on Water the body freezes after 300 steps, six seconds at 50 steps per
		// second, and not at 299.
		m.car.SendMessage("OnCollisionEnter", MainScene.Hit(Scenes.Add<BoxCollider>("Water")));
		Engine.Step(299);
		Assert.False(m.body.isKinematic);
		Engine.Step(2);
		Assert.True(m.body.isKinematic);
	}

	[Fact]
	public void FanCar_CityHitAfterTheClimbLandsAndSlowerHitsCountFromCollisionGameOver()
	{
		DriveMeForCar fan = FanCar();
		Engine.Step();
		fan.PlaneTakeClick();
		fan.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 14);
		// 153 steps at 14 m/s after take-off leave the fan car flying with a kinematic body.
		Engine.Step(153);
		Assert.True(DriveMeForCar.IsFlyCar && fan.GetComponent<Rigidbody>().isKinematic);
		Engine.Step(10);
		Collider body = Scenes.Add<BoxCollider>("Body", fan.transform);
		// The CITY hit is reported on a child Body collider, and it lands the car and restores the
		// Mobile controller.
		fan.gameObject.SendMessage("OnCollisionEnter", MainScene.Hit(Surface("CITY"), body));
		Assert.False(DriveMeForCar.IsFlyCar || fan.IsFan || fan.mainJoyStics.activeSelf);
		AnimationState wings = fan.GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, wings.speed);
		Assert.Equal(wings.length, wings.time);
		Assert.Same(fan.planered, fan.planeimg.sprite);
		Assert.Equal(RCC_Settings.ControllerType.Mobile, RCC_Settings.instance.controllerType);
		fan.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 8);
		Engine.Step();
		Collision tower = MainScene.Hit(Surface("Building"));
		// Three direct CollisionGameOver calls at 8 m/s make smoke but leave the car in place.
		for (int i = 0; i < 3; i++)
		{
			fan.CollisionGameOver(tower);
		}
		Assert.True(fan.DestroySmoke[0].activeSelf && fan.gameObject.activeSelf);
	}

	[Fact]
	public void PlaneCar_TimesOutInSubMode2()
	{
		// Sub-mode 2 gives the plane car a time limit, which the loss text shows as 05:00, that is
		// 300 seconds.
		PlayerPrefs.SetInt("SUBMODE", 2);
		PlayerPrefs.SetInt("Level", 1);
		CarPlane p = PlaneCar();
		Engine.Step();
		// 299.97 is one step short of the limit, so the lost menu appears only on the second step.
		Set(p, "TimerCounter", 299.97f);
		Engine.Step();
		Assert.False(p.GameLostMenu.enabled);
		Engine.Step();
		Assert.True(p.GameLostMenu.enabled && !p.CrashMenu.enabled);
		Assert.Equal("05:00", p.LossTargetTimeTXT.text);
		// Once the game is lost, a crash no longer opens the crash menu.
		p.GameCrash();
		Assert.False(p.CrashMenu.enabled);
	}

	[Fact]
	public void PlaneCar_SixBuildingHitsSmokeNineBlowUpAndShedTheWheels()
	{
		PlayerPrefs.SetInt("Level", 1);
		CarPlane p = PlaneCar();
		Engine.Step();
		p.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 9);
		Engine.Step();
		Collision tower = MainScene.Hit(Surface("Building"));
		// Five hits at 9 m/s make no smoke; three more, eight in all, show the second smoke, and
		// the ninth opens the crash menu.
		for (int i = 0; i < 5; i++)
		{
			p.gameObject.SendMessage("OnCollisionEnter", tower);
		}
		Assert.False(p.DestroySmoke[1].activeSelf);
		for (int i = 0; i < 3; i++)
		{
			p.gameObject.SendMessage("OnCollisionEnter", tower);
		}
		Assert.True(p.DestroySmoke[1].activeSelf && !p.CrashMenu.enabled);
		p.gameObject.SendMessage("OnCollisionEnter", tower);
		Assert.True(p.CrashMenu.enabled);
		// The blow-up swaps the tyre for a spawned loose one, and the blast is gone after 251
		// steps.
		Assert.NotNull(GameObject.Find("LooseTyre(Clone)"));
		Assert.Null(GameObject.Find("Tyre"));
		Assert.NotNull(GameObject.Find("Bomb_Blast(Clone)"));
		Engine.Step(251);
		Assert.Null(GameObject.Find("Bomb_Blast(Clone)"));
	}

	[Fact]
	public void WingsRotate_SpinsWhileThePlaneCarsWingsAreOpen()
	{
		PlayerPrefs.SetInt("Level", 1);
		DriveMe.IsWingsRotate = false;
		CarPlane p = PlaneCar();
		WingsRotate rotor = Scenes.Add<WingsRotate>("Rotor", p.transform);
		// With RotateZ at 3, two steps with the wings open turn the rotor 6 degrees, which is 3
		// per step.
		rotor.RotateZ = 3;
		Engine.Step();
		p.PlaneTakeClick();
		Engine.Step(2);
		Assert.Equal(6f, rotor.transform.localEulerAngles.z, 3);
		Assert.True(p.AfterBurnerArray[0].activeSelf);
		// After the wings close, two more steps leave the angle at 6.
		p.PlaneTakeClick();
		Engine.Step(2);
		Assert.Equal(6f, rotor.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void Truck2_WaitsForEveryWheelWhateverWheelLandsFirst()
	{
		MainScene m = Level(1);
		Truck2 parked = Scenes.Add<Truck2>("Car_2");
		parked.WheelColl = new[] { Scenes.Add<WheelCollider>("W1"), Scenes.Add<WheelCollider>("W2") };
		parked.Car = Scenes.Obj("LoadedCar");
		parked.CarPlane = Scenes.Obj("DrivenCar");
		parked.DownFlore = m.cam.DownFlore;
		Engine.Step();
		// One wheel on ParkPlace3 is not enough; the loaded car swaps in only when every wheel in
		// WheelColl is there.
		parked.WheelColl[0].ground = Surface("ParkPlace3");
		Engine.Step();
		Assert.True(parked.gameObject.activeSelf && !parked.Car.activeSelf);
		parked.WheelColl[1].ground = Surface("ParkPlace3");
		Engine.Step();
		Assert.True(parked.Car.activeSelf && !parked.gameObject.activeSelf);
		// After the swap the floor animation is not playing and the camera follows the level car
		// again.
		Assert.False(m.cam.DownFlore.IsPlaying("secondFloreCloseAnim"));
		Assert.Same(m.car.transform, m.cam.car);
	}

	[Fact]
	public void PauseWithoutJoystick_ResumeGivesControlBack()
	{
		MainScene m = Level(1);
		m.cam.PauseClick();
		m.cam.ResumeClick();
		// Resuming clears the flying flag and leaves the joystick hidden.
		Assert.False(m.rcc.isFlying || m.cam.MainJoyStick.activeSelf);
	}

	[Fact]
	public void Views_UseCarDistancesForADragCar()
	{
		MainScene m = Level(1);
		// The DragCar tag makes the views use distance 5 and height 2.
		m.car.tag = "DragCar";
		m.cam.RightViewClick();
		// Right view is -90, up view 180 and down view 0, and the second angle icon turns green.
		Assert.Equal(-90, Get<int>(m.cam, "angle"));
		Assert.Equal(new[] { 5f, 2f }, new[] { m.cam.distance, m.cam.height });
		m.cam.UpViewClick();
		Assert.Equal(180, Get<int>(m.cam, "angle"));
		m.cam.DownViewClick();
		Assert.Equal(0, Get<int>(m.cam, "angle"));
		Assert.Equal("Green1", m.cam.AngleImage[1].sprite.name);
	}

	[Fact]
	public void Checkpoints_PastTheLastTheArrowPointsAtTheSpot()
	{
		MainScene m = Level(1);
		ArrowScript arrow = Scenes.Add<ArrowScript>("Arrow", m.car.transform);
		arrow.Indecation = m.finalPark.transform;
		// Passing all four points leaves forArrow at 5, and the arrow turns to the final spot.
		for (int k = 1; k <= 4; k++)
		{
			GameObject.Find("Point" + k).SendMessage("OnTriggerEnter", m.car.GetComponent<Collider>());
		}
		m.play.ShowNextPoint();
		Engine.Step();
		Assert.Equal(5, m.play.forArrow);
		AssertLooksAt(arrow.transform, m.finalPark.transform);
	}

	[Fact]
	public void ArrowLevel_ShowsTheLevelsSpotSizedForTheCar()
	{
		// CarLevel 2 picks the second spot; the car is shown, and the spot is scaled for CAR 3 and
		// aimed at.
		PlayerPrefs.SetInt("CarLevel", 2);
		PlayerPrefs.SetInt("CAR", 3);
		ArrowLevel arrow = Scenes.Add<ArrowLevel>("Arrow");
		arrow.LevelPark = new[] { Scenes.Obj("Spot1"), Scenes.Obj("Spot2") };
		arrow.VehiclePark = new[] { Scenes.Obj("Car1"), Scenes.Obj("Car2") };
		arrow.LevelPark[1].transform.position = new Vector3(5, 0, 5);
		arrow.VehiclePark[1].SetActive(false);
		Engine.Step();
		Assert.True(arrow.VehiclePark[1].activeSelf);
		Assert.Equal(new Vector3(0.2f, 0.7f, 0.4f), arrow.LevelPark[1].transform.localScale);
		AssertLooksAt(arrow.transform, arrow.LevelPark[1].transform);
	}

	[Fact]
	public void Sky_EachSkyboxComesWithItsOwnFog()
	{
		MainScene m = Level(1);
		// The expected fog red for each skybox, in the order of play.skyBox; 60 random changes
		// check each skybox against its own entry.
		float[] reds = { 0.20784f, 0.23921f, 0.6196f, 66f / 255f, 126f / 255f, 7f / 255f };
		for (int i = 0; i < 60; i++)
		{
			m.play.changeSkyBox();
			Assert.Equal(reds[System.Array.IndexOf(m.play.skyBox, RenderSettings.skybox)], RenderSettings.fogColor.r);
		}
	}

	[Fact]
	public void Ads_AnInterstitialNotLoadedIsRequestedAgainNotShown()
	{
		Scenes.Persistent();
		Engine.Step();
		GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
		InterstitialAd video = Get<InterstitialAd>(ads, "interstitialVideo");
		// Destroying the loaded video makes showIV ask for a new one instead of showing; after 11
		// steps a new, loaded instance is in the field.
		video.Destroy();
		int shown = InterstitialAd.Shown;
		ads.showIV();
		Engine.Step(11);
		Assert.Equal(shown, InterstitialAd.Shown);
		Assert.True(Get<InterstitialAd>(ads, "interstitialVideo").IsLoaded());
		Assert.NotSame(video, Get<InterstitialAd>(ads, "interstitialVideo"));
	}

	[Fact]
	public void Controls_OnlyThePressingPointerFreesAnAxisAndADisabledButtonIsGone()
	{
		DpadAxis axis = Scenes.Add<DpadAxis>("Axis");
		axis.AxisMultiplier = -1;
		// Pointer 4 presses the axis; a release from pointer 7 keeps -1, and only pointer 4 frees
		// it.
		axis.Press(new Vector2(0, 0), null, 4);
		axis.TryRelease(7);
		Assert.Equal(-1f, axis.Value);
		axis.TryRelease(4);
		Assert.Equal(0f, axis.Value);

		SimpleButton button = Scenes.Add<SimpleButton>("Fire");
		button.ButtonName = "Fire";
		Engine.Step();
		button.OnPointerDown(null);
		// Disabling the held button drops it from CnInputManager, and enabling it again brings the
		// press back.
		button.enabled = false;
		Assert.False(CnInputManager.GetButton("Fire"));
		button.enabled = true;
		Assert.True(CnInputManager.GetButton("Fire"));
	}
}
