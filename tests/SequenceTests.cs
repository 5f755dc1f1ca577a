/*
 * Drives the sentence and daily-task features end to end against hand-built UI trees. The
 * constructor writes a short WAV and names it in UNITY_MICROPHONE_WAV so recording gives a known
 * clip. It then builds a UIState with four top panels, under which Editor and List place their
 * components. Taps feeds a category's cards into an editor, Record toggles recording twice, and
 * Save picks the sentence or task save call. Names turns a panel's cards into text such as
 * "1,1&,2"; assertions compare it with the model's stored form ("1,1|and,2"), the config file and
 * the saved audio length.
 */
using System;
using System.IO;
using System.Linq;
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sentences and daily tasks: built from cards, recorded, saved, listed, played, edited, ticked, deleted.</summary>
public class SequenceTests : AppHarness
{
	private readonly UIState _state;

	public SequenceTests()
	{
		// 0.1 s silence, 0.2 s tone, 0.1 s silence at 8 kHz: the microphone (44.1 kHz) keeps 8820 tone samples.
		string wav = Path.Combine(DataPath, "mic.wav");
		using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
		{
			// A 44-byte PCM header: the RIFF size is 36 plus 6400 data bytes, then a 16-byte
			// format chunk with format 1 (PCM), one channel, 8000 Hz, byte rate 16000 (8000 × 2),
			// block align 2 and 16 bits.
			w.Write("RIFF"u8); w.Write(36 + 6400); w.Write("WAVEfmt "u8); w.Write(16); w.Write((short)1); w.Write((short)1);
			w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16); w.Write("data"u8); w.Write(6400);
			// 3200 samples at 8 kHz make 0.4 s. Samples 800 to 2399 (0.1 s to 0.3 s) form a square
			// wave that flips sign every 10 samples, i.e. 400 Hz. The rest are zero.
			for (int i = 0; i < 3200; i++)
			{
				w.Write((short)(i < 800 || i >= 2400 ? 0 : i % 20 < 10 ? 12000 : -12000));
			}
		}
		// Set before any recording component exists; Dispose clears it again before the harness
		// tears down.
		Environment.SetEnvironmentVariable("UNITY_MICROPHONE_WAV", wav);

