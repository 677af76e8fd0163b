using UnityEngine;

public class GameCount : MonoBehaviour {
	
	public int count;
	// Use this for initialization
	
	void Awake () {
		// Survives scene loads, so count is kept across scene changes.
		DontDestroyOnLoad(this);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
