using Parse;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class BlockInfo{
	public int row;
	public int col;
	public int value;
	public int score;
}

public class LEVEL
{
	public const int SLOW = 0;
	public const int MEDIUM = 1;
	public const int FAST=2;
	public const int FAST2 = 3;
}

/// <summary>
/// Difficulty values start at 1; Block compares m_difficult against these to choose which rows to
/// show.
/// </summary>
public class DIFFICULT
{
	public const int EASY = 1;
    public const int MEDIUM = 2;
	public const int HARD = 3;
    public const int ADVANCED = 4;

}

/// <summary>
/// The game controller: it reads the settings, lays out the board, runs a round (start tile, tiles
/// spawned with the song's notes, the end tile), passes taps to the blocks and opens the windows.
/// </summary>
public class MainManager : MonoBehaviour {
	/// <summary>
	/// A "version" in the Parse config above this one opens the update notice.
	/// </summary>
	public const int VERSION = 1;
	/// <summary>
	/// One cell of the board in the board's own units.
	/// </summary>
	public const float CELL = 90f;
	static readonly string[] LANGUAGES = {"English", "French", "Korean", "Vietnamese", "Chinese", "Japanese1"};
	
	private static MainManager _instance;
	
	public Camera uiCamera;
	public GameObject board;
	public GameObject UI_Option;
	public GameObject UI_Exit;
	public GameObject UI_Fail;
	public GameObject UI_Success;
	public GameObject UI_Update;
	public UILabel l_song;
	public UILabel l_mode;
	
	public bool isGameOver = false;
	public STATE state = STATE.LOADING;
	public MODE m_mode;
	public int m_difficult;
	public int m_level;
	public int m_current_song;
	public bool SoundOn;
	public bool MusicOn;
	public int CurrentStep;
	public int score;
	
	/// <summary>
	/// Seconds a lit tile may wait for its tap; m_level sets it, with the spawn interval.
	/// </summary>
	public float DISAPEAR;
	private float spawnInterval;
	public UITweener.Method tweenMethod = UITweener.Method.Linear;
	public float delayTileAppear = 0.1f;
	public float delayTileAfterTouch = 0.2f;
	public float delayFreeTileAppear = 0.2f;
	public float delayTileWaiting = 0.1f;
	
	private Block[] blocks;
	private int step;
	private float lastSpawn;
	private Task<ParseConfig> config;
	
	public static MainManager Instance{
		get{
			
			if(_instance == null){
				_instance  = FindObjectOfType(typeof(MainManager)) as MainManager;
				if(_instance == null){
					_instance = new GameObject("MainManager").AddComponent<MainManager>();
				}
			}
				
			return 	_instance;
		}
		
	}
	
	void Awake() {
		m_mode = (MODE)PlayerPrefs.GetInt("Mode", (int)MODE.ARCADE);
		m_level = PlayerPrefs.GetInt("Level", LEVEL.SLOW);
		m_difficult = PlayerPrefs.GetInt("Difficult", DIFFICULT.EASY);
		SoundOn = PlayerPrefs.GetInt("Sound", 1) == 1;
		MusicOn = PlayerPrefs.GetInt("Music", 1) == 1;
		m_current_song = PlayerPrefs.GetInt("Song", 0);
		LanguageManager.Init(PlayerPrefs.GetString("Language", "English"));
		SoundManager.Instance.EnableSound = SoundOn;
		MusicManager.Instance.LoadSong(m_current_song);
		SetLevel();
	}
	
	// Use this for initialization
	void Start () {
		// The blocks come in row order, four a row.
		blocks = board.GetComponentsInChildren<Block>();
		for (int i = 0; i < blocks.Length; i++) {
			blocks[i].SetPosition(i % 4 * CELL, i / 4 * CELL, i / 4, i % 4);
		}
		BlockDefault[] defaults = board.GetComponentsInChildren<BlockDefault>();
		for (int i = 0; i < defaults.Length; i++) {
			defaults[i].SetPosition(i % 4 * CELL, i / 4 * CELL);
		}
		if (MusicOn)
			SoundManager.Instance.PlayBGM();
		config = ParseConfig.GetAsync();
		NewRound();
	}
	
	/// <summary>
	/// SLOW gives the longest times and FAST2 the shortest.
	/// </summary>
	void SetLevel() {
		DISAPEAR = 2f - 0.5f * m_level;
		spawnInterval = DISAPEAR / 2;
	}
	
	/// <summary>
	/// The rows that take tiles, as Block.Update draws them.
	/// </summary>
	bool Visible(int row) {
		if (m_difficult == DIFFICULT.EASY) return row == 1;
		if (m_difficult == DIFFICULT.MEDIUM) return row == 1 || row == 2;
		if (m_difficult == DIFFICULT.HARD) return row != 3;
		return true;
	}
	
	Block RandomFreeBlock() {
		List<Block> free = new List<Block>();
		for (int i = 0; i < blocks.Length; i++) {
			if (Visible(i / 4) && blocks[i].value == Block.TILE_OFF)
				free.Add(blocks[i]);
		}
		return free.Count > 0 ? free[Random.Range(0, free.Count)] : null;
	}
	
	void NewRound() {
		isGameOver = false;
		state = STATE.READY;
		foreach (Block b in blocks)
			b.value = Block.TILE_OFF;
		CurrentStep = 0;
		step = 0;
		score = 0;
		RandomFreeBlock().CreateTile(0, "none", Block.TILE_START);
	}
	
