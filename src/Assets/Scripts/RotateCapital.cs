using UnityEngine;

public class RotateCapital : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 3 degrees per second around Y, independent of frame rate.
		transform.Rotate(new Vector3(0, 3*Time.deltaTime, 0));
	}
}
