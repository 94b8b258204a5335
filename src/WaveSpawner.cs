using UnityEngine;

// Sends the enemies of a wave level at the player, one every spawnInterval, and wins when all are dead
public class WaveSpawner : MonoBehaviour{
	public static int enemiesSpawned;
	public static int enemiesDead;
	// Resources prefab of an enemy
	public string enemyPrefab = "WaveEnemy";
	public Transform[] spawnPoints;
	public Transform playerLocation;
	public float spawnInterval = 2f;
	private bool hasStarted;
	private float lastSpawnTime;
	
	void Start(){
		// a new wave starts from zero
		enemiesSpawned = 0;
		enemiesDead = 0;
	}
	
	void Update(){
		// wait while paused or after the level
		if(GameManager.Instance.isPaused || GameManager.hasFinishedLevel){
			return;
		}
		// start the wave
		if(!hasStarted){
			hasStarted = true;
			lastSpawnTime = Time.time;
			GameManager.Instance.gunController.AlertWave();
		}
		int totalEnemies = GameManager.Instance.levelStats.waveEnemies[LevelConstant.levelID];
		// spawn one enemy every interval
		if(enemiesSpawned < totalEnemies && Time.time - lastSpawnTime >= spawnInterval){
			lastSpawnTime = Time.time;
			SpawnEnemy();
		}
		// enemies remaining
		GameManager.Instance.menuWaveCounter.text = (totalEnemies - enemiesDead).ToString();
		// all dead, win
		if(enemiesDead >= totalEnemies){
			GameManager.Instance.WinGame();
		}
	}
	
	void SpawnEnemy(){
		GameObject enemy = (GameObject)Instantiate(Resources.Load(enemyPrefab));
		// part of the level, at a random spawn point
		enemy.transform.parent = transform;
		enemy.transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
		// walk to the player, then attack
		EnemyBehaviorController enemyCh = enemy.GetComponent<EnemyBehaviorController>();
		enemyCh.walkSettings.walkLocation = playerLocation;
		enemyCh.IsPaused = false;
		enemiesSpawned++;
	}
	
	// picks the wave up where the player lost it
	public void ContiuneLevel(int dead, int spawn){
		enemiesDead = dead;
		enemiesSpawned = dead;
		// the enemies alive at the loss come back at once
		for(int i=dead;i<spawn;i++){
			SpawnEnemy();
		}
	}
}
