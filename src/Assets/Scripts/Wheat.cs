using UnityEngine;

using Offworld;

public class Wheat : MonoBehaviour {

	ParticleSystem fireParticle;	//Particle attached to this object
	bool spawnedFire;				//Whether or not the fire is spawned
	bool switchedMaterial;			//Whether or not the material is switched to burned wheat
	float burnTime;					//How long will it take to fully burn all the wheat?
	float burnCounter;				//Counter for burning the wheat	

	void Start () {
		//Spawn the wheat fire at the wheat position
		GameObject fire = (GameObject) GameObject.Instantiate(Resources.Load("PFX/Large area fire"), transform.position, transform.rotation);
		
		//Turn off the particles, we'll use it later
		fireParticle = fire.GetComponent<ParticleSystem>();
		// Parented so the fire moves and is destroyed with the wheat.
		fire.transform.parent = transform;
		fireParticle.Stop();
		
		//Set default values
		burnTime = 10;

		//Set material blend
		renderer.material.SetFloat("_Blend", 0);
	}

	/// <summary>
	/// Sets the wheat on fire.
	/// </summary>
	public void SetOnFire()
	{
		// Calling again while burning does nothing, so the fire never restarts.
		if (!spawnedFire) {
			spawnedFire = true;
			fireParticle.Play();
		}
	}

	void Update () {
		//Make the wheat start to burn
		if (!switchedMaterial && spawnedFire) {
			burnCounter += Time.deltaTime;
			// Blend rises from 0 to 1 over burnTime; 5 of 10 seconds gives 0.5.
			renderer.material.SetFloat("_Blend", Mathf.Clamp(burnCounter / burnTime, 0, 1));
			if (burnCounter > burnTime)
				switchedMaterial = true;
		}
	}
}
