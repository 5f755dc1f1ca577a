/*
 * Tests the admin editor panels by building UIAdminManager and each panel through Make. Make
 * creates a component on an inactive object, gives each of its component-typed and Transform
 * fields from the app assembly a new child, applies a panel-specific setup, and then activates the
 * object. Tests call the panels' public methods, then check App's symbols and categories, the
 * config file at ConfigPath, and after Start() that the changes persisted. The file browser,
 * camera and microphone receive their input through environment variables, which WithSetting sets
 * only while an action runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Model;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The admin area: its panels as the scene hands them to UIAdminManager.</summary>
public class AdminTests : AppHarness
{
	private readonly Animator _animator;
	private readonly GameObject _default;
	private readonly UIAdminManager _admin;
	private readonly UIPanelAdminCreateSymbol _createSymbol;
	private readonly UIPanelAdminCreateCategory _createCategory;
	private readonly UIPanelAdminCategories _categories;
	private readonly UIPanelAdminCategory _category;
	private readonly UIPanelAdminEditCategory _editCategory;
	private readonly UIPanelAdminEditSymbol _editSymbol;
	private readonly UIModalAdminSelectCategory _modal;

	public AdminTests()
	{
		// Make gives UIManager's Animator field a new child, and _animator keeps that reference so
		// tests can read its triggers.
		_animator = Make<UIManager>("UIManager").Animator;
		Transform root = Node("PanelAdmin", null);
		_default = Node("Default", root).gameObject;
		// The select-category prefab is made without a parent, outside PanelAdmin.
		_modal = Make<UIModalAdminSelectCategory>("SelectCategory", root, m => m.ButtonSelectCategoryPrefab = Make<UIModalButtonAdminSelectCategory>("Button").gameObject);
		// The camera picker object starts inactive; TakePhoto is what shows it.
		_createSymbol = Make<UIPanelAdminCreateSymbol>("CreateSymbol", root, p => p.cameraPicker = Camera(p.transform));
		_createCategory = Make<UIPanelAdminCreateCategory>("CreateCategory", root, p => p.cameraPicker = Camera(p.transform));
		_categories = Make<UIPanelAdminCategories>("Categories", root, p => p.ButtonEditCategoryPrefab = Make<UIButtonAdminCategory>("Button").gameObject);
		_category = Make<UIPanelAdminCategory>("Category", root, p => p.ButtonAdminSymbolPrefab = Make<UIButtonAdminSymbol>("Button").gameObject);
		// Both colour pickers get a variant prefab and LayerIDs 1 and 2.
		_editCategory = Make<UIPanelAdminEditCategory>("EditCategory", root, p => Pickers(p.UILayerColorPicker1, p.UILayerColorPicker2));
		_editSymbol = Make<UIPanelAdminEditSymbol>("EditSymbol", root, p => Pickers(p.UILayerColorPicker1, p.UILayerColorPicker2));
		// The manager is made last so its setup can hand it every panel created above.
		_admin = Make<UIAdminManager>("AdminManager", root, a =>
		{
			a.DefaultPanel = _default;
			a.CreateSymbolPanel = _createSymbol.gameObject;
			a.CreateCategoryPanel = _createCategory.gameObject;
			a.CategoriesPanel = _categories.gameObject;
			a.CategoryPanel = _category.gameObject;
			a.EditCategoryPanel = _editCategory.gameObject;
			a.EditSymbolPanel = _editSymbol.gameObject;
		});
		StandIn.Frame();
	}

	[Fact]
	public void OpenMenuAndBackWalkThePanels()
	{
		// The UIState object and its two top panels are made only for this test.
		UIState state = Make<UIState>("UIState", null, s => s.gameObject.AddComponent<UICanvasScaler>());
		GameObject categories = Make<UITopPanel>("PanelCategories", state.transform).gameObject;
		GameObject cards = Make<UITopPanel>("PanelManageCardMenu", state.transform).gameObject;
		UIButtonOpenAdmin open = Make<UIButtonOpenAdmin>("Open");
		UIButtonBackAdmin back = Make<UIButtonBackAdmin>("Back");
		UIButtonAdminMenu menu = Make<UIButtonAdminMenu>("Menu");
		StandIn.Frame();

		open.OnClick();
		Assert.True(_default.activeSelf);
		// The menu shows one top panel and hides the other.
		menu.ClickCategories();
		Assert.True(categories.activeSelf && !cards.activeSelf);
		menu.ClickCards();
		Assert.True(cards.activeSelf && !categories.activeSelf);

		_admin.OpenAdminCategoriesPanel();
		Buttons<UIButtonAdminCategory>(_categories.ContentGO)[0].OnClick();
		_category.UiButtonAdminEditCategory.OnClick();
		Assert.True(_editCategory.gameObject.activeSelf);
		// Each Back steps out one level: from edit category to the category, then to the list,
		// then to the default panel.
		back.OnClick();
		Assert.True(_category.gameObject.activeSelf && !_editCategory.gameObject.activeSelf);
		back.OnClick();
		Assert.True(_categories.gameObject.activeSelf);
		back.OnClick();
		Assert.True(_default.activeSelf && !_categories.gameObject.activeSelf);
		menu.ClickMySequences();
		// Opening and leaving admin each fire exactly one trigger, in that order.
		Assert.Equal(new[] { "OpenAdmin", "CloseAdmin" }, _animator.Triggers);
	}

	[Fact]
	public void CreateSymbolFilesCardWithPictureAndSound()
	{
		UIButtonAdminCreateSymbol create = Make<UIButtonAdminCreateSymbol>("Create");
		StandIn.Frame();
		// The file browser returns the red PNG and the microphone returns the 0.5 WAV while both
		// settings are set. Both are cleared afterwards.
		WithSetting("UNITY_FILE_BROWSER_PATH", Png("picked", Color.red), () => WithSetting("UNITY_MICROPHONE_WAV", Wav("voice", 0.5f), () =>
		{
			create.OnClick();
			_createSymbol.UIInputSymbolName.Input.text = "Kohút";
			_createSymbol.UIInputSymbolName.OnEndEdit("Kohút");
			_createSymbol.PickImage();
			_createSymbol.UIButtonAdminSelectCategory.OnClick();
			Buttons<UIModalButtonAdminSelectCategory>(_modal.ContentGO)[2].OnClick();
			_createSymbol.RecordSound();
			Assert.True(_createSymbol.ButtonStopRecording.gameObject.activeSelf && !_createSymbol.ButtonRecordSound.gameObject.activeSelf);
			_createSymbol.StopRecording();
			// Removing the recording brings back the record button and hides the play button.
			_createSymbol.RemoveSound();
			Assert.True(_createSymbol.ButtonRecordSound.gameObject.activeSelf && !_createSymbol.ButtonPlaySound.gameObject.activeSelf);
			_createSymbol.RecordSound();
			_createSymbol.StopRecording();
			_createSymbol.PlaySound();
		}));
		float[] played = new float[1];
		Audio.Played.Last().GetData(played, 0);
		// The first sample of the last clip played must be 0.5 within three decimal places.
		Assert.Equal(0.5f, played[0], 3);

		_createSymbol.SaveSymbol();

		Assert.True(_default.activeSelf);
		BaseSymbol card = App.GetSymbols().Last();
		// The third button in the modal picks category "3". The new card is "c7".
		Assert.Equal(new[] { "c7", "Kohút", "3" }, new[] { card.Id, card.Name, card.CategoryId });
		Assert.Equal(Color.red, Pixel(DrawingService.GetCustomPicturePath(card.Image1)));
		byte[] wav = File.ReadAllBytes(Path.Combine(DataPath, UIAudioRecorder.GetCustomAudioPath(card.Sound)));
		// The sample data starts after the 44-byte WAV header. With 0.5 stored as 16-bit PCM, 0.5
		// × 32767 ≈ 16383, which falls inside 16300–16400.
		Assert.InRange(BitConverter.ToInt16(wav, 44), 16300, 16400);
		_admin.OpenAdminCategoryPanel(App.GetCategoryById("3"));
		// The category panel must list the new card exactly once.
		Assert.Single(Buttons<UIButtonAdminSymbol>(_category.ContentGO), b => b.Text.text == "Kohút");

		Start();
		Assert.Equal("Kohút", App.GetSymbolById("c7").Name);
		Assert.Single(App.GetCategoryById("3").GetSymbols(), s => s.Id == "c7");
	}

	[Fact]
	public void CreateCategoryFilesCategoryWithPhoto()
	{
		UIButtonAdminCreateCategory create = Make<UIButtonAdminCreateCategory>("Create");
		StandIn.Frame();
		create.OnClick();
		_createCategory.UIInputCategoryName.Input.text = "Farma";
		_createCategory.UIInputCategoryName.OnEndEdit("Farma");
		WithSetting("UNITY_CAMERA_IMAGE", Png("camera", Color.green), () =>
		{
			_createCategory.TakePhoto();
			StandIn.Frame();
			// The picker object comes from the test, so it is fetched and its snapshot triggered
			// by hand.
			_createCategory.cameraPicker.GetComponent<UICameraPicker>().TakeSnapshot();
		});

		_createCategory.SaveCategory();

		Assert.True(_default.activeSelf);
		Assert.Equal("Farma", App.GetCategoryById("cat4").Name);
		Start();
		Assert.Equal("Farma", App.GetCategoryById("cat4").Name);
		Assert.Equal(Color.green, Pixel(DrawingService.GetCustomPicturePath(App.GetCategoryById("cat4").Image1)));
	}

	[Fact]
	public void NewIdsSkipThoseStillHeldAfterARemoval()
	{
		_admin.OpenAdminCreateSymbolPanel();
		_createSymbol.SaveSymbol();
		_admin.OpenAdminCategoryPanel(App.GetCategoryById("2"));
		Buttons<UIButtonAdminSymbol>(_category.ContentGO).Last().OnClick();
		_editSymbol.UIButtonAdminRemoveSymbol.OnClick();
		_admin.OpenAdminCreateSymbolPanel();
		_createSymbol.SaveSymbol();
		_admin.OpenAdminCreateCategoryPanel();
		_createCategory.SaveCategory();
		_admin.OpenAdminCategoryPanel(App.GetCategoryById("1"));
		_category.UiButtonAdminRemoveCategory.OnClick();
		_admin.OpenAdminCreateCategoryPanel();
		_createCategory.SaveCategory();

		// The asserts pin the ids: new symbols continue as c7 then c8, and categories as cat4 then
		// cat5, after category 1 is removed.
		Assert.Equal(new[] { "c7", "c8" }, App.Symbols.Skip(6).Select(s => s.Id));
		Assert.Equal(new[] { "2", "3", "cat4", "cat5" }, App.Categories.Select(c => c.Id));
	}

	[Fact]
	public void AdminAndUserEditorIdsWorkInEitherOrder()
	{
		App.AddCategory(new Category());
		App.AddSymbol(new BaseSymbol { Id = "-1" });
		_admin.OpenAdminCreateCategoryPanel();
		_createCategory.SaveCategory();
		_admin.OpenAdminCreateSymbolPanel();
		_createSymbol.SaveSymbol();
		Category category = new Category();
		App.AddCategory(category);
		BaseSymbol symbol = new BaseSymbol { Id = "-1" };
		App.AddSymbol(symbol);
		App.SaveConfig();

		// Cards added through App get ids in the 1000001 range, counted per kind, so the second
		// category and the second symbol are both "1000002".
		Assert.Equal(new[] { "1000002", "1000002" }, new[] { category.Id, symbol.Id });
		Start();
		// After a reload, ids from both schemes must coexist in the order they were added.
		Assert.Equal(new[] { "1", "2", "3", "1000001", "cat5", "1000002" }, App.Categories.Select(c => c.Id));
		Assert.Equal(new[] { "1000001", "c7", "1000002" }, App.Symbols.Skip(6).Select(s => s.Id));
	}

	[Fact]
	public void CategoryListOpensItsCardsAndRemovesCategory()
	{
		_admin.OpenAdminCategoriesPanel();
		UIButtonAdminCategory[] buttons = Buttons<UIButtonAdminCategory>(_categories.ContentGO);
		// Category buttons show the names in upper case, in App's order.
		Assert.Equal(App.Categories.Select(c => c.Name.ToUpperInvariant()), buttons.Select(b => b.Text.text));

		buttons[0].OnClick();
		Assert.True(_category.gameObject.activeSelf);
		Assert.Equal(App.GetCategoryById("1").Name, _category.Text.text);
		Assert.Equal(new[] { "Pes", "Mačka" }, Buttons<UIButtonAdminSymbol>(_category.ContentGO).Select(b => b.Text.text));

		_category.UiButtonAdminRemoveCategory.OnClick();
		Assert.True(_default.activeSelf);
		Assert.Null(App.GetCategoryById("1"));
		Start();
		Assert.Null(App.GetCategoryById("1"));
	}

	[Fact]
	public void EditCategoryRenamesAndRecoloursLayers()
	{
		_admin.OpenAdminCategoryPanel(App.GetCategoryById("2"));
		_category.UiButtonAdminEditCategory.OnClick();
		_editCategory.UIInputCategoryName.Input.text = "Ovocie";
		_editCategory.UIInputCategoryName.OnEndEdit("Ovocie");
		UIButtonColorVariant[] variants = Buttons<UIButtonColorVariant>(_editCategory.UILayerColorPicker1.Content);
		// The first layer picker offers five colour variants.
		Assert.Equal(5, variants.Length);

		foreach (UIButtonColorVariant variant in variants)
		{
			Image swatch = variant.GetComponentInChildren<Image>();
			variant.OnClick();
			StandIn.Frame();
			// Only the layer image named "jedlo_1" is checked against the swatch.
			Image layer = _editCategory.ImageContainer.GetComponentsInChildren<Image>().Single(i => i.name == "jedlo_1");
			// Each swatch must be fully opaque, and the layer must take its exact colour.
			Assert.Equal(1f, swatch.color.a);
			Assert.Equal(swatch.color, layer.color);
		}

		Start();
		// The last variant clicked is the one persisted, and the assert pins it as "#00FFFF".
		Assert.Equal(new[] { "Ovocie", "#00FFFF" }, new[] { App.GetCategoryById("2").Name, App.GetCategoryById("2").Color1 });
	}

	[Fact]
	public void EditSymbolRenamesMovesAndRemovesCard()
	{
		_admin.OpenAdminCategoryPanel(App.GetCategoryById("1"));
		Buttons<UIButtonAdminSymbol>(_category.ContentGO)[0].OnClick();
		_editSymbol.UIInputSymbolName.Input.text = "Dunčo";
		_editSymbol.UIInputSymbolName.OnEndEdit("Dunčo");
		_editSymbol.UIButtonAdminSelectCategory.OnClick();
		Buttons<UIModalButtonAdminSelectCategory>(_modal.ContentGO)[2].OnClick();

		Assert.False(_modal.gameObject.activeSelf);
		Assert.Equal(App.GetCategoryById("3").Name, _editSymbol.UIButtonAdminSelectCategory.Text.text);
		// A moved card is appended to the end of the target category's list.
		Assert.Equal(new[] { "5", "6", "1" }, App.GetCategoryById("3").GetSymbols().Select(s => s.Id));
		Assert.Contains("\"SymbolIds\":[\"5\",\"6\",\"1\"]", File.ReadAllText(ConfigPath));

		_editSymbol.UIButtonAdminRemoveSymbol.OnClick();
		Assert.True(_category.gameObject.activeSelf);
		Assert.Equal(new[] { "5", "6" }, App.GetCategoryById("3").GetSymbols().Select(s => s.Id));
		Assert.Contains("\"SymbolIds\":[\"5\",\"6\"]", File.ReadAllText(ConfigPath));
		// After removal the card has left category 3's list, but its new name is still present in
		// the config.
		Assert.Contains("\"Name\":\"Dunčo\"", File.ReadAllText(ConfigPath));
	}

	[Fact]
	public void TestButtonsSaveAndReloadConfig()
	{
		UIButtonAdminTestSaveConfiguration save = Make<UIButtonAdminTestSaveConfiguration>("Save");
		UIButtonAdminTestLoadConfiguration load = Make<UIButtonAdminTestLoadConfiguration>("Load");
		App.GetSymbolById("1").Name = "Dunčo";
		save.OnClick();
		App.GetSymbolById("1").Name = "Rex";
		App.GetCategoryById("1").RemoveSymbol(App.GetSymbolById("2"));

		// Loading restores both the saved name and the card that was dropped from category 1.
		load.OnClick();

		Assert.Equal("Dunčo", App.GetSymbolById("1").Name);
		Assert.Equal(new[] { "1", "2" }, App.GetCategoryById("1").GetSymbols().Select(s => s.Id));
	}

	/// <summary>
	/// A component on a new object (inactive while its fields are set, so Awake sees them), whose
	/// inspector fields of component types get new children, as the scene hands them.
	/// </summary>
	private static T Make<T>(string name, Transform parent = null, Action<T> set = null) where T : Component
	{
		// The object stays inactive while its fields are filled, and is activated at the end.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent);
		T component = go.AddComponent<T>();
		// Only public fields declared in App's assembly are filled, so fields inherited from Unity
		// types are skipped.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.DeclaringType.Assembly == typeof(App).Assembly))
		{
			// Transform fields get a plain node named after the field.
			if (f.FieldType == typeof(Transform))
			{
				f.SetValue(component, Node(f.Name, go.transform));
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
			{
				// Make is invoked through reflection so its generic T can be the field's type.
				// Each child is filled the same way, recursively.
				MethodInfo make = typeof(AdminTests).GetMethod(nameof(Make), BindingFlags.NonPublic | BindingFlags.Static);
				// The child activates itself inside its own Make call, but it stays inactive in
				// the hierarchy until go is activated.
				f.SetValue(component, make.MakeGenericMethod(f.FieldType).Invoke(null, new object[] { f.Name, go.transform, null }));
			}
		}
		// set runs after the automatic fill and before activation, so its values override the
		// filled ones and Awake sees them.
		set?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	private static Transform Node(string name, Transform parent)
	{
		Transform node = new GameObject(name).transform;
		node.SetParent(parent);
		return node;
	}

	private static GameObject Camera(Transform parent)
	{
		GameObject camera = Make<UICameraPicker>("Camera", parent).gameObject;
		// Make has already activated the camera once; it is deactivated again here so it starts
		// hidden.
		camera.SetActive(false);
		return camera;
	}

	private static void Pickers(params UILayerColorPicker[] pickers)
	{
		for (int i = 0; i < pickers.Length; i++)
		{
			// LayerIDs are 1-based by argument position: the first picker gets 1, the second gets
			// 2.
			pickers[i].LayerID = i + 1;
			pickers[i].PrefabButtonColorVariant = Make<UIButtonColorVariant>("Variant").gameObject;
		}
	}

	private static T[] Buttons<T>(Transform content) where T : Component
	{
		// Keeps only direct children of content, in hierarchy order. That drops content itself and
		// any nested components of the same type.
		return content.GetComponentsInChildren<T>().Where(b => b.transform.parent == content).ToArray();
	}

	private static void WithSetting(string name, string value, Action action)
	{
		Environment.SetEnvironmentVariable(name, value);
		try
		{
			action();
		}
		finally
		{
			// The variable is cleared in finally even when the action throws, so a failure does
			// not leak the setting into later tests.
			Environment.SetEnvironmentVariable(name, null);
		}
	}

	private string Png(string name, Color color)
	{
		Texture2D texture = new Texture2D(8, 8);
		// An 8 by 8 texture has 64 pixels, all filled with one colour.
		texture.SetPixels(Enumerable.Repeat(color, 64).ToArray());
		string path = Path.Combine(DataPath, name + ".png");
		File.WriteAllBytes(path, texture.EncodeToPNG());
		return path;
	}

	private string Wav(string name, float sample)
	{
		// 4410 mono samples at 44100 Hz make a clip one tenth of a second long.
		AudioClip clip = AudioClip.Create(name, 4410, 1, 44100, false);
		clip.SetData(Enumerable.Repeat(sample, 4410).ToArray(), 0);
		SavWav.Save(name, clip);
		// The returned path assumes SavWav wrote name.wav under DataPath.
		return Path.Combine(DataPath, name + ".wav");
	}

	/// <summary>The middle pixel of a 512 by 512 picture, rounded to whole colours.</summary>
	private static Color Pixel(string path)
	{
		// LoadImage replaces the initial 2 by 2 size. The assert then requires the saved picture
		// to be 512 pixels wide.
		Texture2D texture = new Texture2D(2, 2);
		Assert.True(texture.LoadImage(File.ReadAllBytes(path)) && texture.width == 512);
		Color c = texture.GetPixel(256, 256);
		// Each channel is rounded to 0 or 1, so slight resampling drift still compares equal to a
		// pure colour such as Color.red.
		return new Color(MathF.Round(c.r), MathF.Round(c.g), MathF.Round(c.b), MathF.Round(c.a));
	}
}