		// UIState stays inactive until its four top panels exist beneath it.
		GameObject state = Go("UIState", null, false);
		state.AddComponent<UICanvasScaler>();
		_state = state.AddComponent<UIState>();
		foreach (string panel in new[] { "PanelEditMain", "PanelSequenceList", "PanelEditTask", "PanelTaskList" })
		{
			Go(panel, state.transform).AddComponent<UITopPanel>();
		}
		state.SetActive(true);
	}

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_MICROPHONE_WAV", null);
		base.Dispose();
	}

	/// <summary>
	/// The object's own active flag is set before parenting; with a null parent it stays at the
	/// scene root.
	/// </summary>
	private static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.SetParent(parent);
		return go;
	}

	private static Text Label(Transform parent)
	{
		return Go("Text", parent).AddComponent<Text>();
	}

	/// <summary>
	/// T is added last, so the graphic and the label already exist when T's Awake runs on an active
	/// object.
	/// </summary>
	private static T Part<T, TGraphic>(Transform parent, string name) where T : Component where TGraphic : Component
	{
		GameObject go = Go(name, parent);
		go.AddComponent<TGraphic>();
		Label(go.transform);
		return go.AddComponent<T>();
	}

	/// <summary>A card prefab: background image, name, picture holder, the "and" toggle, a popup or a tick.</summary>
	private static T Card<T>() where T : UISymbol
	{
		// Only popup cards get a Popup, created inactive, and only task-select cards get a Tick
		// button.
		GameObject go = Go("Card", null, false);
		go.AddComponent<Image>();
		T card = go.AddComponent<T>();
		card.Text = Label(go.transform);
		card.ImageContainer = Go("Picture", go.transform).transform;
		UICardAndButton and = Part<UICardAndButton, Image>(go.transform, "And");
		// The and button refers to its own object as ThisButton.
		and.ThisButton = and.gameObject;
		if (card is UICardSequenceItemPopup popup)
		{
			popup.Popup = Go("Popup", go.transform, false);
		}
		if (card is UICardTaskButtonSelect)
		{
			Part<UICategorySelectButton, Image>(go.transform, "Tick");
		}
		go.SetActive(true);
		return card;
	}

	/// <summary>The editor (UIPanelSequence or UIPanelTask) under the named top panel, with its line of buttons.</summary>
	private T Editor<T>(string panel) where T : UIPanelCard
	{
		// The parent is found by name under UIState, so panel must be one of the four names made
		// in the constructor.
		GameObject go = Go("Editor", _state.transform.Find(panel), false);
		T editor = go.AddComponent<T>();
		editor.ItemSequenceSymbolPrefab = Card<UICardSequenceItemPopup>().gameObject;
		editor.ContentGO = Go("Content", go.transform).transform;
		GameObject line = Go("ButtonLine", go.transform);
		foreach (string name in new[] { "ButtonRecord", "ButtonPlaySequence", "ButtonSave" })
		{
			UIButtonSequence b = Part<UIButtonSequence, Button>(line.transform, name);
			// Each button is wired to whichever editor type this is; the as-cast leaves the other
			// field null. Only the record button gets UseAudioPlayback.
			b.UIPanelSeq = editor as UIPanelSequence;
			b.UIPanelTask = editor as UIPanelTask;
			b.UseAudioPlayback = name == "ButtonRecord";
		}
		(editor as UIPanelSequence)?.ButtonLine = line;
		(editor as UIPanelTask)?.ButtonLine = line;
		go.SetActive(true);
		return editor;
	}

	private static UIButtonSequence Line(UIPanelCard editor, string name)
	{
		// The name must match one of the three buttons made in Editor under ButtonLine.
		return editor.transform.Find("ButtonLine/" + name).GetComponent<UIButtonSequence>();
	}

	/// <summary>A category's cards (UIPanelSymbols or UIPanelTasks) that feed the editor.</summary>
	private TCard[] Taps<TPanel, TCard>(UIPanelCard editor, string category) where TPanel : UIPanelSymbols where TCard : UISymbol
	{
		GameObject go = Go("Symbols", null, false);
		TPanel symbols = go.AddComponent<TPanel>();
		symbols.ButtonSymbolPrefab = Card<TCard>().gameObject;
		symbols.ContentGO = Go("Content", go.transform).transform;
		// SequencePanel links the panel to the editor, which is where tapped cards are added.
		symbols.SequencePanel = editor.transform;
		go.SetActive(true);
		symbols.OpenCategory(App.GetCategoryById(category));
		// Tiles come back in hierarchy order, so taps[0] and taps[1] are the category's first two
		// cards.
		return Items<TCard>(symbols.ContentGO);
	}

	/// <summary>The saved list under the named top panel: rows with their cards and their play, edit and delete buttons.</summary>
	private T List<T, TRow, TButton>(string panel, UIPanelCard editor, UISymbol card)
		where T : UIPanelSequences where TRow : UIPanelSequenceRow where TButton : UIButtonSequenceRow
	{
		GameObject row = Go("Row", null, false);
		TRow r = row.AddComponent<TRow>();
		// The row template gets a Cards holder, the card shown for each step, and a buttons panel;
		// each button points back at the row.
		r.SequenceContent = Go("Cards", row.transform).transform;
		r.SequenceCard = card.gameObject;
		r.RowButtonsPanel = Go("Buttons", row.transform);
		foreach (string name in new[] { "ButtonPlay", "ButtonEdit", "ButtonDelete" })
		{
			Part<TButton, Button>(r.RowButtonsPanel.transform, name).SequenceRow = row;
		}
		row.SetActive(true);

		GameObject go = Go("List", _state.transform.Find(panel), false);
		T list = go.AddComponent<T>();
		list.PanelSequenceRowPrefab = row;
		list.Content = Go("Content", go.transform).transform;
		// PanelSequenceInit points at the editor, which the edit buttons reopen with the row's
		// cards.
		list.PanelSequenceInit = editor.transform;
		go.SetActive(true);
		return list;
	}

	private static TItem[] Items<TItem>(Component panel)
	{
		// Without an includeInactive argument, Unity returns only active objects, including the
		// panel itself if it matches.
		return panel.GetComponentsInChildren<TItem>();
	}

	private static string Names(Component panel)
	{
		// Each card's symbol Id, with & added when its and button reports HasAnd; cards with no
		// and button get nothing added.
		return string.Join(",", Items<UISymbol>(panel).Select(s => s.GetSymbol().Id + (s.GetComponentInChildren<UICardAndButton>()?.HasAnd() == true ? "&" : "")));
	}

	private static void Record(UIPanelCard editor)
	{
		UIButtonSequence record = Line(editor, "ButtonRecord");
		// Recording is switched on, one frame passes, then it is switched off, another frame
		// letting the clip settle in.
		record.ToggleRecording();
		StandIn.Frame();
		record.ToggleRecording();
		StandIn.Frame();
	}

	private static void Save(UIPanelCard editor)
	{
		// Sentences and tasks are saved through different methods on the same ButtonSave.
		if (editor is UIPanelTask)
		{
			Line(editor, "ButtonSave").SaveTaskSequence();
		}
		else
		{
			Line(editor, "ButtonSave").SaveSequence();
		}
	}

	private string Saved(string kind, int id)
	{
		// Recordings are stored as custom/Audio/<kind>/<id>.wav under DataPath, where kind is
		// Sequence or Task.
		return Path.Combine(DataPath, "custom", "Audio", kind, id + ".wav");
	}

	[Fact]
	public void SentenceIsBuiltRecordedPlayedAndSaved()
	{
		UIPanelSequence editor = Editor<UIPanelSequence>("PanelEditMain");
		StandIn.Frame();
		// Category 1 gives cards for symbols 1 and 2, so taps 0, 1, 0 add 1, 2, 1 to the editor.
		UICardButtonItem[] taps = Taps<UIPanelSymbols, UICardButtonItem>(editor, "1");
		taps[0].OnClick();
		taps[1].OnClick();
		taps[0].OnClick();
		UICardSequenceItemPopup[] items = Items<UICardSequenceItemPopup>(editor.ContentGO);
		items[0].GetComponentInChildren<UICardAndButton>().OnClick();
		items[2].MoveLeft();
		items[0].MoveRight();
		// Trace: 1,2,1; the and on the first card gives 1&,2,1; the third moves left: 1&,1,2; the
		// first moves right: 1,1&,2.
		Assert.Equal("1,1&,2", Names(editor.ContentGO));

		// Playback is disabled until something has been recorded.
		Assert.False(Line(editor, "ButtonPlaySequence").GetComponent<Button>().interactable);
		Record(editor);
		Assert.True(Line(editor, "ButtonPlaySequence").GetComponent<Button>().interactable);
		Assert.Equal(8820, editor.GetAudioClip().samples);
		Line(editor, "ButtonPlaySequence").PlaySequence();
		Assert.Same(editor.GetAudioClip(), Audio.Played.Last());

		Save(editor);
		StandIn.Frame();

		SequenceModel saved = Assert.Single(App.Sequences);
		// Ids start at 1000001, the sound is named after the id, and the & on the second card is
		// stored as |and.
		Assert.Equal((1000001, "1,1|and,2", "1000001"), (saved.id, saved.sequence, saved.Sound));
		Assert.Contains("\"sequence\":\"1,1|and,2\",\"Sound\":\"1000001\"", File.ReadAllText(ConfigPath));
		// A 44-byte header plus 8820 samples of 2 bytes each.
		Assert.Equal(44 + 2 * 8820, new FileInfo(Saved("Sequence", 1000001)).Length);
		Assert.Empty(Items<UICardSequenceItem>(editor.ContentGO));

		// A card added after the save is dropped by ClearSequence, leaving the editor empty again.
		taps[1].OnClick();
		Line(editor, "ButtonSave").ClearSequence();
		StandIn.Frame();
		Assert.Empty(Items<UICardSequenceItem>(editor.ContentGO));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void SavedSentencesAreListedPlayedEditedAndDeleted()
	{
		UIPanelSequence editor = Editor<UIPanelSequence>("PanelEditMain");
		UIPanelSequences list = List<UIPanelSequences, UIPanelSequenceRow, UIButtonSequenceRow>("PanelSequenceList", editor, Card<UICardSequenceItem>());
		editor.RefreshAfterSave = new[] { list.transform };
		StandIn.Frame();
		UICardButtonItem[] taps = Taps<UIPanelSymbols, UICardButtonItem>(editor, "1");
		// Sentence 1000001 is saved as 1&,2 with a recording; then a lone 2 is saved without one
		// as 1000002.
		taps[0].OnClick();
		Items<UICardAndButton>(editor.ContentGO)[0].OnClick();
		taps[1].OnClick();
		Record(editor);
		Save(editor);
		StandIn.Frame();
		taps[1].OnClick();
		Save(editor);

		_state.ShowPanelSequenceList();
		UIPanelSequenceRow[] rows = Items<UIPanelSequenceRow>(list.Content);
		// Rows list the newest first, 1000002 then 1000001; the row with no recording has play
		// disabled.
		Assert.Equal(new[] { "2", "1&,2" }, rows.Select(r => Names(r.SequenceContent)));
		Assert.False(Button<Button>(rows[0], "ButtonPlay").interactable);

		Button<UIButtonSequenceRow>(rows[1], "ButtonPlay").PlaySequence();
		Assert.Equal(8820, Audio.Played.Last().samples);

		Button<UIButtonSequenceRow>(rows[1], "ButtonEdit").EditSequence();
		StandIn.Frame();
		Assert.True(editor.gameObject.activeInHierarchy);
		Assert.Equal("1&,2", Names(editor.ContentGO));

		// rows[0] is 1000002, so only 1000001 remains in memory, in the config and in the list.
		Button<UIButtonSequenceRow>(rows[0], "ButtonDelete").DeleteSequence();
		StandIn.Frame();
		Assert.Equal(new[] { 1000001 }, App.Sequences.Select(s => s.id));
		Assert.DoesNotContain("1000002", File.ReadAllText(ConfigPath));
		Assert.Equal(1, list.Content.childCount);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void DailyTaskIsBuiltRecordedSavedTickedInOrderPlayedEditedAndDeleted()
	{
		UIPanelTask editor = Editor<UIPanelTask>("PanelEditTask");
		UIPanelTaskSequences list = List<UIPanelTaskSequences, UIPanelTaskSequenceRow, UIButtonTaskSequenceRow>("PanelTaskList", editor, Card<UICardTaskButtonSelect>());
		editor.RefreshAfterSave = new[] { list.transform };
		StandIn.Frame();
		// Category 2 gives task cards 3 and 4, so taps 0, 1, 0 build 3,4,3.
		UICardButtonTaskItem[] taps = Taps<UIPanelTasks, UICardButtonTaskItem>(editor, "2");
		taps[0].OnClick();
		taps[1].OnClick();
		taps[0].OnClick();
		Assert.Equal("3,4,3", Names(editor.ContentGO));
		Record(editor);
		Line(editor, "ButtonPlaySequence").PlaySequence();
		Assert.Same(editor.GetAudioClip(), Audio.Played.Last());
		Save(editor);
		StandIn.Frame();

		TaskModel task = Assert.Single(App.Tasks);
		Assert.Equal((1000001, "3,4,3", "1000001"), (task.id, task.sequence, task.Sound));
		Assert.Equal(44 + 2 * 8820, new FileInfo(Saved("Task", 1000001)).Length);

		_state.ShowPanelTaskList();
		UIPanelTaskSequenceRow row = Assert.Single(Items<UIPanelTaskSequenceRow>(list.Content));
		UICardTaskButtonSelect[] steps = Items<UICardTaskButtonSelect>(row.SequenceContent);
		// Clicks go to steps 1, 0, 1, 0; the expected result has the first two steps ticked and
		// the third not, each tick stored as |check.
		foreach (int step in new[] { 1, 0, 1, 0 })
		{
			steps[step].OnClick();
		}
		Assert.Equal("3|check,4|check,3", task.sequence);
		// The tick reaches the config at once, without any Save.
		Assert.Contains("\"sequence\":\"3|check,4|check,3\"", File.ReadAllText(ConfigPath));

		Button<UIButtonTaskSequenceRow>(row, "ButtonPlay").PlaySequence();
		Assert.Equal(8820, Audio.Played.Last().samples);

		Button<UIButtonTaskSequenceRow>(row, "ButtonEdit").EditSequence();
		StandIn.Frame();
		Assert.True(editor.gameObject.activeInHierarchy);
		Assert.Equal("3,4,3", Names(editor.ContentGO));

		Button<UIButtonTaskSequenceRow>(row, "ButtonDelete").DeleteSequence();
		StandIn.Frame();
		Assert.Empty(App.Tasks);
		Assert.Contains("\"Tasks\":[]", File.ReadAllText(ConfigPath));
		// Deleting a task also removes its recording and leaves an empty Tasks array in the
		// config.
		Assert.False(File.Exists(Saved("Task", 1000001)));
		Assert.Equal(0, list.Content.childCount);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void RemovingACardRemovesThatCardOnlyAndAnEmptyEditorSavesNothing()
	{
		UIPanelSequence editor = Editor<UIPanelSequence>("PanelEditMain");
		UIPanelTask tasks = Editor<UIPanelTask>("PanelEditTask");
		StandIn.Frame();
		// Saving an empty editor adds no entry, so the later checks see exactly one of each.
		Save(editor);
		foreach (string id in new[] { "1", "2", "1", "3" })
		{
			// Cards 1, 2, 1, 3 are added directly. Moving the first left and the last right leaves
			// them in place, and removing the third card (the second 1) leaves 1,2,3.
			editor.SetSymbol(new SequenceSymbol(App.GetSymbolById(id)));
		}
		UICardSequenceItemPopup[] items = Items<UICardSequenceItemPopup>(editor.ContentGO);
		items[0].MoveLeft();
		items[3].MoveRight();
		items[2].RemoveSymbol();
		StandIn.Frame();
		Assert.Equal("1,2,3", Names(editor.ContentGO));
		Save(editor);
		Assert.Equal(new[] { "1,2,3" }, App.Sequences.Select(s => s.sequence));

		Save(tasks);
		foreach (string id in new[] { "1", "2", "1" })
		{
			tasks.SetSymbol(new TaskSymbol(App.GetSymbolById(id)));
		}
		// Removing the third task card, the second 1, leaves 1,2.
		Items<UICardSequenceItemPopup>(tasks.ContentGO)[2].RemoveSymbol();
		StandIn.Frame();
		Save(tasks);
		Assert.Equal(new[] { "1,2" }, App.Tasks.Select(s => s.sequence));
	}

	[Fact]
	public void SavingAnEditOrACopiedConfigurationKeepsTheRecordingOrItsLack()
	{
		UIPanelSequence editor = Editor<UIPanelSequence>("PanelEditMain");
		UIPanelTask tasks = Editor<UIPanelTask>("PanelEditTask");
		StandIn.Frame();
		// Each kind gets 1000001 with sound 1000001 and 1000002 with no sound.
		foreach (string sound in new[] { "1000001", "" })
		{
			SequenceModel.AddSequence("1", sound);
			TaskModel.AddSequence("1", sound);
		}
		// Each entry is opened and saved unchanged; the save must neither drop an existing sound
		// nor invent one.
		foreach (int id in new[] { 1000001, 1000002 })
		{
			editor.Initialize(id);
			tasks.Initialize(id);
			StandIn.Frame();
			Save(editor);
			Save(tasks);
			StandIn.Frame();
		}
		Assert.Equal(new[] { "1000001", "" }, App.Sequences.Select(s => s.Sound));
		Assert.Equal(new[] { "1000001", "" }, App.Tasks.Select(s => s.Sound));

		// Copying the first entry's configuration onto the second brings both its sequence and its
		// sound.
		App.Sequences[1].OverwriteConfiguration(App.Sequences[0].GetConfiguration());
		Assert.Equal(("1", "1000001"), (App.Sequences[1].sequence, App.Sequences[1].Sound));
	}

	[Fact]
	public void RecordingKeepsTheEditedCardsAndReopeningDropsTheUnsavedRecording()
	{
		UIPanelSequence editor = Editor<UIPanelSequence>("PanelEditMain");
		UIPanelTask tasks = Editor<UIPanelTask>("PanelEditTask");
		StandIn.Frame();
		// Stored entries are opened, extended by one card and recorded; the recording must keep
		// the cards just added.
		SequenceModel.AddSequence("1|and,2", "");
		TaskModel.AddSequence("5,1", "");
		editor.Initialize(1000001);
		tasks.Initialize(1000001);
		StandIn.Frame();
		editor.SetSymbol(new SequenceSymbol(App.GetSymbolById("3")));
		tasks.SetSymbol(new TaskSymbol(App.GetSymbolById("4")));
		Record(editor);
		Record(tasks);
		Assert.Equal("1&,2,3", Names(editor.ContentGO));
		Assert.Equal("5,1,4", Names(tasks.ContentGO));

		// Reopening without saving drops the recording: play is disabled again, and a save writes
		// no audio and keeps Sound empty.
		editor.Initialize(1000001);
		tasks.Initialize(1000001);
		StandIn.Frame();
		Assert.False(Line(editor, "ButtonPlaySequence").GetComponent<Button>().interactable);
		Assert.False(Line(tasks, "ButtonPlaySequence").GetComponent<Button>().interactable);
		Save(editor);
		Save(tasks);
		Assert.False(File.Exists(Saved("Sequence", 1000001)) || File.Exists(Saved("Task", 1000001)));
		Assert.Equal(new[] { "", "" }, new[] { App.Sequences[0].Sound, App.Tasks[0].Sound });
	}

	[Fact]
	public void NewIdsFollowTheHighestAndTheAndAndCheckEntriesLastOverARestart()
	{
		Assert.Equal(1000001, SequenceModel.AddSequence("3", ""));
		Assert.Equal(1000002, SequenceModel.AddSequence("1|and,2", ""));
		Assert.Equal(1000001, TaskModel.AddSequence("3,4", ""));
		// Deleting 1000001 leaves 1000002 as the highest sentence id, so the next is 1000003,
		// while tasks go on to 1000002. The and flag and the tick stored for step 0 must survive
		// Start().
		SequenceModel.Delete(1000001);
		TaskModel.GetSequence(1000001).StoreChecked(new TaskSymbol(App.GetSymbolById("3")) { isDone = true }, 0);

		Start();

		Assert.Equal(1000003, SequenceModel.AddSequence("5", ""));
		Assert.Equal(1000002, TaskModel.AddSequence("6", ""));
		Assert.Equal(new[] { "1+", "2" }, SequenceModel.getSequenceSymbols(1000002).Select(s => s.Id + (s.hasAnd ? "+" : "")));
		Assert.Equal(new[] { "3+", "4" }, TaskModel.getTaskSymbols(1000001).Select(s => s.Id + (s.isDone ? "+" : "")));
	}

	private static T Button<T>(UIPanelSequenceRow row, string name)
	{
		// T is the Button or the row-button script on the named child of the row's buttons panel.
		return row.RowButtonsPanel.transform.Find(name).GetComponent<T>();
	}
}
