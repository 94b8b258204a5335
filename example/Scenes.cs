// The start's scenes: what the Unity editor holds for this game, built in code. "Main" and one
// level builder for every scene name in levelStats.txt, each script's public fields wired as the
// inspector would, and the prefab templates that the scripts load by name. No game logic lives here.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the object trees that "Main", each level and each loadable prefab need, and
/// registers the builders with Host, so Register has to run before any scene is loaded. BuildMain
/// shares two static fields with the helpers: it fills screens with every page it makes, and it
/// sets transition before the first button is built, because Opener, Back and the game screen's HUD
/// buttons copy that field into every button they wire.
/// </summary>
public static class Scenes
{
	// the screens of "Main", for the show command
	public static List<GameObject> screens = new List<GameObject>();

	/// <summary>
	/// The hidden transition object from the latest BuildMain; each button keeps its own copy of
	/// the reference, taken when the button is built.
	/// </summary>
	private static GameObject transition;

	/// <summary>
	/// Registers "Main", then one level per row of levelStats, then the prefab builders. The first
	/// row is a header and is skipped. Every later row must split into at least ten comma-separated
	/// fields. Field 9 is the scene name, and field 6 equal to "TRUE" makes it a wave level. For
	/// example, a row whose seventh field is TRUE registers a builder that calls BuildLevel(true).
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("Main", BuildMain);
		TextAsset file = Resources.Load("levelStats", typeof(TextAsset)) as TextAsset;
		string[] rows = file.text.Split('\n');
		for (int i = 1; i < rows.Length; i++)
		{
			string[] items = rows[i].Split(',');
			bool isWave = items[6] == "TRUE";
			// isWave is declared inside the loop body, so each delegate captures its own row's
			// value rather than the last row's.
			Host.RegisterScene(items[9], delegate { BuildLevel(isWave); });
		}
		Host.RegisterPrefab("Achivement", BuildAchievementRow);
		Host.RegisterPrefab("GunFly", BuildGunFly);
		Host.RegisterPrefab("WaveEnemy", BuildWaveEnemy);
		// The two effects differ only in lifetime: a blood splat lasts 2 seconds and a grass wave
		// 1.
		Host.RegisterPrefab("BloodSplat", delegate { return BuildEffect(2f); });
		Host.RegisterPrefab("GrassWave", delegate { return BuildEffect(1f); });
	}

	/// <summary>
	/// The object is parented before its position is set, so x and y are local to the parent, and z
	/// is 0 in the parent's space; for a root object, local and world coordinates are the same.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// The object is created active and then deactivated, so Unity delays Awake on any component
	/// added to it later until the object is first shown.
	/// </summary>
	private static GameObject Hidden(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.SetActive(false);
		return go;
	}

	// A screen of the menu. Screens with MenuMove start shown, so that their scripts wake with the
	// scene, and hide themselves on Start; the others start hidden.
	private static GameObject Page(string name, bool menuMove)
	{
		GameObject page = menuMove ? Obj(name, null, 0f, 0f) : Hidden(name, null, 0f, 0f);
		// the camera sits at z 0: screens at 2, the HUD at 1, the level from 6 back
		page.transform.position = new Vector3(0f, 0f, 2f);
		if (menuMove)
			page.AddComponent<MenuMove>();
		// Show lists the visible screens in this order, which is the order in which they are
		// built.
		screens.Add(page);
		return page;
	}

	private static tk2dTextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
	}

	private static tk2dSprite Sprite(string name, GameObject parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<tk2dSprite>();
	}

	/// <summary>
	/// Makes three hidden children named name1 to name3 at x -1, 0 and 1. For example,
	/// Stars("WinStar", winScreen, 3f) makes WinStar1 at (-1, 3), WinStar2 at (0, 3) and WinStar3
	/// at (1, 3).
	/// </summary>
	private static GameObject[] Stars(string name, GameObject parent, float y)
	{
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			stars[i] = Hidden(name + (i + 1), parent, i - 1f, y);
		return stars;
	}

	/// <summary>
	/// The 2 by 0.8 collider is what a touch can hit. Its centre is left at zero, so Player.Tap
	/// aims at the button's own position.
	/// </summary>
	private static ButtonHandler Button(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 0.8f, 0.2f);
		return go.AddComponent<ButtonHandler>();
	}

	/// <summary>
	/// Wires a button that closes the page it sits on and opens the target. It relies on transition
	/// already being set by BuildMain.
	/// </summary>
	private static ButtonOpenGameObject Opener(string name, GameObject page, float x, float y, GameObject target, bool closeSelf)
	{
		ButtonHandler handler = Button(name, page, x, y);
		ButtonOpenGameObject opener = handler.gameObject.AddComponent<ButtonOpenGameObject>();
		opener.buttonHandler = handler;
		opener.transition = transition;
		opener.gameObjectToOpen = target;
		opener.closeSelf = closeSelf;
		opener.ownGameObjectClose = page;
		return opener;
	}

	/// <summary>
	/// Every back button sits at the same top-left spot (-6, 4) of its page and is given only its
	/// page and the transition, with no target.
	/// </summary>
	private static ButtonBackScreen Back(string name, GameObject page)
	{
		ButtonHandler handler = Button(name, page, -6f, 4f);
		ButtonBackScreen back = handler.gameObject.AddComponent<ButtonBackScreen>();
		back.buttonHandler = handler;
		back.transition = transition;
		back.ownGameObjectClose = page;
		return back;
	}

	private static void BuildMain()
	{
		// "Main" can be loaded again through the pause screen's menu button, and this builder then
		// runs again; clearing the list keeps the earlier build's screens out of Show.
		screens.Clear();
		new GameObject("RaycastManager").AddComponent<RaycastManager>();
		GameObject cameraObject = Obj("Main Camera", null, 0f, 0f);
		// The tag is what makes Camera.main return this camera, which Player.Tap uses to turn
		// world points into screen points.
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		tk2dCamera tkCamera = cameraObject.AddComponent<tk2dCamera>();
		// This has to happen before any page's buttons are built, since Opener and Back copy this
		// field.
		transition = Hidden("Transition", null, 0f, 0f);
		GameObject loadScreen = Hidden("LoadScreen", null, 0f, 0f);
		// the load screen covers the view in front of the screens and the HUD, so it takes the touches
		loadScreen.transform.position = new Vector3(0f, 0f, 0.5f);
		// The 15 by 10 box spans the view, so while the load screen is shown, its collider sits in
		// front of every button.
		loadScreen.AddComponent<BoxCollider>().size = new Vector3(15f, 10f, 0.2f);
		screens.Add(loadScreen);
		GameObject gameCamera = Hidden("GameCamera", null, 0f, 0f);

		// the always-active manager object
		GameObject managers = new GameObject("GameManager");
		// Every manager lives on this one object; the cross references are assigned only after all
		// the components have been added.
		GameManager gameManager = managers.AddComponent<GameManager>();
		LevelStats levelStats = managers.AddComponent<LevelStats>();
		GunStats gunStats = managers.AddComponent<GunStats>();
		ChapterStats chapterStats = managers.AddComponent<ChapterStats>();
		CurrencyManager currencyManager = managers.AddComponent<CurrencyManager>();
		managers.AddComponent<AudioManager>();
		AchievementHandler achievementHandler = managers.AddComponent<AchievementHandler>();
		AchivementManager achivementManager = managers.AddComponent<AchivementManager>();
		managers.AddComponent<AdMobAdvert>();
		MissionMenu missionMenu = managers.AddComponent<MissionMenu>();
		missionMenu.levelStats = levelStats;
		gameManager.levelStats = levelStats;
		gameManager.gunStats = gunStats;
		gameManager.chapterStats = chapterStats;
		gameManager.currencyManager = currencyManager;
		gameManager.missionMenu = missionMenu;

		GameObject mainMenu = Page("MainMenu", false);
		// The main menu has no MenuMove, which would hide it on Start, so it is made hidden like
		// the other plain pages and then shown. That leaves it the only plain page visible when
		// the scene loads.
		mainMenu.SetActive(true);
		GameObject chapterSelect = Page("ChapterSelect", true);
		GameObject gunMenu = Page("GunMenu", false);
		GameObject gunStore = Page("GunStore", true);
		GameObject briefing = Page("Briefing", false);
		GameObject gameScreen = Page("GameScreen", false);
		GameObject pauseScreen = Page("PauseScreen", false);
		GameObject winScreen = Page("WinScreen", false);
		GameObject winWaveScreen = Page("WinWaveScreen", false);
		GameObject loseScreen = Page("LoseScreen", false);
		GameObject loseWaveScreen = Page("LoseWaveScreen", false);
		GameObject chapterCompleteScreen = Page("ChapterComplete", true);
		GameObject missionMenuScreen = Page("MissionMenu", true);
		GameObject coinPacks = Page("CoinPacks", true);
		GameObject achievements = Page("Achievements", true);
		gameManager.mainMenu = mainMenu;
		gameManager.gunStore = gunStore;
		gameManager.iapScreen = coinPacks;
		gameManager.gameScreen = gameScreen;
		gameManager.winScreen = winScreen;
		gameManager.winWaveScreen = winWaveScreen;
		gameManager.loseScreen = loseScreen;
		gameManager.loseWaveScreen = loseWaveScreen;

		// main menu
		mainMenu.AddComponent<MenuTrack>();
		mainMenu.AddComponent<ShowBannerEnable>();
		currencyManager.coinText = Text("CoinText", mainMenu, 5f, 4f);
		Opener("PlayButton", mainMenu, 0f, 2f, chapterSelect, true);
		Opener("CoinsButton", mainMenu, -4f, 0f, coinPacks, true);
		Opener("GunStoreButton", mainMenu, 4f, 0f, gunStore, true);
		Opener("AchievementsListButton", mainMenu, -4f, -2f, achievements, true);
		// This button gets only its ButtonHandler and no action script; the achievement manager
		// keeps it as one of its two triggers.
		achivementManager.showAchivements = Button("GooglePlayButton", mainMenu, 4f, -2f);
		ButtonHandler rate = Button("RateButton", mainMenu, -4f, -4f);
		rate.gameObject.AddComponent<ButtonRateGame>().buttonHandler = rate;
		ButtonHandler restore = Button("RestoreButton", mainMenu, 4f, -4f);
		restore.gameObject.AddComponent<ButtonRestorePurchases>().buttonHandler = restore;
		GameObject debugPanel = Obj("DebugPanel", mainMenu, 0f, -4f);

		// chapter select
		Back("ChapterSelectBack", chapterSelect);
		ButtonPlayChapter[] chapterButtons = new ButtonPlayChapter[6];
		for (int i = 0; i < 6; i++)
		{
			// Lays the six chapters in a grid of two rows of three. x is (i % 3) * 4 - 4, giving
			// -4, 0 and 4, and y is 1.5 for the first three and -2 for the rest. For example, i =
			// 4 sits at (0, -2).
			ButtonHandler handler = Button("Chapter" + (i + 1), chapterSelect, (i % 3) * 4f - 4f, i < 3 ? 1.5f : -2f);
			ButtonPlayChapter chapter = handler.gameObject.AddComponent<ButtonPlayChapter>();
			chapter.buttonHandler = handler;
			chapter.chapterID = i;
			chapter.transition = transition;
			chapter.chapterStats = chapterStats;
			chapter.gunStats = gunStats;
			chapter.playScreen = briefing;
			chapter.missionMenu = missionMenu;
			chapter.gameObjectToOpen = missionMenuScreen;
			chapter.gunMenu = gunMenu;
			chapter.gunStoreObject = gunStore;
			chapter.currentScreen = chapterSelect;
			chapter.loadScreenObject = loadScreen;
			chapter.lockObject = Sprite("Lock" + (i + 1), handler.gameObject, 0f, 0f);
			// Only the starting state is set here: the first chapter starts unlocked and every
			// other chapter shows its lock.
			chapter.lockObject.gameObject.SetActive(i > 0);
			chapter.chapterStars = Stars("Chapter" + (i + 1) + "Star", handler.gameObject, 1f);
			chapterButtons[i] = chapter;
		}
		// One array instance is shared by chapterStats, gameManager and chapterComplete, so a
		// change to an element is seen by all three.
		chapterStats.chapterButtons = chapterButtons;
		gameManager.chapterButtons = chapterButtons;

		// gun menu: its back button reads "Next" and goes on to the briefing
		ButtonBackScreen gunMenuNext = Back("GunMenuNext", gunMenu);
		Opener("GunMenuStore", gunMenu, 0f, 0f, gunStore, true);
		Opener("GunMenuMissions", gunMenu, 4f, 0f, missionMenuScreen, true);
		Back("GunStoreBack", gunStore);

		// briefing
		ButtonHandler start = Button("StartButton", briefing, 0f, -3f);
		// Starting a level reuses the pause screen's resume script; the two differ only in the
		// page they close.
		ButtonResumeGame startGame = start.gameObject.AddComponent<ButtonResumeGame>();
		startGame.buttonHandler = start;
		startGame.transition = transition;
		startGame.gameScreenObject = gameScreen;
		startGame.cameraGameScreen = gameCamera;
		startGame.ownGameObjectClose = briefing;

		// game screen: the gun, its reticule and the HUD
		BuildGameScreen(gameScreen, gameManager, levelStats, gunStats, camera, tkCamera, pauseScreen);
		// a wave's end screens hide the alert sign, so the next wave sounds the siren again
		winWaveScreen.AddComponent<CloseObjectOnOpen>().objectToClose = gameManager.gunController.alertHUD;
		loseWaveScreen.AddComponent<CloseObjectOnOpen>().objectToClose = gameManager.gunController.alertHUD;
		ButtonHandler resume = Button("ResumeButton", pauseScreen, 0f, 0f);
		ButtonResumeGame resumeGame = resume.gameObject.AddComponent<ButtonResumeGame>();
		resumeGame.buttonHandler = resume;
		resumeGame.transition = transition;
		resumeGame.gameScreenObject = gameScreen;
		resumeGame.cameraGameScreen = gameCamera;
		resumeGame.ownGameObjectClose = pauseScreen;
		ButtonHandler quit = Button("MenuButton", pauseScreen, 0f, -2f);
		ButtonGoToScene goToScene = quit.gameObject.AddComponent<ButtonGoToScene>();
		goToScene.buttonHandler = quit;
		// This reloads "Main", so the whole menu is rebuilt by this same method.
		goToScene.sceneName = "Main";

		// win screens
		gameManager.stars = Stars("WinStar", winScreen, 3f);
		gameManager.timeText = Text("TimeText", winScreen, 0f, 2f);
		gameManager.moneyText = Text("MoneyText", winScreen, 0f, 1f);
		gameManager.moneyEarnt = Text("MoneyEarnt", winScreen, 0f, 0f);
		Opener("WinMissions", winScreen, -3f, -3f, missionMenuScreen, true);
		Opener("WinChapter", winScreen, 3f, -3f, chapterCompleteScreen, true);
		gameManager.waveStars = Stars("WaveStar", winWaveScreen, 3f);
		gameManager.waveTimeText = Text("WaveTimeText", winWaveScreen, 0f, 2f);
		gameManager.moneyText2 = Text("MoneyText2", winWaveScreen, 0f, 1f);
		gameManager.moneyEarnt2 = Text("MoneyEarnt2", winWaveScreen, 0f, 0f);
		Opener("WaveWinMissions", winWaveScreen, -3f, -3f, missionMenuScreen, true);
		Opener("WaveWinChapter", winWaveScreen, 3f, -3f, chapterCompleteScreen, true);

		// lose screens
		GameObject loseRetry = Obj("LoseRetry", loseScreen, 0f, 0f);
		GameObject loseWeapon = Hidden("LoseWeapon", loseScreen, 0f, 0f);
		gameManager.loseRetryScreen = loseRetry;
		gameManager.loseWeaponScreen = loseWeapon;
		gameManager.loseGunSprite = Sprite("LoseGunSprite", loseWeapon, 0f, 2f);
		gameManager.loseGunName = Text("LoseGunName", loseWeapon, 0f, 1f);
		Opener("LoseGunStore", loseWeapon, 3f, -3f, gunStore, true);
		// Both retry buttons in the lose screen's sub-panels name the lose screen itself as
		// currentScreen, not their panel. The wave retry button's parent and page are the same
		// object.
		Retry("RetryButton", loseRetry, -3f, -3f, loseScreen, missionMenu, briefing, loadScreen, gameScreen, gameCamera);
		Retry("LoseWeaponRetry", loseWeapon, -3f, -3f, loseScreen, missionMenu, briefing, loadScreen, gameScreen, gameCamera);
		Retry("WaveRetryButton", loseWaveScreen, -3f, -3f, loseWaveScreen, missionMenu, briefing, loadScreen, gameScreen, gameCamera);

		// chapter complete
		ChapterComplete chapterComplete = chapterCompleteScreen.AddComponent<ChapterComplete>();
		// Each of these arrays has one slot per mission row. chapterFails starts with every count
		// at zero.
		chapterComplete.chapterFails = new int[6];
		chapterComplete.chapterFailures = new tk2dTextMesh[6];
		chapterComplete.chapterRestarts = new GameObject[6];
		chapterComplete.missionButtons = new ButtonMissionSelect[6];
		chapterComplete.starParents = new GameObject[6];
		chapterComplete.missionStarsObjects = new ChapterComplete.Star[6];
		chapterComplete.buttonPlayChapter = chapterButtons;
		chapterComplete.starObjects = Stars("ChapterStar", chapterCompleteScreen, 4f);
		for (int i = 0; i < 6; i++)
		{
			// The rows step down 1.2 units from y 2.5, giving 2.5, 1.3, 0.1, -1.1, -2.3 and -3.5.
			float y = 2.5f - i * 1.2f;
			chapterComplete.chapterFailures[i] = Text("Fails" + (i + 1), chapterCompleteScreen, -4f, y);
			// Restart buttons are built by the same helper as the mission menu's, with the
			// chapter-complete screen as the screen they leave.
			ButtonMissionSelect restart = MissionButton("Restart" + (i + 1), chapterCompleteScreen, 4f, y, i, missionMenu, chapterCompleteScreen, loadScreen, briefing);
			chapterComplete.chapterRestarts[i] = restart.gameObject;
			chapterComplete.missionButtons[i] = restart;
			GameObject starParent = Obj("MissionStars" + (i + 1), chapterCompleteScreen, 0f, y);
			chapterComplete.starParents[i] = starParent;
			chapterComplete.missionStarsObjects[i] = new ChapterComplete.Star();
			chapterComplete.missionStarsObjects[i].starObjects = Stars("Mission" + (i + 1) + "Star", starParent, 0f);
		}
		Back("ChapterCompleteBack", chapterCompleteScreen);
		gameManager.chapterComplete = chapterComplete;
		// This is done after the loop because the chapter buttons were built before the
		// chapter-complete screen existed.
		foreach (ButtonPlayChapter chapter in chapterButtons)
		{
			chapter.chapterComplete = chapterComplete;
			chapter.backButton = gunMenuNext.GetComponent<tk2dSprite>();
		}

		// lose wave: continuing is a purchase
		ButtonHandler contiune = Button("ContinueButton", loseWaveScreen, 3f, -3f);
		ButtonWaveContiune waveContiune = contiune.gameObject.AddComponent<ButtonWaveContiune>();
		waveContiune.buttonHandler = contiune;
		waveContiune.chapterComplete = chapterComplete;
		waveContiune.missionMenu = missionMenu;
		waveContiune.currentScreen = loseWaveScreen;
		waveContiune.loadScreenObject = loadScreen;
		waveContiune.gameScreenObject = gameScreen;
		waveContiune.cameraGameScreen = gameCamera;

		// mission menu
		ButtonMissionSelect[] missionButtons = new ButtonMissionSelect[6];
		for (int i = 0; i < 6; i++)
			missionButtons[i] = MissionButton("Mission" + (i + 1), missionMenuScreen, (i % 3) * 4f - 4f, i < 3 ? 1.5f : -2f, i, missionMenu, missionMenuScreen, loadScreen, briefing);
		gameManager.missionButtons = missionButtons;
		// Whenever the mission menu opens, this closes the win screen as well.
		missionMenuScreen.AddComponent<CloseObjectOnOpen>().objectToClose = winScreen;
		Back("MissionMenuBack", missionMenuScreen);

		// coin packs
		tk2dTextMesh coinLabel = Text("CoinPacksCoins", coinPacks, 5f, 4f);
		for (int i = 0; i < 4; i++)
		{
			// Lays the packs in two columns and two rows. x is (i % 2) * 6 - 3, giving -3 or 3,
			// and y is 1.5 for packs 0 and 1 and -2 for packs 2 and 3. The pack's index doubles as
			// its coinPackAppID.
			ButtonHandler handler = Button("CoinPack" + (i + 1), coinPacks, (i % 2) * 6f - 3f, i < 2 ? 1.5f : -2f);
			ButtonCoinPack pack = handler.gameObject.AddComponent<ButtonCoinPack>();
			pack.buttonHandler = handler;
			pack.coinPackAppID = i;
			pack.currencyManager = currencyManager;
			pack.coinLabel = coinLabel;
			pack.coinPrice = Text("CoinPrice" + (i + 1), handler.gameObject, 0f, -0.6f);
		}
		Back("CoinPacksBack", coinPacks);

		// achievements
		GameObject scroll = Obj("AchievementsScroll", achievements, 0f, 3f);
		GameObject content = Obj("AchievementsContent", scroll, 0f, 0f);
		scroll.AddComponent<tk2dUIScrollableArea>().contentContainer = content;
		achievementHandler.achivementScrollContent = content.transform;
		achivementManager.showAchivements2 = Button("AchievementsGooglePlay", achievements, 5f, 4f);
		Back("AchievementsBack", achievements);

		// the debug panel and its level button, both hidden on start
		ButtonHandler debugLevel = Button("DebugLevelButton", debugPanel, 0f, 0f);
		ButtonPlayLevel playLevel = debugLevel.gameObject.AddComponent<ButtonPlayLevel>();
		playLevel.buttonHandler = debugLevel;
		playLevel.gunStats = gunStats;
		playLevel.levelStats = levelStats;
		playLevel.currentScreen = mainMenu;
		playLevel.loadScreenObject = loadScreen;
		playLevel.playScreen = briefing;
		playLevel.gameScreenObject = gameScreen;
		playLevel.cameraGameScreen = gameCamera;
		playLevel.levelToLoad = "Level1";
		playLevel.isDebugButton = true;
		gameManager.playMenu = playLevel;
		chapterComplete.buttonPlayNext = playLevel;
		// DebugDisable is added last, after everything under the panel has been wired.
		debugPanel.AddComponent<DebugDisable>();
	}

	private static void BuildGameScreen(GameObject gameScreen, GameManager gameManager, LevelStats levelStats, GunStats gunStats, Camera camera, tk2dCamera tkCamera, GameObject pauseScreen)
	{
		// gameManager.gunController is set first; the wave screens in BuildMain read its alertHUD
		// once this method returns.
		GunController gun = gameScreen.AddComponent<GunController>();
		gameManager.gunController = gun;
		gun.levelStats = levelStats;
		gun.gunStats = gunStats;
		gun.mainCam = camera;
		// a drag moves the reticule about as far as the finger
		gun.reticuleSpeedX = 600f;
		gun.reticuleSpeedY = 400f;
		gun.gunReticule = Obj("GunReticule", gameScreen, 0f, 0f);
		// The game screen's page is at world z 2, so local z 1 puts the reticule at world z 3:
		// behind the HUD at 1 but in front of the level, which starts at 6.
		gun.gunReticule.transform.localPosition = new Vector3(0f, 0f, 1f);
		gun.reticuleSprite = Sprite("Reticule", gun.gunReticule, 0f, 0f);
		// The fire position is a child of the reticule, so it moves with it.
		gun.firePosition = Obj("FirePosition", gun.gunReticule, 0f, 0f).transform;
		gun.windHUD = Text("WindHUD", gameScreen, -6f, 4.5f);
		gun.distanceHUD = Text("DistanceHUD", gameScreen, -6f, 4f);
		gun.menuObject = gameScreen;
		gun.tutorialScreen = Hidden("Tutorial", gameScreen, 0f, 2f);
		gun.cross = Hidden("Cross", gameScreen, 0f, 0f);
		gun.alertHUD = Hidden("AlertHUD", gameScreen, 0f, 4f);
		gun.switchFire = Obj("SwitchFire", gameScreen, 6f, -4f);
		gun.shootAccel = Obj("ShootAccel", gameScreen, 0f, 0f);
		gun.shootTouch = Hidden("ShootTouch", gameScreen, 0f, 0f);
		gameManager.tutorialWind = Hidden("TutorialWind", gameScreen, -5f, 3f);
		gameManager.tutorialWave = Hidden("TutorialWave", gameScreen, 5f, 3f);
		gameManager.frameObject = Obj("Frame", gameScreen, 0f, 0f);

		ButtonHandler pause = HudButton("PauseButton", gameScreen, 6.5f, 4.5f);
		ButtonOpenGameObject pauseOpener = pause.gameObject.AddComponent<ButtonOpenGameObject>();
		pauseOpener.buttonHandler = pause;
		pauseOpener.transition = transition;
		pauseOpener.gameObjectToOpen = pauseScreen;
		pauseOpener.ownGameObjectClose = gameScreen;

		GameObject waveCounter = Obj("WaveCounter", gameScreen, 0f, 4.5f);
		gameManager.menuWaveCounter = Text("WaveCounterText", waveCounter, 0f, 0f);
		// The zoom container starts hidden, and the zoom button inside it hides with it;
		// gameManager keeps the button's sprite.
		GameObject zoomContainer = Hidden("ZoomContainer", gameScreen, 0f, 0f);
		ButtonHandler zoom = HudButton("ZoomButton", zoomContainer, 6.5f, 3.3f);
		gameManager.menuWaveZoom = zoom.GetComponent<tk2dSprite>();
		ButtonWaveZoom waveZoom = zoom.gameObject.AddComponent<ButtonWaveZoom>();
		waveZoom.buttonHandler = zoom;
		waveZoom.transition = transition;
		waveZoom.reticuleObject = gun.reticuleSprite.gameObject;
		waveZoom.zoomButton = zoom.gameObject;
		waveZoom.mainCamera = tkCamera;
		waveZoom.gunController = gun;
		waveZoom.enemiesRemaining = waveCounter;
		waveZoom.pauseButton = pause.gameObject;
		// On the game screen the single fire button starts hidden, while the left and right fire
		// objects start shown.
		waveZoom.fireButton = Hidden("FireButton", gameScreen, 6f, -3f);
		waveZoom.fireLeftButton = Obj("FireLeft", gameScreen, -6f, -4f);
		waveZoom.fireRightButton = Obj("FireRight", gameScreen, 6f, -4f);
		// The switch button is the same object as the gun's switchFire.
		waveZoom.switchButton = gun.switchFire;
		waveZoom.tutorialButton = gameManager.tutorialWave;
	}

	/// <summary>
	/// The local z of -1 replaces the 0 that Button gave. Under the game screen's page at z 2, this
	/// puts HUD buttons at world z 1, in front of the reticule at 3.
	/// </summary>
	private static ButtonHandler HudButton(string name, GameObject parent, float x, float y)
	{
		ButtonHandler handler = Button(name, parent, x, y);
		handler.gameObject.tag = "HUDButton";
		handler.transform.localPosition = new Vector3(x, y, -1f);
		return handler;
	}

	/// <summary>
	/// Wires a retry button; its parent can be a panel inside the page it names as currentScreen.
	/// </summary>
	private static void Retry(string name, GameObject parent, float x, float y, GameObject page, MissionMenu missionMenu, GameObject briefing, GameObject loadScreen, GameObject gameScreen, GameObject gameCamera)
	{
		ButtonHandler handler = Button(name, parent, x, y);
		ButtonRetryLevel retry = handler.gameObject.AddComponent<ButtonRetryLevel>();
		retry.buttonHandler = handler;
		retry.missionMenu = missionMenu;
		retry.playScreen = briefing;
		retry.currentScreen = page;
		retry.loadScreenObject = loadScreen;
		retry.gameScreenObject = gameScreen;
		retry.cameraGameScreen = gameCamera;
	}

	/// <summary>
	/// The missionID passed in is the button's index in its row set, from 0 to 5.
	/// </summary>
	private static ButtonMissionSelect MissionButton(string name, GameObject page, float x, float y, int missionID, MissionMenu missionMenu, GameObject currentScreen, GameObject loadScreen, GameObject briefing)
	{
		ButtonHandler handler = Button(name, page, x, y);
		ButtonMissionSelect mission = handler.gameObject.AddComponent<ButtonMissionSelect>();
		mission.buttonHandler = handler;
		mission.missionID = missionID;
		mission.missionMenu = missionMenu;
		mission.currentScreen = currentScreen;
		mission.loadScreenObject = loadScreen;
		mission.playScreen = briefing;
		return mission;
	}

	// A level: ground behind the characters, the camera's start, a target and a civilian who
	// arrives by car, or on a wave level the spawner and its points.
	private static void BuildLevel(bool isWave)
	{
		// The level root sits at the origin, so its children's local and world x and y coincide.
		GameObject level = Obj("Level", null, 0f, 0f);
		GameObject ground = Obj("Ground", level, 0f, 0f);
		ground.tag = "Level";
		// At local z 12, the ground lies behind every Spot: y = -3 gives a depth of 7.1 and y = -2
		// gives 7.4.
		ground.transform.localPosition = new Vector3(0f, 0f, 12f);
		ground.AddComponent<BoxCollider>().size = new Vector3(40f, 24f, 1f);
		Obj("StartCamLocation", level, 0f, 0f);
		if (isWave)
		{
			// A wave level gets three spawn points and the player's location, and returns before
			// any target or civilian is built.
			WaveSpawner spawner = Obj("WaveSpawner", level, 0f, 0f).AddComponent<WaveSpawner>();
			spawner.spawnPoints = new Transform[] { Spot("SpawnPoint1", level, -9f, -3f), Spot("SpawnPoint2", level, 9f, -3f), Spot("SpawnPoint3", level, 9f, -1f) };
			spawner.playerLocation = Spot("PlayerLocation", level, 0f, -4f);
			return;
		}
		// Here the target is the one character that needs killing, and it loops between idle and
		// its animation. In each character here, the animation names match the behaviour sequence
		// one to one, in the same order.
		EnemyBehaviorController target = Character("Target", level, 1.5f, -3f, EnemyBehaviorController.EnemyType.Terrorist, true);
		target.behaviorSequence = new EnemyBehaviorController.Behaviors[] { EnemyBehaviorController.Behaviors.Idle, EnemyBehaviorController.Behaviors.PlayAnimation };
		target.behaviorAnimations = new string[] { "TerroristIdle", "TerroristIdle" };
		target.loopBehaviorSequence = true;

		EnemyBehaviorController civilian = Character("Civilian", level, -5f, -2f, EnemyBehaviorController.EnemyType.Civilian, false);
		civilian.behaviorSequence = new EnemyBehaviorController.Behaviors[] { EnemyBehaviorController.Behaviors.DriveVehicle, EnemyBehaviorController.Behaviors.Walk, EnemyBehaviorController.Behaviors.Idle, EnemyBehaviorController.Behaviors.Patrol };
		civilian.behaviorAnimations = new string[] { "Drive", "Walk", "Idle", "Walk" };
		// The civilian's flee point lies off the left edge at x -12, level with the patrol route.
		civilian.fleeSettings.fleeLocation = Spot("CivilianFleePoint", level, -12f, -3f);
		civilian.walkSettings.walkLocation = Spot("CivilianWalkPoint", level, -4f, -3f);
		civilian.patrolSettings.patrolLocations = new Transform[] { Spot("PatrolPoint1", level, -4f, -3f), Spot("PatrolPoint2", level, -6f, -3f) };
		civilian.patrolSettings.patrolSpeed = 0.8f;
		// The car is made by Spot, so it gets ground depth, and its transform serves as both the
		// vehicle and its body.
		GameObject car = Spot("Car", level, -12f, -2f).gameObject;
		EnemyBehaviorController.Vehicle vehicle = civilian.vehicleSettings;
		vehicle.vehicleTransform = car.transform;
		vehicle.vehicleBody = car.transform;
		vehicle.vehicleDoor = Obj("CarDoor", car, 0.5f, 0f).transform;
		vehicle.driverSprite = Sprite("CarDriver", car, 0.5f, 0.5f).gameObject;
		vehicle.vehicleWheels = new WheelSpin[] { Obj("WheelFront", car, 1f, -0.5f).AddComponent<WheelSpin>(), Obj("WheelBack", car, -1f, -0.5f).AddComponent<WheelSpin>() };
		// The car starts at x -12, stops at -5.5 beside the civilian's start at x -5, and flees
		// further off to x -20.
		vehicle.vehicleEndLocation = Spot("CarStop", level, -5.5f, -2f);
		vehicle.vehicleFleeLocation = Spot("CarFlee", level, -20f, -2f);
		vehicle.vehicleSpeed = 3f;
	}

	// A point on the ground, at the depth WorldDepthObject gives a character standing there.
	private static Transform Spot(string name, GameObject parent, float x, float y)
	{
		Transform spot = Obj(name, parent, x, y).transform;
		// The world position replaces the local one, with depth z = y * 0.3 + 8. For example,
		// PlayerLocation at y -4 gets z 6.8.
		spot.position = new Vector3(x, y, y * 0.3f + 8f);
		return spot;
	}

	// A character: tagged "Enemy" with its collider, and a child holding the animator and sprite.
	private static EnemyBehaviorController Character(string name, GameObject parent, float x, float y, EnemyBehaviorController.EnemyType type, bool needToKill)
	{
		// The root carries the "Enemy" tag and a default box collider; the sprite and its animator
		// sit on a child, which the controller is given.
		GameObject go = Obj(name, parent, x, y);
		go.tag = "Enemy";
		go.AddComponent<BoxCollider>();
		GameObject body = Obj(name + "Sprite", go, 0f, 0f);
		body.AddComponent<tk2dSprite>();
		EnemyBehaviorController enemy = go.AddComponent<EnemyBehaviorController>();
		enemy.enemyAnimation = body.AddComponent<tk2dSpriteAnimator>();
		enemy.enemyType = type;
		enemy.needToKill = needToKill;
		// WorldDepthObject is added after the controller and its settings have been assigned.
		go.AddComponent<WorldDepthObject>();
		return enemy;
	}

	private static GameObject BuildAchievementRow()
	{
		// Builds a row with its name text above its description at x -2 and its logo to their left
		// at x -4.
		GameObject row = new GameObject("Achivement");
		row.AddComponent<tk2dSprite>();
		Text("AchivementName", row, -2f, 0.2f);
		Text("AchivementDesc", row, -2f, -0.2f);
		Sprite("AchivementLogo", row, -4f, 0f);
		return row;
	}

	private static GameObject BuildGunFly()
	{
		GameObject gun = new GameObject("GunFly");
		// The gun's sprite is on the same object as its GunFly script.
		gun.AddComponent<GunFly>().gunSprite = gun.AddComponent<tk2dSprite>();
		return gun;
	}

	private static GameObject BuildWaveEnemy()
	{
		// With no parent, the wave enemy is a root object at the origin. It is a soldier that must
		// be killed, walks at speed 1 to within 0.5, and then attacks the player.
		EnemyBehaviorController enemy = Character("WaveEnemy", null, 0f, 0f, EnemyBehaviorController.EnemyType.Soldier, true);
		enemy.behaviorSequence = new EnemyBehaviorController.Behaviors[] { EnemyBehaviorController.Behaviors.Walk, EnemyBehaviorController.Behaviors.AttackPlayer };
		enemy.behaviorAnimations = new string[] { "WaveArmyWalk", "ArmyShoot" };
		enemy.walkSettings.walkSpeed = 1f;
		enemy.walkSettings.distanceRadius = 0.5f;
		enemy.gameObject.AddComponent<WaveCharacterScale>();
		return enemy.gameObject;
	}

	// a particle effect that plays when shown and goes after its time
	private static GameObject BuildEffect(float destroyTime)
	{
		// Each effect is a new object with its particle system, the script that plays it, and a
		// timed self-destroy set from the argument.
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<PlayParticle>();
		effect.AddComponent<DestroySelf>().destroyTime = destroyTime;
		return effect;
	}
}
