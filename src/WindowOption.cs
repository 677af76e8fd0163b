using UnityEngine;

public class WindowOption : MonoBehaviour {
	public UILabel sound;
	public UILabel music;
	public UILabel speed;
	public UILabel difficult;
	public UILabel language;
	public UILabel l_language;
	
	
	public Camera uiCamera;
	
	/// <summary>
	/// Orange marks active values: RGB 246,127,0 out of 255.
	/// </summary>
	Color orange =  new Color(246.0f/255.0f,127.0f/255.0f,0,1);
	// Use this for initialization
	void Start () {
	
	}
	
	public void CloseWindow(){
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// A click whose ray hits no collider closes the window and skips the label refresh for
		// that frame.
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = uiCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {			
				
				if(hit.collider.gameObject.layer == 8)
				{
				}
			}else {
				gameObject.SetActive(false);
				return;				
			}
		}
		// The labels are rebuilt from MainManager state each frame, so they follow changes made
		// elsewhere.
		l_language.text = LanguageManager.Text(LanguageManager.LANG_LANGUAGE);
		language.color = orange;
		language.text = LanguageManager.Text(LanguageManager.LANG_LANG);
		// Sound and music share the LANG_ON and LANG_OFF texts. Off is shown in black.
		if (MainManager.Instance.SoundOn == true) {
			sound.color = orange;
			sound.text = LanguageManager.Text(LanguageManager.LANG_ON);
		} else {
			sound.color = Color.black;
			sound.text = LanguageManager.Text(LanguageManager.LANG_OFF);
		}
		
		if (MainManager.Instance.MusicOn == true) {
			music.color = orange;
			music.text = LanguageManager.Text(LanguageManager.LANG_ON);
		} else {
			music.color = Color.black;
			music.text = LanguageManager.Text(LanguageManager.LANG_OFF);
		}
		
		// SLOW, MEDIUM and FAST show their LANG_ANIMATION_ texts; FAST2 reuses the fast one with
		// "x2". Any other value leaves the label unchanged.
		if (MainManager.Instance.m_level == LEVEL.SLOW) {
			speed.color = orange;
			speed.text = LanguageManager.Text(LanguageManager.LANG_ANIMATION_SLOW);
		} else if (MainManager.Instance.m_level == LEVEL.MEDIUM) {
			speed.color = orange;
			speed.text = LanguageManager.Text(LanguageManager.LANG_ANIMATION_MEDIUM);
		} else if(MainManager.Instance.m_level == LEVEL.FAST) {
			speed.color = orange;
			speed.text = LanguageManager.Text(LanguageManager.LANG_ANIMATION_FAST);
		} else if(MainManager.Instance.m_level == LEVEL.FAST2) {
			speed.color = orange;
			speed.text = LanguageManager.Text(LanguageManager.LANG_ANIMATION_FAST)+"x2";
		} 
		
		// m_difficult counts from 1: EASY to ADVANCED show the four LANG_DIFFICULTY_ texts. Other
		// values leave the label unchanged.
		if (MainManager.Instance.m_difficult == DIFFICULT.EASY) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(LanguageManager.LANG_DIFFICULTY_BEGINNER);
		} else if (MainManager.Instance.m_difficult == DIFFICULT.MEDIUM) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(LanguageManager.LANG_DIFFICULTY_INTERMEDIATE);
		} else if(MainManager.Instance.m_difficult == DIFFICULT.HARD) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(LanguageManager.LANG_DIFFICULTY_SUPERIOR);
		} else if(MainManager.Instance.m_difficult == DIFFICULT.ADVANCED) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(LanguageManager.LANG_DIFFICULTY_EXPERT);
		}
	}
}
