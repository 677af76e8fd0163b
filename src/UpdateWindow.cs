/*
 * Shows an update prompt whose three labels are refilled from LanguageManager every frame; closing
 * it hides the window and calls MainManager's Exit.
 */
using UnityEngine;

public class UpdateWindow : MonoBehaviour {

	public UILabel l_updatenotice;
	public UILabel l_yes;
	public UILabel l_no;

	public Camera uiCamera;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		l_updatenotice.text = LanguageManager.Text(LanguageManager.LANG_UPDATENOTICE);
		l_yes.text = LanguageManager.Text(LanguageManager.LANG_UPDATE);
		l_no.text = LanguageManager.Text(LanguageManager.LANG_LATER);
	}
	public void CloseWindow(){
		gameObject.SetActive(false);
		MainManager.Instance.Exit();
	}
}
