/*
 * Tests the admin reset button and the data update against the shared test server. A reset is
 * expected to discard the user's edits, custom files and muted audio and to load the downloaded
 * archive. An update whose download fails keeps the current state and assets. CreateResetButton
 * builds the button with a Progress text child, and each test starts the action and then steps
 * frames until that text reads "100".
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AssetsTests : AppHarness
{
	private UIButtonAdminReset _button;
	private Text _progress;

	private void CreateResetButton()
	{
		GameObject button = new GameObject("Reset");
		// The progress text is a child of the button; it is expected to be hidden before the
		// action starts and shown once it runs.
		_progress = new GameObject("Progress").AddComponent<Text>();
		_progress.transform.SetParent(button.transform);
		_button = button.AddComponent<UIButtonAdminReset>();
	}

	[Fact]
	public void ResetDeletesCustomFilesAndLoadsTheDownloadedArchive()
	{
		// These changes are made before the reset: a renamed card, a card taken out of category 1,
		// muted audio and a custom sound file. Each one is checked to be undone afterwards.
		App.GetSymbolById("1").Name = "Dunčo";
		App.GetCategoryById("1").RemoveSymbol(App.GetSymbolById("2"));
		AudioUtil.MuteAudio();
		string custom = Path.Combine(DataPath, "custom");
		Directory.CreateDirectory(custom);
		File.WriteAllText(Path.Combine(custom, "1.wav"), "x");
		CreateResetButton();
		Assert.False(_progress.gameObject.activeSelf);

		_button.OnClick();

		// The download and unpacking run over frames, so the test steps frames until the progress
		// text reaches 100.
		Assert.True(StandIn.RunUntil(() => _progress.text == "100"));
		Assert.True(_progress.gameObject.activeSelf);
		Assert.Empty(StandIn.Exceptions);
		Assert.False(Directory.Exists(custom));
		Assert.True(File.Exists(Path.Combine(DataPath, "assets", "Configs", "Locale.json")));
		Assert.Equal(3, App.GetCategoriesCount());
		Assert.Equal(6, App.GetSymbols().Count);
		Assert.Equal("Pes", App.GetSymbolById("1").Name);
		Assert.Equal(new[] { "1", "2" }, App.GetCategoryById("1").GetSymbols().ConvertAll(s => s.Id));
		Assert.False(AudioUtil.IsAudioMuted());

		// A second launch on the same folder shows that the reset state was saved, not only held
		// in memory.
		Start();

		Assert.Equal("Pes", App.GetSymbolById("1").Name);
		Assert.Equal(new[] { "1", "2" }, App.GetCategoryById("1").GetSymbols().ConvertAll(s => s.Id));
	}

	[Fact]
	public void UpdateKeepsTheStateAndTheAssetsWhenTheDownloadFailsAndKeepsCustomFiles()
	{
		App.GetSymbolById("1").Name = "Dunčo";
		App.SaveConfig();
		string custom = Path.Combine(DataPath, "custom");
		Directory.CreateDirectory(custom);
		string assets = Path.Combine(DataPath, "assets");
		Directory.CreateDirectory(assets);
		// The archive address lives in a private static field. ResetStaticState skips string
		// fields, so without the finally block the failing address would carry over into later
		// tests.
		FieldInfo uri = typeof(ConfigurationService).GetField("_assetsUri", BindingFlags.Static | BindingFlags.NonPublic);
		object assetsUri = uri.GetValue(null);
		try
		{
			// An HTTP error (404), then an address nothing answers on.
			foreach (string failing in new[] { Server.BaseUrl + "missing.zip", "http://127.0.0.1:1/assets.zip" })
			{
				uri.SetValue(null, failing);
				CreateResetButton();
				_button.UpdateData();

				Assert.True(StandIn.RunUntil(() => _progress.text == "100"));
				Assert.Equal("Dunčo", App.GetSymbolById("1").Name);
				Assert.Equal(3, App.GetCategoriesCount());
				Assert.Equal(6, App.GetSymbols().Count);
				Assert.True(Directory.Exists(assets));
			}
		}
		finally
		{
			uri.SetValue(null, assetsUri);
		}
		Assert.Empty(StandIn.Exceptions);

		// After the failed updates, a new launch still has the saved name. An update with the
		// working address then brings back the archive's "Pes" but, unlike the reset, leaves the
		// custom folder in place.
		Start();
		Assert.Equal("Dunčo", App.GetSymbolById("1").Name);

		CreateResetButton();
		_button.UpdateData();

		Assert.True(StandIn.RunUntil(() => _progress.text == "100"));
		Assert.Equal("Pes", App.GetSymbolById("1").Name);
		Assert.True(Directory.Exists(custom));
	}
}
