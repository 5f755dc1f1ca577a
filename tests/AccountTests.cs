/*
 * Integration tests drive the account screens (register, login, unregister, backup sync, password
 * reset and the parental gate) against the server at Server.BaseUrl, checking both the UI state
 * and the server side. The constructor builds an inactive canvas, wires every panel's inspector
 * fields, and only then activates it, so each component's Awake sees its references. The UI sends
 * its requests asynchronously, and Wait runs frames until the clicked spin button is interactable
 * again. Post, ServerLogin and CreateAccount reach the server directly, bypassing the UI, so a
 * test can set up or verify an account independently of the screens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Account, password reset, backup and parental gate against the server replacement.</summary>
public class AccountTests : AppHarness
{
	/// <summary>
	/// Guid format "N" gives 32 hex digits with no dashes, so every test instance registers its own
	/// address and no test meets an account left by another. The address needs no JSON escaping
	/// when it is concatenated below.
	/// </summary>
	readonly string Email = Guid.NewGuid().ToString("N") + "@example.com";
	/// <summary>
	/// BuildScene reassigns all of these references, so after a second call they point at the new
	/// scene's objects.
	/// </summary>
	UIAuthManager Auth;
	UIPanelAdminRegister Reg;
	UIPanelAdminLogin Login;
	UIPanelAdminUnregister Unreg;
	UIPanelAdminSync Sync;
	UIPanelAdminResetPwdRequestCode ResetReq;
	UIPanelAdminResetPwd Reset;
	UIAdminManager Admin;
	UIPopupDialog Popup;
	/// <summary>
	/// This is the same Animator that UIManager receives. Tests read its Triggers list to see which
	/// animation triggers fired.
	/// </summary>
	Animator Anim;
	/// <summary>
	/// GateInput and GateNext are written into private fields of UIParentalGate through reflection
	/// in BuildScene.
	/// </summary>
	InputField GateInput;
	Button GateNext;
	/// <summary>
	/// A single object holds every navigation button component, and Button&lt;T&gt; looks them up
	/// by type. Each button type can therefore appear here only once.
	/// </summary>
	GameObject Buttons;

	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets a fresh scene and a fresh
	/// Email.
	/// </summary>
	public AccountTests() => BuildScene();

	/// <summary>The objects the scene hands these jobs' components, set before Awake.</summary>
	void BuildScene()
	{
		GameObject root = new GameObject("Canvas");
		// Components added under an inactive root do not run Awake until the root is activated at
		// the end of this method. That is why every field is assigned first.
		root.SetActive(false);
		root.AddComponent<UIState>();
		// Anim is captured here so tests can inspect the triggers that UIManager fires.
		root.AddComponent<UIManager>().Animator = Anim = root.AddComponent<Animator>();

		GameObject auth = Child(root, "PanelAuth");
		Auth = auth.AddComponent<UIAuthManager>();
		(Auth.DefaultPanel, Auth.LanguagesPanel) = (Child(auth, "Default"), Child(auth, "Languages"));
		Auth.RegisterPanel = (Reg = Add<UIPanelAdminRegister>(auth, "Register")).gameObject;
		(Reg.EmailText, Reg.PasswordText, Reg.ConfirmedPasswordText, Reg.ErrorText) = (Tx(Reg), In(Reg), In(Reg), Tx(Reg));
		// Spin builds a child object holding a Button, the spin component, and its Spin and Label
		// children.
		Reg.UIButtonAdminRegister = Spin<UIButtonAdminRegister>(Reg);
		Auth.LoginPanel = (Login = Add<UIPanelAdminLogin>(auth, "Login")).gameObject;
		(Login.EmailText, Login.PasswordText, Login.ErrorText, Login.UIButtonAdminLogin, Login.AuthManager) = (In(Login), In(Login), Tx(Login), Spin<UIButtonAdminLogin>(Login), auth);
		Auth.UnregisterPanel = (Unreg = Add<UIPanelAdminUnregister>(auth, "Unregister")).gameObject;
		(Unreg.EmailText, Unreg.PasswordText, Unreg.ErrorText, Unreg.UIButtonAdminUnregister) = (In(Unreg), In(Unreg), Tx(Unreg), Spin<UIButtonAdminUnregister>(Unreg));
		Auth.SyncPanel = (Sync = Add<UIPanelAdminSync>(auth, "Sync")).gameObject;
		(Sync.SuccessText, Sync.ErrorText, Sync.UIButtonAdminLoadConfig, Sync.UIButtonAdminSaveConfig) = (Tx(Sync), Tx(Sync), Spin<UIButtonAdminLoadConfig>(Sync), Spin<UIButtonAdminSaveConfig>(Sync));
		Auth.ResetPwdReqPanel = (ResetReq = Add<UIPanelAdminResetPwdRequestCode>(auth, "ResetReq")).gameObject;
		(ResetReq.ErrorText, ResetReq.UIButtonAdminLogin, ResetReq.UIButtonLoginVerify) = (Tx(ResetReq), Spin<UIButtonAdminResetPwdRequestCode>(ResetReq), Spin<UIButtonAdminResetPwdRequestCode>(ResetReq));
		// The reset test looks up PanelEmail/FormInput and PanelCode/FormInput by these exact
		// names through transform.Find, so renaming either one breaks that test.
		Add<Text>(Child(ResetReq.gameObject, "PanelEmail"), "FormInput");
		Add<Text>(Child(ResetReq.gameObject, "PanelCode"), "FormInput");
		Auth.ResetPwdPanel = (Reset = Add<UIPanelAdminResetPwd>(auth, "ResetPwd")).gameObject;
		(Reset.PasswordText, Reset.ConfirmedPasswordText) = (Add<InputField>(Reset.gameObject, "PanelPassword"), Add<InputField>(Reset.gameObject, "PanelRepeatPassword"));
		(Reset.ErrorText, Reset.UIButtonAdminRegister) = (Add<Text>(Reset.gameObject, "ErrorText"), Spin<UIButtonAdminResetPwd>(Reset));

		GameObject admin = Child(root, "PanelAdmin");
		Admin = admin.AddComponent<UIAdminManager>();
		Admin.DefaultPanel = Child(admin, "Default");
		// All of these admin panels share one object, so they cannot be told apart here. Only
		// DefaultPanel is asserted on.
		Admin.CreateSymbolPanel = Admin.CreateCategoryPanel = Admin.CategoriesPanel = Admin.CategoryPanel = Admin.EditCategoryPanel = Admin.EditSymbolPanel = Child(admin, "Other");

		Popup = Add<UIPopupDialog>(root, "Popup");
		(Popup.Dialog, Popup.TitleText, Popup.MessageText) = (Add<UIDialog>(Popup.gameObject, "Dialog"), Tx(Popup), Tx(Popup));
		// The dialog starts hidden so the unregister test can show that the popup opened.
		Popup.Dialog.gameObject.SetActive(false);

		UIParentalGate gate = Add<UIParentalGate>(root, "Gate");
		// UIParentalGate keeps these fields non-public, so each one is set by name. GateNext and
		// GateInput are captured inside the tuple literal itself.
		foreach ((string name, object value) in new (string, object)[] { ("panel", Child(gate.gameObject, "Panel")), ("backButton", Add<Button>(gate.gameObject, "Back")),
			("nextButton", GateNext = Add<Button>(gate.gameObject, "Next")), ("passwordInput", GateInput = In(gate)), ("errorText", Tx(gate)) })
		{
			// If a name does not match a field, GetField returns null and SetValue throws a
			// NullReferenceException, so the names must match exactly.
			typeof(UIParentalGate).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gate, value);
		}

		Buttons = Child(root, "Buttons");
		foreach (Type t in new[] { typeof(UIButtonOpenAuth), typeof(UIButtonBackAuth), typeof(UIButtonAdminOpenLogin), typeof(UIButtonAdminOpenRegistration),
			typeof(UIButtonAdminOpenSync), typeof(UIButtonAdminOpenUnregistration), typeof(UIButtonAdminLogout) })
		{
			Buttons.AddComponent(t);
		}
		// Activating the root runs Awake for the whole hierarchy at once. One StandIn frame then
		// runs before any test acts.
		root.SetActive(true);
		StandIn.Frame();
	}

	/// <summary>
	/// Child only creates and parents an object. Under the inactive root it stays inactive in the
	/// hierarchy until the root is activated.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();
	/// <summary>
	/// In and Tx always name their child "Input" or "Text", so a panel can hold several children
	/// with the same name. The code keeps references to them instead of using Find.
	/// </summary>
	static InputField In(Component panel) => Add<InputField>(panel.gameObject, "Input");
	static Text Tx(Component panel) => Add<Text>(panel.gameObject, "Text");

	/// <summary>
	/// Wait polls the Button on this same object, so the Button must sit next to the spin
	/// component.
	/// </summary>
	static T Spin<T>(Component panel) where T : UIButtonAdminSpin
	{
		GameObject go = Child(panel.gameObject, typeof(T).Name);
		go.AddComponent<Button>();
		T spin = go.AddComponent<T>();
		(spin.Spin, spin.HideTarget) = (Child(go, "Spin"), Child(go, "Label"));
		return spin;
	}

	/// <summary>
	/// GetComponent returns null if no such button type was added to Buttons.
	/// </summary>
	T Button<T>() where T : Component => Buttons.GetComponent<T>();

	/// <summary>Runs frames until the spinning button stops (its request came back).</summary>
	static void Wait(UIButtonAdminSpin button) => Assert.True(StandIn.RunUntil(() => button.GetComponent<Button>().interactable));

	/// <summary>
	/// Posts the raw JSON in a StringContent and blocks on .Result to return the response body. A
	/// failed request surfaces as an AggregateException.
	/// </summary>
	static string Post(string route, string json)
	{
		using HttpClient client = new HttpClient();
		return client.PostAsync(Server.BaseUrl + route, new StringContent(json)).Result.Content.ReadAsStringAsync().Result;
	}

	/// <summary>
	/// Login counts as successful only when the response body contains the substring "status":1.
	/// </summary>
	bool ServerLogin(string pwd) => Post("login", "{\"email\":\"" + Email + "\",\"password\":\"" + pwd + "\"}").Contains("\"status\":1");
	/// <summary>
	/// The response is ignored, so registering an email that already exists does not fail the test
	/// here.
	/// </summary>
	void CreateAccount(string pwd) => Post("register", "{\"email\":\"" + Email + "\",\"password\":\"" + pwd + "\"}");
	/// <summary>
	/// Translate and LoggedIn resolve their services on every call, so after a rebuild they see the
	/// services registered at that moment.
	/// </summary>
	static string Translate(string key) => Injector.Resolve<LocalizationService>().Translate(key);
	static bool LoggedIn => Injector.Resolve<UserService>().IsUserLoggedIn();
	/// <summary>
	/// Status rereads status.json under DataPath on each access, and throws if the file is missing.
	/// </summary>
	UserStatus Status => JsonUtility.FromJson<UserStatus>(File.ReadAllText(Path.Combine(DataPath, "status.json")));

	/// <summary>Logs in through the login button, to an account made with "password1".</summary>
	void LogIn(string pwd)
	{
		// The account always gets "password1", so LogIn("password2") exercises a wrong password.
		CreateAccount("password1");
		(Login.EmailText.text, Login.PasswordText.text) = (Email, pwd);
		((UIButtonAdminLogin)Login.UIButtonAdminLogin).OnClick();
		// Blocks until the login request has come back and the button is interactable again.
		Wait(Login.UIButtonAdminLogin);
	}

	[Fact]
	public void RegisterCreatesTheAccountWithTheConfigAndOpensLogin()
	{
		Button<UIButtonAdminOpenRegistration>().OnClick();
		(Reg.EmailText.text, Reg.PasswordText.text, Reg.ConfirmedPasswordText.text) = (Email, "password1", "password1");
		((UIButtonAdminRegister)Reg.UIButtonAdminRegister).OnClick();
		Wait(Reg.UIButtonAdminRegister);

		// A successful registration switches the auth area to the login panel.
		Assert.True(Auth.LoginPanel.activeSelf);
		Assert.Equal(Email, PlayerPrefs.GetString("UserEmail"));
		// Uses the token the registration stored to fetch the config held on the server, then
		// checks it equals the local config file character for character.
		string stored = Post("load", "{\"token\":\"" + PlayerPrefs.GetString("UserToken") + "\"}");
		Assert.Equal(File.ReadAllText(ConfigPath), JsonUtility.FromJson<LoadConfigResponseDTO>(stored).config);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void RegisterRefusesBadInputBeforeAnyRequestAndATakenEmail()
	{
		Button<UIButtonAdminOpenRegistration>().OnClick();
		foreach ((string email, string pwd, string pwd2, string error) in new[] { ("no-email", "password1", "password1", "chyba_nespravny_email"),
			(Email, "short", "short", "chyba_kratke_heslo"), (Email, "password1", "password2", "chyba_nepotvrdene_heslo") })
		{
			(Reg.EmailText.text, Reg.PasswordText.text, Reg.ConfirmedPasswordText.text) = (email, pwd, pwd2);
			// Register is called directly and checked with no Wait, because these inputs are
			// rejected before any request is sent.
			Reg.Register();
			Assert.Equal(Translate(error), Reg.ErrorText.text);
		}
		// Confirms that none of the three rejected attempts created the account.
		Assert.False(ServerLogin("password1"));

		// The email field still holds Email from the last loop case, so this attempt hits the
		// account just created with "password9".
		CreateAccount("password9");
		(Reg.PasswordText.text, Reg.ConfirmedPasswordText.text) = ("password1", "password1");
		Reg.Register();
		Wait(Reg.UIButtonAdminRegister);
		Assert.Equal(Translate("chyba_pouzivatel_existuje"), Reg.ErrorText.text);
		Assert.False(LoggedIn);
	}

	[Fact]
	public void LoginStoresTokenStatusAndCredentialsAndLogoutClearsThem()
	{
		Button<UIButtonOpenAuth>().OnClick();
		Button<UIButtonAdminOpenLogin>().OnClick();
		LogIn("password1");

		Assert.True(LoggedIn);
		Assert.Equal((true, Email), (Status.IsLoggedIn, Status.Email));
		// cred.dat holds Base64 of the email and password joined by Environment.NewLine.
		Assert.Equal(Email + Environment.NewLine + "password1", Encoder.Base64Decode(File.ReadAllText(Path.Combine(DataPath, "cred.dat"))));
		Assert.Equal(new[] { "OpenAuth", "CloseAuth" }, Anim.Triggers);

		// Start followed by a new BuildScene acts as a relaunch. Opening login must then prefill
		// the stored credentials, and admin mode must still be on.
		Start();
		BuildScene();
		Button<UIButtonAdminOpenLogin>().OnClick();
		StandIn.Frame();
		Assert.Equal((Email, "password1"), (Login.EmailText.text, Login.PasswordText.text));
		Assert.True(UIState.IsAdmin());

		Button<UIButtonAdminLogout>().OnClick();
		// Logout must clear the service, the status file flag and the stored token.
		Assert.False(LoggedIn || Status.IsLoggedIn);
		Assert.Equal("", PlayerPrefs.GetString("UserToken"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LoginWithAWrongPasswordFails()
	{
		LogIn("password2");
		Assert.Equal(Translate("chyba_nespravny_login"), Login.ErrorText.text);
		Assert.False(UIState.IsAdmin() || LoggedIn);
	}

	[Fact]
	public void UnregisterRemovesTheAccountAfterCheckingEmailAndPassword()
	{
		LogIn("password1");
		Button<UIButtonAdminOpenUnregistration>().OnClick();
		UIButtonAdminUnregister button = (UIButtonAdminUnregister)Unreg.UIButtonAdminUnregister;
		(Unreg.EmailText.text, Unreg.PasswordText.text) = ("other@example.com", "password1");
		button.OnClick();
		Assert.Equal(Translate("chyba_nespravny_email"), Unreg.ErrorText.text);
		(Unreg.EmailText.text, Unreg.PasswordText.text) = (Email.ToUpperInvariant(), "password2");
		button.OnClick();
		Wait(button);
		// Compared against a literal string, not a Translate key, so this message is checked as
		// given.
		Assert.Equal("Chybné prihlasovacie údaje", Unreg.ErrorText.text);
		// The failed attempt must leave the account in place.
		Assert.True(ServerLogin("password1"));

		(Unreg.EmailText.text, Unreg.PasswordText.text) = (Email, "password1");
		button.OnClick();
		Wait(button);
		Assert.True(Popup.Dialog.gameObject.activeSelf);
		Assert.False(UIState.IsAdmin());
		Assert.False(File.Exists(Path.Combine(DataPath, "cred.dat")));
		Assert.True(Auth.DefaultPanel.activeSelf);
		Assert.False(ServerLogin("password1"));
	}

	[Fact]
	public void PasswordResetWithTheMailedCodeSetsTheNewPassword()
	{
		CreateAccount("password1");
		Button<UIButtonAdminOpenLogin>().OpenResetPwdReq();
		Assert.True(Auth.ResetPwdReqPanel.activeSelf);
		UIButtonAdminResetPwdRequestCode button = (UIButtonAdminResetPwdRequestCode)ResetReq.UIButtonAdminLogin;
		Text email = ResetReq.transform.Find("PanelEmail").Find("FormInput").GetComponent<Text>();
		Text code = ResetReq.transform.Find("PanelCode").Find("FormInput").GetComponent<Text>();

		email.text = Email;
		(TextWriter console, StringWriter output) = (Console.Out, new StringWriter());
		Console.SetOut(output);
		try { button.SendCode(); Wait(button); } finally { Console.SetOut(console); }
		string mailed = output.ToString().Split("Reset code for " + Email + ": ")[1].Substring(0, 6);

		// Picks a code guaranteed to differ from the mailed one: "111111" when the mailed code is
		// "000000", otherwise "000000".
		code.text = mailed == "000000" ? "111111" : "000000";
		button.VerifyCode();
		Wait(button);
		Assert.Equal(Translate("chyba_nespravny_potvrdzovaci_kod"), ResetReq.ErrorText.text);
		code.text = mailed;
		button.VerifyCode();
		Wait(button);
		Assert.True(Auth.ResetPwdPanel.activeSelf);

		(Reset.PasswordText.text, Reset.ConfirmedPasswordText.text) = ("password2", "password2");
		((UIButtonAdminResetPwd)Reset.UIButtonAdminRegister).OnClick();
		Wait(Reset.UIButtonAdminRegister);
		Assert.True(Auth.LoginPanel.activeSelf);
		Assert.False(ServerLogin("password1"));
		Assert.True(ServerLogin("password2"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void BackupSavesConfigAndLoadRestoresItAnInvalidTokenLogsOut()
	{
		LogIn("password1");
		// Saves a known symbol name and emotion value locally, then backs them up to the server.
		Model.Emotion.Basic.UpdateOrAdd("on", "smutny", new Dictionary<string, int> { ["hlava"] = 1 });
		App.GetSymbolById("1").Name = "Saved";
		App.SaveConfig();
		Button<UIButtonAdminOpenSync>().OnClick();
		Sync.UIButtonAdminSaveConfig.OnClick();
		Wait(Sync.UIButtonAdminSaveConfig);
		Assert.Equal(Translate("konfiguracia_ulozena"), Sync.SuccessText.text);

		// The local changes after the backup must be overwritten by the load.
		App.GetSymbolById("1").Name = "Changed";
		Model.Emotion.Basic.UpdateOrAdd("on", "smutny", new Dictionary<string, int> { ["hlava"] = 2 });
		App.SaveConfig();
		Sync.UIButtonAdminLoadConfig.OnClick();
		Wait(Sync.UIButtonAdminLoadConfig);
		Assert.Equal(Translate("konfiguracia_nahrata"), Sync.SuccessText.text);
		Assert.Equal("Saved", App.GetSymbolById("1").Name);
		Assert.Equal(1, Assert.Single(App.Emotions).GetBodyPartIndex()["hlava"]);
		// The load must also rewrite the config file on disk.
		Assert.Contains("\"Name\":\"Saved\"", File.ReadAllText(ConfigPath));

		// An unknown token makes the server refuse the save. That logs the user out and returns
		// the admin area to its default panel.
		PlayerPrefs.SetString("UserToken", "unknown");
		Sync.UIButtonAdminSaveConfig.OnClick();
		Wait(Sync.UIButtonAdminSaveConfig);
		Assert.Equal(Translate("chyba_neprihlaseny_pouzivatel"), Sync.ErrorText.text);
		Assert.False(UIState.IsAdmin() || LoggedIn);
		Assert.True(Admin.DefaultPanel.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AuthPanelsOpenFromTheirButtonsAndBackReturns()
	{
		// Assert.Single fails when zero panels or more than one panel are active, so each step
		// proves that exactly one panel is showing.
		GameObject[] panels = { Auth.DefaultPanel, Auth.RegisterPanel, Auth.SyncPanel, Auth.UnregisterPanel, Auth.LoginPanel, Auth.ResetPwdPanel, Auth.ResetPwdReqPanel };
		// Each tuple gives the opener, the panel it must show, and the panel Back must return to.
		// Both reset panels go back to login.
		foreach ((Action open, GameObject panel, GameObject back) in new (Action, GameObject, GameObject)[] {
			(Button<UIButtonAdminOpenRegistration>().OnClick, Auth.RegisterPanel, Auth.DefaultPanel),
			(Button<UIButtonAdminOpenSync>().OnClick, Auth.SyncPanel, Auth.DefaultPanel),
			(Button<UIButtonAdminOpenUnregistration>().OnClick, Auth.UnregisterPanel, Auth.DefaultPanel),
			(Button<UIButtonAdminOpenLogin>().OnClick, Auth.LoginPanel, Auth.DefaultPanel),
			(Button<UIButtonAdminOpenLogin>().OpenResetPwd, Auth.ResetPwdPanel, Auth.LoginPanel),
			(Button<UIButtonAdminOpenLogin>().OpenResetPwdReq, Auth.ResetPwdReqPanel, Auth.LoginPanel) })
		{
			open();
			Assert.Equal(panel, Assert.Single(panels, p => p.activeSelf));
			Button<UIButtonBackAuth>().OnClick();
			Assert.Equal(back, Assert.Single(panels, p => p.activeSelf));
		}
	}

	[Fact]
	public void ParentalGateOpensThePrivacyPageOnlyForThePasswordOfTheAccountLoggedIn()
	{
		// Enter fills the gate's input and fires the Next button's listeners, just as a click
		// would.
		void Enter(string pwd)
		{
			GateInput.text = pwd;
			GateNext.onClick.Invoke();
		}
		Injector.Resolve<UIState>().ShowPrivacyPolicy();
		// Entering an empty password, or any password before login, must open nothing.
		Enter("");
		Enter("password1");
		LogIn("password1");
		Enter("password2");
		Assert.Empty(Application.OpenedUrls);
		Enter("password1");
		// Only the logged-in account's own password opens exactly one URL, and that URL contains
		// "privacy".
		Assert.Contains("privacy", Assert.Single(Application.OpenedUrls));
		Assert.Empty(StandIn.Exceptions);
	}
}
