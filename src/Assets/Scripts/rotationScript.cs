using UnityEngine;


/// <summary>
/// Simple script that rotates an object around its forward axis
/// </summary>
public class rotationScript : MonoBehaviour {
	
	public float speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per frame, not per second: speed 1000 turns 1 degree each frame.
		transform.Rotate(Vector3.forward , speed / 1000f);
	}
}
