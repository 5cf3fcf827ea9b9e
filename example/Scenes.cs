/*
 * Builds the game's two scenes for Host to load. Register records the script order and ties index
 * 0 to the home scene with its level select, and index 1 to the gameplay scene. Host runs a
 * builder while loading, so no object gets Awake until the whole scene exists. Root objects are
 * then awakened in the order they were made. Parts that are copied in later (the level paths, the
 * truck and the screens) are built inside Host.Prefab, outside the scene. PointOn turns a built
 * object into the screen point that the example presses with Input.SetMouse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes as Unity would load them from their scene files: the src/ scripts with the field values a scene
/// gives them, in the order a scene lists them. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before Host.LoadLevel or Application.LoadLevel, since a load looks its index up in
	/// the scene dictionary and an index with no entry throws there.
	/// </summary>
	public static void Register()
	{
		// The project's script execution order: Press and Break write the wheels' torque after CarController.
		Host.ExecutionOrder[typeof(Press)] = 1;
		Host.ExecutionOrder[typeof(Break)] = 1;
		Host.RegisterScene(0, BuildHome);
		Host.RegisterScene(1, BuildGameplay);
	}

	/// <summary>
	/// The screen point on a GUI texture's centre, or on an object seen by the TestCamera of Press and Break.
	/// </summary>
	public static Vector3 PointOn(string pName)
	{
		GameObject tObject = GameObject.Find(pName);
		GUITexture tTexture = tObject.GetComponent<GUITexture>();
		// GUI textures sit at a viewport point (0 to 1) with a pixel inset about it; objects
		// without one, such as the Press and Break boxes, fall through to the camera case.
		if (tTexture != null)
		{
			Rect r = tTexture.pixelInset;
			// Viewport position times screen size, plus the inset's centre: for RIGHT at (0.9,
			// 0.15) with inset (-60, -50, 120, 100), x is 0.9 W - 60 + 60 = 0.9 W and y is 0.15 H.
			return new Vector3(tObject.transform.position.x * Screen.width + r.x + r.width / 2, tObject.transform.position.y * Screen.height + r.y + r.height / 2);
		}
		Camera tCamera = GameObject.Find("TestCamera").GetComponent<Camera>();
		Vector3 d = tObject.transform.position - tCamera.transform.position;
		// An orthographic view reaches orthographicSize above and below the camera and that times
		// the aspect to each side; the Press box, 4 right of the TestCamera, gives x = (4 / (size
		// · W/H) / 2 + 0.5) · W, right of the screen's middle.
		return new Vector3((d.x / (tCamera.orthographicSize * Screen.width / Screen.height) / 2 + 0.5f) * Screen.width, (d.y / tCamera.orthographicSize / 2 + 0.5f) * Screen.height);
	}

	static void BuildGameplay()
	{
		// Made first: Host awakens root objects in creation order, so EventManager and
		// LevelHandler get Awake before everything built after them.
		new GameObject("EventManager").AddComponent<EventManager>();
		LevelHandler tLevels = new GameObject("LevelHandler").AddComponent<LevelHandler>();
		// Each call to Levels builds 36 new path prefabs, so each scene load has its own set.
		tLevels._Level = Levels();

		GameManager tGame = new GameObject("GameManager").AddComponent<GameManager>();
		tGame._GameState = GameManager.GameState.Running;
		// One car, open from the start; its body is the truck prefab, which is outside the scene
		// and gets no messages until it is copied in.
		tGame._Carmanager = new CarManager { _Cars = new List<Car> { new Car { _Name = "Car1", _CarBody = Truck(), _IsAvailable = true, _FuelCapacity = 1.5f, _FuelCapacityUpgrade = 2, _DamageResistance = 2f, _DamageResistanceUpgrade = 3, _FuelUpgradeCost = 100, _DamageResistanceUpgradeCost = 150, _UnlockCost = 0 } } };

		GameObject tCamera = Make("Main Camera", null, 6f, 3f);
		tCamera.tag = "MainCamera";
		// Make left z at 0; this puts the camera 10 units in front of the track's plane and keeps
		// x 6, y 3.
		tCamera.transform.position = new Vector3(6f, 3f, -10f);
		tCamera.AddComponent<Camera>().orthographicSize = 7f;
		tCamera.AddComponent<CameraFallow>();

		SoundManager tSound = new GameObject("SoundManager").AddComponent<SoundManager>();
		tSound._SpeedUpAudio = new AudioClip { name = "ButtonPress" };
		tSound._GameOverSound = new AudioClip { name = "GameOver" };
		tSound._Accelerator = new AudioClip { name = "Accelerator" };
		tSound._CoinCollection = new AudioClip { name = "Coin" };
		tSound._ClockSound = new AudioClip { name = "Clock" };
		tSound._Notification = new AudioClip { name = "Notification" };

		ParticlesEffectManager tParticles = new GameObject("ParticlesEffectManager").AddComponent<ParticlesEffectManager>();
		tParticles._GameOverParticles = Host.Prefab(() => new GameObject("GameOverParticles"));
		tParticles._CarImage = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Host.Prefab runs the lambda at once, so it reads i while the loop is still on it and
			// names CarImage1 to CarImage3; a lambda kept and run after the loop would see 3.
			tParticles._CarImage[i] = Host.Prefab(() => new GameObject("CarImage" + (i + 1))).transform;
		}

		new GameObject("Healthmanage").AddComponent<Healthmanage>()._Health = 100f;
		new GameObject("TimeManagement").AddComponent<TimeManagement>();
		new GameObject("HealthDeduction").AddComponent<HealthDeduction>();

		ScreenManager tScreens = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		// GamePlay must stay first, since ScreenManager.Start loads _Screens[0]; LoadScreen
		// matches these names, and the example looks the copies up as the name plus (Clone).
		tScreens._Screens = new[] { GamePlay(), LevelComplited(), Plain("PauseMenu"), Plain("GameOver"), Plain("ShopPage") };
		tGame._MainScreenManager = tScreens;

		GameObject tTestCamera = Make("TestCamera", null, 1000f, 1000f);
		// The ground spans x -20 to 220 (centre 100, width 240), so this camera and the two pedal
		// boxes near (1000, 1000) lie well off the track.
		tTestCamera.transform.position = new Vector3(1000f, 1000f, -10f);
		tTestCamera.AddComponent<Camera>();
		Material tUnpressed = new Material { name = "Unpressed" }, tPressed = new Material { name = "Pressed" };
		// Press sits 4 right of the TestCamera and Break 4 left, both 1 above and 2 by 2 units,
		// and they share the two materials.
		Press tPress = Box("2", null, 1004f, 1001f, 2f, 2f).AddComponent<Press>();
		tPress._TestCamera = tTestCamera.GetComponent<Camera>();
		tPress.unpressImage1 = tUnpressed;
		tPress._pressImage1 = tPressed;
		Break tBreak = Box("1", null, 996f, 1001f, 2f, 2f).AddComponent<Break>();
		tBreak._TestCamera = tTestCamera.GetComponent<Camera>();
		tBreak.unpressImage1 = tUnpressed;
		tBreak._pressImage1 = tPressed;
		tPress.gameObject.AddComponent<MeshRenderer>();
		tBreak.gameObject.AddComponent<MeshRenderer>();

		CloudMovementControls tClouds = new GameObject("Clouds").AddComponent<CloudMovementControls>();
		tClouds._Cloud = new Transform[4];
		tClouds._CloudPosition = new Vector3[4];
		for (int i = 0; i < 4; i++)
		{
			// Four clouds at x -146, -144, -142 and -140, y 10, children of Clouds; _CloudPosition
			// is sized to match and left as zero vectors.
			tClouds._Cloud[i] = Make("Cloud" + (i + 1), tClouds.transform, -146f + 2f * i, 10f).transform;
		}
	}

	static void BuildHome()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		new GameObject("LevelHandler").AddComponent<LevelHandler>()._Level = Levels();

		GameObject tSelect = new GameObject("LevelSelect");
		LockAndUnlockedLevel tLevels = tSelect.AddComponent<LockAndUnlockedLevel>();
		const int Count = 36;
		tLevels._Button = new GUIItemButton[Count];
		tLevels._LockTexture = new GUITexture[Count];
		tLevels._TimeText = new GUIText[Count];
		tLevels._NoStar = new GUITexture[Count];
		tLevels._OneStar = new GUITexture[Count];
		tLevels._TwoStar = new GUITexture[Count];
		tLevels._ThreeStar = new GUITexture[Count];
		for (int i = 0; i < Count; i++)
		{
			// A 6 by 6 grid: column i % 6, row i / 6, so level 1 (i 0) sits at (0.1, 0.85), level
			// 8 (i 7) at (0.25, 0.70) and level 36 (i 35) at (0.85, 0.10).
			GUITexture tButton = Texture("Level" + (i + 1), tSelect.transform, 0.1f + 0.15f * (i % 6), 0.85f - 0.15f * (i / 6), 80f, 60f);
			tLevels._Button[i] = tButton.gameObject.AddComponent<GUIItemButton>();
			// As built, only level 1 is open: its button is enabled, its lock hidden and its time
			// text shown; every other level is the reverse.
			tLevels._Button[i].enabled = i == 0;
			tLevels._LockTexture[i] = Texture("Lock" + (i + 1), tButton.transform, 0f, 0f, 80f, 60f);
			tLevels._LockTexture[i].enabled = i != 0;
			tLevels._TimeText[i] = Text("Time" + (i + 1), tButton.transform, 0f, -0.05f);
			tLevels._TimeText[i].gameObject.SetActive(i == 0);
			// The jagged array holds the four field arrays themselves, so writing tStars[s][i]
			// fills _NoStar, _OneStar, _TwoStar or _ThreeStar; every star row starts hidden.
			GUITexture[][] tStars = { tLevels._NoStar, tLevels._OneStar, tLevels._TwoStar, tLevels._ThreeStar };
			for (int s = 0; s < 4; s++)
			{
				tStars[s][i] = Texture("Stars" + s + "Level" + (i + 1), tButton.transform, 0f, 0.05f, 80f, 20f);
				tStars[s][i].gameObject.SetActive(false);
			}
		}

		GameObject tPopUp = new GameObject("PopUp");
		PopUpManagerHomeAlpine tManager = tPopUp.AddComponent<PopUpManagerHomeAlpine>();
		tManager._PopUp = new[] { Texture("PopUpBackground", tPopUp.transform, 0.5f, 0.5f, 300f, 150f) };
		tManager._PopUpText = new[] { Text("PopUpText", tPopUp.transform, 0.5f, 0.5f) };
	}

	/// <summary>
	/// The 36 levels that the level select holds, each its own path; the index is the level's _LevelCount, and the
	/// player sees it plus 1.
	/// </summary>
	static Level[] Levels()
	{
		Level[] tLevels = new Level[36];
		for (int i = 0; i < tLevels.Length; i++)
		{
			// Every level gets the same 60 s, 3 lives and star values 50, 30, 20 and 0; only
			// _LevelCount and the path differ.
			tLevels[i] = new Level { _LevelCount = i, _TotalLevelTime = 60f, _TotalLife = 3, _LevelPath = Path(i), _NoStarValue = 50, _OneStarvalue = 30, _TwoStarValue = 20, _ThreeStarValue = 0 };
		}
		return tLevels;
	}

	static GameObject Path(int pIndex)
	{
		// Along x: coin 20, fuel 40, checkpoint 60, stone 80, bump 100, finish 120, over a ground
		// whose top is at y 0; the index 0 path is named Path1.
		return Host.Prefab(() =>
		{
			Transform tPath = new GameObject("Path" + (pIndex + 1)).transform;
			Box("Ground", tPath, 100f, -0.5f, 240f, 1f).tag = "Path";
			// Coin, fuel, checkpoint and finish are triggers; the stone (tag Stone) and the bump
			// (tag Path, like the ground) stay solid, each 0.5 high at y 0.25, so spanning 0 to
			// 0.5 on the ground.
			Box("Coin", tPath, 20f, 1.5f, 1f, 1f).collider.isTrigger = true;
			Box("Fuel", tPath, 40f, 1.5f, 1f, 1f).collider.isTrigger = true;
			Box("CheckPoint", tPath, 60f, 1.5f, 1f, 4f).collider.isTrigger = true;
			Box("Stone", tPath, 80f, 0.25f, 1f, 0.5f).tag = "Stone";
			Box("Bump", tPath, 100f, 0.25f, 1f, 0.5f).tag = "Path";
			GameObject tFinish = Box("finish", tPath, 120f, 1.5f, 1f, 4f);
			tFinish.collider.isTrigger = true;
			Make("FinishPoint", tFinish.transform, 0f, 0f);
			return tPath.gameObject;
		});
	}

	/// <summary>
	/// The truck: rear-wheel drive, its crash, pickup and damage boxes on the Ignore Raycast layer.
	/// </summary>
	static GameObject Truck()
	{
		return Host.Prefab(() =>
		{
			// The root at (0, 1) carries the Car tag, the Rigidbody and CarController; every other
			// truck part is made as its child.
			GameObject tTruck = Make("Car1", null, 0f, 1f);
			tTruck.tag = "Car";
			tTruck.AddComponent<Rigidbody>();
			CarController tCar = tTruck.AddComponent<CarController>();
			tTruck.AddComponent<CheckPointManager>();
			tCar._CarBody = tTruck.transform;
			tCar._CenterOfMass = Make("CenterOfMass", tTruck.transform, 0f, -0.2f).transform;
			tCar._MaxForwardSpeed = 60f;
			tCar._MaxTorque = 50f;
			string[] tNames = { "FL", "FR", "RL", "RR" };
			WheelCollider[] tWheels = new WheelCollider[4];
			for (int i = 0; i < 4; i++)
			{
				// Indices 0 and 1 are the front wheels at x 1.2 and 2 and 3 the rear at -1.2, all
				// at y -0.5; the assignments after the loop rely on the FL, FR, RL, RR order.
				float x = i < 2 ? 1.2f : -1.2f;
				tWheels[i] = Make(tNames[i] + "WheelCollider", tTruck.transform, x, -0.5f).AddComponent<WheelCollider>();
				tWheels[i].suspensionDistance = 0.2f;
				// Each wheel has three objects at the same point: the WheelCollider, the
				// WheelController that holds it, and a Soccer transform.
				WheelController tWheel = Make(tNames[i] + "Wheel", tTruck.transform, x, -0.5f).AddComponent<WheelController>();
				tWheel._WheelCollider = tWheels[i];
				tWheel._CarController = tCar;
				// DefaultRaycastLayers is every layer but Ignore Raycast, layer 2, where Handler
				// puts the truck's trigger boxes.
				tWheel._Layer = Physics.DefaultRaycastLayers;
				tWheel._WheelSoccer = Make(tNames[i] + "Soccer", tTruck.transform, x, -0.5f).transform;
				if (i >= 2)
				{
					// Only the rear wheels get a dust object and the Particles wheel type.
					tWheel._Particle = Make(tNames[i] + "Dust", tWheel.transform, 0f, -0.5f);
					tWheel._WheelType = WheelController.WheelType.Particles;
				}
			}
			tCar._FLWheelCollider = tWheels[0];
			tCar._FRWheelCollider = tWheels[1];
			tCar._RLWheelCollider = tWheels[2];
			tCar._RRWheelCollider = tWheels[3];
			// Bottom lies under the body at y -0.3, Top over it at 1.6, Collect wraps the middle,
			// and Health sits at the front, x 1.5, ahead of the front wheels.
			Handler("Bottom", ColliderHandler.ColliderType.Bottom, tTruck.transform, 0f, -0.3f, 2.5f, 0.2f);
			Handler("Top", ColliderHandler.ColliderType.Top, tTruck.transform, 0f, 1.6f, 2f, 0.4f);
			Handler("Collect", ColliderHandler.ColliderType.Collect, tTruck.transform, 0f, 0.75f, 3f, 1f);
			Handler("Health", ColliderHandler.ColliderType.Health, tTruck.transform, 1.5f, -0.5f, 1f, 0.6f);
			return tTruck;
		});
	}

	static void Handler(string pName, ColliderHandler.ColliderType pType, Transform pTruck, float x, float y, float pWidth, float pHeight)
	{
		GameObject tBox = Box(pName, pTruck, x, y, pWidth, pHeight);
		// As triggers, the boxes report contacts without pushing the truck.
		tBox.collider.isTrigger = true;
		tBox.layer = 2;
		tBox.AddComponent<ColliderHandler>()._ColliderType = pType;
	}

	static GameObject GamePlay()
	{
		return Host.Prefab(() =>
		{
			GameObject tScreen = new GameObject("GamePlay");
			GamePlayScreen tGamePlay = tScreen.AddComponent<GamePlayScreen>();
			tGamePlay._Pause = Button("Pause", tScreen.transform, 0.95f, 0.9f).gameObject;
			Button("TotalCoinsBg", tScreen.transform, 0.1f, 0.9f);
			// LEFT and RIGHT are 120 by 100 pixel pads near the bottom corners; the example holds
			// the mouse on RIGHT's centre.
			Texture("LEFT", tScreen.transform, 0.1f, 0.15f, 120f, 100f).gameObject.AddComponent<GUIRepetedButton>()._PlayerMovement = GUIRepetedButton.PlayerMovement.LEFT;
			Texture("RIGHT", tScreen.transform, 0.9f, 0.15f, 120f, 100f).gameObject.AddComponent<GUIRepetedButton>()._PlayerMovement = GUIRepetedButton.PlayerMovement.RIGHT;
			// The HUD for one run, made anew with the screen at the start, on Restart and on Continue.
			GameObject tHud = Make("HUD", tScreen.transform, 0f, 0f);
			HealthManagement tHealth = tHud.AddComponent<HealthManagement>();
			tHealth._TotalTimeText = Text("TotalTime", tHud.transform, 0.5f, 0.95f);
			tHealth._TotalHealthText = Text("TotalHealth", tHud.transform, 0.2f, 0.9f);
			tHealth._TotalLife = Text("TotalLife", tHud.transform, 0.2f, 0.95f);
			// LifeBar is sized by its scale, 0.2 by 0.02, not by a pixel inset.
			tHealth._LifeBar = Make("LifeBar", tHud.transform, 0.2f, 0.85f, 0.2f, 0.02f).AddComponent<GUITexture>();
			tHealth._GreenFlagTexture = Make("GreenFlag", tHud.transform, 0.3f, 0.8f).transform;
			tHealth._RedFlagTexture = Make("RedFlag", tHud.transform, 0.7f, 0.8f).transform;
			tHealth._PlayerTexture = Make("PlayerMarker", tHud.transform, 0.3f, 0.8f).transform;
			tHealth._CoinText = Text("Coins", tHud.transform, 0.1f, 0.9f);
			tHealth._CircularBar = new Material { name = "CircularBar" };
			tHealth._LevelCountText = Text("LevelCount", tHud.transform, 0.9f, 0.95f);
			return tScreen;
		});
	}

	static GameObject LevelComplited()
	{
		return Host.Prefab(() =>
		{
			GameObject tScreen = new GameObject("LevelComplited");
			GameLevelComplited tComplete = tScreen.AddComponent<GameLevelComplited>();
			tComplete._Star = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				tComplete._Star[i] = Texture("Star" + (i + 1), tScreen.transform, 0.4f + 0.1f * i, 0.7f, 60f, 60f).gameObject;
				// The stars start hidden; the example counts the active ones once the level is
				// complete.
				tComplete._Star[i].SetActive(false);
			}
			tComplete._GameTimeText = Text("GameTime", tScreen.transform, 0.5f, 0.55f);
			tComplete._BestGUIPage = Make("BestTime", tScreen.transform, 0.5f, 0.45f);
			tComplete._BestGUIPage.SetActive(false);
			// The text keeps the name TotalCoins, which the example finds by name.
			tScreen.AddComponent<CoinValueUpdate>()._TotalCoins = Text("TotalCoins", tScreen.transform, 0.5f, 0.35f);
			Button("Restart", tScreen.transform, 0.3f, 0.2f);
			tComplete._ContinueButton = Button("Continue", tScreen.transform, 0.5f, 0.2f).gameObject;
			// Restart and Home are kept in no field; the example presses Home by name through
			// PointOn.
			Button("Home", tScreen.transform, 0.7f, 0.2f);
			return tScreen;
		});
	}

	static GameObject Plain(string pName)
	{
		return Host.Prefab(() =>
		{
			// A bare GUIItemsManager with no items, so its handlers are the base class's empty
			// ones.
			GameObject tScreen = new GameObject(pName);
			tScreen.AddComponent<GUIItemsManager>();
			return tScreen;
		});
	}

	static GameObject Make(string pName, Transform pParent, float x, float y, float pWidth = 1f, float pHeight = 1f)
	{
		GameObject tObject = new GameObject(pName);
		// The parent is set before the local position, so x and y count from the parent, or are
		// world coordinates when there is none; Box gives the scale as size, while a texture keeps
		// scale 1.
		tObject.transform.parent = pParent;
		tObject.transform.localPosition = new Vector3(x, y, 0f);
		tObject.transform.localScale = new Vector3(pWidth, pHeight, 1f);
		return tObject;
	}

	static GameObject Box(string pName, Transform pParent, float x, float y, float pWidth, float pHeight)
	{
		GameObject tObject = Make(pName, pParent, x, y, pWidth, pHeight);
		tObject.AddComponent<BoxCollider>();
		return tObject;
	}

	/// <summary>
	/// A GUI texture at a viewport point, pWidth by pHeight pixels about it.
	/// </summary>
	static GUITexture Texture(string pName, Transform pParent, float x, float y, float pWidth, float pHeight)
	{
		GUITexture tTexture = Make(pName, pParent, x, y).AddComponent<GUITexture>();
		// Centred on the point: 80 by 60 gives Rect(-40, -30, 80, 60).
		tTexture.pixelInset = new Rect(-pWidth / 2, -pHeight / 2, pWidth, pHeight);
		return tTexture;
	}

	static GUIItemButton Button(string pName, Transform pParent, float x, float y)
	{
		// Every button is 100 by 60 pixels.
		return Texture(pName, pParent, x, y, 100f, 60f).gameObject.AddComponent<GUIItemButton>();
	}

	static GUIText Text(string pName, Transform pParent, float x, float y)
	{
		return Make(pName, pParent, x, y).AddComponent<GUIText>();
	}
}
