/*
 * Plays or pauses this object's AudioSource according to the shared playAudio flag;
 * ChangeMusicState flips the flag first.
 */
using UnityEngine;
using Offworld;

public class Music : MonoBehaviour {
	
	void Start () {
		
		if (OffworldData.playAudio){
			audio.Play();
		}
		else {
			audio.Pause();
		}
		
	}
	
	public void ChangeMusicState(){
		OffworldData.playAudio = !OffworldData.playAudio;
		
		if (OffworldData.playAudio){
			audio.Play();
		}
		else {
			audio.Pause();
		}
	}
}
