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
	/// A win shows text 23 and a loss shows text 21.
	/// </summary>
	public void SetResult(bool win, int score){
		if (win) {	
			l_gameover.text = LanguageManager.Text(23);
		} else {
			l_gameover.text= LanguageManager.Text(21);
		}
		l_no.text = score.ToString();
	}
}
