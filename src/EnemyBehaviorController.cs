/*
 * Drives one sprite character through an Inspector-set list of behaviors, running the current one
 * each frame in Update as a state machine on currentBehavior. behaviorSequence and
 * behaviorAnimations are parallel arrays indexed by behaviorSequenceID. NextBehaviorSequence
 * advances that index and calls ChangeBehaviors, which resets timers and start positions. Alert
 * and Kill replace the running behavior, set the index to 0 and overwrite slot 0 of
 * behaviorAnimations with the reaction or death clip. Kill then updates game stats and either
 * checks for a win after a short delay or loses the game. Update acts only while IsPaused is
 * false, and IsPaused starts true.
 */
using UnityEngine;
using System.Collections;

public class EnemyBehaviorController : MonoBehaviour 
{
	/// <summary>
	/// Sprite animator for the character; its transform is flipped to face the direction of travel,
	/// is the anchor for the dropped gun and blood splat, and is hidden while driving.
	/// </summary>
	public tk2dSpriteAnimator enemyAnimation;
	/// <summary>
	/// Name last passed to playAnimation or playVehicleAnimation, shared by both; a call is skipped
	/// only when its name equals this one.
	/// </summary>
	private string currentAnimation = "none";
	/// <summary>
	/// When set, Kill adds a FadeIn component in fade-out mode to the sprite.
	/// </summary>
	public bool shouldFadeOut;
	/// <summary>
	/// Marks a target: killing it counts toward the win check, while killing a character without it
	/// loses the game; a target that completes its flee loses the game.
	/// </summary>
	public bool needToKill;

	public EnemyType enemyType;

	/// <summary>
	/// Each value is a case in Update's switch. Death and PlayAnimationNoSequence never call
	/// NextBehaviorSequence, and DriveVehicleFlee and Flee don't either.
	/// </summary>
	public enum Behaviors
	{
		PlayAnimation,
		Flee,
		Patrol,
		Walk,
		AttackPlayer,
		Idle,
		Death,
		DriveVehicle,
		Shock,
		PlayAnimationNoSequence,
		SpecialDelayAnimation,
		DriveVehicleFlee
	}
	
	/// <summary>
	/// Picks the Alert reaction and the death clip in Kill. When standing and not driving, Alert
	/// has no branch for Mugger, Dog or ExplodeDog, so alerting them changes nothing.
	/// </summary>
	public enum EnemyType
	{
		Civilian,
		Soldier,
		Security, 
		Terrorist,
		Mugger,
		Dog, 
		ExplodeDog
	}
	

	//------------------//
	// Inspector Values //
	//------------------//
	
	public bool playGunSoundSpecial = true;
	/// <summary>
	/// When false, DropGun spawns nothing.
	/// </summary>
	public bool dropWeapon = true;
	public bool hasBloodSplat = true;

	/// <summary>
	/// Switches Alert to the shock reaction and Kill to the SitKill clip; cleared when Flee or
	/// AttackPlayer starts and when the shock clip ends.
	/// </summary>
	public bool isSitting;
	/// <summary>
	/// At the last entry NextBehaviorSequence wraps to 0 when set; otherwise it stays on the last
	/// entry and re-enters it.
	/// </summary>
	public bool loopBehaviorSequence;
	/// <summary>
	/// Clip names parallel to behaviorSequence. Alert and Kill overwrite index 0, so it needs at
	/// least one entry, and the overwrite stays for the rest of the scene.
	/// </summary>
	public string[] behaviorAnimations;
	/// <summary>
	/// Must be non-empty: Start reads entry 0 as the first behavior.
	/// </summary>
	public Behaviors[] behaviorSequence;
	
	/// <summary>
	/// Kill refuses to finish while any controller listed here is still alive.
	/// </summary>
	public EnemiesToKill enemiesKill;
	public SpecialDelayAnimationBehavior delaySettings;
	/// <summary>
	/// ChangeBehaviors, Kill and NextBehaviorSequence read vehicleWheels.Length, so the array must
	/// exist even for characters that never drive.
	/// </summary>
	public Vehicle vehicleSettings;
	/// <summary>
	/// isRandom chooses between the built-in per-type reactions in Alert and the fixed fleeBehavior
	/// and fleeAnimation pair.
	/// </summary>
	public FleeBehavior fleeSettings;
	/// <summary>
	/// patrolLocations must exist, since Start, ChangeBehaviors and NextBehaviorSequence read its
	/// length.
	/// </summary>
	public PatrolBehavior patrolSettings;
	public WalkBehavior walkSettings;
	public AnimBehavior animSettings;


	//------------------//
	// Inspector Values //
	//------------------//
	
	[System.Serializable]
	public class AnimBehavior
	{
		/// <summary>
		/// Seconds the PlayAnimation behavior holds before advancing the sequence.
		/// </summary>
		public float animTime = 2f;
	}

	[System.Serializable]
	public class Vehicle
	{
		/// <summary>
		/// The character's transform is pinned here every frame while either drive behavior runs.
		/// </summary>
		public Transform vehicleDoor;

		/// <summary>
		/// The object actually moved by both drive behaviors.
		/// </summary>
		public Transform vehicleTransform;

