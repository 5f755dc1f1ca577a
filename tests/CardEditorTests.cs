/*
 * Builds the card and category editor scenes in code, object by object, setting inspector fields
 * through reflection, and then drives them as a user would. The tests cover browsing and hearing
 * cards, adding, editing and removing categories and cards, and the older card panel. Each builder
 * returns a Scene holding the parts the tests press. Scene.Show activates the canvas and runs a
 * frame. Files reach the file browser, camera and microphone through the UNITY_FILE_BROWSER_PATH,
 * UNITY_CAMERA_IMAGE and UNITY_MICROPHONE_WAV variables, which Dispose clears. Results are checked
 * in config.json and under DataPath/custom.
 */
using System;
using System.IO;
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Browsing and hearing cards; the user's editor of categories and cards, built as the scene holds it.</summary>
public class CardEditorTests : AppHarness
{
	private Transform _prefabs;

	public override void Dispose()
	{
		// Environment variables are shared by the whole process, so a value left here would feed
		// the next test's picker, camera or recorder.
		Array.ForEach(new[] { "UNITY_FILE_BROWSER_PATH", "UNITY_CAMERA_IMAGE", "UNITY_MICROPHONE_WAV" }, d => Environment.SetEnvironmentVariable(d, null));
		base.Dispose();
	}

	private static GameObject Go(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		Array.ForEach(types, t => go.AddComponent(t));
		return go;
	}

	/// <summary>Sets a component's inspector fields by name.</summary>
	private static T Set<T>(T c, params object[] fields) where T : Component
	{
		// fields holds name/value pairs: fields[i] is a public field name and fields[i + 1] its
		// value, so ("Dialog", d, "TitleText", t) sets two fields. An odd count throws on fields[i
		// + 1]. A name that is not a public field makes GetField return null, and the SetValue
		// call then throws.
		for (int i = 0; i < fields.Length; i += 2)
		{
			c.GetType().GetField((string)fields[i]).SetValue(c, fields[i + 1]);
		}
		return c;
	}

	private static T New<T>(string name, Transform parent, params object[] fields) where T : Component =>
		Set(Go(name, parent, typeof(T)).GetComponent<T>(), fields);

	/// <summary>Prefabs wait under an inactive holder, out of the scene's frames.</summary>
	private GameObject Prefab(string name, params Type[] types)
	{
		// xUnit builds a new instance of the class for each test, so the holder starts null and
		// all prefabs of one test share it.
		if (_prefabs == null)
		{
			_prefabs = Go("Prefabs", null).transform;
			_prefabs.gameObject.SetActive(false);
		}
		return Go(name, _prefabs, types);
	}

	private static Text Txt(Transform parent, string name = "Text") => New<Text>(name, parent);

	private static GameObject Button(string name, Transform parent)
	{
		GameObject button = Go(name, parent, typeof(Button));
		Txt(button.transform);
		return button;
	}

	/// <summary>A drawing's container: a background image holding two layer images.</summary>
	private static Transform Pic(Transform parent)
	{
		Transform pic = Go("Image", parent, typeof(Image)).transform;
		Go("Layer1", pic, typeof(Image));
		Go("Layer2", pic, typeof(Image));
		return pic;
	}

	/// <summary>A card: its drawing, its name and, where it has one, the name's input.</summary>
	private static T Card<T>(T card) where T : Component
	{
		// Every card gets an input object, but it is assigned only where the component has a
		// public Input field; the null-conditional call skips the others.
		GameObject input = Go("Input", card.transform, typeof(InputField));
		Set(card, "ImageContainer", Pic(card.transform), "Text", Txt(card.transform));
		card.GetType().GetField("Input")?.SetValue(card, input);
		return card;
	}