	/// <summary>
	/// Called when the start tile is tapped. RANDOM picks another song; the other modes restart the
	/// current one from its first note.
	/// </summary>
	public void PlayStart() {
		state = STATE.PLAYING;
		if (m_mode == MODE.RANDOM)
			MusicManager.Instance.LoadRandomSong();
		else
			MusicManager.Instance.Again();
		lastSpawn = Time.time;
	}
	
	bool WindowOpen() {
		return UI_Option.activeSelf || UI_Exit.activeSelf || UI_Fail.activeSelf || UI_Success.activeSelf || UI_Update.activeSelf;
	}
	
	// Update is called once per frame
	void Update () {
		if (config != null && config.IsCompleted) {
			int version;
			if (config.Result.TryGetValue("version", out version) && version > VERSION)
				UI_Update.SetActive(true);
			config = null;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
			UI_Exit.SetActive(true);
		
		if (Input.GetMouseButtonDown(0) && !WindowOpen() && !isGameOver) {
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				Block block = hit.collider.GetComponent<Block>();
				if (block)
					block.Hit();
			}
		}
		
		// "none" after the end tile spawns nothing more.
		if (state == STATE.PLAYING && m_mode != MODE.FREE && !UI_Option.activeSelf && Time.time - lastSpawn >= spawnInterval) {
			lastSpawn = Time.time;
			Block block = RandomFreeBlock();
			if (block) {
				string note = MusicManager.Instance.NextNote();
				if (!note.Equals("none"))
					block.CreateTile(step++, note);
			}
		}
		
		l_song.text = MusicManager.Instance.Song;
		l_mode.text = LanguageManager.Text(LanguageManager.LANG_ARCADE + (int)m_mode);
	}
	
	/// <summary>
	/// A good tap: scores it and pops up a rating at the tile, by how soon it came after the tile lit.
	/// </summary>
	public void OnFinishedTouch(string blockName, GameObject obj, float createTime, bool miss) {
		score++;
		CurrentStep++;
		
		float late = (Time.time - createTime) / DISAPEAR;
		int rating = LanguageManager.LANG_SCORE_NOTBAD;
		if (miss) rating = LanguageManager.LANG_SCORE_MISS;
		else if (late < 0.25f) rating = LanguageManager.LANG_SCORE_PERFECT;
		else if (late < 0.5f) rating = LanguageManager.LANG_SCORE_GREAT;
		else if (late < 0.75f) rating = LanguageManager.LANG_SCORE_GOOD;
		
		GameObject popup = new GameObject("EffectScore");
		popup.transform.parent = obj.transform.parent;
		popup.transform.localPosition = obj.transform.localPosition;
		UILabel label = popup.AddComponent<UILabel>();
		EffectScore effect = popup.AddComponent<EffectScore>();
		effect.value = label.text = LanguageManager.Text(rating);
		TweenScale t = popup.AddComponent<TweenScale> ();
		t.from = new Vector3 (.5f, .5f, .5f);
		t.to = new Vector3 (1, 1,1);
		t.style = UITweener.Style.Once;
		t.method = tweenMethod;
		t.duration = delayTileAfterTouch;
		EventDelegate.Add (t.onFinished, effect.Finish);
	}
	
	/// <summary>
	/// Ends the round once: a loss shows the fail window over the result, a win reports the score.
	/// </summary>
	public void GameOver(bool win) {
		if (isGameOver) return;
		isGameOver = true;
		state = STATE.RESULT;
		if (win)
			SoundManager.Instance.PlaySoundWin();
		else
			SoundManager.Instance.PlaySoundOver();
		UI_Success.SetActive(true);
		UI_Success.GetComponent<SuccessWindow>().SetResult(win, score);
		UI_Fail.SetActive(!win);
		if (win)
			Social.ReportScore(score, MusicManager.Instance.Leaderboard, success => Debug.Log("ReportScore " + success));
		(FindObjectOfType(typeof(GameCount)) as GameCount).count++;
	}
	
	public void OnOption() {
		UI_Option.SetActive(true);
	}
	
	public void OnSound() {
		SoundManager.Instance.SoundOption();
		SoundOn = SoundManager.Instance.EnableSound;
		PlayerPrefs.SetInt("Sound", SoundOn ? 1 : 0);
	}
	
	public void OnMusic() {
		MusicOn = !MusicOn;
		if (MusicOn)
			SoundManager.Instance.PlayBGM();
		else
			SoundManager.Instance.StopBGM();
		PlayerPrefs.SetInt("Music", MusicOn ? 1 : 0);
	}
	
	public void OnSpeed() {
		m_level = (m_level + 1) % 4;
		PlayerPrefs.SetInt("Level", m_level);
		SetLevel();
		NewRound();
	}
	
	public void OnDifficult() {
		m_difficult = m_difficult % 4 + 1;
		PlayerPrefs.SetInt("Difficult", m_difficult);
		NewRound();
	}
	
	/// <summary>
	/// LanguageManager.Init saves the choice under "Language".
	/// </summary>
	public void OnLanguage() {
		int i = System.Array.IndexOf(LANGUAGES, PlayerPrefs.GetString("Language", "English"));
		LanguageManager.Init(LANGUAGES[(i + 1) % LANGUAGES.Length]);
	}
	
	public void OnMode() {
		m_mode = (MODE)(((int)m_mode + 1) % 4);
		PlayerPrefs.SetInt("Mode", (int)m_mode);
	}
	
	/// <summary>
	/// Every fifth finished game goes through the ad scene.
	/// </summary>
	public void Restart() {
		int count = (FindObjectOfType(typeof(GameCount)) as GameCount).count;
		if (count > 0 && count % 5 == 0)
			Application.LoadLevel("Ad");
		else
			Application.LoadLevel("Main");
	}
	
	public void Exit() {
		Application.Quit();
	}
}
