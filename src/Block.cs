/*
 * A board cell whose tile state lives in value, driven by MainManager: CreateTile lights a free
 * cell with a step and a note, Hit handles a tap, and Update draws the colour each frame and fails
 * or clears tiles left too long. A cell goes from TILE_OFF to a lit state, then to TILE_WAITING or
 * TILE_FREE after a tap, and back to TILE_OFF, mostly through FreeTileFinished and _Stop, which
 * makes it free to light again. Round state, step counter, mode, difficulty and timings all come
 * from MainManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Block : MonoBehaviour {
	public const int TILE_WAITING = 1;
	public const int TILE_ON = 2;
	public const int TILE_ON_ACTIVE = 3;
	public const int TILE_OFF = 0;
	public const int TILE_ERROR = 4;
	public const int TILE_FREE=8;
	public const int TILE_NEXT = 16;
	public const int TILE_START = 32;
	public const int TILE_END = 64;
	public const int TILE_UNUSED = 128;
	
	public int value = TILE_ON;
	private UILabel number;
	private UISprite bg;	
	public float pX;
	public float pY;	
	private int m_row;
	private int m_col;
	private float blocksize = 1;
	/// <summary>
	/// When the tile lit or became the current step; the timeout in Update and the tap rating are
	/// both measured from it.
	/// </summary>
	private float lastCreateTile;
	
	private Color c0=new Color(200.0f/255.0f,190.0f/255.0f,173.0f/255.0f,1);
	private Color c2=new Color(223.0f/255.0f,223.0f/255.0f,223.0f/255.0f,1);
	
	private Color c4=new Color(238.0f/255.0f,223.0f/255.0f,197.0f/255.0f,1);
	private Color c8=new Color(239.0f/255.0f,174.0f/255.0f,115.0f/255.0f,1);
	private Color cc=new Color(54.0f/255.0f,54.0f/255.0f,54.0f/255.0f,1);
	
	/// <summary>
	/// Note for a good tap; "none" plays a random sound and "end" makes CreateTile build the end
	/// tile.
	/// </summary>
	private string song="none";
	
	/// <summary>
	/// Place of this tile in the round, compared with MainManager.CurrentStep.
	/// </summary>
	private int step;
	
	private float oldTime = Time.time;

	void Awake() {

		number = GetComponentInChildren<UILabel> ();
		bg = GetComponentInChildren<UISprite> ();
	}
	
	// Use this for initialization
	void Start () {
		number.text = string.Empty;
	}
	
	/// <summary>
	/// TILE_ERROR is set first so that the game-over reset in Update and _Stop both leave this tile
	/// red.
	/// </summary>
	void Error()
	{
		value = TILE_ERROR;
		MainManager.Instance.GameOver (false);
		TweenScale t = this.gameObject.AddComponent<TweenScale> ();
		t.from = new Vector3 (.7f, .7f, .7f);
		t.to = new Vector3 (1, 1,1);
		t.style = UITweener.Style.Once;
		t.method = MainManager.Instance.tweenMethod;
		t.duration = MainManager.Instance.delayTileAfterTouch;
		EventDelegate.Add (t.onFinished, FreeTileFinished);
	}
	
	void Update(){
		if(MainManager.Instance.UI_Option.activeSelf)
			return ;
		
		if(MainManager.Instance.isGameOver&&value!=TILE_ERROR)
			value = TILE_OFF ;
		
		number.text = string.Empty;
		
		if(!song.Equals("none")&& MainManager.Instance.state == STATE.PLAYING)
			number.text = song;
		
		number.text = string.Empty;
		
		// Until the result shows, rows are drawn blank by difficulty: EASY keeps row 1, MEDIUM
		// rows 1 and 2, HARD all but row 3, any other difficulty every row; MainManager.Visible
		// spawns tiles in the same rows.
		int ccolor = value;
		if (MainManager.Instance.state != STATE.RESULT) {
			if (MainManager.Instance.m_difficult == DIFFICULT.EASY) {
				if (m_row != 1) {
					ccolor = TILE_UNUSED;
				}
			} else if (MainManager.Instance.m_difficult == DIFFICULT.MEDIUM) {
				if (m_row != 1 && m_row != 2) {
					ccolor = TILE_UNUSED;
				}
			} else if (MainManager.Instance.m_difficult == DIFFICULT.HARD) {
				if (m_row == 3) {
					ccolor = TILE_UNUSED;
				}
			}
		}
		
		switch (ccolor) {
		case TILE_OFF:
			bg.color = Color.white;
			break;	
		case TILE_WAITING:
			bg.color = Color.gray;
			break;
		case TILE_ON:
			// The tile whose turn it is becomes TILE_ON_ACTIVE and restarts its timer; that state
			// has no case below, so it stays black. With CurrentStep 3, the tile of step 3
			// activates while step 4 waits.
			if(step == MainManager.Instance.CurrentStep){
				bg.color = Color.black;
				value = TILE_ON_ACTIVE;
				lastCreateTile = Time.time;
			}else{
				int x = step-MainManager.Instance.CurrentStep;
				bg.color = Color.gray;
				if(x>1)bg.color = cc;
				bg.color = Color.black;
			}
			break;
		case TILE_ERROR:
			bg.color = Color.red;
			break;
		case TILE_NEXT:
			bg.color = c2;
			break;	
		case TILE_FREE:
			bg.color = Color.black;
			break;
		case TILE_START:
			bg.color = Color.yellow;
			number.text = "Start";
			break;
		case TILE_END:
			bg.color = Color.yellow;
			number.text = "End";
			break;	
		case TILE_UNUSED:
			bg.color = Color.white;
			break;	
		default:
			break;
		}
		
		bg.depth = -1;
		
		// After DISAPEAR seconds, an untapped active tile ends an ARCADE round; a tile still
		// TILE_ON clears in RANDOM and ends a ZEN round. With DISAPEAR 2 and the tile lit at 10 s,
		// this fires in the first frame past 12 s.
		if(Time.time-lastCreateTile >MainManager.Instance.DISAPEAR)
		{
			if(MainManager.Instance.m_mode == MODE.ARCADE && value == TILE_ON_ACTIVE)
			{
				Error();
			}
			else if(value == TILE_ON)
			{
				if(MainManager.Instance.m_mode == MODE.RANDOM)
					value = TILE_OFF;
				else if(MainManager.Instance.m_mode == MODE.ZEN) 
				{
					Error();
				}
			}
		}
	}
	
	public void SetPosition(float x,float y,int _row,int _col)
	{
		m_row = _row;m_col = _col;
		pX = x;pY = y;
		transform.localPosition = new Vector3 (pX,-pY, 0);
		transform.localScale = new Vector3 (blocksize, blocksize, blocksize);
	}
	
	/// <summary>
	/// Returns false without change unless the cell is TILE_OFF; every tile except the start tile
	/// grows in over delayTileAppear.
	/// </summary>
	public bool CreateTile(int _step,string _song= "none",int _value = TILE_ON){
		if(value != TILE_OFF)
			return false;
		
		step = _step;
		song =_song;
		
		if(song.Equals("end"))
			_value = TILE_END ;
		
		value = _value;
		lastCreateTile = Time.time;
		
		if (_value == TILE_START)
			return true;
		
		TweenScale t = this.gameObject.AddComponent<TweenScale> ();
		t.from = new Vector3 (0.01f, 0.01f, 0.01f);
		t.to = new Vector3 (1, 1,1);
		t.style = UITweener.Style.Once;
		t.method = UITweener.Method.Linear;
		t.duration = MainManager.Instance.delayTileAppear;
		EventDelegate.Add (t.onFinished, TileFinished);	
		
		return true;
	}
	
	void TileFinished()
	{
		transform.localScale = new Vector3 (1, 1, 1);
		
		TweenScale t = this.gameObject.GetComponent<TweenScale> ();
		Destroy (t);
	}
	
	/// <summary>
	/// Start and end taps act whatever the game state; other taps count only while playing and
	/// return false otherwise.
	/// </summary>
	public bool Hit()
	{
		if(value == TILE_UNUSED)
			return true;
		
		oldTime = Time.time;
		
		if (value == TILE_START) {
			MainManager.Instance.PlayStart();
			
			value = TILE_WAITING;
			TweenScale t = this.gameObject.AddComponent<TweenScale> ();
			t.from = new Vector3 (.1f, .1f, .1f);
			t.to = new Vector3 (1, 1,1);
			t.style = UITweener.Style.Once;
			t.method = MainManager.Instance.tweenMethod;
			t.duration = MainManager.Instance.delayFreeTileAppear;
			EventDelegate.Add (t.onFinished, FreeTileFinished);	
			return true;
		}else if (value == TILE_END) {
			value = TILE_WAITING;
			TweenScale t = this.gameObject.AddComponent<TweenScale> ();
			t.from = new Vector3 (.1f, .1f, .1f);
			t.to = new Vector3 (1, 1,1);
			t.style = UITweener.Style.Once;
			t.method = MainManager.Instance.tweenMethod;
			t.duration = MainManager.Instance.delayFreeTileAppear;
			EventDelegate.Add (t.onFinished, FreeTileFinished);	
			MainManager.Instance.GameOver(true);				
			return true;
		}	
		
		if(MainManager.Instance.state != STATE.PLAYING)
			return false;
		
		// In FREE mode any tap, even on a blank cell, plays the song's next note instead of
		// checking the tile; reaching "end" wins the round.
		if(MainManager.Instance.m_mode == MODE.FREE)
		{
			string mnote = MusicManager.Instance.NextNote();
			if(mnote.Equals("end")) { MainManager.Instance.GameOver(true);return true;}
			
			// A note may join several sounds with '|': "x|y" plays x, then y.
			string[] notes =mnote.Split('|');
			foreach(string note in notes)
			{
				SoundManager.Instance.PlaySoundDic (note);
				Debug.Log("PlaySoundDic "+mnote+" i:"+note + "  time "+Time.time);
			}
			
			value = TILE_FREE;
			TweenScale t = this.gameObject.AddComponent<TweenScale> ();
			t.from = new Vector3 (.1f, .1f, .1f);
			t.to = new Vector3 (1, 1,1);
			t.style = UITweener.Style.Once;
			t.method = MainManager.Instance.tweenMethod;
			t.duration = MainManager.Instance.delayFreeTileAppear;
			EventDelegate.Add (t.onFinished, FreeTileFinished);	
			return true;
			
		}
		else{
			if (value == TILE_ON || value == TILE_ON_ACTIVE) {
				
				// ARCADE demands order: a tile tapped before its turn, still TILE_ON, ends the
				// round.
				if(MainManager.Instance.m_mode == MODE.ARCADE &&value ==TILE_ON) 
				{
					Error();
					return true;
				}
				
				if(!song.Equals("none"))
					SoundManager.Instance.PlaySoundDic(song);
				else
					SoundManager.Instance.PlaySoundRandom ();
				
				MainManager.Instance.OnFinishedTouch(name,gameObject ,lastCreateTile, false);
				value = TILE_WAITING;
				TweenScale t = this.gameObject.AddComponent<TweenScale> ();
				t.from = new Vector3 (.7f, .7f, .7f);
				t.to = new Vector3 (1, 1,1);
				t.style = UITweener.Style.Once;
				t.method = MainManager.Instance.tweenMethod;
				t.duration = MainManager.Instance.delayTileAfterTouch;
				EventDelegate.Add (t.onFinished, FreeTileFinished);	
			} else if (value == TILE_OFF) {
				Error();
			}
			return true;
		}
	}
	/// <summary>
	/// End of every tap and error tween: restore the size, drop the tween, then free the cell after
	/// a pause.
	/// </summary>
	void FreeTileFinished()
	{
		transform.localScale = new Vector3 (1, 1, 1);
		TweenScale t = this.gameObject.GetComponent<TweenScale> ();
		Destroy (t);
		
		StartCoroutine(_Stop());
	}
	
	/// <summary>
	/// An error tile is skipped so its red mark stays.
	/// </summary>
	IEnumerator _Stop()
	{
		yield return new WaitForSeconds(MainManager.Instance.delayTileWaiting);
		if(value != TILE_ERROR)
			value = TILE_OFF ;
	}
}
