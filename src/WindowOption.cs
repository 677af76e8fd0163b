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
	/// Orange marks active values, about RGB 246,127,0 out of 255.
	/// </summary>
	Color orange =  new Color(0.96470588235294117647058823529412f,0.49803921568627450980392156862745f,0,1 );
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
		l_language.text = LanguageManager.Text(28);
		language.color = orange;
		language.text = LanguageManager.Text(0);
		// Sound and music share on/off texts 16 and 17. Off is shown in black.
		if (MainManager.Instance.SoundOn == true) {
			sound.color = orange;
			sound.text = LanguageManager.Text(16);
		} else {
			sound.color = Color.black;
			sound.text = LanguageManager.Text(17);
		}
		
		if (MainManager.Instance.MusicOn == true) {
			music.color = orange;
			music.text = LanguageManager.Text(16);
		} else {
			music.color = Color.black;
			music.text = LanguageManager.Text(17);
		}
		
		// Levels 0 to 3 show texts 11, 12 and 13; level 3 reuses 13 with "x2". Any other value
		// leaves the label unchanged.
		if (MainManager.Instance.m_level == 0) {
			speed.color = orange;
			speed.text = LanguageManager.Text(11);
		} else if (MainManager.Instance.m_level == 1) {
			speed.color = orange;
			speed.text = LanguageManager.Text(12);
		} else if(MainManager.Instance.m_level == 2) {
			speed.color = orange;
			speed.text = LanguageManager.Text(13);
		} else if(MainManager.Instance.m_level == 3) {
			speed.color = orange;
			speed.text = LanguageManager.Text(13)+"x2";
		} 
		
		// m_difficult counts from 1: values 1 to 4 show texts 34 to 37. Other values leave the
		// label unchanged.
		if (MainManager.Instance.m_difficult == 1) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(34);
		} else if (MainManager.Instance.m_difficult == 2) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(35);
		} else if(MainManager.Instance.m_difficult == 3) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(36);
		} else if(MainManager.Instance.m_difficult == 4) {
			difficult.color = orange;
			difficult.text = LanguageManager.Text(37);
		}
	}
}
