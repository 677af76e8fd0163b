/*
 * Loads sixty note clips during Awake, indexing them by position in snd and by name in dicSound.
 * It plays them, plus a looping background track, through AudioSources added to this GameObject.
 * Every effect plays as a one-shot on effectSource[0], so notes overlap instead of cutting each
 * other off. EnableSound gates each play, stop, pause and resume call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	public const int MAX_NOTE = 60;
	
	private static SoundManager _instance;
	/// <summary>
	/// Only index 0 is ever filled; MAX_NOTE just sizes both arrays.
	/// </summary>
	AudioSource[] effectSource = new AudioSource[MAX_NOTE];
	AudioClip[] snd = new AudioClip[MAX_NOTE];
	AudioSource bgm;
	public bool EnableSound;
	Dictionary<string, int> dicSound = new Dictionary<string, int> ();
	
	private int sound_pivot = 0;
	private int effect_pivot = 0;
	
	public void SoundOption(){
		// Order matters: pauseBGM runs before the flag is cleared and resumeBGM runs after it is
		// set, because both return early while EnableSound is false.
		if (EnableSound == true) {
			pauseBGM ();
			EnableSound = false;	
		} else {
			EnableSound = true;	
			resumeBGM ();
		}
	}
	
	public static SoundManager Instance{
		get{
			
			if(_instance == null){
				_instance  = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if(_instance == null){
					_instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				}
			}
				
			return 	_instance;
		}
		
	}
	void Awake() {
		// Each key names a note one octave below its file, so key "c4" gets index 36 and file c5.
		// Bare letters such as "c" (index 24) and the keys ending in 3 both play the octave-4
		// files. Five blocks of twelve fill all 60 slots.
		sound_pivot = 0;
		LoadSound ("c3","c2");		
		LoadSound ("cs3","c#2");			
		LoadSound ("d3","d2");				
		LoadSound ("ds3","d#2");			
		LoadSound ("e3","e2");	
		LoadSound ("f3","f2");	
		LoadSound ("fs3","f#2");	
		LoadSound ("g3","g2");	
		LoadSound ("gs3","g#2");	
		LoadSound ("a3","a2");	
		LoadSound ("as3","a#2");	
		LoadSound ("b3","b2");	
		
		LoadSound ("c4","c3");		
		LoadSound ("cs4","c#3");			
		LoadSound ("d4","d3");				
		LoadSound ("ds4","d#3");			
		LoadSound ("e4","e3");	
		LoadSound ("f4","f3");	
		LoadSound ("fs4","f#3");	
		LoadSound ("g4","g3");	
		LoadSound ("gs4","g#3");	
		LoadSound ("a4","a3");	
		LoadSound ("as4","a#3");	
		LoadSound ("b4","b3");
	
		LoadSound ("c4","c");		
		LoadSound ("cs4","c#");			
		LoadSound ("d4","d");				
		LoadSound ("ds4","d#");			
		LoadSound ("e4","e");	
		LoadSound ("f4","f");	
		LoadSound ("fs4","f#");	
		LoadSound ("g4","g");	
		LoadSound ("gs4","g#");	
		LoadSound ("a4","a");	
		LoadSound ("as4","a#");	
		LoadSound ("b4","b");	
		
		LoadSound ("c5","c4");		
		LoadSound ("cs5","c#4");			
		LoadSound ("d5","d4");				
		LoadSound ("ds5","d#4");			
		LoadSound ("e5","e4");	
		LoadSound ("f5","f4");	
		LoadSound ("fs5","f#4");	
		LoadSound ("g5","g4");	
		LoadSound ("gs5","g#4");	
		LoadSound ("a5","a4");	
		LoadSound ("as5","a#4");	
		LoadSound ("b5","b4");	
		
		LoadSound ("c6","c5");		
		LoadSound ("cs6","c#5");			
		LoadSound ("d6","d5");				
		LoadSound ("ds6","d#5");			
		LoadSound ("e6","e5");	
		LoadSound ("f6","f5");	
		LoadSound ("fs6","f#5");	
		LoadSound ("g6","g5");	
		LoadSound ("gs6","g#5");	
		LoadSound ("a6","a5");	
		LoadSound ("as6","a#5");	
		LoadSound ("b6","b5");	
				// sound_pivot is reset to 0 here, so the single effect source goes into slot 0.
				sound_pivot = 0;
			AudioSource aSource =  gameObject.AddComponent<AudioSource>();
			aSource.playOnAwake = false;
			effectSource[sound_pivot] = aSource;
			effectSource [sound_pivot].volume = 1.0f;
			
			bgm = gameObject.AddComponent<AudioSource>();
			bgm.playOnAwake = false;
			bgm.loop = true;
			bgm.clip = Resources.Load ("Sounds/bgm") as AudioClip;
	}
	
	private void LoadSound(string file,string key){
		// The clip is stored before the duplicate check, but only a new key advances sound_pivot,
		// so the next call overwrites a duplicate's clip.
		snd[sound_pivot]  = Resources.Load ("Sounds/"+file) as AudioClip;
		if (dicSound.ContainsKey(key)) {
			Debug.Log("already "+key);
			return;
		}
		dicSound.Add (key, sound_pivot);
		sound_pivot ++;
	}
	
	public void PlaySoundOver(){
		if (EnableSound == false) return;
		// Indices 1, 0, 3 and 5 hold keys c#2, c2, d#2 and f2, and the four play together.
		effectSource[0].PlayOneShot (snd [1]);
		effectSource[0].PlayOneShot (snd [0]);
		effectSource[0].PlayOneShot (snd [3]);
		effectSource[0].PlayOneShot (snd [5]);
	}		

	public void PlaySoundWin(){
		if (EnableSound == false) return;
		StartCoroutine(_Win ());
	}
	
	IEnumerator _Win (){
		yield return new WaitForSeconds(0f);
		// Keys c4, e4, g4 and c5 resolve to indices 36, 40, 43 and 48.
		PlaySoundDic ("c4+e4+g4+c5");
	}
	
	public void PlaySoundT(int sndnum){
		if (EnableSound == false) return;
		effectSource[0].PlayOneShot (snd [sndnum]);
	}
	
	
	
	public void PlaySoundRandom(){
		if (EnableSound == false) return;
		// Random.Range with integer arguments excludes the maximum, so ran runs from 0 to 59.
		int ran = Random.Range(0,MAX_NOTE);
		effectSource[0].PlayOneShot (snd [ran]);
	}
	
	public void PlaySoundDic(string songs){
		if (EnableSound == false) return;
		string[] songArray = songs.Split('+');
		
		foreach(string s in songArray){
			int i = 0;
			// Unknown keys are logged and skipped while the rest still play, so "c4+x" plays only
			// index 36.
			if (dicSound.TryGetValue(s,out i) == false){
				Debug.Log("ERROR PlaySoundDic "+songs+" i:"+s+"  time "+Time.time);
				continue;
			}
			effectSource[0].PlayOneShot (snd [i]);
			effect_pivot ++;
			if (effect_pivot >= MAX_NOTE) {
				effect_pivot = 0;
			}
		}
		
	}
	
	public void PlayBGM(){	
		if (EnableSound == false) return;	
		bgm.Play ();
	}
	
	public void StopBGM(){
		if (EnableSound == false) return;
		bgm.Stop ();
	}
	public void pauseBGM(){
		if (EnableSound == false) return;
		bgm.Pause ();
	}
	/// <summary>
	/// Plays again only what the music option leaves on.
	/// </summary>
	public void resumeBGM(){
		if (EnableSound == false) return;
		if (MainManager.Instance.MusicOn)
			bgm.Play ();
	}
}
