using UnityEngine;

// GunController
// This script has to be attached to the character script which in turn has to be attached to the player object
// It controls the inputs of the player and casts rays when the player shoots
public class GunController : MonoBehaviour {
	public GameObject menuObject;
	
	public GameObject tutorialScreen;
	
	public Transform firePosition;
	
	public GameObject cross;
	
	public GameObject alertHUD;
	
	// menu button switch
	public GameObject switchFire;
	
	// accelerometer game object and touch
	public GameObject shootAccel;
	public GameObject shootTouch;
	
	// level stats
	public LevelStats levelStats;
	
	// gun stats
	public GunStats gunStats;
	
	// main cam
	public Camera mainCam;
	
	// gun reticule object
	public GameObject gunReticule;

	// reticule sprite
	public tk2dSprite reticuleSprite;

	// wind Hud
	public tk2dTextMesh windHUD;
	// distance hud
	public tk2dTextMesh distanceHUD;

	// reticule settings
	public float health = 100;
	public float reticuleSpeedX = 3;
	public float reticuleSpeedY = 1.5f;
	/// <summary>
	/// Scales both the wind and the distance offset of each shot.
	/// </summary>
	private float distanceScope = 0.11f;
	private float reticuleRecoil = 5;
	/// <summary>
	/// Overwritten in OnEnable from the gun stats or the wave defaults.
	/// </summary>
	private float shootRadius = 0.1f;
	
	// max width and height
	public float maxWidth;
	public float maxHeight;
	
	// accelerometer offset
	private float startinPoint = -0.6f;
	
	// last time shooted
	private double lastReloadTime;
	
	// reload time
	private float reloadTime;

	// last dir
	private Vector3 lastDir = Vector3.zero;

	// wind
	private Vector2 distanceWind;
	
	// wind blow amount
	private float windBlowAmount;
	
	// scope shake
	private float scopeShakeAmount;
	
	// recoil amount
	private float recoilAmount;
	
	private bool isSilenced;
	
	// shot amounts
	private int shotAmounts;
	
	// missed shots
	private int missedShots;
	
	// last time since game start
	private double lastTimeSinceOnEnable;

	// is dead
	public bool isDead;
	
	// reticule position
	private Vector3 reticulePos;
	
	// account
	private Vector3 dir;
	private float lastAccelerationX;
	private float lastAccelerationY;
	
	// last tap time
	private double lastTapTime;
	
	// start method
	void Start() {
		// setlast reload time now
		lastReloadTime = Time.time - 10;
	}

