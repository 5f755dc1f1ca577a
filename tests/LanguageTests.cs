/*
 * Builds a small login screen by hand, switches the language through its language panel, and
 * checks four things: localized labels change, symbol and category names change, and the choice
 * survives a fresh Start(). A second test checks that a symbol name the user set is kept when the
 * language switches to English and back. In the same switches, an untouched symbol is translated.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : AppHarness
{
	[Fact]
	public void ChoosingALanguageTranslatesNamesAndTextsAndIsSaved()
	{
		GameObject auth = new GameObject("Auth");
		// The root stays inactive while panels and fields are wired, so Unity's Awake and OnEnable
		// on these components run only when the root is activated further down, with every
		// reference already assigned.
		auth.SetActive(false);
		UIAuthManager manager = auth.AddComponent<UIAuthManager>();
		// Each panel is a child of the auth root, so activating the root is what makes them all
		// live together.
		GameObject Panel(string name)
		{
			GameObject panel = new GameObject(name);
			panel.transform.SetParent(auth.transform);
			return panel;
		}
		manager.DefaultPanel = Panel("Default");
		manager.RegisterPanel = Panel("Register");
		manager.UnregisterPanel = Panel("Unregister");
		manager.LoginPanel = Panel("Login");
		manager.SyncPanel = Panel("Sync");
		manager.ResetPwdReqPanel = Panel("ResetPwdReq");
		manager.ResetPwdPanel = Panel("ResetPwd");
		manager.LanguagesPanel = Panel("Languages");
		UIPanelAdminLanguages panel = manager.LanguagesPanel.AddComponent<UIPanelAdminLanguages>();
		UIButtonAdminLanguage[] buttons = new UIButtonAdminLanguage[2];
		for (int i = 0; i < 2; i++)
		{
			buttons[i] = Panel("Language").AddComponent<UIButtonAdminLanguage>();
			buttons[i].transform.SetParent(manager.LanguagesPanel.transform);
			// The Text sits outside the panel; the test only reads the language names each button
			// writes into it.
			buttons[i].Text = new GameObject("Text").AddComponent<Text>();
		}
		panel.LanguageButtons = buttons.Select(b => b.gameObject).ToArray();
		UIButtonAdminLanguages open = Panel("OpenLanguages").AddComponent<UIButtonAdminLanguages>();
		open.transform.SetParent(manager.DefaultPanel.transform);
		GameObject label = Panel("Custom");
		label.transform.SetParent(manager.DefaultPanel.transform);
		Text text = label.AddComponent<Text>();
		label.AddComponent<LocalizedText>().LocaleId = "vlastne";
		auth.SetActive(true);
		StandIn.Frame();
		// Before any choice, the label shows the default language's wording for its LocaleId.
		Assert.Equal("Vlastné", text.text);

		open.OnClick();

		Assert.True(manager.LanguagesPanel.activeSelf);
		Assert.False(manager.DefaultPanel.activeSelf);
		Assert.Equal(new[] { "Slovenčina", "Angličtina" }, buttons.Select(b => b.Text.text));

		// The second button is English, matching the order in which the button texts were asserted
		// just above.
		buttons[1].OnClick();

		Assert.True(manager.DefaultPanel.activeSelf);
		Assert.False(manager.LanguagesPanel.activeSelf);
		Assert.Equal("Custom", text.text);
		Assert.Equal("Dog", App.GetSymbolById("1").Name);
		Assert.Equal("Animals", App.GetCategoryById("1").Name);
		Assert.Empty(StandIn.Exceptions);

		// After another Start(), the chosen language and the translated names must come back from
		// what was saved.
		Start();

		Assert.Equal(Language.EN, App.Language);
		Assert.Equal("Dog", App.GetSymbolById("1").Name);
	}

	[Fact]
	public void ANameTheUserChangedKeepsItAcrossLanguageChanges()
	{
		// The edit is made in the current language; both switches below must leave symbol 1 at
		// this name while symbol 2 follows the language.
		LocalizationService localization = Injector.Resolve<LocalizationService>();
		App.GetSymbolById("1").Name = "Dunčo";

		localization.ChangeLanguage(Language.EN);
		Assert.Equal("Dunčo", App.GetSymbolById("1").Name);
		Assert.Equal("Cat", App.GetSymbolById("2").Name);

		localization.ChangeLanguage(Language.SK);
		Assert.Equal("Dunčo", App.GetSymbolById("1").Name);
		Assert.Equal("Mačka", App.GetSymbolById("2").Name);
	}
}