	/// <summary>A list item: its name, a select button, its drawing and its popup.</summary>
	private GameObject Item(Type type, Type select)
	{
		GameObject item = Prefab("Item");
		// Name must be the item's first Text, because Scene.Item and the tests match items by
		// their first Text.
		Txt(item.transform, "Name");
		Txt(Go("Select", item.transform, typeof(Image), select).transform, "Check");
		Component c = Set(item.AddComponent(type), "ImageContainer", Pic(item.transform));
		// Only item types with a public Popup field receive the popup object.
		type.GetField("Popup")?.SetValue(c, Go("Popup", item.transform));
		return item;
	}

	private string WriteWav(string relativePath, int samples)
	{
		// A mono clip at 44100 Hz, so 4410 samples is a tenth of a second. Tests tell recordings
		// apart by the sample count of the clip played last.
		AudioClip clip = AudioClip.Create("test", samples, 1, 44100, false);
		clip.SetData(Enumerable.Repeat(0.5f, samples).ToArray(), 0);
		SavWav.Save(relativePath, clip);
		return Path.Combine(DataPath, relativePath);
	}

	private string WritePng(string name, Color color)
	{
		Texture2D texture = new Texture2D(40, 20);
		// 40 × 20 = 800 pixels, all one colour, so any pixel of the saved picture shows which file
		// was used.
		texture.SetPixels(Enumerable.Repeat(color, 800).ToArray());
		File.WriteAllBytes(Path.Combine(DataPath, name), texture.EncodeToPNG());
		return Path.Combine(DataPath, name);
	}

	/// <summary>The middle pixel of a picture the app saved, which must be size pixels wide.</summary>
	private Color Pixel(string picture, int size)
	{
		Texture2D texture = new Texture2D(1, 1);
		// LoadImage resizes the 1×1 texture to the file's size, which is then checked against
		// size. For size 300 the pixel read is (150, 150).
		Assert.True(texture.LoadImage(File.ReadAllBytes(DrawingService.GetCustomPicturePath(picture))));
		Assert.Equal(size, texture.width);
		return texture.GetPixel(size / 2, size / 2);
	}

	/// <summary>
	/// The parts are joined under DataPath/custom, for example ("Audio", "Category",
	/// "1000001.wav").
	/// </summary>
	private bool Exists(params string[] custom) => File.Exists(Path.Combine(DataPath, "custom", Path.Combine(custom)));

	private string Config => File.ReadAllText(ConfigPath);

	private sealed class Scene
	{
		public Transform Canvas, Colors;
		public GameObject Panel, Edit;
		public UIPanelImagePicker Picture;
		public UIColorTypeButton Back;
		public UIAudioRecorder Sound;
		public UIPopupDialog Dialog;
		public UICategoriesPickerNewCardPanel Picker;
		public UICategoriesSelectPanel Categories;
		public UIPanelSymbols Symbols;

		public T Item<T>(string name) where T : Component =>
			Canvas.GetComponentsInChildren<T>().Last(i => i.GetComponentInChildren<Text>().text == name);

		/// <summary>Types the name into the card's input, whose end of edit calls UpdateName.</summary>
		public void Name(string name)
		{
			Edit.GetComponentInChildren<InputField>().text = name;
			Edit.SendMessage("UpdateName");
		}

		/// <summary>
		/// index counts the Content children built by the colour panel from its tile prefab. In the
		/// category test, Back followed by Tile(3) gave "#DB4040" as Color2.
		/// </summary>
		public void Tile(int index) => Colors.GetChild(index).GetComponent<UICardColorTile>().OnClick();

		public void PickFile(string path)
		{
			Environment.SetEnvironmentVariable("UNITY_FILE_BROWSER_PATH", path);
			Picture.ImagePickClick();
		}

		/// <summary>Opens the camera on a picture of the given file and takes the photo.</summary>
		public void Snap(string picture)
		{
			Environment.SetEnvironmentVariable("UNITY_CAMERA_IMAGE", picture);
			Picture.CameraClick();
			StandIn.Frame();
			Picture.cameraPicker.GetComponent<UICameraPicker>().TakeSnapshot();
		}

