using UnityEngine;

public class EffectScore : MonoBehaviour {
	UILabel label;
	public string value;
	// Use this for initialization
	void Start () {
		label = GetComponentInChildren<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	 
		if(label){
			label.text = value;
		}
	}
	
	/// <summary>
	/// Destroys the whole popup object, not just this component.
	/// </summary>
	public void Finish(){
		DestroyObject(this.gameObject);
	}
}
