using UnityEngine;

/// <summary>
/// Plays one-shot effects and switches music by muting and unmuting AudioSources at fixed slots of
/// soundsObjects. Slots 0 to 4 hold effects, and 5 and 6 hold the two music tracks. Music switches
/// only while the PlayerPrefs key menuMusicState is 0.
/// </summary>
public class soundScirpts : MonoBehaviour {
	public GameObject[] soundsObjects;
	void Start () {
	
	}
	
	void Update () {
	
	}
	public void buttonDownSound(){
		soundsObjects [0].GetComponent<AudioSource> ().Play();
	}
	public void elektrikSound(){
		soundsObjects [1].GetComponent<AudioSource> ().Play();
	}
	public void boomSound(){
		soundsObjects [2].GetComponent<AudioSource> ().Play();
	}
	public void failedKeyDownSound(){
		soundsObjects [3].GetComponent<AudioSource> ().Play();
	}
	public void keyDownSound(){
		soundsObjects [4].GetComponent<AudioSource> ().Play();
	}	
	/// <summary>
	/// Unmutes slot 6 and mutes slot 5; gameSound does the reverse, and only when its argument is
	/// true.
	/// </summary>
	public void menuSound(){
		if(PlayerPrefs.GetInt("menuMusicState") == 0){
			soundsObjects [6].GetComponent<AudioSource> ().mute = false;
			soundsObjects [5].GetComponent<AudioSource> ().mute = true;
		}
	}
	public void gameSound(string stateString){	
		if(stateString == "true")
			if(PlayerPrefs.GetInt("menuMusicState") == 0){
			soundsObjects [5].GetComponent<AudioSource> ().mute = false;
			soundsObjects [6].GetComponent<AudioSource> ().mute = true;
			}
	}
	public void musicOff(){
		soundsObjects [5].GetComponent<AudioSource> ().mute = true;
		soundsObjects [6].GetComponent<AudioSource> ().mute = true;
	}
	/// <summary>
	/// The argument menu or game picks the track; any other string does nothing.
	/// </summary>
	public void musicOn(string stateString){
		if(stateString == "menu"){//menu
			menuSound();
		}else if(stateString == "game"){
			gameSound ("true");//game
		}
	}
	/// <summary>
	/// The mute flags stay set, so later Play calls on these slots are silent until soundOn clears
	/// them.
	/// </summary>
	public void soundOff(){	
		soundsObjects [0].GetComponent<AudioSource> ().mute = true;
		soundsObjects [1].GetComponent<AudioSource> ().mute = true;
		soundsObjects [2].GetComponent<AudioSource> ().mute = true;
		soundsObjects [3].GetComponent<AudioSource> ().mute = true;
		soundsObjects [4].GetComponent<AudioSource> ().mute = true;
	}
	public void soundOn(){
		soundsObjects [0].GetComponent<AudioSource> ().mute = false;
		soundsObjects [1].GetComponent<AudioSource> ().mute = false;
		soundsObjects [2].GetComponent<AudioSource> ().mute = false;
		soundsObjects [3].GetComponent<AudioSource> ().mute = false;
		soundsObjects [4].GetComponent<AudioSource> ().mute = false;
	}
}
