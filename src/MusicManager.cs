/*
 * Loads a song list and its note texts from Resources during Awake into juke_box and list_song,
 * then serves one current song at a time. LoadSong and its index, random, next and previous
 * variants pick the current song, and NextNote hands out that song's notes in order from pivot.
 * song_pivot tracks the position in list_song, and the next and previous variants also store it in
 * MainManager and PlayerPrefs under "Song".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {	
	
	private static MusicManager _instance;
	public Dictionary<string, Music> juke_box = new Dictionary<string, Music> ();
	public List<string> list_song = new List<string> ();
	public Music current_song;
	private string current_song_name = "none";
	public bool isLoadComplete = false;
	
	private int pivot = 0;
	private int song_pivot = 0;
	
	public static MusicManager Instance{
		get{
			
			// Finds a MusicManager already in the scene, or else creates one on a new GameObject;
			// Unity runs Awake on the new component, so the songs load there.
			if(_instance == null){
				_instance  = FindObjectOfType(typeof(MusicManager)) as MusicManager;
				if(_instance == null){
					_instance = new GameObject("MusicManager").AddComponent<MusicManager>();
				}
			}
				
			return 	_instance;
		}
		
	}
	
	public string Song{
		get{
			return current_song_name;
		}
	}
		public string Leaderboard{
		get{
			// Needs a loaded song, because current_song stays unset until LoadSong succeeds.
			return current_song.leaderboard;
		}
	}
	
	
	/// <summary>
	/// Each non-blank line of the song list must read "name/file/leaderboard". The file field names
	/// a note text under Songs/. isLoadComplete turns true only after every line has been added.
	/// </summary>
	void Awake() {
		TextAsset txt = Resources.Load("Songs/Songs") as TextAsset;
		string[] arr = txt.text.Split('\n');

         for(int i=0; i<arr.Length; i++){
				// A carriage return becomes a space so that Trim also strips Windows line endings.
				var line = arr[i].Replace('\r',' ');
				line = line.Trim();
				if(line.Length == 0) continue;
				string[] fields = line.Split('/');
				Debug.Log(fields[0]+"__"+fields[1]+"__"+fields[2]);
				AddSong(fields[0],LoadTextFile(fields[1]),fields[2]);
		 }
		 isLoadComplete = true;
	}
	
	
   string LoadTextFile(string fileName) {
	   	string answer = string.Empty;
		TextAsset txt = Resources.Load("Songs/"+fileName) as TextAsset;
		string[] arr = txt.text.Split('\n');

			// Lines are joined with no separator, so "c,d," followed by "e" gives "c,d,e"; a line
			// with no trailing comma fuses its last note with the next line's first note.
			for(int i=0; i<arr.Length; i++){
				var line = arr[i].Replace('\r',' ');
				answer += line.Trim();
			}		
         return answer;
   }
	
	private void AddSong(string name, string songs,string leaderboard){
		Debug.Log(name);
		
		// Lower-cases the text, then maps the solfège syllables to the letters c to b, so "도4,미4"
		// becomes "c4,e4".
		songs = songs.ToLower ();
		songs = songs.Replace("도","c");
		songs = songs.Replace("레","d");
		songs = songs.Replace("미","e");
		songs = songs.Replace("파","f");
		songs = songs.Replace("솔","g");
		songs = songs.Replace("라","a");
		songs = songs.Replace("시","b");
		
		list_song.Add (name);
		Music music = new Music ();
		music.name = name;
		music.leaderboard = leaderboard;
		music.songs = new ArrayList ();
		// Each comma-separated piece becomes one note, so a trailing comma leaves an empty last
		// note.
		string[] notes = songs.Split (','); 
		foreach (string s in notes) {
			music.songs.Add (s);	
		}
		
		// Dictionary.Add throws on a duplicate song name.
		juke_box.Add (name,music);		
	}
	
	
	public bool LoadSong(string song){
		Music save_music;
		if (juke_box.TryGetValue (song, out save_music) == true) {
			// Resetting pivot makes NextNote start again at the first note.
			pivot = 0;
			current_song_name = song;
			current_song = save_music;
			return true;
		} else {
			return false;
		}
	}
	public void LoadRandomSong(){
		// Retries until the pick differs from the current song, unless there is only one song;
		// list_song must not be empty.
		for (;;) {
			int rand = Random.Range (0, list_song.Count);
			if (current_song_name.Equals (list_song [rand]) == false 
				|| list_song.Count == 1) {
				LoadSong(list_song [rand]);
				song_pivot = rand;
				if(song_pivot >= list_song.Count) song_pivot = 0;
				break;
			}
		}
	}

	public void LoadSong(int index){
		if(index >= list_song.Count) index = 0;
		// Choosing the song that is already current skips LoadSong, so its note position is kept;
		// Again reloads from the first note.
		if (current_song_name.Equals (list_song [index]) == false 
		    || list_song.Count == 1) {
			LoadSong(list_song[index]);
		}
		song_pivot = index;
	}
	
	
	public void LoadNextSong(){
		song_pivot++;
		// Wraps past the end: with three songs, 2 becomes 3 and then 0.
		if(song_pivot >= list_song.Count) song_pivot = 0;

		if (current_song_name.Equals (list_song [song_pivot]) == false 
		    || list_song.Count == 1) {
			LoadSong(list_song[song_pivot]);
		}
		MainManager.Instance.m_current_song = song_pivot;
		PlayerPrefs.SetInt("Song",song_pivot);
	}
	/// <summary>
	/// Wraps below 0 to the last song, then stores the index as LoadNextSong does.
	/// </summary>
	public void LoadPrevSong(){
		song_pivot--;
		if(song_pivot < 0) song_pivot = list_song.Count-1;
		if (current_song_name.Equals (list_song [song_pivot]) == false 
			|| list_song.Count == 1) {
			LoadSong(list_song[song_pivot]);
		}
		MainManager.Instance.m_current_song = song_pivot;
		PlayerPrefs.SetInt("Song",song_pivot);
	}
	
	public void Again(){
		LoadSong (current_song_name);
	}
	
	public string NextNote(){
	
		// A pivot of -1 marks a finished song. Notes [c4, e4] give c4, e4 and "end", then "none"
		// until the song is loaded again.
		if (pivot < 0) return "none";
		if (pivot >= current_song.songs.Count) 
		{
			// no more notes
			pivot = -1;
			return "end";
		}
		if (current_song.songs.Count > 0) {
			string tmp = current_song.songs [pivot] as string;
			pivot ++;
			return tmp;
		} else {
			return "c4";
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
