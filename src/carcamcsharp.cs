/*
 * Runs a chase camera and the level flow for a scene where the vehicles listed for the current
 * level are activated in turn. The last vehicle is tagged PlayerCar and has the trailer's physics
 * switched on. Start reads level and mode from PlayerPrefs, picks the level's vehicle list,
 * activates the first vehicle and sets a time limit. Update then counts that time down or up,
 * while LateUpdate and FixedUpdate keep the camera orbiting the current car with speed-based zoom.
 * Buttons change view, gear, pause state or scene, and setTimeStars saves best time, stars and
 * unlock progress; the oneTimeCall flag freezes the clock once the run ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class carcamcsharp : MonoBehaviour
{
	/// <summary>
	/// Parts that get a convex MeshCollider in Start; finalTruckGetCommand destroys those colliders
	/// again.
	/// </summary>
	public Transform[] R;
	public Transform Trailer;
	public Animation OpenGate;
	/// <summary>
	/// distance and height set how far behind and above the target the camera sits. setNextCar, the
	/// view buttons and GameOverAccident overwrite them at runtime.
	/// </summary>
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	/// <summary>
	/// FOV gain per unit of speed: FixedUpdate sets fieldOfView to DefaultFOV plus speed times this
	/// value.
	/// </summary>
	public float zoomRacio = 0.5f;
	public float DefaultFOV = 60.0f;
	public Transform car;

	public Transform[] Level1Car;
	public Transform[] Level2Car;
	public Transform[] Level3Car;
	public Transform[] Level4Car;
	public Transform[] Level5Car;
	public Transform[] Level6Car;
	public Transform[] Level7Car;
	public Transform[] Level8Car;
	public Transform[] Level9Car;
	public Transform[] Level10Car;
	public Transform[] Level11Car;
	public Transform[] Level12Car;
	public Transform[] Level13Car;
	public Transform[] Level14Car;
	public Transform[] Level15Car;
	public Transform[] Level16Car;
	public Transform[] Level17Car;
	public Transform[] Level18Car;
	public Transform[] Level19Car;
	public Transform[] Level20Car;



	/// <summary>
	/// Working list for the current level, filled by levelCarSet from the matching LevelNCar array.
	/// It must be filled before CamSeting reads its length.
	/// </summary>
	public Transform[] LevelCar;

	/// <summary>
	/// Only the y component is used: the target's yaw, written in FixedUpdate and read in
	/// LateUpdate.
	/// </summary>
	private Vector3 rotationVector;
	private float wantedAngel;
	/// <summary>
	/// Yaw offset in degrees added to the target's yaw. The view buttons set 0, 90, 180 or -90, and
	/// GameOverAccident sets 90.
	/// </summary>
	private int angle;


	/// <summary>
	/// Multiplies both damping rates in LateUpdate. GameOverAccident drops it to 0.1, which makes
	/// the camera drift ten times slower.
	/// </summary>
	public float speed = 1f;
	public bool camfront = false;

	public Canvas MainMenu;
	public Canvas PauseMenu;
	public Canvas CrashMenu;
	public Canvas TimesUp;
	public Canvas WinnMenu;
	public Canvas LoaderMenu;

	public float myHeight = 0.0f;
	/// <summary>
	/// When true, FixedUpdate adds 90 degrees to the target yaw. setNextCar resets it to false.
	/// </summary>
	public bool getStarted;
	public bool getStartedTruck;

	//control 
	public Image GearBallImg;
	public Image TrolyDoorBT;
	public Image TruckCarBT;
	public Image Forward;
	public Image Reverse;
	public Image Neutral;
	public Sprite[] ForwardT;
	public Sprite[] ReverseT;
	public Sprite[] NeutralT;
	/// <summary>
	/// Gear button state: 0 and 1 are neutral, 2 is forward and 3 is reverse. GearBoxClick steps
	/// through them in the order 0, 2, 1, 3, 0.
	/// </summary>
	public int GB;
	public GameObject MainJoyStick;
	/// <summary>
	/// Set to 1 when pause or time-up hides the joystick, so ResumeClick knows to show it again.
	/// </summary>
	private int JoyIndex;
	/// <summary>
	/// Index into LevelCar of the vehicle being driven. setNextCar advances it until it reaches the
	/// last entry.
	/// </summary>
	private int CurentCar;
	private int tempLevel;
	private int tempMode;
	private bool IsTruck;

	//ANGLE
	public Image[] AngleImage;
	public Sprite[] BlackAngleSpr;
	public Sprite[] GreenAngleSpr;

	//***find Drag CAR
	private GameObject dragCar;
	private Truck2 truck2;
	/// <summary>
	/// Looks up the object tagged DragCar and caches its Truck2 component. truck2 stays null if no
	/// such object exists.
	/// </summary>
	private void findDragCarObj()
	{
		dragCar=GameObject.FindGameObjectWithTag("DragCar");	
		if(dragCar)
		{
			truck2=dragCar.GetComponent<Truck2>();
		}
	}
	///////*************FLORE DOWN
	public Animation DownFlore;
	/// <summary>
	/// Counts setNextCar calls that activated a non-final vehicle. On level 10, setNextCar reads it
	/// to decide when to replay the floor animation.
	/// </summary>
	private int intForDownCall;

	private void Start () 
	{
		// Enables the clock in Update and arms the single-use guard in GameOverAccident.
		oneTimeCall=true;	
		AudioListener.volume=1.0f;
		ForSound=GameObject.Find("SoundObject");
		if(ForSound)
		{
		BGS=ForSound.GetComponent<BGsound>();
		}
	
	//FLORE DOWN
		intForDownCall=0;
	//MENUS
		PauseMenu.enabled=false;
		CrashMenu.enabled=false;
		WinnMenu.enabled=false;
		LoaderMenu.enabled=false;
		TimesUp.enabled=false;
	
	// Truck CAR INIT = turn off

		for(int i=0;i<R.Length;i++)
		{
				// Gives each R part a convex collider while the trailer is held kinematic.
				// finalTruckGetCommand removes these colliders again.
				R[i].gameObject.AddComponent<MeshCollider>().convex=true;
		}
		// The trailer and its parent are frozen and the trailer's box collider is off until the
		// last vehicle is reached.
		Trailer.GetComponent<Rigidbody>().isKinematic=true;
		Trailer.GetComponent<BoxCollider>().enabled=false;
		Trailer.parent.GetComponent<Rigidbody>().isKinematic=true;
		
	
	GB=0;	
	// Level and mode come from PlayerPrefs, where an unset key reads as 0. Every level- and
	// mode-based branch below keys off these two values.
	tempLevel=PlayerPrefs.GetInt("Level");
	tempMode=PlayerPrefs.GetInt("UserMode");
	CurentCar=0;
	StartCoroutine("Animplay");
	// Order matters: levelCarSet fills LevelCar before CamSeting reads LevelCar.Length, and
	// tempLevel must be read before setTargetTime uses it.
	levelCarSet();
	getStarted=false;
	getStartedTruck=false;
	CamSeting();
	setTargetTime();
	// Starts the first car in neutral, matching GB = 0.
	car.GetComponent<RCC_CarControllerV3>().NGear=true;

	}

	/// <summary>
	/// Waits 0.2 s, then plays the floor animation on levels 1, 2, 5, 6, 8, 9 and 10 only.
	/// </summary>
	private IEnumerator Animplay()
	{
		yield return new WaitForSeconds(0.2f);
		if(tempLevel==1 || tempLevel==2 || tempLevel==5 || tempLevel==6 || tempLevel==8 || tempLevel==9 || tempLevel== 10)
		{
			DownFlore.Play("secondFloreAnim");
		}

		StopCoroutine("Animplay");
	}
	private void ClickSound()
	{
		if(BGS)
		{
		BGS.BTEffect();
		}
	}
	/// <summary>
	/// Finds the object named ForAdd and calls showI on its ad component. Nothing happens if the
	/// object or the component is missing.
	/// </summary>
	public void AddDisplay()
	{
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
				GoogleMobileAdsDemoScript scripting=go.GetComponent<GoogleMobileAdsDemoScript>();
			if(scripting)
			{
			scripting.showI();
			}
		}
	}
	private void Update () 
	{
			 // The clock runs only while oneTimeCall is true, so it freezes after time-up or a
			 // crash.
			 if(oneTimeCall==true)
			 {
			 	if(tempMode== 1 || tempMode==3)
			 	{
			 		// Modes 1 and 3 count down from the level's limit. For example, 175 s left
			 		// shows 02:55, and the first frame below zero calls GameOverTimesUp.
			 		if(tempTimeDecrese<0)
			 		{
			 		GameOverTimesUp();
			 		}else
			 		{
			 		
			 		tempTimeIncrese+=Time.deltaTime;
			 		tempTimeDecrese-=Time.deltaTime;
			 		// The float is cast to int before the division, so 130.9 s becomes 130, then 2
			 		// minutes and 10 seconds.
			 		minute=(int)tempTimeDecrese/60;
			 		second=(int)tempTimeDecrese%60;
			 		textTime.text=(minute).ToString("00")+ ":" + (second).ToString("00");
			 		}
			 	}else if(tempMode==2 || tempMode==4)
			 	{
			 		// Modes 2 and 4 only count elapsed time, so they have no time-up.
			 		tempTimeIncrese+=Time.deltaTime;
			 		minute=(int)tempTimeIncrese/60;
			 		second=(int)tempTimeIncrese%60;
			 		textTime.text=(minute).ToString("00")+ ":" + (second).ToString("00");
			 	}
			 }
	}



	/// <summary>
	/// Ends the run when the countdown expires. It stops the clock, mutes audio, swaps the main
	/// canvas for TimesUp, sets isFlying on both tagged cars and locks the player car's Rigidbody.
	/// </summary>
	private void GameOverTimesUp()
	{
		oneTimeCall=false;
		AudioListener.volume=0;
		TimesUp.enabled=true;
		MainMenu.enabled=false;
		GameObject d=GameObject.FindGameObjectWithTag("DragCar");
		if(d)
		{
		RCC_CarControllerV3 carController1=d.GetComponent<RCC_CarControllerV3>();
		if(carController1)
		{
		carController1.isFlying=true;
		}
		}
		GameObject p=GameObject.FindWithTag("PlayerCar");
		if(p)
		{
		RCC_CarControllerV3 carController=p.GetComponent<RCC_CarControllerV3>();
		if(carController)
		{
		carController.isFlying=true;
		}
		p.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
		}
		AddDisplay();
		// Remembers that the joystick was visible, so ResumeClick can restore it.
		if(MainJoyStick.activeSelf==true)
		{
		JoyIndex=1;
		MainJoyStick.SetActive(false);
		}
	}



	/// <summary>
	/// Crash ending, run as a coroutine. The oneTimeCall check stops a second start from repeating
	/// it, and because the flag is cleared before the 3 s wait, the clock also halts at once.
	/// </summary>
	public IEnumerator GameOverAccident()
	{
		if(oneTimeCall==true)
		{
			// Swings the camera to the side and up to 25 units above the car, at one tenth of the
			// usual follow rate.
			angle=90; height=25; speed=0.1f;
			AudioListener.volume=0;
			MainMenu.enabled=false;
		
			GameObject d=GameObject.FindGameObjectWithTag("DragCar");
			if(d)
			{
			RCC_CarControllerV3 carController1=d.GetComponent<RCC_CarControllerV3>();
			if(carController1)
			{
			carController1.isFlying=true;
			}
			}
			GameObject p=GameObject.FindWithTag("PlayerCar");
			if(p)
			{
			RCC_CarControllerV3 carController=p.GetComponent<RCC_CarControllerV3>();
			if(carController)
			{
			carController.isFlying=true;
			}
			p.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
			}
		
			oneTimeCall=false;
			// This is scaled time, so the crash menu waits longer if timeScale is below 1.
			yield return new WaitForSeconds(3);
			AddDisplay();
			CrashMenu.enabled=true;	
			StopCoroutine("GameOverAccident");
		}

	}

	//*****************Star Rating Management
	public Text textTime;
	/// <summary>
	/// Time limit in seconds per level; for example, 175 is 2:55. Levels outside 1 to 10 keep the
	/// field's current value. tempTimeGiven keeps a copy, because Update consumes tempTimeDecrese.
	/// </summary>
	private void setTargetTime()
	{
			if(tempLevel==1)
		{
			tempTimeDecrese=175;
		}else if(tempLevel==2)
		{
			tempTimeDecrese=240;
		}else if(tempLevel==3)
		{	
			tempTimeDecrese=220;
		}else if(tempLevel==4)
		{
			tempTimeDecrese=270;
		}else if(tempLevel==5)
		{
			tempTimeDecrese=340;
		}else if(tempLevel==6)
		{
			tempTimeDecrese=370;
		}else if(tempLevel==7)
		{
			tempTimeDecrese=530;
		}else if(tempLevel==8)
		{
			tempTimeDecrese=550;
		}else if(tempLevel==9)
		{
			tempTimeDecrese=680;
		}else if(tempLevel==10)
		{
			tempTimeDecrese=780;
		}
		tempTimeGiven=tempTimeDecrese;
	}
	private int minute;
	private int second;
	private int milisecond;
	/// <summary>
	/// tempTimeDecrese is the remaining time and tempTimeIncrese the elapsed time, both in seconds.
	/// tempTimeGiven is the original limit shown as the target.
	/// </summary>
	private float tempTimeDecrese;
	private float tempTimeIncrese;
	private float tempTimeGiven;
	/// <summary>
	/// True while the run is live. GameOverTimesUp and GameOverAccident clear it.
	/// </summary>
	public bool oneTimeCall;
	public Text yourTimeText;
	public Text targetTimeText;
	public Text yourBestTimeText;
	public Image Star;
	public Sprite star1Sprite;
	public Sprite star2Sprite;
	public Sprite star3Sprite;
	/// <summary>
	/// Fills the results panel, then saves best time, stars and the next level, in that order.
	/// Modes 2 and 4 show 00:00 as the target because they have no limit.
	/// </summary>
	public void setTimeStars()
	{
		if(tempMode== 1 || tempMode==3)
			 	{
	//Your Time
		minute=(int)tempTimeIncrese/60;
		second=(int)tempTimeIncrese%60;
		yourTimeText.text=(minute).ToString("00")+ ":" + (second).ToString("00");
	//Target Time
		minute=(int)tempTimeGiven/60;
		second=(int)tempTimeGiven%60;
		targetTimeText.text=(minute).ToString("00")+ ":" + (second).ToString("00");
	
		setBestTime();
		setStar();
		setLevelUp();
		}else if(tempMode==2 || tempMode==4)
		{
	//Your Time
		minute=(int)tempTimeIncrese/60;
		second=(int)tempTimeIncrese%60;
		yourTimeText.text=(minute).ToString("00")+ ":" + (second).ToString("00");
	
	//Target Time
		minute=0;
		second=0;
		targetTimeText.text=(minute).ToString("00")+ ":" + (second).ToString("00");
	
		setBestTime();
		setStar();
		setLevelUp();
		}
	}

	/// <summary>
	/// The key is built from level and mode, so level 3 in mode 1 uses "BestTime31". A stored 0
	/// counts as no record. Elapsed time is truncated to whole seconds, so 95.7 s saves 95 and
	/// shows 01:35.
	/// </summary>
	private void setBestTime()
	{
		//Time
		string textbest="BestTime"+tempLevel+tempMode;
		int bestTimeInt= PlayerPrefs.GetInt(textbest);
		// The loop only matches when tempLevel is between 1 and 10. Other levels save nothing and
		// just display whatever is stored.
		for(int i=1; i<=10; i++)
			{
				if(i==tempLevel)
				{
					if(bestTimeInt == 0)
					{
						PlayerPrefs.SetInt(textbest,(int)tempTimeIncrese);
					}else
					{
						if(tempTimeIncrese<bestTimeInt)
						{
						PlayerPrefs.SetInt(textbest,(int)tempTimeIncrese);
						}
					}
				}
		
			}
		bestTimeInt = PlayerPrefs.GetInt(textbest);
		minute=bestTimeInt/60;
		second=bestTimeInt%60;
		yourBestTimeText.text=(minute).ToString("00")+ ":" + (second).ToString("00");
	}

	/// <summary>
	/// Stars come from the seconds still left, with the same thresholds on every level: 12 or more
	/// gives 3, 7 to just under 12 gives 2, and less gives 1. With 10.5 s left the result is 2. A
	/// level outside 1 to 10 leaves 0, which shows the one-star sprite.
	/// </summary>
	private void setStar()
	{
		string textbest="BestStar"+tempLevel+tempMode;
		int bestStarInt= PlayerPrefs.GetInt(textbest);
		int curentStarInt=0;
			if(tempLevel==1)
			{
		
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==2)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==3)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==4)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==5)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==6)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==7)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==8)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}else if(tempLevel==9)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}
			else if(tempLevel==10)
			{
					if(tempTimeDecrese>=12)
					{
						curentStarInt=3;
					}else if(tempTimeDecrese>=7)
					{
						curentStarInt=2;
					}else
					{
						curentStarInt=1;
					}
			}
			if(curentStarInt==3)
			{
				Star.sprite=star3Sprite;
			}else if(curentStarInt==2)
			{
				Star.sprite=star2Sprite;
			}else
			{
				Star.sprite=star1Sprite;
			}
			// Only a higher star count replaces the stored best for this level and mode.
			if(curentStarInt>bestStarInt)
			{
						PlayerPrefs.SetInt(textbest,curentStarInt);
			}
	}

	/// <summary>
	/// Writes the next level into "Level" so the Loading scene opens it. It also raises the
	/// per-mode unlock mark only if it is lower. Level 10 returns before touching either key.
	/// </summary>
	private void setLevelUp()
	{
		//***unlock next level MODE
		int unlockLevel= PlayerPrefs.GetInt("unlockLevel"+tempMode);
		if(tempLevel==10)
		{
			return;
		}else
		{
				PlayerPrefs.SetInt("Level",tempLevel+1);
		}
			if(tempLevel+1 > unlockLevel)
			{
			PlayerPrefs.SetInt("unlockLevel"+tempMode,tempLevel+1);
			}
	}


	/// <summary>
	/// Copies the element references of the LevelNCar array for levels 1 to 20 into a new LevelCar
	/// array. Any other level leaves LevelCar as it was.
	/// </summary>
	private void levelCarSet()
	{

		if(tempLevel==1)
			{
		
				LevelCar=new Transform[Level1Car.Length];
				for(int i=0; i<LevelCar.Length;i++)
				{
				LevelCar[i]=Level1Car[i];
				}
			}else if(tempLevel==2)
			{
				LevelCar=new Transform[Level2Car.Length];
				for(int j=0; j<LevelCar.Length; j++)
				{
				LevelCar[j]=Level2Car[j];
				}
			}else if(tempLevel==3)
			{
				LevelCar=new Transform[Level3Car.Length];
				for(int k=0; k<LevelCar.Length; k++)
				{
				LevelCar[k]=Level3Car[k];
				}
			}else if(tempLevel==4)
			{
				LevelCar=new Transform[Level4Car.Length];
				for(int l=0; l<LevelCar.Length; l++)
				{
				LevelCar[l]=Level4Car[l];
				}
			}else if(tempLevel==5)
			{
				LevelCar=new Transform[Level5Car.Length];
				for(int a=0; a<LevelCar.Length; a++)
				{
				LevelCar[a]=Level5Car[a];
				}	
			}else if(tempLevel==6)
			{
				LevelCar=new Transform[Level6Car.Length];
				for(int b=0; b<LevelCar.Length; b++)
				{
				LevelCar[b]=Level6Car[b];
				}
			}else if(tempLevel==7)
			{
				LevelCar=new Transform[Level7Car.Length];
				for(int c=0; c<LevelCar.Length; c++)
				{
				LevelCar[c]=Level7Car[c];
				}
			}else if(tempLevel==8)
			{
				LevelCar=new Transform[Level8Car.Length];
				for(int d=0; d<LevelCar.Length; d++)
				{
				LevelCar[d]=Level8Car[d];
				}
			}else if(tempLevel==9)
			{
				LevelCar=new Transform[Level9Car.Length];
				for(int e=0; e<LevelCar.Length; e++)
				{
				LevelCar[e]=Level9Car[e];
				}
			}else if(tempLevel==10)
			{
				LevelCar=new Transform[Level10Car.Length];
				for(int f=0; f<LevelCar.Length; f++)
				{
				LevelCar[f]=Level10Car[f];
				}
			}else if(tempLevel==11)
			{
				LevelCar=new Transform[Level11Car.Length];
				for(int g=0; g<LevelCar.Length; g++)
				{
				LevelCar[g]=Level11Car[g];
				}
			}else if(tempLevel==12)
			{
				LevelCar=new Transform[Level12Car.Length];
				for(int h=0; h<LevelCar.Length; h++)
				{
				LevelCar[h]=Level12Car[h];
				}
			}else if(tempLevel==13)
			{
				LevelCar=new Transform[Level13Car.Length];
				for(int i1=0; i1<LevelCar.Length; i1++)
				{
				LevelCar[i1]=Level13Car[i1];
				}
			}else if(tempLevel==14)
			{
				LevelCar=new Transform[Level14Car.Length];
				for(int j1=0; j1<LevelCar.Length; j1++)
				{
				LevelCar[j1]=Level14Car[j1];
				}
			}else if(tempLevel==15)
			{
				LevelCar=new Transform[Level15Car.Length];
				for(int k1=0; k1<LevelCar.Length; k1++)
				{
				LevelCar[k1]=Level15Car[k1];
				}
			}else if(tempLevel==16)
			{
				LevelCar=new Transform[Level16Car.Length];
				for(int l1=0; l1<LevelCar.Length; l1++)
				{
				LevelCar[l1]=Level16Car[l1];
				}
			}else if(tempLevel==17)
			{
				LevelCar=new Transform[Level17Car.Length];
				for(int a1=0; a1<LevelCar.Length; a1++)
				{
				LevelCar[a1]=Level17Car[a1];
				}	
			}else if(tempLevel==18)
			{
				LevelCar=new Transform[Level18Car.Length];
				for(int b1=0; b1<LevelCar.Length; b1++)
				{
				LevelCar[b1]=Level18Car[b1];
				}
			}else if(tempLevel==19)
			{
				LevelCar=new Transform[Level19Car.Length];
				for(int c1=0; c1<LevelCar.Length; c1++)
				{
				LevelCar[c1]=Level19Car[c1];
				}
			}else if(tempLevel==20)
			{
				LevelCar=new Transform[Level20Car.Length];
				for(int d1=0; d1<LevelCar.Length; d1++)
				{
				LevelCar[d1]=Level20Car[d1];
				}
			}



	
	}

	//TAP#1 In start

	public void CamSeting()
	{
		// Passes the vehicle count so setNextCar can tell whether the current index is the last
		// one.
		setNextCar(LevelCar.Length);
	}

	/// <summary>
	/// Switches the trailer from a frozen prop to live physics: it removes the colliders added in
	/// Start, enables the trailer's collider and makes both bodies non-kinematic, then plays the
	/// gate animation.
	/// </summary>
	private void finalTruckGetCommand()
	{
	//TAP#1
		for(int i=0;i<R.Length;i++)
		{
				Destroy(R[i].gameObject.GetComponent<MeshCollider>());
		}
		Trailer.GetComponent<Rigidbody>().isKinematic=false;
		Trailer.GetComponent<BoxCollider>().enabled=true;
		Trailer.parent.GetComponent<Rigidbody>().isKinematic=false;
	////TAP#3/////The back door closing animation of cargo truck.....
		OpenGate.Play("closeTruckPi6u");

	
	}

	/// <summary>
	/// Any vehicle before the last becomes the camera target at a close framing, with height 2 and
	/// distance 5, and the index advances. At the last index, or when the list holds one vehicle,
	/// the target is the final vehicle, tagged PlayerCar, at height 8 and distance 16. With three
	/// vehicles, the first call picks index 0 and leaves CurentCar at 1.
	/// </summary>
	private void setNextCar(int totalCar)
	{
		if(CurentCar>=0 && CurentCar < totalCar-1)
		{
			// && binds tighter than ||, so this plays on every pass for level 8, but on level 10
			// only when intForDownCall is 1.
			if(tempLevel==8 || tempLevel==10 && intForDownCall==1)
			{
				DownFlore.Play("secondFloreAnim");
			}
			intForDownCall++;
			getStarted=false;

			car = LevelCar[CurentCar].transform;
			RCC_Settings.instance.controllerType=RCC_Settings.ControllerType.Mobile;
			LevelCar[CurentCar].gameObject.SetActive(true);
			height=2;
			distance=5;
			CurentCar++;
		}else
		{
			getStarted=false;
			finalTruckGetCommand();
			car = LevelCar[CurentCar].transform;
			car.gameObject.tag="PlayerCar";
			car.gameObject.GetComponent<RCC_CarControllerV3>().isFlying=false;
			height=8;
			distance=16;
		}
	}

	/// <summary>
	/// Damps yaw and height toward their targets each frame, places the camera distance units back
	/// along that yaw, replaces its y with the damped height and aims at the car. A distance of 0
	/// puts the camera straight above the car.
	/// </summary>
	private void LateUpdate()
	{
	
		wantedAngel=rotationVector.y+angle;
		float wantedHeight = car.position.y + height;
		float currentAngel = transform.localEulerAngles.y;
		myHeight = transform.position.y;
	
	
		// The lerp factor scales with frame time and speed; for example, 3 × 0.02 × 1 gives 0.06
		// of the gap per frame.
		currentAngel = Mathf.LerpAngle (currentAngel, wantedAngel, rotationDamping * Time.deltaTime*speed);
		myHeight = Mathf.Lerp (myHeight, wantedHeight, heightDamping * Time.deltaTime*speed);
	
		Quaternion currentRotation = Quaternion.Euler (0, currentAngel, 0);
	
		transform.position = car.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x,myHeight,transform.position.z);
		transform.LookAt (car);
	}


	private void FixedUpdate()
	{
		if(getStarted==true)
		{	
		// Reads yaw and speed in the physics step, so LateUpdate follows the body's latest pose.
		rotationVector.y = car.eulerAngles.y+90;
		}else
		{
		rotationVector.y = car.eulerAngles.y;	
		}

		float acc =  car.GetComponent<Rigidbody>().velocity.magnitude;
		// Field of view widens with speed; for example, 60 + 20 m/s × 0.5 gives 70.
		GetComponent<Camera>().fieldOfView = DefaultFOV + acc*zoomRacio;
	}




	/// <summary>
	/// Top view: angle 0 and distance 0, with height 18 over a PlayerCar and 7 over other vehicles.
	/// This and the four view methods below first grey all five angle buttons, then highlight their
	/// own.
	/// </summary>
	public void TopViewClick()
	{	
			ClickSound();
			angle=0;
		
			if(car.gameObject.tag=="PlayerCar")
			{
			distance=0;
			height=18;
			}else
			{	
			distance=0;
			height=7;
			}
		
			//Bytton img
			for(int i=0;i<5;i++)
			{
			AngleImage[i].sprite=BlackAngleSpr[i];
			}
			AngleImage[0].sprite=GreenAngleSpr[0];
	
	}

	/// <summary>
	/// Default chase view behind the target.
	/// </summary>
	public void DownViewClick()
	{	
			ClickSound();
			angle=0;
		
			if(car.gameObject.tag=="PlayerCar")
			{
			distance=16;
			height=8;
			}else
			{	
			distance=5;
			height=2;
			}
			//Bytton img
			for(int i=0;i<5;i++)
			{
			AngleImage[i].sprite=BlackAngleSpr[i];
			}
			AngleImage[1].sprite=GreenAngleSpr[1];
	}

	/// <summary>
	/// Orbits 90 degrees to one side of the target.
	/// </summary>
	public void LeftViewClick()
	{	
			ClickSound();
			angle=90;
		
			if(car.gameObject.tag=="PlayerCar")
			{
			distance=16;
			height=8;
			}else
			{	
			distance=5;
			height=2;
			}
		
			//Bytton img
			for(int i=0;i<5;i++)
			{
			AngleImage[i].sprite=BlackAngleSpr[i];
			}
			AngleImage[2].sprite=GreenAngleSpr[2];
	}

	/// <summary>
	/// A 180-degree orbit, which puts the camera ahead of the target.
	/// </summary>
	public void UpViewClick()
	{	
			ClickSound();
			angle=180;
		
			if(car.gameObject.tag=="PlayerCar")
			{
			distance=16;
			height=8;
			}else
			{	
			distance=5;
			height=2;
			}
			//Bytton img
			for(int i=0;i<5;i++)
			{
			AngleImage[i].sprite=BlackAngleSpr[i];
			}
			AngleImage[3].sprite=GreenAngleSpr[3];
	}

	/// <summary>
	/// The mirror of LeftViewClick at -90 degrees.
	/// </summary>
	public void RightViewClick()
	{	
			ClickSound();
			angle=-90;
		
			if(car.gameObject.tag=="PlayerCar")
			{
			distance=16;
			height=8;
			}else
			{	
			distance=5;
			height=2;
			}
		
			//Bytton img
			for(int i=0;i<5;i++)
			{
			AngleImage[i].sprite=BlackAngleSpr[i];
			}
			AngleImage[4].sprite=GreenAngleSpr[4];
	}

	/// <summary>
	/// Each press switches the car to semi-automatic and moves to the next gear state, updating
	/// button sprites and the gear ball pivot. The pivot y is -0.5 for forward, 0.5 for neutral and
	/// 1.5 for reverse. Forward and reverse start the car's ChangingGear coroutine with 0 or -1 and
	/// clear NGear; the neutral states set NGear.
	/// </summary>
	public void GearBoxClick()
	{
			ClickSound();
			car.GetComponent<RCC_CarControllerV3>().semiAutomaticGear=true;
			if(GB==0)
			{
			GB=2;
			Forward.sprite=ForwardT[1];
			Reverse.sprite=ReverseT[0];
			Neutral.sprite=NeutralT[0];
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f, -0.5f);
	     	car.GetComponent<RCC_CarControllerV3>().StartCoroutine("ChangingGear",0);
	     	car.GetComponent<RCC_CarControllerV3>().NGear=false;
			}else if(GB==1)
			{
			GB=3;
			Forward.sprite=ForwardT[0];
			Reverse.sprite=ReverseT[1];
			Neutral.sprite=NeutralT[0];
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f, 1.5f);
	     	car.GetComponent<RCC_CarControllerV3>().StartCoroutine("ChangingGear",-1);
	     	car.GetComponent<RCC_CarControllerV3>().NGear=false;
			}else if(GB==2)
			{
			GB=1;
			Forward.sprite=ForwardT[0];
			Reverse.sprite=ReverseT[0];
			Neutral.sprite=NeutralT[1];
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f, 0.5f);
			car.GetComponent<RCC_CarControllerV3>().NGear=true;
			}
			else
			{
			GB=0;
			Forward.sprite=ForwardT[0];
			Reverse.sprite=ReverseT[0];
			Neutral.sprite=NeutralT[1];
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f, 0.5f);
			car.GetComponent<RCC_CarControllerV3>().NGear=true;
			}
		
	}

	//MENU functions


	public void HomeClick()
	{
		ClickSound();
		// Restores the timeScale that PauseClick set to 0, since it carries over into the next
		// scene.
		Time.timeScale=1;
		AudioListener.volume=1;
		AddDisplay();
		Application.LoadLevel("Splash");
	}


	public void RestartGameClick()
	{
		ClickSound();
		Time.timeScale=1;
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Undoes the +1 that setLevelUp wrote into "Level", so Loading reloads the level just
	/// finished. Level 10 got no +1, so it is left as it is.
	/// </summary>
	public void RestartLevelUpGameClick()
	{
		ClickSound();
		int curentLevel;
		curentLevel=PlayerPrefs.GetInt("Level");
		if(tempLevel!=10)
		{
			PlayerPrefs.SetInt("Level",curentLevel-1);
		}
		AudioListener.volume=1;
		Application.LoadLevel("Loading");

	}

	/// <summary>
	/// Loads the Loading scene, which opens the level that setLevelUp stored.
	/// </summary>
	public void NextLeveLClick()
	{
		Time.timeScale=1;
		ClickSound();
		AudioListener.volume=1;
		Application.LoadLevel("Loading");
	}

	public void MoreGameClick()
	{
		ClickSound();
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
				GoogleMobileAdsDemoScript scripting=go.GetComponent<GoogleMobileAdsDemoScript>();
			if(scripting)
			{
			scripting.MoreGamesLink();
			}
		}
	}

	public void FlySportsCarClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.flyingsportcarextremeracersimulator.flyingmusclecarrealrace&hl=en");
	}

	public void FlyAmbulanceClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.fluambulancesimulator2016.flyambulancesimulator2016&hl=en");
	}

	public void FlyTankClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.tankflyingsimulator.tankwartankgames&hl=en");
	}

	public void FlyMonsterClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.flyingmonstertruckgames.flyingmonstertruckdriversimulator&hl=en");
	}

	public void MotoDriftBikeClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.trafficridermotoracer.thumbdriftingraceinggames&hl=en");
	}
	/// <summary>
	/// Toggles control between the DragCar and PlayerCar objects. One controller is enabled and the
	/// other disabled, and the camera target moves to match. IsTruck starts false, so the first
	/// call hands control to PlayerCar.
	/// </summary>
	public void ChangeCarTruck()
	{
		if(IsTruck==true)
		{
			//CAR
			IsTruck=false;
			GameObject d=GameObject.FindGameObjectWithTag("DragCar");
			if(d)
			{
			d.GetComponent<RCC_CarControllerV3>().enabled=true;
			}
			GameObject p=GameObject.FindGameObjectWithTag("PlayerCar");
			if(p)
			{
			p.GetComponent<RCC_CarControllerV3>().enabled=false;
			}
			car=d.transform;
		}else
		{
			//Truck
			IsTruck=true;
			GameObject d1=GameObject.FindGameObjectWithTag("DragCar");
			if(d1)
			{
			d1.GetComponent<RCC_CarControllerV3>().enabled=false;
			}
			GameObject p1=GameObject.FindGameObjectWithTag("PlayerCar");
			if(p1)
			{
			p1.GetComponent<RCC_CarControllerV3>().enabled=true;
			}
			car=p1.transform;
		}
	}

	/// <summary>
	/// Rights the PlayerCar by zeroing pitch and roll, keeps its heading and lifts it 1 unit.
	/// Random.Range with int arguments excludes the maximum, so each horizontal offset is -1 or 0.
	/// </summary>
	public void ResetCar()
	{
		GameObject getCar=GameObject.FindWithTag("PlayerCar");
			if(getCar)
			{

				getCar.transform.eulerAngles=new Vector3(0,getCar.transform.eulerAngles.y,0);
				getCar.transform.position=new Vector3(getCar.transform.position.x+Random.Range(-1,1),getCar.transform.position.y+1,getCar.transform.position.z+Random.Range(-1,1));
			}
	
	
	}


	/// <summary>
	/// Freezes time and audio, shows the pause canvas, sets isFlying on both tagged cars, shows an
	/// ad, and hides the joystick while remembering it in JoyIndex.
	/// </summary>
	public void PauseClick()
	{
		Time.timeScale=0;
		ClickSound();
		AudioListener.volume=0;
		MainMenu.enabled=false;
		PauseMenu.enabled=true;
		GameObject d=GameObject.FindGameObjectWithTag("DragCar");
		if(d)
		{
		RCC_CarControllerV3 carController1=d.GetComponent<RCC_CarControllerV3>();
		if(carController1)
		{
		carController1.isFlying=true;
		}
		}
		GameObject p=GameObject.FindWithTag("PlayerCar");
		if(p)
		{
		RCC_CarControllerV3 carController=p.GetComponent<RCC_CarControllerV3>();
		if(carController)
		{
		carController.isFlying=true;
		}
		}
	
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
				GoogleMobileAdsDemoScript scripting=go.GetComponent<GoogleMobileAdsDemoScript>();
			if(scripting)
			{
			scripting.showI();
			}
		}
		if(MainJoyStick.activeSelf==true)
		{
		JoyIndex=1;
		MainJoyStick.SetActive(false);
		}
	}

	/// <summary>
	/// Undoes PauseClick. If the joystick had been hidden, it is shown again and the PlayerCar
	/// keeps isFlying set; otherwise the PlayerCar's flag is cleared. JoyIndex is then reset for
	/// the next pause.
	/// </summary>
	public void ResumeClick()
	{
		Time.timeScale=1;
		ClickSound();
		AudioListener.volume=1;
		PauseMenu.enabled=false;
		MainMenu.enabled=true;
		GameObject d=GameObject.FindGameObjectWithTag("DragCar");
		if(d)
		{
		RCC_CarControllerV3 carController1=d.GetComponent<RCC_CarControllerV3>();
		if(carController1)
		{
		carController1.isFlying=false;
		}
		}
		if(JoyIndex==1)
		{
		MainJoyStick.SetActive(true);
		GameObject p=GameObject.FindWithTag("PlayerCar");
		if(p)
		{
		RCC_CarControllerV3 carController=p.GetComponent<RCC_CarControllerV3>();
		if(carController)
		{
		carController.isFlying=true;
		}
		}
		}else
		{
		GameObject p1=GameObject.FindWithTag("PlayerCar");
		if(p1)
		{
		RCC_CarControllerV3 carController2=p1.GetComponent<RCC_CarControllerV3>();
		if(carController2)
		{
		carController2.isFlying=false;
		}
		}
		}
		JoyIndex=0;
	}
	//////**************SOUND MANAGEMENT********

	private BGsound BGS;
	private GameObject ForSound;

	/// <summary>
	/// Loads the Level scene with time and audio restored.
	/// </summary>
	public void LevelClick()
	{
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("Level");
	}
}
