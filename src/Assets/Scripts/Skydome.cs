using UnityEngine;

/// <summary>
/// Simple script that let us create a skydome and show it like a skybox in the scene
/// </summary>
[RequireComponent(typeof(Camera))]
public class Skydome : MonoBehaviour {
	bool revertFogState;
	public Camera pLinkedToCamera;					//Camera that use the skydome as a skydome

	void Awake()
	{
		//Enable the skydome visualizzation 
		transform.parent.renderer.enabled = true;
		camera.enabled = true;
	}

	void Update()
	{	
		//Make the skydome rotates like the main camera
		transform.rotation = pLinkedToCamera.transform.rotation;
	}

	void OnPreRender()
	{	//Disable fog
		// Saved before rendering and restored in OnPostRender, so only this camera draws without
		// fog and other cameras keep the scene setting.
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = false;
	}

	void OnPostRender()
	{	//Restore fog
		RenderSettings.fog = revertFogState;
	}
}
