/*
 * Stores a faction and component number once SetupComponent runs and finds the GameManager at
 * start. InflictDamage ignores calls before setup and changes nothing after it.
 */
using UnityEngine;

public class CapitalComponent : Photon.MonoBehaviour {

	private int faction;
	private int componentID;
	private bool setup;

	private GameManager manager;

	void Start () {
		this.manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
	}

	public void SetupComponent(int faction, int number){
		this.faction = faction;
		this.componentID = number;
		this.setup = true;
	}

	public void InflictDamage(float damage){
		if (!setup) {
			return;
		}
	}
}