		public void Record(string wav)
		{
			Environment.SetEnvironmentVariable("UNITY_MICROPHONE_WAV", wav);
			// Only panels with UIPanelCardNew2 have their sound tab shown first. The two toggles
			// start and then stop a recording, and the frame follows the stop.
			Panel.GetComponent<UIPanelCardNew2>()?.ShowAudioPickerContent();
			Sound.ToggleRecording();
			Sound.ToggleRecording();
			StandIn.Frame();
		}

		/// <summary>Shows the canvas, with UIGlobal's panels to refresh as the scene lists them.</summary>
		public void Show(GameObject refreshed)
		{
			UIGlobal global = Injector.Resolve<UIGlobal>();
			// The chained assignment makes both refresh lists the same one-element array.
			global.RefreshCategoryPanels = global.RefreshCardPanels = new[] { refreshed };
			Canvas.gameObject.SetActive(true);
			StandIn.Frame();
		}
	}

	/// <summary>
	/// An inactive canvas with UIState, the popup dialog and an editor panel: its card, and the
	/// picture, colour and sound tabs with their buttons.
	/// </summary>
	private Scene Editor<TEdit, TPicture, TColors, TSound>(params Type[] panelTypes)
		where TEdit : Component where TPicture : UIPanelImagePicker where TColors : UIPanelColors where TSound : UIAudioRecorder
	{
		Scene s = new Scene { Canvas = Go("Canvas", null, typeof(UIState)).transform };
		// The canvas stays inactive while it is built and is activated only in Show, after every
		// field below is set.
		s.Canvas.gameObject.SetActive(false);
		Transform popup = Go("PopupDialog", s.Canvas).transform;
		s.Dialog = Set(popup.gameObject.AddComponent<UIPopupDialog>(), "Dialog", New<UIDialog>("Dialog", popup), "TitleText", Txt(popup), "MessageText", Txt(popup));
		// The dialog starts hidden; tests read whether it became active to see whether a removal
		// was refused.
		s.Dialog.Dialog.gameObject.SetActive(false);

		s.Panel = Go("Panel", s.Canvas, panelTypes);
		Transform panel = s.Panel.transform;
		s.Edit = Card(New<TEdit>("Edit", panel)).gameObject;
		UICameraPicker camera = New<UICameraPicker>("Camera", panel);
		camera.previewImage = New<RawImage>("Preview", camera.transform);
		// The camera object stays hidden until CameraClick; Snap then runs a frame before taking
		// the snapshot.
		camera.gameObject.SetActive(false);
		s.Picture = New<TPicture>("PanelImagePicker", panel, "PanelCard", s.Panel, "cameraPicker", camera.gameObject);
		s.Picture.DeleteButton = Button("Delete", s.Picture.transform);
		s.Colors = Go("Content", panel).transform;
		TColors colors = New<TColors>("PanelColorPicker", panel, "PanelCard", s.Panel, "Content", s.Colors,
			"CardColorTile", Prefab("Tile", typeof(Image), typeof(UICardColorTile)));
		// A Front button is built first and then a Back button, so s.Back ends up holding the
		// back-colour button. That is why s.Back.OnClick() followed by Tile sets Color2.
		foreach (bool front in new[] { true, false })
		{
			s.Back = Button(front ? "Front" : "Back", colors.transform).AddComponent<UIColorTypeButton>();
			Set(s.Back, "PanelColors", colors.gameObject, "ThisButton", s.Back.GetComponent<Button>(), "ThisText", s.Back.GetComponentInChildren<Text>(true), "FrontColorButton", front);
		}
		s.Sound = New<TSound>("PanelAudioPicker", panel, "PanelCard", s.Panel);
		Array.ForEach(new[] { "Record", "Play", "Delete" }, name => Button(name, s.Sound.transform).AddComponent<UIPanelAudioPickerButton>());
		// GetComponent also finds subclasses of UIPanelCardNew2; panels without one skip the tab
		// wiring.
		if (s.Panel.GetComponent<UIPanelCardNew2>() is UIPanelCardNew2 tabs)
		{
			Set(tabs, "PanelImagePicker", s.Picture.gameObject, "PanelColorPicker", colors.gameObject, "PanelAudioPicker", s.Sound.gameObject);
		}
		return s;
	}

