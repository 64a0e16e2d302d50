/*
 * Walks the main menu. The name is saved to PlayerPrefs on submit and shown again on a later
 * start. How To and Back swap panels, Mute toggles the music and its label, and Play loads level
 * 1.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuShowsSavesTheNameTogglesPanelsAndMusicAndPlayOpensTheGame()
	{
		Game.Open(0);
		Assert.Equal("Player Name", GameObject.Find("PlayerNameInput").GetComponent<UIInput>().text);
		UICamera.Submit("PlayerNameInput", "Maverick");
		Game.Frames(1);
		Assert.Equal("Maverick", PlayerPrefs.GetString("playerName", ""));

		Game.Click("HowToButton");
		Assert.Null(GameObject.Find("PlayButton"));
		Game.Click("BackButton");
		Assert.Null(GameObject.Find("BackButton"));

		Game.Click("MuteButton");
		Assert.False(GameObject.Find("CameraMain").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Unmute Sound", Game.Label("MuteButton/Label"));
		Game.Click("MuteButton");
		Assert.Equal("Mute Sound", Game.Label("MuteButton/Label"));

		Game.Click("PlayButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("GameController"));

		// Reopen keeps PlayerPrefs, unlike Open, so the saved name comes back.
		Game.Reopen(0);
		Assert.Equal("Maverick", GameObject.Find("PlayerNameInput").GetComponent<UIInput>().text);
	}
}
