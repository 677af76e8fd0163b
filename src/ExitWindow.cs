/*
 * A dialog that refreshes its three labels from LanguageManager each frame, so a language change
 * shows at once, and hides itself on a click that hits no collider.
 */
using UnityEngine;

public class ExitWindow : MonoBehaviour {
	
	public UILabel l_restart;
	public UILabel l_yes;
	public UILabel l_no;
	
	public Camera uiCamera;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		l_restart.text = LanguageManager.Text(LanguageManager.LANG_RESTART_Q);
		l_yes.text = LanguageManager.Text(LanguageManager.LANG_YES);
		l_no.text = LanguageManager.Text(LanguageManager.LANG_NO);
		
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Raycasts the click from uiCamera; a hit keeps the window open.
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity)) {
				if( hit.collider.gameObject.layer == 8 ) {
					
				}
			}else {
				this.gameObject.SetActive(false);
				return;
			}
			
		}
	}
	
	public void CloseWindow(){
		this.gameObject.SetActive(false);
	}
}
