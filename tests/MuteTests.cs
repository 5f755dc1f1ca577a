/*
 * Checks that the mute button sets the audio source, the app's stored flag and its own label
 * together. A newly built button must pick up the saved mute state after Start(). Unmuting must
 * then store false across another Start().
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MuteTests : AppHarness
{
	private ButtonMute _button;
	private Text _label;

	private void CreateMuteButton()
	{
		GameObject button = new GameObject("Mute");
		button.SetActive(false);
		_label = new GameObject("Label").AddComponent<Text>();
		_label.transform.SetParent(button.transform);
		_button = button.AddComponent<ButtonMute>();
		_button.MutedText = "muted";
		_button.UnMutedText = "sound";
		button.SetActive(true);
	}

	[Fact]
	public void ToggleMuteSetsTheSourceAndTheNextStartRestoresIt()
	{
		CreateMuteButton();
		Assert.Equal("sound", _label.text);

		_button.ToggleMute();

		Assert.True(Audio.mute);
		Assert.True(App.IsAudioMute);
		Assert.Equal("muted", _label.text);

		Start();
		CreateMuteButton();

		Assert.True(App.IsAudioMute);
		Assert.True(Audio.mute);
		Assert.Equal("muted", _label.text);

		_button.ToggleMute();
		Start();

		Assert.False(App.IsAudioMute);
		Assert.Empty(StandIn.Exceptions);
	}
}
