using UnityEngine;

public class FactionSelectPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Faction select handler; it only writes a log line.
	/// </summary>
	public void OnFactionSelectPanel(){
		Debug.Log("Faction Selected yaw");
	}
}
