using UnityEngine;
using System.Collections;

// Plays the menu music and the sound effects, each clip loaded from Resources by its name
public class AudioManager : MonoBehaviour{
	public enum AudioSound{
		ButtonPress, LoseMission, CompleteMission, Alert, MachineGun, MachineGun2, Scream, DogDeath, DeathSplat
	}
	public enum ShotSounds{
		shot1, shot2, shot3, shot4, shot5
	}
	public enum ShotSoundSilence{
		silenced1, silenced2
	}
	public enum ReloadSounds{
		reload1, reload2, reload3
	}
	
	public static AudioManager audioManager;
	// music clip names, by index
	public string[] musicClips = {
		"MenuMusic"
	};
	private AudioSource musicSource;
	private AudioSource[] soundSources;
	private AudioSource shotSource;
	private AudioSource reloadSource;
	
	void Awake(){
		audioManager = this;
		// music loops on its own source
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		// one source per sound, its clip named after the sound
		soundSources = new AudioSource[System.Enum.GetValues(typeof(AudioSound)).Length];
		for(int i=0;i<soundSources.Length;i++){
			soundSources[i] = gameObject.AddComponent<AudioSource>();
			soundSources[i].clip = LoadClip(((AudioSound)i).ToString());
		}
		// shots and reloads
		shotSource = gameObject.AddComponent<AudioSource>();
		reloadSource = gameObject.AddComponent<AudioSource>();
	}
	
	AudioClip LoadClip(string clipName){
		return Resources.Load(clipName, typeof(AudioClip)) as AudioClip;
	}
	
	public void PlayMusic(int musicID){
		musicSource.clip = LoadClip(musicClips[musicID]);
		musicSource.Play();
	}
	
	public void StopMusic(){
		musicSource.Stop();
	}
	
	public void PlaySound(AudioSound sound){
		PlaySound(sound, false);
	}
	
	public void PlaySound(AudioSound sound, bool loop){
		soundSources[(int)sound].loop = loop;
		soundSources[(int)sound].Play();
	}
	
	// stops every effect
	public void StopSound(){
		for(int i=0;i<soundSources.Length;i++){
			soundSources[i].Stop();
		}
		shotSource.Stop();
		reloadSource.Stop();
	}
	
	public void StopSound(AudioSound sound){
		soundSources[(int)sound].Stop();
	}
	
	// stops the looping sounds a level started
	public void StopLevelSounds(){
		for(int i=0;i<soundSources.Length;i++){
			if(soundSources[i].loop){
				soundSources[i].Stop();
			}
		}
	}
	
	public void PlayShotSound(ShotSounds sound){
		shotSource.clip = LoadClip(sound.ToString());
		shotSource.Play();
	}
	
	public void PlayShotSoundSilenced(ShotSoundSilence sound){
		shotSource.clip = LoadClip(sound.ToString());
		shotSource.Play();
	}
	
	public void PlayReloadSoundDelayed(ReloadSounds sound, float delay){
		StartCoroutine(PlayReloadSound(sound, delay));
	}
	
	IEnumerator PlayReloadSound(ReloadSounds sound, float delay){
		// wait for the shot to finish
		yield return new WaitForSeconds(delay);
		reloadSource.clip = LoadClip(sound.ToString());
		reloadSource.Play();
	}
}