		/// <summary>
		/// Target of DriveVehicle; arrival is checked against distanceRadius.
		/// </summary>
		public Transform vehicleEndLocation;
		
		/// <summary>
		/// Hidden when DriveVehicle arrives, at the same time as the character sprite is shown
		/// again.
		/// </summary>
		public GameObject driverSprite;
		public float vehicleSpeed = 0.8f;
		/// <summary>
		/// Arrival distance used by both DriveVehicle and DriveVehicleFlee.
		/// </summary>
		public float distanceRadius = 1.4f;

		/// <summary>
		/// Its position at behavior start is the origin of DriveVehicle's direction of travel.
		/// </summary>
		public Transform vehicleBody;

		public WheelSpin[] vehicleWheels;

		/// <summary>
		/// Target of DriveVehicleFlee, reached when the door, and with it the character, is within
		/// distanceRadius.
		/// </summary>
		public Transform vehicleFleeLocation;
		public float vehicleFleeSpeed = 2f;
	}
	
	[System.Serializable]
	public class FleeBehavior
	{
		public Transform fleeLocation;
		public float fleeSpeed = 4f;
		public float distanceRadius = 0.2f;
		/// <summary>
		/// Behavior Alert switches to when isRandom is false, with fleeAnimation as its clip.
		/// </summary>
		public Behaviors fleeBehavior = Behaviors.Flee;
		public string fleeAnimation = "Run";
		public bool isRandom = true;
	}

	[System.Serializable]
	public class PatrolBehavior
	{
		/// <summary>
		/// Patrol moves only with more than one point; at ping-pong ends every point's forward is
		/// reversed.
		/// </summary>
		public Transform[] patrolLocations;
		public bool usePingPongPatrol;
		/// <summary>
		/// Units per second, multiplied by Time.deltaTime.
		/// </summary>
		public float patrolSpeed = 0.005f;
		public float distanceRadius = 0.8f;
	}

	[System.Serializable]
	public class WalkBehavior
	{
		/// <summary>
		/// Walk's direction is fixed from the start position toward this point when the behavior
		/// begins.
		/// </summary>
		public Transform walkLocation;
		public float walkSpeed = 0.8f;
		public float distanceRadius = 0.2f;
	}

	[System.Serializable]
	public class SpecialDelayAnimationBehavior
	{
		/// <summary>
		/// Controller acted on when the delay elapses.
		/// </summary>
		public EnemyBehaviorController triggerEnemy;
		/// <summary>
		/// Death makes the trigger enemy run Kill(null); any other value is passed to its
		/// ChangeBehaviors.
		/// </summary>
		public Behaviors triggerEnemyBehavior;
		public float delayLength = 1f;
	}
	
	[System.Serializable]
	public class EnemiesToKill
	{
		public EnemyBehaviorController[] enemiesToKill;
	}





	//-----------------//
	// Class Variables //
	//-----------------//
	public bool IsPaused = true;
	/// <summary>
	/// Passed to GunController.DamagePlayer on each hit, one hit per half second of AttackPlayer.
	/// </summary>
	public int damageAmount = 10;
	public int alertRadius = 20;
	/// <summary>
	/// Start time for Idle's two-second hold; reset by ChangeBehaviors and NextBehaviorSequence.
	/// </summary>
	private double walkTime = 0;
	private float fleeTime = 0;
	private double patrolTime = 0;
	/// <summary>
	/// Set only in Start and after each hit, not on behavior change, so the first hit can land on
	/// the first AttackPlayer frame.
	/// </summary>
	private double attackTime = 0;
	private double delayedTime = 0;
	/// <summary>
	/// Step applied to patrolCounter in ping-pong mode, +1 or -1.
	/// </summary>
	private int patrolDirection = 1;
	/// <summary>
	/// Stops Update, suppresses ChangeBehaviors' sounds, and is read by other controllers' Kill and
	/// CheckForWin.
	/// </summary>
	private bool isDead = false;
	private bool hasBeenAlerted = false;
	private double walkTimeLerp = 0;
	private double fleeTimeLerp = 0;
	/// <summary>
	/// Seconds since the current patrol leg began; NextBehaviorSequence subtracts it when setting
	/// patrolTime.
	/// </summary>
	private double patrolTimeLerp = 0;
	private double turnTimeLerp = 0;
	/// <summary>
	/// Start point for Walk; with fleeOriginalPos and vehicleFleeOriginalPos it is reset on every
	/// behavior change, fixing the direction of travel.
	/// </summary>
	private Vector3 walkOriginalPos; 
	private Vector3 coverOriginalPos;
	private Vector3 fleeOriginalPos;
	private Vector3 vehicleFleeOriginalPos;
	private Vector3 vehicleOriginalPos;
	/// <summary>
	/// Clip for the Shock behavior, set by Alert to the standing or sitting variant.
	/// </summary>
	private string shockAnimation = "Shock";
	/// <summary>
	/// Cached in Start; playAnimation moves its center for each clip.
	/// </summary>
	private BoxCollider boxCollider;
	
	
	/// <summary>
	/// Same result as GetCurrentBehavior.
	/// </summary>
	public Behaviors GetBehavior()
	{
		return currentBehavior;
	}
	
	
	
	
	public void SetIsDead(bool newDead)
	{
		isDead = newDead;
	}
	
