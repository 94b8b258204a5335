using UnityEngine;

// The stats of the ten guns, index i of every array is gun i
// Guns 0 to 6 are bought with coins, 7 to 9 with money
public class GunStats : MonoBehaviour{
	// names and sprites
	public string[] weaponNames = {
		"Scout", "Hunter", "Marksman", "Whisper", "Ranger", "Longbow", "Shadow", "Party Pooper", "Rain Maker", "Hawk Eye"
	};
	public string[] weaponSprites = {
		"gun1", "gun2", "gun3", "gun4", "gun5", "gun6", "gun7", "gun8", "gun9", "gun10"
	};
	// reticule 0 to 4 shows sights1 to sights5
	public int[] weaponReticule = {
		0, 1, 2, 1, 3, 2, 4, 3, 4, 0
	};
	// world units the reticule lifts on a shot
	public float[] recoilAmounts = {
		1.5f, 1.3f, 1.1f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f
	};
	public float[] shakeAmounts = {
		0.3f, 0.25f, 0.2f, 0.2f, 0.15f, 0.12f, 0.1f, 0.1f, 0.08f, 0.05f
	};
	public float[] shootRadius = {
		0.08f, 0.1f, 0.1f, 0.12f, 0.12f, 0.14f, 0.15f, 0.18f, 0.2f, 0.2f
	};
	// shots a second
	public float[] rateOfFireAmounts = {
		0.5f, 0.75f, 1f, 1f, 1.25f, 1.5f, 1.5f, 2f, 2f, 1f
	};
	public int[] clipAmount = {
		5, 5, 6, 8, 8, 10, 10, 20, 30, 10
	};
	// ShotSounds, or ShotSoundSilence for a silenced gun
	public int[] weaponShotSoundID = {
		0, 1, 2, 0, 3, 4, 1, 3, 4, 2
	};
	// ReloadSounds
	public int[] weaponShotReloadID = {
		0, 0, 1, 1, 1, 2, 2, 2, 2, 0
	};
	public bool[] isSilenced = {
		false, false, false, true, false, false, true, false, false, false
	};
	public bool[] canBuyWithCoins = {
		true, true, true, true, true, true, true, false, false, false
	};
	string playerPrefsOwn = "gunown";
	string playerPrefsEquipped = "gunequipped";
	
	// the starter gun is always owned
	public bool GetOwnGun(int gunID){
		return gunID == 0 || PlayerPrefs.GetInt(playerPrefsOwn + gunID.ToString()) == 1;
	}
	
	public int GetEquippedGun(){
		return PlayerPrefs.GetInt(playerPrefsEquipped, 0);
	}
	
	public void SetEquippedGun(int gunID){
		PlayerPrefs.SetInt(playerPrefsEquipped, gunID);
		PlayerPrefs.Save();
	}
}
