/*
 * Health for damageable objects. AlterHealth subtracts damage and restarts a 0.3-second hit timer,
 * which Aircraft.UnitUpdate counts down.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
	public float				health;
	public float				maxHealth = 100.0f;
	public bool					hit = false;
	
	protected float				hitTimer;
	private float				hitDuration = 0.3f;
	
	public void AlterHealth(float damage)
	{
		health -= damage;
		
		hit = true;
		hitTimer = hitDuration;
	}
	
	public void SetOnFire(float damage)
	{
		AlterHealth(damage);
	}
}
