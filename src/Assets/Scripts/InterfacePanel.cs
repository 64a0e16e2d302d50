/*
 * In-game HUD that looks up GameManager each frame. It shows the stats panel while Tab is held,
 * sizes the health bar from the local aircraft's health, and copies the aircraft's hit flag onto
 * the hit-flash overlay.
 */
using UnityEngine;
using Offworld;

public class InterfacePanel : MonoBehaviour {
	
	public InterfaceScript interfacescript;
	public GameObject interfacePanel;
	public GameObject hitFlash;
	public GameObject StatPanel;
	
	private float _healthValue;
	private float _maxHealthValue;
	
	private int _blueResources;
	private int _redResources;
	
	private UISlicedSprite _healthBar;
	
	private UILabel _playerRespawn;
	private UILabel _enemyRespawn;

	void Start () {
		_healthBar = interfacePanel.transform.FindChild("HealthPanel/HealthMeter").GetComponent<UISlicedSprite>();
		hitFlash.SetActive(false);
		StatPanel.SetActive(false);
	}
	
	void Update () {	 	
	
		GameObject gameManager = GameObject.Find("GameController");			
		GameManager manager = gameManager.GetComponent<GameManager>();
		
		// Stays 0 when there is no local player, which collapses the bar to zero width.
		float healthScale = 0f;
		
		// KeyDown opens the panel and KeyUp closes it, so the score screen is visible only while
		// Tab is held down.
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			manager.showScoreScreen = true;
			StatPanel.SetActive(true);
		}
		if(Input.GetKeyUp(KeyCode.Tab))
		{
			manager.showScoreScreen = false;
			StatPanel.SetActive(false);
		}
		
		if(manager.GetLocalPlayer() != null)
		{
			if(manager.GetLocalPlayer().player != null)
			{
				_healthValue = manager.GetLocalPlayer().player.aircraft.health;
				_maxHealthValue = manager.GetLocalPlayer().player.aircraft.maxHealth;
				if(_healthValue <= 0)
				{
					_healthBar.enabled = false;			
				}
				else
				{
					_healthBar.enabled = true;	
				}
				// While the aircraft has health the bar never drops below 1% of full width; for
				// example, 30 of 120 health gives 0.25, a width of 24.5 out of 98.
				healthScale = Mathf.Clamp(_healthValue / _maxHealthValue,0.01f,1);
				
				
				
			}
			else{
				
				healthScale = 0.01f;
			}
		}
		_healthBar.transform.localScale = new Vector3(healthScale * 98f, 12f, 1f);
		
		// check for hit
		if(manager.GetLocalPlayer() != null && manager.GetLocalPlayer().player != null)
		{
			// Updated only while an aircraft exists; otherwise the overlay keeps its last state.
			if(manager.GetLocalPlayer().player.aircraft.hit)
				hitFlash.SetActive(true);
			else
				hitFlash.SetActive(false);
		}
		
	}
		
	
	
	public void UpdateHealth () {
		
		GameObject gameManager = GameObject.Find("GameController");			
		GameManager manager = gameManager.GetComponent<GameManager>();
		
		
	}
	
	void CheckForHit () {
		
	}
	
	public void OnInterfacePanel(){
		
		
	}
	
}