	private UICategoriesPickerNewCardPanel Picker(Transform parent) =>
		New<UICategoriesPickerNewCardPanel>("PanelCategoriesPicker", parent, "CategoriesContainer", Go("Content", parent).transform,
			"CategorySelectButton", Item(typeof(UICategoryItemNewCard), typeof(UICategorySelectButton)));

	private Scene Categories()
	{
		Scene s = Editor<UICategoryEdit, UIPanelImagePickerCategory, UIPanelColorsCategory, UIAudioRecorderCategory>(typeof(UIPanelCategory), typeof(UIPanelCategoryNew));
		// The one edit card is shared by both panel components.
		s.Panel.GetComponent<UIPanelCategory>().CategoryCardObject = s.Panel.GetComponent<UIPanelCategoryNew>().CategoryEdit = s.Edit;
		s.Panel.GetComponentInChildren<UIPanelColorsCategory>(true).PanelCategoryNew = s.Panel;
		s.Categories = New<UICategoriesSelectPanel>("PanelCategories", s.Canvas, "CategoriesContainer", Go("Content", s.Canvas).transform,
			"CategorySelectButton", Item(typeof(UICategoryItemPopup), typeof(UICategorySelectButton)));
		New<UIPanelManageCategory>("ManageCategory", s.Canvas, "EditPanelCategory", s.Panel);
		s.Show(s.Categories.gameObject);
		s.Categories.RefreshContent();
		return s;
	}

	private Scene Cards()
	{
		Scene s = Editor<UISymbolEdit, UIPanelImagePickerSymbol, UIPanelColorsSymbol, UIAudioRecorderSymbol>(typeof(UIPanelSymbol), typeof(UIPanelSymbolNew));
		s.Panel.GetComponent<UIPanelSymbol>().SymbolCardObject = s.Edit;
		s.Panel.GetComponentInChildren<UIPanelColorsSymbol>(true).PanelSymbolNew = s.Panel;
		s.Picker = Picker(s.Panel.transform);
		GameObject imageTab = Button("ImageTab", s.Panel.transform);
		imageTab.AddComponent<UIHighlightButton>().ParentObject = s.Panel;
		Set(s.Panel.GetComponent<UIPanelSymbolNew>(), "SymbolEdit", s.Edit, "PanelCategoriesPicker", s.Picker.gameObject, "ImagePickerButton", imageTab);
		s.Symbols = SymbolsPanel(Item(typeof(UISymbolSelectPopup), typeof(UISymbolSelectButton)), s.Canvas);
		s.Symbols.PanelSymbolEdit = s.Panel.transform;
		// The add tile sits inside the symbols content, where tests reach it with
		// GetComponentInChildren.
		New<UISymbolAdd>("Add", s.Symbols.ContentGO, "PanelSymbolNew", s.Panel);
		New<UIPanelManageSymbol>("ManageSymbol", s.Canvas, "Canvas", s.Canvas.gameObject, "EditPanelSymbol", s.Panel, "PanelCategoriesPicker", s.Picker.gameObject);
		s.Show(s.Symbols.gameObject);
		return s;
	}

	/// <summary>The symbols panel with its sentence panel; the browsing one shows only selected cards.</summary>
	private UIPanelSymbols SymbolsPanel(GameObject item, Transform parent = null)
	{
		GameObject seqItem = Prefab("SeqItem", typeof(Image));
		Card(seqItem.AddComponent<UICardSequenceItemEdit>());
		Transform sentence = New<UIPanelCard>("PanelCard", parent, "ItemSequenceSymbolPrefab", seqItem, "ContentGO", Go("Content", parent).transform).transform;
		// FilterSymbols is true only when no parent is given. So the browsing panel filters, while
		// the editing one built by Cards() does not.
		return New<UIPanelSymbols>("PanelSymbols", parent, "ButtonSymbolPrefab", item, "ContentGO", Go("Content", parent).transform,
			"SequencePanel", sentence, "FilterSymbols", parent == null);
	}

