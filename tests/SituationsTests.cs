/*
 * Builds the situation screens from bare GameObjects under a UIState canvas, drives them through
 * their public click, confirm and toggle methods, and checks active flags, texts and the saved
 * config. Go is the base of every helper: it finds or creates a path of children. Panel, List,
 * EmotionItem, Detail and Game stack on it to give each screen the children it expects. App,
 * ConfigPath, Start and StandIn come from AppHarness, and Start is called again to check what the
 * next start loads. Each screen is built before the UIState Show call, and StandIn.Frame runs
 * before the first assertion.
 */
using System;
using System.IO;
using System.Linq;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so each test gets its own canvas and UIState from
/// the constructor.
/// </summary>
public class SituationsTests : AppHarness
{
	/// <summary>
	/// Panel puts every top panel under this component's transform, and its Show methods open those
	/// panels.
	/// </summary>
	private readonly UIState _state;

	public SituationsTests()
	{
		GameObject canvas = new GameObject("Canvas", typeof(UICanvasScaler));
		_state = canvas.AddComponent<UIState>();
	}

	/// <summary>Finds or creates each object of a '/' path under the parent; the last gets the components.</summary>
	private static GameObject Go(Transform parent, string path, params Type[] components)
	{
		// Each '/' segment is one level, so "SAPanel/Detail" first finds or creates SAPanel and
		// then Detail under it.
		foreach (string name in path.Split('/'))
		{
			// With a null parent, Find is not called, so child stays null and a new root object is
			// made; with a null parent every call creates new objects.
			Transform child = parent?.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				// Objects that already exist are reused, so building a deeper path later keeps
				// earlier children and their components.
				child.SetParent(parent);
			}
			parent = child;
		}
		// Components go only on the last object of the path, and they are added again on each call
		// that names them.
		foreach (Type t in components)
		{
			parent.gameObject.AddComponent(t);
		}
		return parent.gameObject;
	}

	private T Panel<T>(string name) where T : Component
	{
		// UITopPanel is added before T on the named child of the UIState.
		return Go(_state.transform, name, typeof(UITopPanel), typeof(T)).GetComponent<T>();
	}

	/// <summary>A scroll list at path with the given list component and item prefab.</summary>
	private static T List<T>(Component panel, string path, GameObject item) where T : Component
	{
		GameObject list = Go(panel.transform, path);
		// Content becomes the ScrollRect's content, and the tests read the created items from it.
		list.AddComponent<ScrollRect>().content = (RectTransform)Go(list.transform, "Content").transform;
		T component = list.AddComponent<T>();
		// The prefab field is set by reflection on T by name: EmotionsListItem for UIEmotionsList
		// and its subclasses, ListItemPrefab for any other list. GetField returns null if T has no
		// such public field, and SetValue then throws.
		typeof(T).GetField(component is UIEmotionsList ? "EmotionsListItem" : "ListItemPrefab").SetValue(component, item);
		if (component is UIEmotionsList emotions)
		{
			// Only emotion lists get ListContent; it is the same Content child the ScrollRect
			// uses.
			emotions.ListContent = list.transform.Find("Content");
		}
		return component;
	}

	private static GameObject EmotionItem<T>() where T : UIEmotionItem
	{
		// The prefab stays a root object, so it is not one of the list's children.
		GameObject item = new GameObject("EmotionItem", typeof(T));
		Go(item.transform, "Text", typeof(Text));
		Go(item.transform, "EmotionImage");
		foreach (string check in new[] { "checkOK", "checkFail" })
		{
			// The Check child with its Text is created before Image and UISymbolSelectButton are
			// added to its parent.
			Go(item.transform, check + "/Check", typeof(Text));
			Go(item.transform, check, typeof(Image), typeof(UISymbolSelectButton));
		}
		return item;
	}

	/// <summary>The situation picture with its emotion list, info, markers and zoom button.</summary>
	private static T Detail<T>(Component panel) where T : UISituationEmotionList
	{
		GameObject detail = Go(panel.transform, "SAPanel/Detail");
		((RectTransform)detail.transform).sizeDelta = new Vector2(1200, 1000);
		Go(detail.transform, "Image", typeof(Image));
		Go(detail.transform, "InfoPanel/Panel/Text", typeof(Text));
		Go(detail.transform, "EmotionOK");
		Go(detail.transform, "EmotionFail");
		Go(detail.transform, "ConfirmSelection");
		Go(panel.transform, "SAPanel/Navi/ButtonZoom/Text", typeof(Text));
		// The list sits under Image, so it is laid over the picture and is scaled with it by the
		// zoom.
		T list = List<T>(panel, "SAPanel/Detail/Image/EmotionsList", EmotionItem<UISituationEmotionListItemBtn>());
		list.gameObject.AddComponent<SimpleScrollSnap>();
		return list;
	}

	private static void Game(Component panel)
	{
		// UILevelScorePanel is added before its OK and Error children exist.
		Go(panel.transform, "SAPanel/LevelScorePanel", typeof(UILevelScorePanel));
		Go(panel.transform, "SAPanel/LevelScorePanel/OK", typeof(Text));
		Go(panel.transform, "SAPanel/LevelScorePanel/Error", typeof(Text));
		Go(panel.transform, "SAPanel/Popup/Text", typeof(Text));
		Go(panel.transform, "SAPanel/PopupDone/Text", typeof(Text));
	}

	/// <summary>Scrolls the list to the emotion, as the scroll snap's panel-changed event calls Changed.</summary>
	private static void Choose(UISituationEmotionList list, string emotion)
	{
		SimpleScrollSnap snap = list.GetComponent<SimpleScrollSnap>();
		// The emotion must be among the snap's panels, otherwise FindIndex gives -1 and that index
		// goes to GoToPanel.
		snap.GoToPanel(Array.FindIndex(snap.Panels, p => p.GetComponent<UIEmotionItem>().GetEmotion().emotion == emotion));
		list.Changed();
	}

	/// <summary>
	/// activeSelf ignores the parents, so a child counts as active while its panel is hidden. A
	/// missing path makes Find return null and throws.
	/// </summary>
	private static bool Active(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

	private static string Text(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

	[Fact]
	public void BrowsedSituationChecksTheChosenEmotion()
	{
		UISituationTemplatesPanel panel = Panel<UISituationTemplatesPanel>("SituationTemplatesPanel");
		UISituationTemplateDetail detail = Panel<UISituationTemplateDetail>("SituationTemplateDetail");
		UISituationTemplateList list = List<UISituationTemplateList>(panel, "SAPanel/SituationTemplateList",
			new GameObject("SituationItem", typeof(Image), typeof(UISituationTemplateListItem)));
		UISituationEmotionList emotions = Detail<UISituationEmotionList>(detail);
		// The templates panel opens this detail panel, and the canvas is wired in as well.
		panel.DetailPanel = detail.gameObject;
		panel.Canvas = _state.gameObject;

		// The list keeps the order and leaves out what is not active.
		App.ReorderSituation("zobral_lopatku(Clone)", 0);
		// With the clone moved to the front and pes_breha inactive, three items remain, in the
		// order asserted below.
		App.RemoveActiveSituation("pes_breha");
		_state.ShowPanelSituationTemplatesPanel();
		StandIn.Frame();
		Assert.Equal(new[] { "zobral_lopatku", "narodeniny", "rozbita_hracka" },
			list.GetComponent<ScrollRect>().content.Cast<Transform>().Select(t => t.name));

		// Child 1 is narodeniny, so its text is the one that appears in the info panel.
		list.GetComponent<ScrollRect>().content.GetChild(1).GetComponent<UISituationTemplateListItem>().ItemClick();
		// The detail panel only shows, and the list panel only hides, after two frames.
		StandIn.Frames(2);
		Assert.True(detail.gameObject.activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(Active(detail, "SAPanel/Detail/InfoPanel"));
		Assert.Equal("Dostal som darček na narodeniny.", Text(detail, "SAPanel/Detail/InfoPanel/Panel/Text"));

		// vesely is accepted at first because narodeniny has no emotion of the user's own yet.
		Choose(emotions, "vesely");
		detail.ConfirmSelection();
		Assert.True(Active(detail, "SAPanel/Detail/EmotionOK"));

		// The user's emotion is checked over the template's.
		App.SetSituationEmotion("narodeniny", "smutny");
		detail.ConfirmSelection();
		Assert.True(Active(detail, "SAPanel/Detail/EmotionFail"));
		// The fail mark is hidden again within 40 frames.
		StandIn.Frames(40);
		Assert.False(Active(detail, "SAPanel/Detail/EmotionFail"));
		// The newly stored smutny is now the accepted answer.
		Choose(emotions, "smutny");
		detail.ConfirmSelection();
		Assert.False(Active(detail, "SAPanel/Detail/EmotionFail"));

		// The list lies over the picture fitted to the 1200 x 1000 rect by its width (scale 1).
		RectTransform listRT = (RectTransform)emotions.transform;
		Assert.Equal(new Vector2(300, 400), listRT.sizeDelta);
		// anchoredPosition.x is 600, which is 450 once half the list's 300 width is taken off.
		Assert.Equal(450f, listRT.anchoredPosition.x - 150f, 3);

		detail.OnZoomToggle();
		// Zooming scales the picture, and with it the list over it, to 3.
		Assert.Equal(3f, detail.transform.Find("SAPanel/Detail/Image").localScale.x);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void SituationGameStepsThroughActiveSituationsToTheFinishPopup()
	{
		// Of the active situations, only narodeniny and zobral_lopatku end up played below.
		App.RemoveActiveSituation("rozbita_hracka");
		App.RemoveActiveEmotion(Model.Emotion.Type.vystraseny);
		App.EmotionsGameLotoMaxLevelError = 1; // the lotto's own limit
		UISituation game = Panel<UISituation>("Situation");
		UISituationEmotionList emotions = Detail<UISituationEmotionList>(game);
		Game(game);

		_state.ShowPanelSituation();
		StandIn.Frame();
		Assert.Equal("Dostal som darček na narodeniny.", Text(game, "SAPanel/Detail/InfoPanel/Panel/Text"));
		// Before any answer the error text has three space-separated parts; one wrong answer
		// leaves two.
		Assert.Equal(3, Text(game, "SAPanel/LevelScorePanel/Error").Split(' ').Length);

		// Closing the info zooms onto the emotions; the buttons come back when it ends.
		game.OnInfoToggle();
		Assert.False(Active(game, "SAPanel/Detail/InfoPanel"));
		Assert.False(Active(game, "SAPanel/Detail/ConfirmSelection"));
		// ConfirmSelection is hidden until the zoom ends, and 200 frames is enough for that here.
		StandIn.Frames(200);
		Assert.True(Active(game, "SAPanel/Detail/ConfirmSelection"));

		// A second tap while the result shows is ignored.
		Choose(emotions, "smutny");
		game.ConfirmSelection();
		// The second confirm comes while EmotionFail shows and costs nothing, so the part count
		// falls only from 3 to 2.
		game.ConfirmSelection();
		Assert.True(Active(game, "SAPanel/Detail/EmotionFail"));
		StandIn.Frames(21);
		Assert.False(Active(game, "SAPanel/Detail/EmotionFail"));
		Assert.Equal(2, Text(game, "SAPanel/LevelScorePanel/Error").Split(' ').Length);

		// Only active situations whose emotion is active are played.
		foreach (string emotion in new[] { "vesely", "nahnevany" })
		{
			Choose(emotions, emotion);
			game.ConfirmSelection();
			game.ConfirmSelection();
			Assert.True(Active(game, "SAPanel/Detail/EmotionOK"));
			StandIn.Frames(21);
			// After vesely the game has moved on to zobral_lopatku and the finish popup has no
			// text yet; after nahnevany the finish popup appears.
			if (emotion == "vesely")
			{
				Assert.Equal("Kamarát mi zobral lopatku.", Text(game, "SAPanel/Detail/InfoPanel/Panel/Text"));
				Assert.Equal("", Text(game, "SAPanel/PopupDone/Text"));
			}
		}
		Assert.True(Active(game, "SAPanel/PopupDone"));
		Assert.StartsWith("Gratulujeme", Text(game, "SAPanel/PopupDone/Text"));

		// Resetting hides the popup and goes back to the first situation.
		game.ResetGame();
		Assert.False(Active(game, "SAPanel/PopupDone"));
		Assert.Equal("Dostal som darček na narodeniny.", Text(game, "SAPanel/Detail/InfoPanel/Panel/Text"));

		// The fourth wrong answer ends the round; the popup's button starts it again.
		for (int i = 0; i < 4; i++)
		{
			Choose(emotions, "smutny");
			game.ConfirmSelection();
			// Each answer needs its 21 frames so that the next confirm is not ignored.
			StandIn.Frames(21);
		}
		Assert.Equal("Je nám ľúto, spravil si 4 chyby. Skús znovu.", Text(game, "SAPanel/PopupDone/Text"));
		Assert.True(Active(game, "SAPanel/PopupDone"));
		game.ResetGame();
		// Reset restores the three-part error text.
		Assert.Equal(3, Text(game, "SAPanel/LevelScorePanel/Error").Split(' ').Length);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void OneInRowLevelsUpAfterTenMatchesAndKeepsTheLevel()
	{
		// vesely is left as the only active emotion, so the first item is the right answer every
		// time.
		foreach (Model.Emotion.Type t in Model.Emotion.Basic.GetEmotions().Where(t => t != Model.Emotion.Type.vesely))
		{
			App.RemoveActiveEmotion(t);
		}
		UISituationOneInRow game = Panel<UISituationOneInRow>("SituationOneInRow");
		Game(game);
		Go(game.transform, "SAPanel/SituationPanel/Image", typeof(Image));
		Go(game.transform, "SAPanel/SituationPanel/OneInRowItem/Text", typeof(Text));
		Go(game.transform, "SAPanel/SituationPanel/OneInRowItem", typeof(UIEmotionListItem));
		Go(game.transform, "SAPanel/SituationPanel/OneInRowItem/EmotionImage");
		UIOneInRowEmotionsList list = List<UIOneInRowEmotionsList>(game, "SAPanel/EmotionsList", EmotionItem<UIOneInRowEmotionListItem>());

		_state.ShowSituationOneInRow();
		StandIn.Frame();
		Assert.Equal("Level 1", Text(game, "SAPanel/Popup/Text"));
		Assert.True(Active(game, "SAPanel/SituationPanel/Image"));
		// At the start of a level the picture shows and the single emotion item is hidden.
		Assert.False(Active(game, "SAPanel/SituationPanel/OneInRowItem"));

		for (int i = 0; i < 10; i++)
		{
			list.ListContent.GetChild(0).GetComponent<UIOneInRowEmotionListItem>().ItemClick();
			// Each of the ten clicks is a match, shown by checkOK on the clicked item.
			Assert.True(Active(list.ListContent.GetChild(0), "checkOK"));
			StandIn.Frames(21);
		}
		Assert.Equal("Level 2", Text(game, "SAPanel/Popup/Text"));
		// The tenth match raises the level and resets the match counter to 0 of 10.
		Assert.StartsWith("0/10", Text(game, "SAPanel/LevelScorePanel/OK"));
		// The new level is written to the config file at once.
		Assert.Contains("\"SituationsGameOneInRowLevel\":2", File.ReadAllText(ConfigPath));
		Assert.Empty(StandIn.Exceptions);

		// A fresh start reads the stored level back.
		Start();
		Assert.Equal(2, App.SituationsGameOneInRowLevel);
	}

	[Fact]
	public void ResolveChecksTheClickedEmotionAndShowsEveryEmotion()
	{
		// The resolve panel is a root object, not a top panel under the UIState.
		UISituationResolve resolve = new GameObject("SituationResolve", typeof(UISituationResolve)).GetComponent<UISituationResolve>();
		Go(resolve.transform, "SAPanel/SituationPanel", typeof(Image));
		UIOneInRowEmotionsList list = List<UIOneInRowEmotionsList>(resolve, "EmotionsList", EmotionItem<UIOneInRowEmotionListItem>());
		StandIn.Frame();

		var shown = new System.Collections.Generic.HashSet<string>();
		// Every round draws a new situation. The final check needs each of the six emotions to be
		// the answer in at least one of the 100 rounds.
		for (int round = 0; round < 100; round++)
		{
			resolve.Initialize();
			StandIn.Frame();
			UIOneInRowEmotionListItem[] items = list.GetComponentsInChildren<UIOneInRowEmotionListItem>();
			Assert.Equal(6, items.Length);
			foreach (UIOneInRowEmotionListItem item in items)
			{
				// Clicking every item marks exactly one checkOK and the other five checkFail.
				item.ItemClick();
			}
			UIOneInRowEmotionListItem[] right = items.Where(i => Active(i, "checkOK")).ToArray();
			Assert.Single(right);
			Assert.Equal(5, items.Count(i => Active(i, "checkFail")));
			shown.Add(right[0].GetEmotion().emotion);
		}
		Assert.Equal(6, shown.Count);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void SituationsGameShowsItsScore()
	{
		UISituationsGame game = Panel<UISituationsGame>("SituationsGame");
		Game(game);
		StandIn.Frame();
		Assert.Empty(StandIn.Exceptions);
		Assert.True(Active(game, "SAPanel/LevelScorePanel"));
		Assert.Equal(3, Text(game, "SAPanel/LevelScorePanel/Error").Split(' ').Length);
	}

	[Fact]
	public void AdminChoicesAreSavedAndLoadedAtTheNextStart()
	{
		UISituationTemplatesPickerAdmin admin = Panel<UISituationTemplatesPickerAdmin>("SituationTemplatesPickerAdmin");
		UISituationTemplateDetailEditAdmin edit = Panel<UISituationTemplateDetailEditAdmin>("SituationTemplateDetailEditAdmin");
		GameObject item = new GameObject("PickerItem", typeof(Image), typeof(UISituationTemplateListItemPicker));
		Go(item.transform, "Select/Check", typeof(Text));
		Go(item.transform, "Select", typeof(Image), typeof(UISymbolSelectButton));
		Transform content = List<UISituationTemplateListPicker>(admin, "SAPanel/SituationTemplateList", item).GetComponent<ScrollRect>().content;
		UISituationEmotionListPreset emotions = Detail<UISituationEmotionListPreset>(edit);
		admin.DetailPanel = edit.gameObject;
		admin.Canvas = _state.gameObject;

		_state.ShowSituationTemplatesPickerAdmin();
		StandIn.Frame();
		// The four templates come in the order narodeniny, rozbita_hracka, pes_breha,
		// zobral_lopatku, as the reordered result checked after Start shows.
		Assert.Equal(4, content.childCount);
		// Clicking rozbita_hracka deselects it, while narodeniny stays selected.
		content.GetChild(1).GetComponent<UISituationTemplateListItemPicker>().ItemClick();
		Assert.False(Active(content.GetChild(1), "Select/Check"));
		Assert.True(Active(content.GetChild(0), "Select/Check"));

		// Dragged to the top, as the drag handler reports it.
		Transform moved = content.GetChild(2);
		// pes_breha is moved to the top, which makes narodeniny child 1.
		moved.SetSiblingIndex(0);
		admin.SituationPositionChanged((RectTransform)moved);

		// The editor opens on the template's emotion and stores the one chosen.
		content.GetChild(1).GetComponent<UISituationTemplateListItemPicker>().EditClick();
		StandIn.Frames(11);
		Assert.True(edit.gameObject.activeSelf);
		SimpleScrollSnap snap = emotions.GetComponent<SimpleScrollSnap>();
		Assert.Equal("vesely", snap.Panels[snap.CurrentPanel].GetComponent<UIEmotionItem>().GetEmotion().emotion);
		Choose(emotions, "smutny");
		edit.ConfirmSelection();
		// In the editor any confirmed emotion counts as OK; the mark disappears after 21 frames.
		Assert.True(Active(edit, "SAPanel/Detail/EmotionOK"));
		StandIn.Frames(21);
		Assert.False(Active(edit, "SAPanel/Detail/EmotionOK"));
		Assert.Empty(StandIn.Exceptions);

		Start();
		// Order, deselection and the edited emotion all survive the restart, while pes_breha keeps
		// its own emotion.
		Assert.Equal(new[] { "pes_breha", "narodeniny", "rozbita_hracka", "zobral_lopatku" }, App.GetOrderedSituationsList());
		Assert.False(App.IsActiveSituation("rozbita_hracka"));
		Assert.True(App.IsActiveSituation("pes_breha"));
		Assert.Equal("smutny", App.GetSituationEmotion("narodeniny"));
		Assert.Equal("vystraseny", App.GetSituationEmotion("pes_breha"));
	}
}
