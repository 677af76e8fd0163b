using UnityEngine;

/// <summary>
/// A static background cell. SetPosition negates y so that rows run downward.
/// </summary>
public class BlockDefault : MonoBehaviour {

	public float pX;
	public float pY;	
	private float blocksize = 1;
	
	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetPosition(float x,float y)
	{
		pX = x;pY = y;
		transform.localPosition = new Vector3 (pX,-pY, 0);
		transform.localScale = new Vector3 (blocksize, blocksize, blocksize);
	}
}