	[Fact]
	public void BrowseCategoriesAndHearCards()
	{
		GameObject symbolItem = Prefab("SymbolItem", typeof(Image));
		UIPanelSymbols symbols = SymbolsPanel(Card(symbolItem.AddComponent<UICardButtonItem>()).gameObject);
		GameObject categoryItem = Prefab("CategoryItem", typeof(Button));
		Card(categoryItem.AddComponent<UICategoryButton>());
		UIPanelCategories categories = New<UIPanelCategories>("PanelCategories", null, "ButtonCategoryPrefab", categoryItem,
			"ContentGO", Go("Content", null).transform, "SymbolsPanel", symbols.transform);
		// Card 4 is deselected, and the filtering browse panel then shows only PES and MAČKA for
		// the first category.
		App.GetSymbolById("4").IsSelected = false;
		// Sounds of different lengths, 4410 and 2205 samples, let the asserts tell the card's
		// sound from the category's.
		WriteWav(UIAudioRecorder.GetCustomAudioPath("pes"), 4410);
		WriteWav(UIAudioRecorderCategory.GetCustomAudioPath("jedlo"), 2205);
		StandIn.Frame();

		Func<UICardButtonItem[]> shown = () => symbols.ContentGO.GetComponentsInChildren<UICardButtonItem>();
		UICategoryButton[] buttons = categories.ContentGO.GetComponentsInChildren<UICategoryButton>();
		Assert.Equal(new[] { "ZVIERATÁ", "JEDLO", "HRAČKY" }, buttons.Select(b => b.Text.text));
		Assert.Equal(new[] { "PES", "MAČKA" }, shown().Select(b => b.Text.text));
		shown()[0].OnClick();
		Assert.Equal(4410, Audio.Played.Last().samples);
		buttons[1].OnClick();
		Assert.Equal(2205, Audio.Played.Last().samples);
		Assert.Equal(new[] { "JABLKO" }, shown().Select(b => b.Text.text));
		shown()[0].OnClick();
		// No custom sound was written for JABLKO, and the last played clip is expected to be null.
		Assert.Null(Audio.Played.Last());
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AddCategoryAndRemoveOnlyEmptyOnes()
	{
		Scene s = Categories();
		UIPanelCategoryNew panel = s.Panel.GetComponent<UIPanelCategoryNew>();
		// Clear empties the editor before the new category's name, picture, back colour and sound
		// are set.
		panel.Clear();
		s.Name("Farby");
		s.PickFile(WritePng("pick.png", Color.red));
		s.Back.OnClick();
		s.Tile(3);
		s.Record(WriteWav("voice.wav", 2000));
		panel.AddCategory();

		// The new category gets id 1000001. Its picture is saved as "c" plus the id at 300 pixels
		// wide, its sound as 1000001.wav, and no -1.wav remains.
		Category added = App.GetCategoryById("1000001");
		Assert.Equal(new[] { "Farby", "c1000001", "c1000001", "#DB4040", "1000001" }, new[] { added.Name, added.Image1, added.Image2, added.Color2, added.Sound_SK });
		Assert.Equal(Color.red, Pixel("c1000001", 300));
		Assert.True(Exists("Audio", "Category", "1000001.wav"));
		Assert.False(Exists("Audio", "Category", "-1.wav"));
		Assert.Contains("\"Farby\"", Config);

		s.Categories.RefreshContent();
		// Removing ZVIERATÁ only opens the dialog and keeps category 1, while the new FARBY is
		// removed outright together with its picture, sound and config entry.
		s.Item<UICategoryItemPopup>("ZVIERATÁ").RemoveCategory();
		Assert.True(s.Dialog.Dialog.gameObject.activeSelf);
		Assert.Equal("Vymazanie kategórie", s.Dialog.TitleText.text);
		Assert.NotNull(App.GetCategoryById("1"));
		s.Item<UICategoryItemPopup>("JEDLO").ToggleCategoryActive();
		// Categories[1] is JEDLO, the second category in the saved list.
		Assert.False(JsonUtility.FromJson<UserConfig>(Config).Categories[1].isSelected);

		s.Item<UICategoryItemPopup>("FARBY").RemoveCategory();
		Assert.Null(App.GetCategoryById("1000001"));
		Assert.False(Exists("Picture", "c1000001.png"));
		Assert.False(Exists("Audio", "Category", "1000001.wav"));
		Assert.DoesNotContain("Farby", Config);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void CategoryKeepsItsPictureAndSoundOnlyUntilDeleted()
	{
		Scene s = Categories();
		s.Panel.GetComponent<UIPanelCategoryNew>().Clear();
		// Setting the card's Name directly bypasses UpdateName, unlike Scene.Name.
		s.Edit.GetComponent<UICategoryEdit>().GetCard().Name = "Farby";
		s.Snap(WritePng("camera.png", Color.green));
		s.Record(WriteWav("voice.wav", 2000));
		s.Sound.PlayRecorded();
		Assert.Equal(2000, Audio.Played.Last().samples);
		// The recording is deleted before adding, so no sound file is expected for 1000001.
		s.Sound.DeleteRecording();
		s.Panel.GetComponent<UIPanelCategoryNew>().AddCategory();
		// A camera photo is saved 512 pixels wide, whereas a picked file was saved at 300.
		Assert.Equal(Color.green, Pixel("c1000001", 512));
		Assert.False(Exists("Audio", "Category", "1000001.wav"));

		// After a second launch, editing only the name keeps the picture file and Image1.
		// DeleteClick followed by a save removes both and leaves Image1 empty.
		Start();
		s = Categories();
		s.Item<UICategoryItemPopup>("FARBY").EditCategory();
		s.Name("Farbičky");
		s.Panel.GetComponent<UIPanelCategoryNew>().SaveCategory();
		Assert.Equal("c1000001", App.GetCategoryById("1000001").Image1);
		Assert.True(Exists("Picture", "c1000001.png"));
		Assert.Contains("\"Farbičky\"", Config);

		s.Picture.DeleteClick();
		s.Panel.GetComponent<UIPanelCategoryNew>().SaveCategory();
		Assert.False(Exists("Picture", "c1000001.png"));
		Assert.Equal("", App.GetCategoryById("1000001").Image1);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void ColourAndSoundTabsActOnTheCategoryBeingEdited()
	{
		Scene s = Categories();
		// Category 2 gets a 2205-sample custom sound, so PlayRecorded can be seen playing that
		// category's sound.
		WriteWav(UIAudioRecorderCategory.GetCustomAudioPath("2"), 2205);
		App.GetCategoryById("2").Sound_SK = "2";
		// Opening ZVIERATÁ and then JEDLO checks that the tabs act on the category opened last.
		// Only saved[1] gets the new back colour and loses its sound, while saved[0] keeps its
		// values.
		s.Item<UICategoryItemPopup>("ZVIERATÁ").EditCategory();
		s.Item<UICategoryItemPopup>("JEDLO").EditCategory();
		s.Back.OnClick();
		s.Tile(3);
		s.Sound.PlayRecorded();
		Assert.Equal(2205, Audio.Played.Last().samples);
		s.Sound.DeleteRecording();
		s.Panel.GetComponent<UIPanelCategoryNew>().SaveCategory();

		Category[] saved = JsonUtility.FromJson<UserConfig>(Config).Categories;
		Assert.Equal(new[] { "#F1D16F", "zvierata" }, new[] { saved[0].Color1, saved[0].Sound_SK });
		Assert.Equal(new[] { "#FFA541", "#DB4040", "" }, new[] { saved[1].Color1, saved[1].Color2, saved[1].Sound_SK });
	}

	[Fact]
	public void ColourAndSoundTabsActOnTheCardBeingEdited()
	{
		Scene s = Cards();
		WriteWav(UIAudioRecorder.GetCustomAudioPath("2"), 2205);
		App.GetSymbolById("2").Sound = "2";
		s.Symbols.OpenCategory(App.GetCategoryById("1"));
		// The same check for cards: PES is opened first and MAČKA last, so only saved[1] changes.
		s.Item<UISymbolSelectPopup>("PES").EditSymbol();
		s.Item<UISymbolSelectPopup>("MAČKA").EditSymbol();
		s.Back.OnClick();
		s.Tile(3);
		s.Sound.PlayRecorded();
		Assert.Equal(2205, Audio.Played.Last().samples);
		s.Sound.DeleteRecording();
		s.Panel.GetComponent<UIPanelSymbolNew>().SaveSymbol();

		Model.Symbol.BaseSymbol[] saved = JsonUtility.FromJson<UserConfig>(Config).Symbols;
		Assert.Equal(new[] { "#97795C", "pes" }, new[] { saved[0].Color1, saved[0].Sound });
		Assert.Equal(new[] { "#4F4F4F", "#DB4040", "" }, new[] { saved[1].Color1, saved[1].Color2, saved[1].Sound });
	}

	[Fact]
	public void AddCardToChosenCategoriesAndRemoveIt()
	{
		Scene s = Cards();
		s.Symbols.OpenCategory(App.GetCategoryById("2"));
		s.Symbols.ContentGO.GetComponentInChildren<UISymbolAdd>().OnClick();
		UIPanelSymbolNew panel = s.Panel.GetComponent<UIPanelSymbolNew>();
		panel.Clear();
		s.Name("Hruška");
		s.PickFile(WritePng("pick.png", Color.green));
		// Tile 12 gives front colour "#5C8A47", as the asserts below expect for Color1.
		s.Tile(12);
		s.Record(WriteWav("voice.wav", 2000));
		panel.ShowCategoriesPickerContent();
		// With no category ticked, AddSymbol is refused: the "Pridanie karty" dialog shows and the
		// card count stays 6.
		s.Picker.ClearSelected();
		panel.AddSymbol();
		Assert.Equal("Pridanie karty", s.Dialog.TitleText.text);
		Assert.Equal(6, App.GetSymbols().Count);

		// Ticking Jedlo and Hračky, categories 2 and 3, lets the second AddSymbol go through.
		s.Item<UICategoryItemNewCard>("Jedlo").OnClick();
		s.Item<UICategoryItemNewCard>("Hračky").OnClick();
		panel.AddSymbol();
		Model.Symbol.BaseSymbol card = App.GetSymbolById("1000001");
		Assert.Equal(new[] { "Hruška", "s1000001", "#5C8A47", "1000001" }, new[] { card.Name, card.Image1, card.Color1, card.Sound });
		Assert.Equal(new[] { "2", "3" }, App.GetSymbolCategories("1000001"));
		Assert.Equal(Color.green, Pixel("s1000001", 300));
		Assert.True(Exists("Audio", "Card", "1000001.wav"));
		Assert.Contains("\"Hruška\"", Config);

		s.Symbols.RefreshContent();
		s.Item<UISymbolSelectPopup>("HRUŠKA").RemoveSymbol();
		Assert.Null(App.GetSymbolById("1000001"));
		Assert.False(Exists("Picture", "s1000001.png"));
		Assert.False(Exists("Audio", "Card", "1000001.wav"));
		Assert.DoesNotContain("Hruška", Config);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void EditCardAndRemoveOnlyCardsNotInUse()
	{
		Scene s = Cards();
		s.Symbols.OpenCategory(App.GetCategoryById("1"));
		// Reads each picker item's selection in list order; editing PES shows only the first
		// category ticked.
		Func<bool[]> ticks = () => s.Picker.CategoriesContainer.GetComponentsInChildren<UICategoryItemNewCard>().Select(i => i.IsSelected()).ToArray();
		s.Item<UISymbolSelectPopup>("PES").EditSymbol();
		Assert.Equal(new[] { true, false, false }, ticks());
		s.Name("Psík");
		s.Panel.GetComponent<UIPanelSymbolNew>().ShowCategoriesPickerContent();
		s.Item<UICategoryItemNewCard>("Jedlo").OnClick();
		s.Panel.GetComponent<UIPanelSymbolNew>().SaveSymbol();
		UserConfig saved = JsonUtility.FromJson<UserConfig>(Config);
		Assert.Equal("Psík", saved.Symbols[0].Name);
		// Saving appends card 1 to category 2's list, after its existing cards 3 and 4.
		Assert.Equal(new[] { "3", "4", "1" }, saved.Categories[1].CategorySymbol.SymbolIds);
		// Reopening card 1 by id shows its name in capitals and both of its categories ticked.
		s.Canvas.GetComponentInChildren<UIPanelManageSymbol>().EditSymbol("1");
		Assert.Equal("PSÍK", s.Edit.GetComponent<UISymbolEdit>().Text.text);
		Assert.Equal(new[] { true, true, false }, ticks());

		s.Item<UISymbolSelectPopup>("MAČKA").ToggleSymbolActive();
		Assert.False(JsonUtility.FromJson<UserConfig>(Config).Symbols[1].IsSelected);

		// The sequence mentions cards 3, 1 and 4, and the task cards 5 and 2. Removing PSÍK (1) or
		// MAČKA (2) is therefore refused with the dialog. Once the tasks are cleared, MAČKA is
		// removed.
		App.Sequences.Add(new SequenceModel { id = 1000001, sequence = "3,1|and,4" });
		App.Tasks.Add(new TaskModel { id = 1000001, sequence = "5,2|check" });
		s.Symbols.RefreshContent();
		s.Item<UISymbolSelectPopup>("PSÍK").RemoveSymbol();
		s.Item<UISymbolSelectPopup>("MAČKA").RemoveSymbol();
		Assert.Equal("Vymazanie karty", s.Dialog.TitleText.text);
		Assert.NotNull(App.GetSymbolById("1"));
		Assert.NotNull(App.GetSymbolById("2"));
		App.Tasks.Clear();
		s.Item<UISymbolSelectPopup>("MAČKA").RemoveSymbol();
		Assert.Null(App.GetSymbolById("2"));
		Assert.DoesNotContain("karta_macka", Config);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void OlderCardPanelSavesANewCard()
	{
		Scene s = Editor<UICardSequenceItemEdit, UIPanelImagePickerNew, UIPanelColors, UIAudioRecorder>(typeof(UIPanelCardNew));
		s.Edit.AddComponent<Image>();
		s.Picker = Picker(s.Panel.transform);
		UIManageCard manage = New<UIManageCard>("ManageCard", s.Canvas, "PanelCard", s.Panel, "PanelCategoriesPicker", s.Picker.gameObject,
			"RefreshCardList", new[] { s.Picker.gameObject });
		s.Show(s.Picker.gameObject);
		s.Picker.RefreshContent();

		((UIPanelImagePickerNew)s.Picture).ResetPanel();
		s.Name("Hruška");
		s.Snap(WritePng("camera.png", Color.green));
		s.Tile(12);
		s.Record(WriteWav("voice.wav", 2000));
		s.Item<UICategoryItemNewCard>("Jedlo").OnClick();
		manage.SaveCard();

		Model.Symbol.BaseSymbol card = App.GetSymbolById("1000001");
		Assert.Equal(new[] { "Hruška", "#5C8A47", "1000001" }, new[] { card.Name, card.Color1, card.Sound });
		// Here the picture is read from the card's texture, which is 300 pixels wide; (150, 150)
		// is its middle pixel.
		Assert.Equal((300, Color.green), (card.GetTexture().width, card.GetTexture().GetPixel(150, 150)));
		Assert.Equal(new[] { "2" }, App.GetSymbolCategories("1000001"));
		Assert.True(Exists("Audio", "Card", "1000001.wav"));
		Assert.Contains("\"Hruška\"", Config);
		Assert.Empty(StandIn.Exceptions);
	}
}
