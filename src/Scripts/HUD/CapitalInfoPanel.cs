/*
 * Fills the capital-ship HUD each frame from the GameManager on the object named GameController.
 * It reads both teams' resource counts and 0..1 capital health. It puts the local player's team in
 * the player slots and the other team in the enemy slots, colouring red and blue to match. Nothing
 * is updated until a local player exists, and only Red and Blue are handled.
 */
using UnityEngine;

public class CapitalInfoPanel : MonoBehaviour {

	public InterfaceScript interfacescript;
	public GameObject capitalInfoPanel;

	private int _blueResources;
	private int _redResources;

	private float _blueHealth;
	private float _redHealth;

	private UILabel _playerRespawn;
	private UILabel _enemyRespawn;

	private UISlicedSprite _playerCapitalHP;
	private UISlicedSprite _enemyCapitalHP;

	private Color _blueColor = new Color(0f, 0.4f, 1f, 1f);
	private Color _redColor = new Color(1f, 0f, 0f, 1f);

	void Start () {
		// Labels and bars are found once by fixed child paths under capitalInfoPanel.
		_playerRespawn = capitalInfoPanel.transform.FindChild("PlayerCapital/PlayerRespawnLabel").GetComponent<UILabel>();
		_enemyRespawn = capitalInfoPanel.transform.FindChild("EnemyCapital/EnemyRespawnLabel").GetComponent<UILabel>();

		_playerCapitalHP = capitalInfoPanel.transform.FindChild("PlayerCapital/CapitalHealthBar").GetComponent<UISlicedSprite>();
		_enemyCapitalHP = capitalInfoPanel.transform.FindChild("EnemyCapital/CapitalHealthBar").GetComponent<UISlicedSprite>();
	}

	void Update () {
		UpdateRespawns();
	}

	void UpdateRespawns(){
		// The controller is looked up by name every frame.
		GameObject gameController = GameObject.Find("GameController");
		GameManager gcComponent = gameController.GetComponent<GameManager>();
		_blueResources = gcComponent.GetTeamResources(Offworld.Factions.Blue);
		_redResources = gcComponent.GetTeamResources(Offworld.Factions.Red);

		_blueHealth = gcComponent.GetCapitalHealth01(Offworld.Factions.Blue);
		_redHealth = gcComponent.GetCapitalHealth01(Offworld.Factions.Red);

		Debug.Log ("BLUE HEALTH: " + _blueHealth);
		Debug.Log ("RED HEALTH: " + _redHealth);


		if (gcComponent.GetLocalPlayer() != null){
			if (gcComponent.GetLocalPlayer().faction == Offworld.Factions.Red) {
				// The respawn labels display each team's resource count.
				_playerRespawn.text = _redResources.ToString();
				_enemyRespawn.text = _blueResources.ToString();

				_playerCapitalHP.color = _redColor;
				_enemyCapitalHP.color = _blueColor;

				// Bars only resize when health is not negative. Width is 210 times the health
				// fraction, clamped to 0.01..210 so the bar never scales to zero; health 0.5 gives
				// 105 by 14.
				if (gcComponent.GetCapitalHealth01(Offworld.Factions.Red) >= 0) {
					_playerCapitalHP.transform.localScale = new Vector3 (Mathf.Clamp (210f * _redHealth, 0.01f, 210f), 14f, 1f);
				}
				if (gcComponent.GetCapitalHealth01(Offworld.Factions.Blue) >= 0) {
					_enemyCapitalHP.transform.localScale = new Vector3 (Mathf.Clamp (210f * _blueHealth, 0.01f, 210f), 14f, 1f);
				}
			}
			if (gcComponent.GetLocalPlayer().faction == Offworld.Factions.Blue) {
				_playerRespawn.text = _blueResources.ToString();
				_enemyRespawn.text = _redResources.ToString();

				_playerCapitalHP.color = _blueColor;
				_enemyCapitalHP.color = _redColor;

				// Same sizing with the slots swapped for a Blue player.
				if (gcComponent.GetCapitalHealth01(Offworld.Factions.Blue) >= 0) {
					_playerCapitalHP.transform.localScale = new Vector3 (Mathf.Clamp (210f * _blueHealth, 0.01f, 210f), 14f, 1f);
				}
				if (gcComponent.GetCapitalHealth01(Offworld.Factions.Red) >= 0) {
					_enemyCapitalHP.transform.localScale = new Vector3 (Mathf.Clamp (210f * _redHealth, 0.01f, 210f), 14f, 1f);
				}
			}
		}
	}
}
