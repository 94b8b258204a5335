using UnityEngine;
using System;
using System.Collections.Generic;


//The machine part of levels.  Goes on a holder object w/ LevelStats prefab
//Every level gets a levelStats prefab object. 

public class LevelStats : MonoBehaviour {

	public List<int> levelFailsMax = new List<int>(); //How many fails allowed for the 1 star
	public List<int> levelThreeFailsMax = new List<int>(); //How many fails allowed for the 3 star
	public List<int> levelThreeStarMisses = new List<int>();

	
	public List<bool> isWaveLevel = new List<bool>();
	public List<int> waveEnemies = new List<int>();

	
	public List<string> levelDescription = new List<string>();
	public List<string> levelSceneName = new List<string>();
	public List<string> levelRetryHelper = new List<string>();
	
	public List<int> levelWind = new List<int>();
	public List<int> levelDistance = new List<int>();
	public List<int> levelWindBlow = new List<int>();

	public List<int> specialToShow = new List<int>();

	public List<int> levelWinAmount = new List<int>();

	
	/// <summary>
	/// Each data row becomes one entry at the same index in every list, so index n of any list
	/// describes the same level.
	/// </summary>
	private void LoadStatFile() {
		TextAsset file = Resources.Load("levelStats", typeof(TextAsset)) as TextAsset;
		
		string[] stringSeperator = new string[] {"\n"};
		// Splits on "\n" only, so a trailing "\r" from Windows line endings stays on the last
		// field of each row.
		string[] lines = file.text.Split(stringSeperator,StringSplitOptions.None);
		
		string s = string.Empty;

		//For every line, start at 1 to skip headers
		for (int i=1; i<lines.Length;i++) {
			// A blank trailing line fails int.Parse, so the file must not end with an empty row.
			s = lines[i];
			string[] items = s.Split(',');

			//0 and 1 is how many fails before 1 star, then a second before 3
			levelFailsMax.Add(int.Parse(items[0])); 
			// Field 1 holds two numbers as "a=b": the three star fail limit, then the three star
			// misses.
			levelThreeFailsMax.Add(int.Parse(items[1].Split('=')[0]));
			levelThreeStarMisses.Add(int.Parse(items[1].Split('=')[1]));
			
			// Field 2 is "wind=blow", for example "3=1" gives wind 3 and blow 1.
			string[] windArray = items[2].Split('=');
			levelWind.Add(int.Parse(windArray[0]));
			levelWindBlow.Add(int.Parse(windArray[1]));
			
			levelDistance.Add(int.Parse(items[3]));
			specialToShow.Add(int.Parse(items[4]));
			levelWinAmount.Add(int.Parse(items[5]));

			// Only the exact uppercase text TRUE marks a wave level; anything else counts as
			// false.
			if (items[6] == "TRUE") {
				isWaveLevel.Add(true);
			} else {
				isWaveLevel.Add(false);
			}
			
			waveEnemies.Add(int.Parse(items[7]));

			// Descriptions are split on commas too, so they cannot contain commas.
			levelDescription.Add(items[8]);

			levelSceneName.Add(items[9]);
			levelRetryHelper.Add(items[10]);
		}
		
	}
	
	// Use this for initialization
	void Awake () {
		// Loading in Awake fills the lists before any Start reads them.
		LoadStatFile();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