	public bool GetIsDead()
	{
		return isDead;
	}
	
	public void SetAlerted(bool newAlert)
	{
		hasBeenAlerted = newAlert;
	}
	
	public bool GetAlerted()
	{
		return hasBeenAlerted;
	}

	
	/// <summary>
	/// Index into both behaviorSequence and behaviorAnimations.
	/// </summary>
	private int behaviorSequenceID = 0;
	private Behaviors currentBehavior;


	private double lastAnimTime = 0;
	/// <summary>
	/// Index of the patrol point being walked toward.
	/// </summary>
	private int patrolCounter = 0;
	private Vector3 lastPatrolPos;


	public Behaviors GetCurrentBehavior()
	{
		return currentBehavior;
	}

	void OnDisable()
	{
	}

	// Changes the current behavior
	public void ChangeBehaviors(Behaviors newBehavior)
	{
		currentBehavior = newBehavior;
		patrolTime = Time.time;
		lastAnimTime = Time.time;
		walkTime = Time.time;
		fleeTime = Time.time;
		delayedTime = Time.time;

		if(newBehavior == Behaviors.Flee || newBehavior == Behaviors.AttackPlayer)
		{
			isSitting = false;
		}

		if(vehicleSettings.vehicleBody != null)
		{
			vehicleOriginalPos = vehicleSettings.vehicleBody.position;
		}
		vehicleFleeOriginalPos = this.transform.position;
		fleeOriginalPos = this.transform.position;
		walkOriginalPos = this.transform.position;
		coverOriginalPos = this.transform.position;

		// Entry 0 must be assigned, since its position is read.
		if(patrolSettings.patrolLocations.Length > 0)
		{
			lastPatrolPos = patrolSettings.patrolLocations[0].position;
			patrolCounter = 0;
		}

		if(!isDead)
		{
			if(newBehavior == Behaviors.AttackPlayer)
			{
				// Random.Range(0,100) gives 0 to 99, so values 51 to 99, 49 of 100, pick
				// MachineGun and the other 51 pick MachineGun2; the sound is passed true.
				if(Random.Range(0,100) > 50)
				{
					AudioManager.audioManager.PlaySound(AudioManager.AudioSound.MachineGun, true);
				}
				else
				{
					AudioManager.audioManager.PlaySound(AudioManager.AudioSound.MachineGun2, true);
				}
			}
			else if(newBehavior == Behaviors.Flee)
			{
				// The scream plays once per GameManager flag, not once per character.
				if(!GameManager.Instance.hasPlayedScream)
				{
					AudioManager.audioManager.PlaySound(AudioManager.AudioSound.Scream);
					GameManager.Instance.hasPlayedScream = true;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the current behavior with a reaction. For a random civilian, randomNum 0 to 9
	/// cowers (10%), 10 to 59 shows shock (50%) and 60 to 99 runs (40%). Each branch sets the index
	/// to 0 before ChangeBehaviors and overwrites slot 0 afterwards, so Update plays the reaction
	/// clip.
	/// </summary>
	public void Alert()
	{
		int randomNum = UnityEngine.Random.Range(0, 100);

		// A driving character flees in the vehicle whatever its type or sitting state.
		if(currentBehavior != Behaviors.DriveVehicle)
		{
			if(!isSitting)
			{
				if(enemyType == EnemyType.Civilian)
				{

					if(fleeSettings.isRandom)
					{
						if(randomNum < 10)
						{
							behaviorSequenceID = 0;
							ChangeBehaviors(Behaviors.PlayAnimationNoSequence);
							// Cower runs as PlayAnimationNoSequence, so the civilian keeps
							// cowering and the sequence never advances.
							behaviorAnimations[behaviorSequenceID] = "Cower";
						}
						else if(randomNum < 60)
						{
							behaviorSequenceID = 0;
							// The Shock case in Update plays shockAnimation until it ends, then
							// switches to Flee.
							ChangeBehaviors(Behaviors.Shock);
							shockAnimation = "Shock";
						}
						else if(randomNum < 100)
						{
							// Always true here, since randomNum is below 100.
							behaviorSequenceID = 0;
							ChangeBehaviors(Behaviors.Flee);
							behaviorAnimations[behaviorSequenceID] = "Run";
						}
					}
					else
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(fleeSettings.fleeBehavior);
						behaviorAnimations[behaviorSequenceID] = fleeSettings.fleeAnimation;
					}
				}
				else if(enemyType == EnemyType.Soldier)
				{

					// Soldier, Security and Terrorist differ only in the shoot clip they get.
					if(fleeSettings.isRandom)
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(Behaviors.AttackPlayer);
						behaviorAnimations[behaviorSequenceID] = "ArmyShoot";
					}
					else
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(fleeSettings.fleeBehavior);
						behaviorAnimations[behaviorSequenceID] = fleeSettings.fleeAnimation;
					}

				}
				else if(enemyType == EnemyType.Security)
				{

					if(fleeSettings.isRandom)
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(Behaviors.AttackPlayer);
						behaviorAnimations[behaviorSequenceID] = "SecurityShoot";
					}
					else
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(fleeSettings.fleeBehavior);
						behaviorAnimations[behaviorSequenceID] = fleeSettings.fleeAnimation;
					}
				}
				else if(enemyType == EnemyType.Terrorist)
				{

					if(fleeSettings.isRandom)
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(Behaviors.AttackPlayer);
						behaviorAnimations[behaviorSequenceID] = "TerroristShoot";
					}
					else
					{
						behaviorSequenceID = 0;
						ChangeBehaviors(fleeSettings.fleeBehavior);
						behaviorAnimations[behaviorSequenceID] = fleeSettings.fleeAnimation;
					}
				}
			}
			else
			{

				// Sitting characters of any type get the sitting shock clip, which still ends in a
				// run.
				if(fleeSettings.isRandom)
				{
					behaviorSequenceID = 0;
					ChangeBehaviors(Behaviors.Shock);
					shockAnimation = "SitShock";
				}
				else
				{
					behaviorSequenceID = 0;
					ChangeBehaviors(fleeSettings.fleeBehavior);
					behaviorAnimations[behaviorSequenceID] = fleeSettings.fleeAnimation;
				}

			}
		}
		else
		{
			behaviorSequenceID = 0;
			ChangeBehaviors(Behaviors.DriveVehicleFlee);
			behaviorAnimations[behaviorSequenceID] = "Drive";
		}
	}
	
	
	
	// This function drops the gun from the character if they have a gun
	private void DropGun(string gunName)
	{
		if(dropWeapon)
		{
			GameObject go = (GameObject) Instantiate(Resources.Load("GunFly"));
			GunFly gunFlyScript = go.GetComponent<GunFly>();
			gunFlyScript.characterObject = this.enemyAnimation.transform;
			gunFlyScript.gunSpriteName = gunName;
		}
	}
	
	// this function spawns an explosion at the enemy location when they die
	private void Explosion()
	{
		// Spawns the BombAnimation prefab half a unit below the sprite at a fifth of its scale.
		GameObject go = (GameObject) Instantiate(Resources.Load("BombAnimation"));

		go.transform.position = this.enemyAnimation.transform.position + new Vector3(0f, -0.5f, 0f);
		
		go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
	}
	
	// spawn a blood splat when the character is killed
	private void Blood()
	{
		// Parented to the sprite so it moves and flips with it; Kill schedules this by name with
		// Invoke, so renaming the method breaks the call.
		if(hasBloodSplat)
		{
			GameObject go = (GameObject) Instantiate(Resources.Load("BloodSplat"));
			go.transform.parent = this.enemyAnimation.transform;
			go.transform.localPosition = new Vector3(-1.1f, 0.47f, 0.03f);
		}
	}

	// Command to kill the enemy behavior
	public void Kill(GunController gunController)
	{


		// True when another living Security, Soldier or Terrorist is still in AttackPlayer; the
		// gunfire loop is then left playing.
		bool soldierAlerted = false;

		EnemyBehaviorController[] enemies = GameObject.FindObjectsOfType<EnemyBehaviorController>();
		for(int i = 0; i < enemies.Length; i++)
		{
			if(enemies[i].gameObject != this.gameObject)
			{
				if(enemies[i].enemyType == EnemyType.Security ||
				   enemies[i].enemyType == EnemyType.Soldier ||
				   enemies[i].enemyType == EnemyType.Terrorist)
				{
					if(enemies[i].currentBehavior == Behaviors.AttackPlayer && enemies[i].isDead == false)
					{
						soldierAlerted = true;
					}
				}
			}
		}


		// check if enemy is killed by more than one enemy
		if(enemiesKill.enemiesToKill.Length > 0)
		{
			// Example: with A and B listed, shooting this one while B lives shows the crosshair
			// again, alerts all enemies and returns before any state changes, so the character
			// survives. The crosshair step is skipped for Kill(null) from SpecialDelayAnimation.
			for(int i = 0; i < enemiesKill.enemiesToKill.Length; i++)
			{
				if(enemiesKill.enemiesToKill[i].isDead == false)
				{
					if(gunController != null)
						gunController.cross.SetActive(true);
					GameManager.Instance.AlertAllEnemies(false, this);
					return;
				}
			}
		}


		// Fades out only past the enemiesToKill gate, once the character really dies.
		if(shouldFadeOut)
		{
			FadeIn fadeOut = this.enemyAnimation.gameObject.AddComponent<FadeIn>();
			fadeOut.destroyScript = false;
			fadeOut.isFadingOut = true;
		}

		if(GameManager.isWaveLevel)
		{
			WaveSpawner.enemiesDead++;
		}

		// stop vehicle from wheels from spinning
		if(vehicleSettings.vehicleWheels.Length > 0)
		{
			for(int i = 0; i < vehicleSettings.vehicleWheels.Length; i++)
			{
				vehicleSettings.vehicleWheels[i].isWheelStopped = true;
			}
		}

		// Disabling the collider keeps later shots from hitting the body again.
		this.GetComponent<BoxCollider>().enabled = false;
		// Death is entered at index 0, and slot 0 is then overwritten with the death clip chosen
		// below.
		behaviorSequenceID = 0;
		ChangeBehaviors(Behaviors.Death);



		// A sitting character of any type plays SitKill with no gun drop or blood.
		if(!isSitting)
		{
			if(enemyType == EnemyType.Soldier)
			{
				if(!soldierAlerted)
				{
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun);
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun2);
				}
				behaviorAnimations[behaviorSequenceID] = "ArmyDead";
				DropGun("gunAk");
				Invoke("Blood", 1);
			}
			else if(enemyType == EnemyType.Terrorist)
			{
				if(!soldierAlerted)
				{
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun);
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun2);
				}
				// A Terrorist with this object name plays RopeDead without dropping a gun or
				// bleeding.
				if(this.transform.name == "CharacterTargetSlide")
				{
					behaviorAnimations[behaviorSequenceID] = "RopeDead";
				}
				else
				{
					behaviorAnimations[behaviorSequenceID] = "TerroristDead";
					DropGun("gunAk");
					Invoke("Blood", 1);
				}
			}
			else if(enemyType == EnemyType.Security)
			{
				if(!soldierAlerted)
				{
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun);
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun2);
				}
				behaviorAnimations[behaviorSequenceID] = "SecurityDead";
				DropGun("gunAk");
				Invoke("Blood", 1);

			}
			else if(enemyType == EnemyType.Mugger)
			{
				if(!soldierAlerted)
				{
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun);
					AudioManager.audioManager.StopSound(AudioManager.AudioSound.MachineGun2);
				}
				behaviorAnimations[behaviorSequenceID] = "Dead";
				DropGun("gunPistol");
				Invoke("Blood", 1);
			}
			else if(enemyType == EnemyType.Dog)
			{
				behaviorAnimations[behaviorSequenceID] = "DogDead";
			}
			else if(enemyType == EnemyType.ExplodeDog)
			{
				behaviorAnimations[behaviorSequenceID] = "WaveDogDead";
			}
			else
			{
				//Exception for pressure paranoia level
				behaviorAnimations[behaviorSequenceID] = "Dead";
				Invoke("Blood", 1);
			}
		}
		else
		{
			behaviorAnimations[behaviorSequenceID] = "SitKill";
		}
		
		if(needToKill)
		{
			GameStats.targetsEliminated++;
			GoogleAnalytics.m_Instance.LogEvent("GameStat", "TargetKilled", Application.loadedLevelName, 0);
		}
		else
		{
			AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.killInnocent);
			GameStats.innocentPeopleKilled++;
			GoogleAnalytics.m_Instance.LogEvent("GameStat", "InnocentKilled", Application.loadedLevelName, 0);
		}
		
		
		if(enemyType == EnemyType.Dog || enemyType == EnemyType.ExplodeDog)
		{
			AudioManager.audioManager.PlaySound(AudioManager.AudioSound.DogDeath);
		}
		else
		{
			AudioManager.audioManager.PlaySound(AudioManager.AudioSound.DeathSplat);
		}

		// Set here, not by Update, because Update stops once isDead is true, so the clip must also
		// be started directly.
		isDead = true;
		playAnimation (behaviorAnimations[behaviorSequenceID]);

		// Targets trigger the delayed win check; any other kill loses the game at once.
		if(needToKill)
		{
			StartCoroutine(CheckForWin());
		}
		else
		{
			GameManager.Instance.LoseGame();
			GameManager.Instance.AlertAllEnemies(false, this);
		}
	}
	
	// determines if the player wins the mission after being killed.
	private IEnumerator CheckForWin()
	{
		yield return new WaitForSeconds(0.2f);
		if(!GameManager.isWaveLevel)
		{
			EnemyBehaviorController[] enemyCo = GameObject.FindObjectsOfType<EnemyBehaviorController>();
			bool hasWonGame = true;
			for(int i = 0; i < enemyCo.Length; i++)
			{
				if(enemyCo[i].needToKill && !enemyCo[i].isDead)
				{
					hasWonGame = false;
				}
			}
			
			if(hasWonGame)
			{
				GameManager.Instance.WinGame();
				GameManager.Instance.AlertAllEnemies(false, this);
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
		boxCollider = this.GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(0.65f, 0.65f, 0.65f);
		
		if(patrolSettings.patrolLocations.Length > 0)
		{
			lastPatrolPos = patrolSettings.patrolLocations[0].position;
			patrolCounter = 0;
		}
		
		patrolTime = Time.time;
		lastAnimTime = Time.time;
		walkTime = Time.time;
		fleeTime = Time.time;
		attackTime = Time.time;
		delayedTime = Time.time;
		currentBehavior = behaviorSequence[behaviorSequenceID];
		
		if(vehicleSettings.vehicleBody != null)
		{
			vehicleOriginalPos = vehicleSettings.vehicleBody.position;
		}
		
		vehicleFleeOriginalPos = this.transform.position;
		fleeOriginalPos = this.transform.position;
		walkOriginalPos = this.transform.position;
		coverOriginalPos = this.transform.position;
		
		// do not start the animation at much if the enemy starts in a drive vehicle animation
		if(behaviorSequence[0] != Behaviors.DriveVehicle && behaviorSequence[0] != Behaviors.DriveVehicleFlee)
		{
			// Play then Stop shows the first clip stopped; currentAnimation stays "none", so
			// Update's first playAnimation call starts it again.
			enemyAnimation.Play(behaviorAnimations[0]);
			enemyAnimation.Stop();
		}
	}

	// Changes the enemy direction, aka turing the sprite from left to right
	private void ChangeEnemyDirection(bool isWalkingLeft)
	{
		float animScale = enemyAnimation.transform.localScale.x;

		int parentScaleX = 1;
		if(this.transform.localScale.x < 0)
		{
			parentScaleX = -1;
		}

		
		if(animScale < 0)
		{
			if(isWalkingLeft)
			{
				enemyAnimation.transform.localScale = new Vector3(-animScale * parentScaleX, enemyAnimation.transform.localScale.y, enemyAnimation.transform.localScale.z);
			}
			else
			{
				enemyAnimation.transform.localScale = new Vector3(animScale * parentScaleX, enemyAnimation.transform.localScale.y, enemyAnimation.transform.localScale.z);
			}
		}
		else
		{
			if(isWalkingLeft)
			{
				enemyAnimation.transform.localScale = new Vector3(animScale * parentScaleX, enemyAnimation.transform.localScale.y, enemyAnimation.transform.localScale.z);
			}
			else
			{
				enemyAnimation.transform.localScale = new Vector3(-animScale * parentScaleX, enemyAnimation.transform.localScale.y, enemyAnimation.transform.localScale.z);
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{

		// Runs nothing while dead or paused.
		if(!isDead && !IsPaused)
		{
			bool flipSprite = false;

			switch(currentBehavior)
			{
			// playAnimation is a no-op after the first frame, so IsPlaying turns false only once
			// the clip ends.
			case Behaviors.Shock:
				playAnimation(shockAnimation);

				if(!enemyAnimation.IsPlaying(shockAnimation))
				{
					isSitting = false;
					ChangeBehaviors(Behaviors.Flee);
					behaviorAnimations[behaviorSequenceID] = "Run";
				}
				break;
			
			// Hides the character sprite and moves the vehicle along the fixed direction from the
			// body's start position toward the end point, keeping the character at the door. On
			// arrival it stops the wheels, swaps the driver sprite for the character and advances
			// the sequence.
			case Behaviors.DriveVehicle:
				if(enemyAnimation.gameObject.activeSelf)
				{
					enemyAnimation.gameObject.SetActive(false);
				}

				vehicleSettings.vehicleTransform.position -= (vehicleOriginalPos - vehicleSettings.vehicleEndLocation.position).normalized * vehicleSettings.vehicleSpeed * Time.deltaTime;
				this.transform.position = vehicleSettings.vehicleDoor.position;

				// playVehicleAnimation only restarts the wheels, and only on the first frame of a
				// new name.
				playVehicleAnimation(behaviorAnimations[behaviorSequenceID]);
				if(Vector3.Distance(vehicleSettings.vehicleTransform.position, vehicleSettings.vehicleEndLocation.position) <= vehicleSettings.distanceRadius)
				{
					if(vehicleSettings.vehicleWheels.Length > 0)
					{
						for(int i = 0; i < vehicleSettings.vehicleWheels.Length; i++)
						{
							vehicleSettings.vehicleWheels[i].isWheelStopped = true;
						}
					}
					vehicleSettings.driverSprite.SetActive(false);
					enemyAnimation.gameObject.SetActive(true);
					NextBehaviorSequence();
				}

				break;
				
			case Behaviors.DriveVehicleFlee:
				// Direction runs from the character's start position, not the vehicle's, toward
				// the flee location; this behavior never advances the sequence.
				vehicleSettings.vehicleTransform.position -= (vehicleFleeOriginalPos - vehicleSettings.vehicleFleeLocation.position).normalized * vehicleSettings.vehicleFleeSpeed * Time.deltaTime;
				this.transform.position = vehicleSettings.vehicleDoor.position;

				playVehicleAnimation(behaviorAnimations[behaviorSequenceID]);
				if(Vector3.Distance(this.transform.position, vehicleSettings.vehicleFleeLocation.position) <= vehicleSettings.distanceRadius)
				{
					if(vehicleSettings.vehicleWheels.Length > 0)
					{
						for(int i = 0; i < vehicleSettings.vehicleWheels.Length; i++)
						{
							vehicleSettings.vehicleWheels[i].isWheelStopped = true;
						}
					}

					if(needToKill)
					{
						GameManager.Instance.LoseGame();
					}
				}
				
				break;
				
			case Behaviors.Flee:
				
				// Inside the radius the character stops moving but keeps its clip.
				if(Vector3.Distance(this.transform.position, fleeSettings.fleeLocation.position) <= fleeSettings.distanceRadius)
				{
					if(needToKill)
					{
						GameManager.Instance.LoseGame();
					}
				}
				else
				{
					this.transform.position -= (fleeOriginalPos - fleeSettings.fleeLocation.position).normalized * fleeSettings.fleeSpeed * Time.deltaTime;
					flipSprite = (this.transform.position.x - fleeSettings.fleeLocation.position.x) > 0;
					ChangeEnemyDirection(flipSprite);
				}
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				break;
			// Needs at least two points. Unlike Walk, the direction is recomputed every frame
			// toward the current point. Without ping-pong and with 3 points the counter goes 0, 1,
			// 2; reaching 2 resets it to 0 and advances the sequence.
			case Behaviors.Patrol:
				if(patrolSettings.patrolLocations.Length > 1)
				{
					patrolTimeLerp = Time.time - patrolTime;

					this.transform.position -= (transform.position - patrolSettings.patrolLocations[patrolCounter].position).normalized * patrolSettings.patrolSpeed * Time.deltaTime;

					if(Vector3.Distance(this.transform.position, patrolSettings.patrolLocations[patrolCounter].position) <= patrolSettings.distanceRadius)
					{
						lastPatrolPos = patrolSettings.patrolLocations[patrolCounter].position;
						patrolTime = Time.time;
						if(patrolSettings.usePingPongPatrol)
						{
							if(patrolCounter >= patrolSettings.patrolLocations.Length - 1)
							{
								patrolDirection = -1;
							}
							else if(patrolCounter <= 0)
							{
								patrolDirection = 1;
							}

							// At either end of a ping-pong route, the sequence advances and every
							// patrol point's forward is reversed. The counter is kept across
							// NextBehaviorSequence, so the route turns back from the end it reached.
							if(patrolCounter >= patrolSettings.patrolLocations.Length - 1 || patrolCounter <= 0)
							{
								// NextBehaviorSequence resets patrolCounter to 0 through
								// ChangeBehaviors, so the reached end is saved and restored.
								// Example with 3 points: reaching 2 sets direction -1, restores 2
								// and steps to 1. Since the counter starts at 0, arriving at the
								// first point also counts as an end.
								int endCounter = patrolCounter;
								NextBehaviorSequence();
								patrolCounter = endCounter;
								for(int i = 0; i < patrolSettings.patrolLocations.Length; i++)
								{
									patrolSettings.patrolLocations[i].forward = -patrolSettings.patrolLocations[i].forward;
								}
							}
							patrolCounter += patrolDirection;
						}
						else if(patrolCounter >= patrolSettings.patrolLocations.Length - 1)
						{
							patrolCounter = 0;
							NextBehaviorSequence();
						}
						else
						{
							patrolCounter++;
						}
					}
					else
					{
						flipSprite = (this.transform.position.x - patrolSettings.patrolLocations[patrolCounter].position.x) > 0;
						ChangeEnemyDirection(flipSprite);
					}
				}
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				break;
			// Example: with animTime 2 the clip plays for just over two seconds before
			// NextBehaviorSequence.
			case Behaviors.PlayAnimation:
				
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				
				if(Time.time - lastAnimTime > animSettings.animTime)
				{
					lastAnimTime = Time.time;
					NextBehaviorSequence();
				}
				break;
			// After delayLength seconds it acts on the trigger enemy, calls LoseGame and pauses
			// this character, so the branch runs once. Until then it only plays its clip.
			case Behaviors.SpecialDelayAnimation:
				if(Time.time - delayedTime > delaySettings.delayLength)
				{
					playAnimation(behaviorAnimations[behaviorSequenceID]);

					if(delaySettings.triggerEnemyBehavior == Behaviors.Death)
					{
						if(playGunSoundSpecial)
						{
							if(Random.Range(0,100) > 50)
							{
								AudioManager.audioManager.PlaySound(AudioManager.AudioSound.MachineGun, true);
							}
							else
							{
								AudioManager.audioManager.PlaySound(AudioManager.AudioSound.MachineGun2, true);
							}
						}
						delaySettings.triggerEnemy.Kill(null);
					}
					else
					{
						delaySettings.triggerEnemy.ChangeBehaviors(delaySettings.triggerEnemyBehavior);
					}
					GameManager.Instance.LoseGame();
					IsPaused = true;
				}
				else
				{
					playAnimation(behaviorAnimations[behaviorSequenceID]);
				}
				break;
			// Never advances; Alert uses it for the cower reaction.
			case Behaviors.PlayAnimationNoSequence:
				
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				break;

			// Searches the scene for a GunController on each hit, one hit per half second.
			case Behaviors.AttackPlayer:
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				if((Time.time - attackTime) > 0.5)
				{
					GunController gCont = GameObject.FindObjectOfType<GunController>();
					if(gCont != null)
						gCont.DamagePlayer(damageAmount);
					attackTime = Time.time;
				}

				break;

			case Behaviors.Idle:
				
				playAnimation(behaviorAnimations[behaviorSequenceID]);

				// Uses walkTime as Idle's start time, so the hold lasts just over two seconds.
				if(Time.time - walkTime > 2)
				{
					NextBehaviorSequence();
				}
				break;
			
			// Reached only when Death comes from the sequence or from ChangeBehaviors without
			// Kill; it sets isDead, which ends updates, but changes no stats or collider.
			case Behaviors.Death:
				
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				isDead = true;
				break;
			
			case Behaviors.Walk:
				// The direction is fixed at behavior start, and arrival within distanceRadius
				// advances the sequence.
				this.transform.position -= (walkOriginalPos - walkSettings.walkLocation.position).normalized * walkSettings.walkSpeed * Time.deltaTime;

				if(Vector3.Distance(this.transform.position, walkSettings.walkLocation.position) <= walkSettings.distanceRadius)
				{
					NextBehaviorSequence();
				}
				else
				{
					flipSprite = (this.transform.position.x - walkSettings.walkLocation.position.x) > 0;
					ChangeEnemyDirection(flipSprite);
				}
				
				playAnimation(behaviorAnimations[behaviorSequenceID]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Resets the timers and start positions, then moves the index. Example: with 3 entries at
	/// index 2 and no looping, the index stays 2 and ChangeBehaviors re-enters the same behavior.
	/// Clips overwritten by Alert or Kill are not restored.
	/// </summary>
	private void NextBehaviorSequence()
	{
		lastAnimTime = Time.time; 
		walkTime = Time.time; 
		delayedTime = Time.time;
		// fleeTime and patrolTime are pushed back by the elapsed leg time instead of being set to
		// now.
		fleeTime = Time.time - (float)fleeTimeLerp;
		patrolTime = Time.time - (float)patrolTimeLerp;

		if(vehicleSettings.vehicleBody != null)
		{
			vehicleOriginalPos = vehicleSettings.vehicleBody.position;
		}
		vehicleFleeOriginalPos = this.transform.position;
		fleeOriginalPos = this.transform.position;
		walkOriginalPos = this.transform.position;
		coverOriginalPos = this.transform.position;

		if(behaviorSequenceID < behaviorSequence.Length - 1)
		{
			behaviorSequenceID++;
		}
		else if(loopBehaviorSequence)
		{
			behaviorSequenceID = 0;
		}
		
		ChangeBehaviors(behaviorSequence[behaviorSequenceID]);

		if(patrolSettings.patrolLocations.Length > 0)
		{
			lastPatrolPos = patrolSettings.patrolLocations[0].position;
			patrolCounter = 0;
		}
	}
	
	
	
	// Keeps track of the current animation and calls the animation if it isn't already playing
	private void playVehicleAnimation(string animationName)
	{
		if(animationName != currentAnimation)
		{
			currentAnimation = animationName;
			if(vehicleSettings.vehicleWheels.Length > 0)
			{
				for(int i = 0; i < vehicleSettings.vehicleWheels.Length; i++)
				{
					vehicleSettings.vehicleWheels[i].isWheelStopped = false;
				}
			}
		}
	}

	// Keeps track of the current animation and calls the animation if it isn't already playing
	private void playAnimation(string animationName)
	{


		if(animationName != currentAnimation)
		{
			if(animationName == "Peak" || animationName == "Peak2")
			{
				boxCollider.center = new Vector3(0.95f, 2.7f, 0f);
			}
			else if(animationName == "Cower")
			{
				boxCollider.center = new Vector3(-0.1f, 2.47f, 0f);
			}
			else if(animationName == "Eat")
			{
				boxCollider.center = new Vector3(0.78f, 2.5f, 0f);
			}
			else if(animationName == "Lean")
			{
				boxCollider.center = new Vector3(-0.39f, 2.5f, 0f);
			}
			else if(animationName == "Run")
			{
				boxCollider.center = new Vector3(0.49f, 2.92f, 0f);
			}
			else if(animationName == "SitIdle" || animationName == "SitIdle2" || animationName == "SitKill" || animationName == "SitShock")
			{
				boxCollider.center = new Vector3(0.78f, 2.8f, 0f);
			}
			else if(animationName == "DogIdle" || animationName == "DogWalk" || animationName == "DogDead" || animationName == "DogRun")
			{
				boxCollider.center = new Vector3(-1.27f, 0.9f, 0f);
			}
			else if(animationName == "WaveDigDead" || animationName == "WaveDogWalk")
			{
				boxCollider.center = new Vector3(-0.02f, 0.76f, 0f);
			}
			else if(animationName == "WaveArmyWalk")
			{
				boxCollider.center = new Vector3(0.27f, 2.95f, 0f);
			}
			else if(animationName == "RopeSlide")
			{
				boxCollider.center = new Vector3(0.19f, 3.1f, 0f);
			}
			else if(animationName == "Falling")
			{
				boxCollider.center = new Vector3(10000f, 3.1f, 0f);
			}
			else if(animationName == "TerroristIdle")
			{
				boxCollider.center = new Vector3(0.1f, 2.85f, 0f);
			}
			else if(animationName == "Shock")
			{
				boxCollider.center = new Vector3(-0.03f, 2.65f, 0f);
			}
			else
			{
				boxCollider.center = new Vector3(0f, 2.77f, 0f);
			}

			// The x offset is multiplied by the sprite's scale, not its sign: Run's 0.49 becomes
			// -0.49 at scale -1 and -0.98 at scale -2.
			if(this.enemyAnimation.transform.localScale.x < 0)
			{
				boxCollider.center = new Vector3(boxCollider.center.x * this.enemyAnimation.transform.localScale.x, boxCollider.center.y, boxCollider.center.z);
			}

			currentAnimation = animationName;
			enemyAnimation.Play(animationName);
		}
	}
}
