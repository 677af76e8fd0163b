using UnityEngine;

public class FailWindow : MonoBehaviour {
	
	public UILabel l_gameover;
	public UILabel l_yes;
	public UILabel l_no;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame so that switching language updates these labels immediately.
		l_gameover.text = LanguageManager.Text(LanguageManager.LANG_GAMEOVER);
		l_yes.text = LanguageManager.Text(LanguageManager.LANG_TRYAGAIN);
		l_no.text = LanguageManager.Text(LanguageManager.LANG_NO);
	}
}
