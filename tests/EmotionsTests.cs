/*
 * Builds the emotions screens in code and plays them by clicking items and stepping frames with
 * StandIn. It covers the setup with its gender choice and face editor, the loto, pexeso and
 * combined games, the one-in-a-row game and the admin page. Item, Face, List and Panels lay out
 * the child names that later lookups depend on, such as checkOK/Text, BackImage and
 * SAPanel/Popup/Text. Results are read from the popups, the score texts and config.json. Several
 * tests relaunch with Start to check what was stored.
 */
using System;
using System.IO;
using System.Linq;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameType = EmotionsGameService.GameType;

public class EmotionsTests : AppHarness
{
	/// <summary>
	/// Face adds one "&lt;part&gt;-layer" child per entry; the eye editor is found as
	/// oci_nos-layer, which is index 3 here.
	/// </summary>
	private static readonly string[] Parts = { "hlava", "vlasy", "obocie_celo", "oci_nos", "usta_brada" };
	private readonly Transform _prefabs;

	public EmotionsTests()
	{
		// The holder is created inactive for each test instance, and every prefab built by List
		// and the admin test goes under it.
		_prefabs = Hidden("Prefabs").transform;
	}

	private static GameObject GO(string name, Transform parent, params Type[] types)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		Array.ForEach(types, t => go.AddComponent(t));
		return go;
	}

	private static GameObject Hidden(string name, Transform parent = null)
	{
		var go = GO(name, parent);
		go.SetActive(false);
		return go;
	}

	// An emotion item as the prefabs hold it: label, face, check marks, a card's back.
	private static GameObject Item(string name, Transform parent, params Type[] types)
	{
		var item = GO(name, parent, types);
		GO("Text", item.transform, typeof(Text));
		Face("EmotionImage", item.transform);
		foreach (string c in new[] { "checkOK", "checkFail" })
		{
			// Both check marks start hidden; Checked reports whether checkOK/Text is active.
			var check = Hidden(c, item.transform);
			check.AddComponent<Image>();
			check.AddComponent<UISymbolSelectButton>();
			GO("Text", check.transform, typeof(Text));
		}
		GO("BackImage", item.transform, typeof(Image));
		return item;
	}

	private static Transform Face(string name, Transform parent)
	{
		var face = GO(name, parent).transform;
		Array.ForEach(Parts, p => GO(p + "-layer", face, typeof(Image)));
		return face;
	}

	private T List<T>(string name, Transform parent, params Type[] item) where T : UIEmotionsList
	{
		var list = GO(name, parent, typeof(T)).GetComponent<T>();
		list.EmotionsListItem = Item("Item", _prefabs, item);
		list.ListContent = GO("Content", list.transform, typeof(UILayoutGroup)).transform;
		// Each list gets a fresh click event, so tests can attach listeners; the setup test uses
		// one to open the editor.
		list.ButtonClick = new Button.ButtonClickedEvent();
		return list;
	}

	private static Transform Panels(Transform root)
	{
		var sa = GO("SAPanel", root).transform;
		// The score panel's OK and Error texts and the hidden Popup and PopupDone texts all sit
		// under SAPanel, where Txt and Popup look for them.
		var score = GO("LevelScorePanel", sa, typeof(UILevelScorePanel)).transform;
		GO("OK", score, typeof(Text));
		GO("Error", score, typeof(Text));
		foreach (string p in new[] { "Popup", "PopupDone" })
		{
			GO("Text", Hidden(p, sa).transform, typeof(Text));
		}
		return sa;
	}

	private static string Label(Component c) => c.GetComponentInChildren<Text>(true).text;

	/// <summary>
	/// Uses activeSelf, so a child counts as shown even while its parent is hidden.
	/// </summary>
	private static bool Active(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

	private static bool Checked(Component item) => Active(item, "checkOK/Text");

	private static Text Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>();

	private string Config => File.ReadAllText(ConfigPath);

	[Fact]
	public void SetupSavesTheGenderAndTheEditedFace()
	{
		// The emotions screen lies under UIGlobal, so a reset's refresh reaches it.
		var screen = Hidden("EmotionsSetup", Injector.Resolve<UIGlobal>().transform);
		var ui = screen.AddComponent<UIEmotions>();
		var sa = GO("SAPanel", screen.transform).transform;
		var select = GO("SelectGender", sa).AddComponent<UIEmotionsSelectGender>();
		var boy = Item("Boy", select.transform, typeof(UIEmotionsSelectGenderItem)).transform;
		var girl = Item("Girl", select.transform, typeof(UIEmotionsSelectGenderItem)).transform;
		girl.GetComponent<UIEmotionsSelectGenderItem>().ItemGender = UIEmotionsSelectGenderItem.Gender.Ona;
		var list = List<UIEmotionsList>("EmotionsList", sa, typeof(UIEmotionListItem));

		// The face editor, shown by a click on an emotion; each face has a scroll view for the eyes.
		var editor = Hidden("EmotionEdit");
		var edit = Item("EmotionItemEdit", editor.transform, typeof(UIEmotionItemEdit)).GetComponent<UIEmotionItemEdit>();
		Face("EmotionImageOn", edit.transform);
		var eyes = Face("EmotionImageOna", edit.transform).Find("oci_nos-layer");
		eyes.gameObject.AddComponent<UIEmotionBodyPartEdit>();
		var scroll = GO("ScrollView", eyes, typeof(SimpleScrollSnap)).GetComponent<ScrollRect>();
		scroll.content = (RectTransform)GO("Content", GO("Viewport", scroll.transform).transform).transform;
		Array.ForEach(Parts, p => GO("Variant", scroll.content, typeof(Image)));
		list.ButtonClick.AddListener(() => editor.SetActive(true));
		screen.SetActive(true);

		// The configuration is reset offline first. A stored face for ona/vesely is then added
		// with part 3, oci_nos, set to variant 2.
		Injector.Resolve<ConfigurationService>().ResetConfigurationOffline();
		var stored = Model.Emotion.Basic.GetEmotion("ona", "vesely");
		stored.bodyPartIndexes[3] = 2;
		App.Emotions.Add(stored);
		ui.ShowSelectGender();
		ui.ShowEmotionsList();
		// Before any click the boy is expected to be checked.
		Assert.True(Checked(boy) && !Checked(girl));

		select.ClickGirl();
		StandIn.Frame();
		Assert.Contains("\"Gender\":\"ona\"", Config);
		Assert.True(Checked(girl) && !Checked(boy));
		// Six emotions are listed; the fifth, at index 4, is labelled VESELÁ for the girl.
		Assert.Equal(6, list.ListContent.childCount);
		Assert.Equal("VESELÁ", Label(list.ListContent.GetChild(4)));

		list.ListContent.GetChild(4).GetComponent<UIEmotionListItem>().ItemClick();
		StandIn.Frames(10);
		Assert.Equal("VESELÁ", Label(edit));
		Assert.False(Active(edit, "EmotionImageOn"));
		var snap = scroll.GetComponent<SimpleScrollSnap>();
		// The editor opens on the stored variant 2. Moving to panel 3 and saving stores 3, while
		// hlava stays 0 after the relaunch.
		Assert.Equal(2, snap.CurrentPanel);
		snap.GoToPanel(3);
		eyes.GetComponent<UIEmotionBodyPartEdit>().HandleBodyPartChange();
		edit.HandleSaveEvent();
		Assert.Empty(StandIn.Exceptions);

		Start();
		var face = Assert.Single(App.Emotions);
		Assert.Equal(("ona", "vesely", 3, 0), (face.gender, face.emotion, face.GetBodyPartIndex()["oci_nos"], face.GetBodyPartIndex()["hlava"]));
	}

	private UIEmotionsGame Game(GameType type)
	{
		var go = Hidden("EmotionsGame");
		var game = go.AddComponent<UIEmotionsGame>();
		game.GameType = type;
		var sa = Panels(go.transform);
		var loto = List<UIEmotionsLotoList>("LotoBoard", sa, typeof(Image), typeof(UIEmotionItemLoto));
		var pexeso = List<UIEmotionsPexesoList>("PexesoBoard", sa, typeof(Image), typeof(UIEmotionItemPexeso));
		(loto.LotoOnly, pexeso.PexesoOnly) = (type == GameType.Loto, type == GameType.Pexeso);
		(game.LotoBoard, game.PexesoBoard) = (loto.transform, pexeso.transform);
		go.SetActive(true);
		StandIn.Frames(2);
		return game;
	}

	private static UIEmotionItemLoto[] Cards(Component game) =>
		game.GetComponentsInChildren<UIEmotionItemLoto>().Where(c => !c.IsShowingMatch()).ToArray();

	// Clicks two open cards of the same or of different emotions, then lets the game answer.
	private static void Pair(Component game, bool match)
	{
		var cards = Cards(game);
		cards[0].ItemClick();
		// Picks a second card of the same emotion when match is true and of another emotion
		// otherwise; First throws when no such card is open.
		cards.Skip(1).First(c => (c.GetEmotion().emotion == cards[0].GetEmotion().emotion) == match).ItemClick();
		StandIn.Frames(31);
	}

	private static void ClearBoard(Component game)
	{
		// The pair count is read once, half the open cards, so cards leaving the board along the
		// way do not change the loop's length.
		for (int n = Cards(game).Length / 2; n > 0; n--)
		{
			Pair(game, true);
		}
	}

	private static string Popup(Component game, string name) =>
		Active(game, "SAPanel/" + name) ? Txt(game, "SAPanel/" + name + "/Text").text : null;

	private const string Finish = "Gratulujeme. Úspešne ste rozoznali všetky zobrazené emócie.";

	[Fact]
	public void LotoClearedBoardsRaiseTheSavedLevelUpToTheCap()
	{
		// Removing smutny leaves five emotions and 10 cards. With max level 2, clearing level 2
		// shows the finish popup and saves level 3.
		App.EmotionsGameLotoMaxLevel = 2;
		App.RemoveActiveEmotion(Model.Emotion.Type.smutny);
		var game = Game(GameType.Loto);
		Assert.Equal("Level 1", Popup(game, "Popup"));
		Assert.Equal(10, Cards(game).Length);

		Pair(game, true);
		Assert.Equal(8, Cards(game).Length);
		Assert.Null(Popup(game, "Popup"));
		ClearBoard(game);
		Assert.Contains("\"EmotionsGameLotoLevel\":2", Config);
		Assert.Equal("Level 2", Popup(game, "Popup"));

		ClearBoard(game);
		Assert.Equal(Finish, Popup(game, "PopupDone"));
		Assert.Contains("\"EmotionsGameLotoLevel\":3", Config);
		game.ResetGame();
		Assert.Null(Popup(game, "PopupDone"));
		Assert.Equal("Level 1", Popup(game, "Popup"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LotoResetAfterTheActiveEmotionsChangeSizesTheCellsForTheNewCount()
	{
		var game = Game(GameType.Loto);
		var grid = game.LotoBoard.GetComponentInChildren<UILayoutGroup>();
		// Holds the cell size of the first board. After an emotion is removed and the game is
		// reset, a new 10-cell board is expected to size differently, and the first grid is
		// expected to take that same size.
		Vector2 twelve = grid.cellSize;
		App.RemoveActiveEmotion(Model.Emotion.Type.smutny);
		game.ResetGame();
		StandIn.Frame();

		var fresh = Game(GameType.Loto).LotoBoard.GetComponentInChildren<UILayoutGroup>();
		Assert.Equal(10, fresh.transform.childCount);
		Assert.NotEqual(twelve, fresh.cellSize);
		Assert.Equal(fresh.cellSize, grid.cellSize);
	}

	[Fact]
	public void LotoErrorsEndTheLevelAtTheLimitAndItsResetKeepsTheLevel()
	{
		App.EmotionsGameLotoLevel = 2;
		// With an error limit of 1, the first wrong pair only changes the Error text. The second
		// ends level 2 with the popup, and the reset keeps level 2.
		App.EmotionsGameLotoMaxLevelError = 1;
		var game = Game(GameType.Loto);
		var errors = Txt(game, "SAPanel/LevelScorePanel/Error");
		Assert.Equal("\uE005", errors.text);

		Pair(game, false);
		Assert.Equal("", errors.text);
		Assert.Null(Popup(game, "PopupDone"));
		// After a wrong pair, all 12 open cards are expected to be unselected again.
		Assert.Equal(12, Cards(game).Count(c => !c.IsSelected()));

		Pair(game, false);
		Assert.Equal("Je nám ľúto, spravil si 2 chyby. Skús Level 2 znovu.", Popup(game, "PopupDone"));
		Assert.Equal("\uE005", errors.text);
		game.ResetGame();
		Assert.Null(Popup(game, "PopupDone"));
		Assert.Equal("Level 2", Popup(game, "Popup"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void CombinedGameTurnsToPexesoAfterLevel5AndPexesoGamesFinishAtTheirEnd()
	{
		App.EmotionsGameLevel = 5;
		App.EmotionsGameLotoMaxLevelError = 1;
		// Starting at level 5 with three emotions removed, clearing the board saves level 6, hides
		// the loto board and leaves a pexeso of 6 cards.
		App.GetActiveEmotionsList().RemoveRange(0, 3);
		var game = Game(GameType.Both);
		ClearBoard(game);
		Assert.Contains("\"EmotionsGameLevel\":6", Config);
		Assert.False(game.LotoBoard.gameObject.activeSelf);
		Assert.Equal(6, Cards(game).Length);

		// Despite the limit of 1, wrong pairs here end nothing and every card shows its back
		// again.
		Pair(game, false);
		Pair(game, false);
		Assert.Null(Popup(game, "PopupDone"));
		Assert.All(Cards(game), c => Assert.True(Active(c, "BackImage")));
		ClearBoard(game);
		Assert.Equal(7, App.EmotionsGameLevel);

		// From level 10, clearing the board finishes the combined game and saves 11. A pexeso game
		// with max level 1 finishes after one board and saves level 2.
		App.EmotionsGameLevel = 10;
		game.RefreshContent();
		StandIn.Frame();
		ClearBoard(game);
		Assert.Equal(Finish, Popup(game, "PopupDone"));
		Assert.Contains("\"EmotionsGameLevel\":11", Config);

		App.EmotionsGamePexesoMaxLevel = 1;
		game = Game(GameType.Pexeso);
		ClearBoard(game);
		Assert.Equal(Finish, Popup(game, "PopupDone"));
		Assert.Contains("\"EmotionsGamePexesoLevel\":2", Config);
		Assert.Empty(StandIn.Exceptions);
	}

	private UIEmotionOneInRow OneInRow()
	{
		var go = Hidden("EmotionOneInRow");
		var game = go.AddComponent<UIEmotionOneInRow>();
		var sa = Panels(go.transform);
		var shown = GO("SituationPanel", sa).transform;
		// The situation panel is built before the list, so its item is the first
		// UIEmotionListItem, which Shown reads.
		Item("OneInRowItem", shown, typeof(UIEmotionListItem));
		GO("Image", shown, typeof(Image));
		var list = List<UIOneInRowEmotionsList>("EmotionsList", sa, typeof(UIOneInRowEmotionListItem));
		go.SetActive(true);
		list.RefreshContent();
		StandIn.Frames(2);
		return game;
	}

	private static string Shown(Component game) =>
		game.GetComponentInChildren<UIEmotionListItem>().GetEmotion().emotion;

	// Clicks the shown emotion (or another), then lets the game answer.
	private static UIOneInRowEmotionListItem Answer(Component game, bool right, string shown = null, int frames = 21)
	{
		var item = game.GetComponentsInChildren<UIOneInRowEmotionListItem>()
			.First(i => (i.GetEmotion().emotion == (shown ?? Shown(game))) == right);
		item.ItemClick();
		StandIn.Frames(frames);
		return item;
	}

	[Fact]
	public void OneInRowCountsRightAnswersAndRaisesTheLevel()
	{
		var game = OneInRow();
		var score = Txt(game, "SAPanel/LevelScorePanel/OK");
		string first = Shown(game);
		// With frames set to 0, the state is checked while the result shows; the second click
		// changes nothing and the score reads 1/10.
		var right = Answer(game, true, frames: 0);
		right.ItemClick(); // ignored while the result shows
		Assert.True(Checked(right));
		Assert.Equal("1/10 \uE068", score.text);
		StandIn.Frames(21);
		Assert.False(Active(right, "checkOK"));
		Assert.NotEqual(first, Shown(game));

		// Nine more right answers make ten, which saves level 2 and resets the score to 0/10.
		for (int i = 1; i < 10; i++)
		{
			Answer(game, true);
		}
		Assert.Contains("\"EmotionsGameOneInRowLevel\":2", Config);
		Assert.Equal("0/10 \uE068", score.text);
		Assert.Equal("Level 2", Popup(game, "Popup"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void OneInRowEndsALevelAtItsErrorLimitAndFinishesAfterLevel4()
	{
		// The error limit is 5, and the gender ona selects the "spravila" wording. The fourth
		// wrong answer shows checkFail and then the popup reporting 4 mistakes.
		App.EmotionsGameLotoMaxLevelError = 5;
		App.Gender = "ona";
		var game = OneInRow();
		for (int i = 0; i < 3; i++)
		{
			Answer(game, false);
		}
		Assert.Null(Popup(game, "PopupDone"));
		Assert.True(Active(Answer(game, false, frames: 0), "checkFail"));
		StandIn.Frames(21);
		Assert.Equal("Je nám ľúto, spravila si 4 chyby. Skús Level 1 znovu.", Popup(game, "PopupDone"));

		// Only vesely stays active, so passing "vesely" always picks the right item. Ten right
		// answers at level 4 finish the game and save level 5.
		App.GetActiveEmotionsList().RemoveAll(t => t != Model.Emotion.Type.vesely);
		App.EmotionsGameOneInRowLevel = 4;
		game.ResetGame();
		for (int i = 0; i < 10; i++)
		{
			Answer(game, true, "vesely");
		}
		Assert.Equal(Finish, Popup(game, "PopupDone"));
		Assert.Contains("\"EmotionsGameOneInRowLevel\":5", Config);
		Assert.Empty(StandIn.Exceptions);
	}

	[Theory]
	[InlineData(typeof(UIEmotionsAdminContent))]
	[InlineData(typeof(UISituationsAdminContent))]
	public void AdminSavesTheActiveEmotionsAndTheGameLimits(Type contentType)
	{
		var go = Hidden("EmotionsPickerAdmin");
		var picker = go.AddComponent<UIEmotionsPickerAdmin>();
		var items = picker.EmotionsBoardContent = GO("Content", go.transform, typeof(UILayoutGroup)).transform;
		picker.EmotionPrefab = Item("Item", _prefabs, typeof(UIEmotionItemPicker));
		go.SetActive(true);

		var admin = Hidden("EmotionsAdmin");
		var content = (UIEmotionsAdminContent)admin.AddComponent(contentType);
		// The three dropdowns are wired to the content's change handlers; only the error dropdown
		// gets options, 0 to 10.
		var dds = new[] { "LotoMaxLevel", "PexesoMaxLevel", "LotoMaxLevelError" }
			.Select(n => GO(n, admin.transform, typeof(Dropdown)).GetComponent<Dropdown>()).ToArray();
		Array.ForEach(dds, dd => dd.captionText = GO("Label", dd.transform, typeof(Text)).GetComponent<Text>());
		(Dropdown loto, Dropdown pexeso, Dropdown errors) = (dds[0], dds[1], dds[2]);
		loto.onValueChanged.AddListener(content.LotoMaxLevelChanged);
		pexeso.onValueChanged.AddListener(content.PexesoMaxLevelChanged);
		errors.onValueChanged.AddListener(content.LotoMaxLevelErrorChanged);
		errors.options.AddRange(Enumerable.Range(0, 11).Select(i => new Dropdown.OptionData(i.ToString())));
		admin.SetActive(true);
		StandIn.Frame();

		Assert.Equal(6, items.childCount);
		Assert.All(items.GetComponentsInChildren<UIEmotionItemPicker>(), i => Assert.True(Checked(i)));
		// The start values shown are 5, 5 and 3.
		Assert.Equal(("5", "5", "3"), (loto.captionText.text, pexeso.captionText.text, errors.captionText.text));

		// Item 2 is unticked, while item 0 is clicked twice and ends ticked. Dropdown indexes 1, 3
		// and 0 come back after the relaunch as max levels 2 and 4 and 0 errors, and the saved
		// active list lacks the third emotion.
		items.GetChild(2).GetComponent<UIEmotionItemPicker>().ItemClick();
		Assert.False(Checked(items.GetChild(2)));
		items.GetChild(0).GetComponent<UIEmotionItemPicker>().ItemClick();
		items.GetChild(0).GetComponent<UIEmotionItemPicker>().ItemClick();
		loto.value = 1;
		pexeso.value = 3;
		errors.value = 0;
		Assert.Empty(StandIn.Exceptions);

		Start();
		Assert.Equal("prekvapeny spokojny vesely vystraseny nahnevany", string.Join(" ", App.ActiveEmotions));
		Assert.Equal((2, 4, 0), (App.EmotionsGameLotoMaxLevel, App.EmotionsGamePexesoMaxLevel, App.EmotionsGameLotoMaxLevelError));
	}
}
