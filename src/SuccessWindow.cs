using UnityEngine;

public class SuccessWindow : MonoBehaviour {
	public UILabel l_gameover;
	public UILabel l_no;

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A win shows LANG_GAMEWIN and a loss shows LANG_GAMEOVER.
	/// </summary>
	public void SetResult(bool win, int score){
		if (win) {	
			l_gameover.text = LanguageManager.Text(LanguageManager.LANG_GAMEWIN);
		} else {
			l_gameover.text= LanguageManager.Text(LanguageManager.LANG_GAMEOVER);
		}
		l_no.text = score.ToString();
	}
}
