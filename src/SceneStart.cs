using UnityEngine;

public class SceneStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Opens the "Main" scene as soon as this scene starts.
		Application.LoadLevel ("Main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