	// Method 'OnEnable'
	// Is called when the script is both attached to an object and enabled
	void OnEnable() {
		// set to zero
		dir = Vector3.zero;
		
		// not dead yet
		isDead = false;
		
		// load the level
		GameManager.Instance.LoadLevel();
		
		// check for accelermoter
		if(GameManager.Instance.isAccelermoter)
		{
			// accelermoter
			switchFire.SetActive(false);
			// Tilt mode hides the fire switch and the touch controls.
			shootAccel.SetActive(true);
			shootTouch.SetActive(false);
		}
		else
		{
			// touch
			switchFire.SetActive(true);
			shootTouch.SetActive(true);
			shootAccel.SetActive(false);
		}
		
		// check for tutorial
		if(LevelConstant.levelID == 0)
		{
			// set tutorial screen
			tutorialScreen.SetActive(true);
		}
		else
		{
			// deactivate
			tutorialScreen.SetActive(false);
		}

		// make player invincible on enable
		health = 100;
		// The clip counter restarts each time the gun is enabled. The "Hawk Eye" check below
		// matches by name, so renaming that weapon loses its no-wind, no-distance behaviour.
		shotAmounts = 0;
		
		// check for sniper rifle with no wind and distance
		if(gunStats.weaponNames[gunStats.GetEquippedGun()] == "Hawk Eye")
		{
			// no distance and no wind
			distanceWind = Vector3.zero;
		}
		else
		{
			// distance id equipped
			distanceWind = new Vector3(levelStats.levelWind[LevelConstant.levelID], -(levelStats.levelDistance[LevelConstant.levelID]));
		}

		// miss shots
		missedShots = 0;
		// wind bower amount
		windBlowAmount = levelStats.levelWindBlow[LevelConstant.levelID];
        
        // check for wind turn off
        if(distanceWind.x == 0)
        {
        	// turn off
        	windHUD.gameObject.SetActive(false);
        }
        else
        {
        	// turn on
        	windHUD.gameObject.SetActive(true);
        }
        
        // distance turn off
        if(distanceWind.y == 0)
        {
        	// turn off
        	distanceHUD.gameObject.SetActive(false);
        }
        else
        {
        	// turn on
        	distanceHUD.gameObject.SetActive(true);
        }

		// gun options
		if(!GameManager.isWaveLevel) {
        	// change gun stats
			reticuleSprite.SetSprite("sights" + (gunStats.weaponReticule[gunStats.GetEquippedGun()]+1).ToString());
       	    // reloadTime is 1 / rateOfFire, e.g. 2 shots per second gives 0.5 s. A rate of 0 gives
       	    // float infinity, and the gun never fires.
       	    reticulePos = gunReticule.transform.position;
            reticuleRecoil = gunStats.recoilAmounts[gunStats.GetEquippedGun()];
            isSilenced = gunStats.isSilenced[gunStats.GetEquippedGun()];
            scopeShakeAmount = gunStats.shakeAmounts[gunStats.GetEquippedGun()];
        	shootRadius = gunStats.shootRadius[gunStats.GetEquippedGun()];
        	reloadTime = 1f / gunStats.rateOfFireAmounts[gunStats.GetEquippedGun()];
        	
        	// The reticule stays within ±7 horizontally and ±5.5 vertically.
        	maxWidth = 7.0f;
			maxHeight = 5.5f;
		}
		else
		{
			// change gun stats
			reticuleSprite.SetSprite("sights6");
			// Wave levels ignore the equipped gun: no shake, a wide radius and 0.2 s between
			// shots, so at most five shots a second.
			reticulePos = gunReticule.transform.position;
            reticuleRecoil = 1;
            isSilenced = false;
            scopeShakeAmount = 0;
        	shootRadius = 0.4f;
        	reloadTime = 0.2f;
        	
        	maxWidth = 7.0f;
			// Wave levels allow a taller vertical range of ±7.
			maxHeight = 7;
		}

		// accelerometer lasts
		lastAccelerationY = Input.gyro.attitude.z;

		// loaded next level
		LoadedNextLevel();
		
		// get time
		lastTimeSinceOnEnable = Time.time;
	}
	
	/// <summary>
	/// Only the target position is cleared. The reticule transform keeps its place until Update
	/// runs while alive.
	/// </summary>
	public void ResetGun() {
		// reset gun poisiton
		reticulePos = Vector3.zero;
	}
	
	// method 'OnDisable'
	// is called when script is attached to the object and disabled
	void OnDisable() {
		// camera position normal
		if(Camera.main != null)
		{
			// Camera.main can be null while the scene is being torn down.
			Camera.main.transform.position = Vector3.zero;
		}
	}
	
	// method 'AlertWave'
	// alerts the wave
	public void AlertWave() {
		// activate alert
		if(alertHUD.active == false) {
			// activir
			alertHUD.SetActive(true);
			
			// play siren
			AudioManager.audioManager.PlaySound(AudioManager.AudioSound.Alert);
		}
	}
	
	// method 'GetMissedShots'
	// return missed shots
	public int GetMissedShots() {
		// Counts hits on ground or scenery since OnEnable, and feeds the three-star check.
		return missedShots;
	}

	// method 'ResetReticlePos'
	// reset's the reticule position to the cam
	public void ResetReticulePos() {
		// set reticule to cam position
		reticulePos = mainCam.transform.position;
	}
	
	// method 'LoadedNextLevel'
	// set reticule sto default so it zoom in effect
	public void LoadedNextLevel() {
		// set defaults if the level has loaded
		if(GameObject.Find("StartCamLocation") != null)
		{
			// find
			Vector3 startTrans = GameObject.Find("StartCamLocation").transform.position;
			
			// camera position normal
			Camera.main.transform.position = new Vector3(startTrans.x,startTrans.y,Camera.main.transform.position.z);
		}
		
		// check accelamoter set start angle
		if(Input.acceleration.y > -0.1f)
		{
			// Snaps the neutral tilt to the band the device is held in, so holding still does not
			// drift the reticule. For example, acceleration.y of -0.2 gives -0.25.
			startinPoint = 0;
		}
		else if(Input.acceleration.y <= -0.1f && Input.acceleration.y > -0.3f)
		{
			startinPoint = -0.25f;
		}
		else if(Input.acceleration.y <= -0.3f && Input.acceleration.y > -0.75f)
		{
			startinPoint = -0.5f;
		}
		else
		{
			startinPoint = -0.8f;
		}

		// last direction
		lastDir = Vector3.zero;
		
		// set reticule to matchg gun
		reticulePos = gunReticule.transform.position;
		
		// accom
		lastAccelerationX = Input.acceleration.x;
		lastAccelerationY = Input.acceleration.y;
	}
	
	
	// method 'DamagePlayer'
	// called when the player has to be damaged, e.g. he was hit by an enemy
	public void DamagePlayer(int dmgAmount) {
		// he was hit, check if exists
		
		// check if game is playing first
		if(health <= 0) {
			// game has finished, loose game
			GameManager.Instance.LoseGame();
		} else {
			// hes still alive, decrease hp
			health -= dmgAmount;
			// a lethal hit loses the game at once
			if(health <= 0) {
				GameManager.Instance.LoseGame();
			}
		}
	}
	
