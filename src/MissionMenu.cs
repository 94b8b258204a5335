using UnityEngine;

// The mission menu, holds the level stats the mission buttons load from
public class MissionMenu : MonoBehaviour{
	public LevelStats levelStats;
}
