/*
 * Fills in the game-over screen once, in Start, from GameManager.winningFaction. Blue shows the
 * Ninja flag and text, and Red shows the Royal ones. The header says won or defeated by comparing
 * the winner with the local player's faction.
 */
using UnityEngine;
using Offworld;

public class GameOverPanel : MonoBehaviour {
	UILabel GameOverDesc;
	UILabel GameOverHeader;

	UISprite NinjaFlag;
	UISprite RoyalFlag;
	
	void Start () {
	
		GameObject gameManager = GameObject.Find("GameController");
		GameManager manager = gameManager.GetComponent<GameManager>();

		NinjaFlag = GameObject.Find("NinjaBackground").GetComponent<UISprite>();
		RoyalFlag = GameObject.Find("RoyalBackground").GetComponent<UISprite>();

		GameOverDesc = GameObject.Find("GameOverDesc").GetComponent<UILabel>();
		GameOverHeader = GameObject.Find("GameOverHeader").GetComponent<UILabel>();

		// Both flags start hidden, so a winningFaction other than Blue or Red shows neither flag
		// and leaves both labels unchanged.
		NinjaFlag.gameObject.SetActive(false);
		RoyalFlag.gameObject.SetActive(false);


		if(manager.winningFaction == Factions.Blue)
		{
			NinjaFlag.gameObject.SetActive(true);
			RoyalFlag.gameObject.SetActive(false);
			GameOverDesc.text = "The Ninja seperatists have prevailed!";
			// GetLocalPlayer must return a player here; a local faction other than Blue or Red
			// leaves the header text as it was.
			if(manager.GetLocalPlayer().faction == Factions.Blue)
			{
				GameOverHeader.text = "You have won the battle!";
			}
			if(manager.GetLocalPlayer().faction == Factions.Red)
			{
				GameOverHeader.text = "You were defeated!";
			}
		}


		if(manager.winningFaction == Factions.Red)
		{
			NinjaFlag.gameObject.SetActive(false);
			RoyalFlag.gameObject.SetActive(true);
			GameOverDesc.text = "The Royal families are victorious!";
			if(manager.GetLocalPlayer().faction == Factions.Blue)
			{
				GameOverHeader.text = "You were defeated!";
			}
			if(manager.GetLocalPlayer().faction == Factions.Red)
			{
				GameOverHeader.text = "You have won the battle!";
			}		
		}


	}
	
	// Update is called once per frame
	void Update () {
	}
}