	// method 'KillEnemy'
	// when an enemy is shot
	void KillEnemy(EnemyBehaviorController enemyCh, Vector3 hitPoint) {
		// effect from bullet when in car
		if(enemyCh.GetBehavior() == EnemyBehaviorController.Behaviors.DriveVehicle || enemyCh.GetBehavior() == EnemyBehaviorController.Behaviors.DriveVehicleFlee && enemyCh.GetIsDead() == false) {
			// && binds before ||, so any DriveVehicle hit spawns a hole, but DriveVehicleFlee only
			// while not dead. The hole is placed one unit toward the camera.
			Instantiate(Resources.Load("GlassHole"), hitPoint + new Vector3(0,0,-1), Quaternion.identity);
		}
		
		// start to die
		enemyCh.Kill(this);

		// alert all enemies
		GameManager.Instance.AlertAllEnemies(isSilenced, enemyCh);
	}
	
	// method 'RayEnemy'
	// creates a ray to detect whether an enemy was hit or not
	void RayEnemy(Vector3 raycastTrans) {
		// check for UI
		bool alertRay = true;
		
		// if hit and phase begin, do not alert
		if(RaycastManager.didHit && RaycastManager.hitObject != null)
		{
			// A tap that lands on a HUD button never fires into the scene.
			Transform menuTransform = RaycastManager.hitObject.transform;
			if(menuTransform.tag == "HUDButton")
			{
				alertRay = false;
			}
		}
		
		
		// check for ray
		if(alertRay)
		{
			// create new ray
			Ray ray = new Ray(raycastTrans, new Vector3(0,0,1));
			RaycastHit hit;
			// A sphere of shootRadius is cast along +z for up to 100 units.
			if(Physics.SphereCast(ray, shootRadius, out hit, 100)) {
				if(hit.transform.tag != "HUDButton") {
					// hit something, check for level
					if(hit.transform.tag == "Level") {
						// miss
	
						// recoil
						recoilAmount = reticuleRecoil;
	
						// increase fired
						GameStats.shotsFired++;
						
						// wave level inited by hit ground
						if(GameManager.isWaveLevel)
						{
							// spawn wave dust from level instance
							GameObject waveObj = (GameObject)Instantiate(Resources.Load("GrassWave"));
							// Placed 0.01 in front of the hit so the dust draws over the ground.
							waveObj.transform.position = hit.point + new Vector3(0,0,-0.01f);
						}
	
						// increase missed shots as you hit ground
						missedShots++;
	
						// alert all enemies
						GameManager.Instance.AlertAllEnemies(isSilenced, null);
						
						// missed shot
						GameStats.shotsMissed++;
					} else if(hit.transform.tag == "Enemy") {
						// hit
						AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.firstKill);
	
						// recoil
						recoilAmount = reticuleRecoil;
	
						// increase fired
						GameStats.shotsFired++;
						
						// first kill achievement
						GameStats.shotsHit++;
					
						// shot an enemy
						KillEnemy(hit.transform.GetComponent<EnemyBehaviorController>(), hit.point);

						// check for first kill achievement
						if(GameStats.targetsEliminated >= 50)
						{
							AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.achivedFiftyKills);
						}
						
						// fift kills
						if(GameStats.targetsEliminated >= 100)
						{
							AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.achivedOneHundredKills);
						}
						
						// check for multi kill
						Ray ray2 = new Ray(raycastTrans, new Vector3(0,0,1));
						RaycastHit hit2;
						
						if(Physics.SphereCast(ray2, shootRadius, out hit2, 100)) {
							// check for another enemy; one that lives on behind its enemiesToKill keeps its collider
							if(hit2.transform.tag == "Enemy" && hit2.transform != hit.transform) {
								// hit complete
								AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.doubleKill);
						
								// shot an enemy
								KillEnemy(hit2.transform.GetComponent<EnemyBehaviorController>(), hit2.point);
								
								// increase counter
								GameStats.shotsHit++;
							}
						}
					} else {
						// recoil
						recoilAmount = reticuleRecoil;
	
						// increase fired
						GameStats.shotsFired++;
						
						// missed shot
						GameStats.shotsMissed++;
	
						// increase missed shots
						missedShots++;
	
						// alert all enemies
						GameManager.Instance.AlertAllEnemies(isSilenced, null);
					}
				}
			}
		}
		
		// accuracy, once a shot has been counted
		if(GameStats.shotsFired > 0)
			GameStats.accuracy = (int)(((float)GameStats.shotsHit / GameStats.shotsFired)*100);
	}
	
	// method 'FireGun'
	// fires the gun
	public void FireGun() {
		// check for map zoom
		if(GameManager.isWaveLevel && !ButtonWaveZoom.isInZoomMode || !GameManager.isWaveLevel)
		{
			// check for player is active
			if(Time.time - lastTimeSinceOnEnable > 0.40f) {
				// distance and wind
				float randWind = Mathf.Sin(Time.time*0.15f) * windBlowAmount;
				// The first 0.4 s after OnEnable ignores firing. The offset is x = (wind + wobble)
				// × 0.11 and y = -distance × 0.01 × 0.11. For example, wind 5, no wobble and
				// distance 300 give (0.55, -0.33).
				Vector3 distanceVector = new Vector3((distanceWind.x+randWind) * distanceScope, distanceWind.y*0.01f * distanceScope, 0);

				// check if its allowed to shoot
				if(Time.time - lastReloadTime > reloadTime) {
					// do shooting stuff here---
					lastReloadTime = Time.time;
					
					// wave level
					if(GameManager.isWaveLevel)
					{
						// shot 5 sound
						AudioManager.audioManager.PlayShotSound(AudioManager.ShotSounds.shot5);

						// only shoot visually, no enemy count
						RayEnemy(firePosition.position + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0f) + distanceVector);
					}
					else
					{
						// play silenced?
						if(gunStats.isSilenced[gunStats.GetEquippedGun()])
						{
							// silenced
							AudioManager.audioManager.PlayShotSoundSilenced((AudioManager.ShotSoundSilence)gunStats.weaponShotSoundID[gunStats.GetEquippedGun()]);
						}
						else
						{
							// normal
							AudioManager.audioManager.PlayShotSound((AudioManager.ShotSounds)gunStats.weaponShotSoundID[gunStats.GetEquippedGun()]);
						}
						
						// increment
						shotAmounts++;
	
						// check for empty shots
						if(shotAmounts >= gunStats.clipAmount[gunStats.GetEquippedGun()])
						{
							// clear shot count
							shotAmounts = 0;
	
							// play reload sound
							AudioManager.audioManager.PlayReloadSoundDelayed((AudioManager.ReloadSounds)gunStats.weaponShotReloadID[gunStats.GetEquippedGun()], reloadTime);
						}
	
						// shoot
						RayEnemy(firePosition.position + distanceVector);
					}
				}
			}
		}
	}
	
	// method 'Update'
	// is called each frame
	void Update() {
		// isDead is set by GameManager at the level end and cleared in OnEnable. While it is set,
		// the reticule and recoil freeze.
		if(isDead == false) {
			
			// distance hud
			float randWind = Mathf.Sin(Time.time*0.15f)*windBlowAmount;
			
			// update distance mesh
			distanceHUD.text = "D: " + (-distanceWind.y).ToString("F0");
			// update wind mesh
			if(distanceWind.x + randWind > 0)
			{
				// "F0" rounds to whole units and only prints a minus sign, so positive wind gets
				// its "+" added here.
				windHUD.text = "W: +" + (distanceWind.x+randWind).ToString("F0");
			}
			else
			{
				windHUD.text = "W: " + (distanceWind.x+randWind).ToString("F0");
			}
			
			// touch or accelermoter
			if(GameManager.Instance.isAccelermoter)
			{
				
				// accelerometer movement
				float accSpeed = 0.0002f;
				// The tilt step is applied per frame, not per second. A sideways tilt of 0.5 gives
				// 0.0001 before reticuleSpeedX.
				float xOffset = Input.acceleration.x;
				float yOffset = (startinPoint-Input.acceleration.y);
				
				// final offset
				dir = new Vector3(xOffset, -yOffset, 0) * accSpeed;
			}
			else
			{
				// Direction of motion.
				dir = Vector3.zero;
			
				// setlast tap time
				if(Input.touchCount > 0)
				{
					// set time
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						// set time
						lastTapTime = Time.time;
					}
				}
				
				// A second finger starting a touch also counts as a tap.
				if(Input.touchCount > 1)
				{
					// set time
					if(Input.GetTouch(1).phase == TouchPhase.Began)
					{
						// set time
						lastTapTime = Time.time;
					}
				}
				
			
				// move reticlye only on touch
				if(Input.touchCount > 0) {
					// The drag is taken as a fraction of the screen times 0.03, and each frame
					// moves 20% toward it. A 100 px drag on a 1000 px wide screen targets 0.003.
					float moveRatio = 0.03f;
					
					// Lerp between last direction and actual direction.
					dir.x = Mathf.Lerp(lastDir.x, (Input.GetTouch(0).deltaPosition.x / Screen.width) * moveRatio, 0.2f);
					dir.y = Mathf.Lerp(lastDir.y, (Input.GetTouch(0).deltaPosition.y / Screen.height) * moveRatio, 0.2f);
					lastDir = dir;
				}
			}
			
			// set reticule position, clamp it to the screen to make it visible
			if(dir.x > 0) {
				// The bound is checked with the unscaled step, but the move is multiplied by the
				// speed, so the reticule can pass the edge slightly.
				if(reticulePos.x + dir.x < maxWidth)
				{
					reticulePos += new Vector3(dir.x * reticuleSpeedX, 0.0f, 0.0f);
				}
			} else {
				if(reticulePos.x + dir.x > -maxWidth)
				{
					reticulePos += new Vector3(dir.x * reticuleSpeedX, 0.0f, 0.0f);
				}
			}
			
			if(dir.y > 0) {
				if(reticulePos.y + dir.y < maxHeight)
				{
					reticulePos += new Vector3(0.0f, dir.y * reticuleSpeedY, 0.0f);
				}
			} else {
				if(reticulePos.y + dir.y > -maxHeight)
				{
					reticulePos += new Vector3(0.0f, dir.y * reticuleSpeedY, 0.0f);
				}
			}
			
			// disable before fire
			bool didFireScope = false;
			
			// check if firing
			if(GameManager.isWaveLevel)
			{
				// Either of the first two touches ending counts as a shot.
				if(Input.touchCount > 0)
				{
					// set time
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// fire
						didFireScope = true;
					}
				}
				
				if(Input.touchCount > 1)
				{
					// set time
					if(Input.GetTouch(1).phase == TouchPhase.Ended)
					{
						// fire
						didFireScope = true;
					}
				}
			}
			else
			{
				// ordinary shot
				if(Input.touchCount > 0)
				{
					// set time
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// fire
						didFireScope = true;
					}
				}
				
				if(Input.touchCount > 1)
				{
					// set time
					if(Input.GetTouch(1).phase == TouchPhase.Ended)
					{
						// fire
						didFireScope = true;
					}
				}
			}
			
			// fire on release; RayEnemy keeps a tap on a HUD button from firing into the scene
			if(didFireScope)
			{
				FireGun();
			}
			
			// shake
			Vector3 shake = new Vector3(0,0,0);
			
			// shake and recoil
			shake.x = Mathf.Sin(Time.time) * scopeShakeAmount;
        	// With scopeShakeAmount 0, as on wave levels, there is no sway.
        	shake.y = (Mathf.Sin(Time.time) * Mathf.Cos(Time.time*0.5f)) * scopeShakeAmount;
        	
        	// set reticule position, clamp it to the screen to make it visible
        	gunReticule.transform.position = reticulePos + shake + new Vector3(0, recoilAmount, 0);
			
			// scale
			firePosition.localScale = new Vector3(1 + recoilAmount*0.5f, 1 + recoilAmount*0.5f, 1 + recoilAmount*0.5f);
			
			// recoil
        	if(recoilAmount > 0.02f) {
        		// Recoil lifts the reticule and enlarges firePosition by half its value. It decays
        		// 4% per frame, so 5 falls below 0.02 in about 135 frames and then snaps to 0.
        		recoilAmount *= 0.96f;
        	} else {
        		// stop it
        		recoilAmount = 0;
        	}
		}
	}
}
