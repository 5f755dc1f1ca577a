/*
 * Holds the whole user data model in one serializable object: categories, symbols, sequences,
 * tasks, emotion and situation settings, and game levels. Categories keep their own symbol lists,
 * so symbol changes go both to Symbols and to each category. Unsaved categories and symbols get
 * ids above 1000000, and a freshly recorded sound is moved from the "-1" path to the new id's
 * path. Sequence and task mutators write the configuration through ConfigurationService after each
 * change unless told not to, while category and symbol mutators leave saving to the caller.
 * Situation templates are read from a Resources text asset and cached, and an empty active-emotion
 * or active-situation list means everything is active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model;
using Model.Emotion;
using Model.Situation;
using Model.Symbol;
using UnityEngine;

[Serializable]
public class App
{
	public Language Language;
	public bool IsAudioMute;
	public List<Category> Categories = new List<Category>();
	/// <summary>
	/// Master list of symbols; categories hold references into it, and AddSymbol, RemoveSymbol and
	/// RemoveSymbolById update both.
	/// </summary>
	public List<Model.Symbol.BaseSymbol> Symbols = new List<Model.Symbol.BaseSymbol>();
	public List<SequenceModel> Sequences = new List<SequenceModel>();
	public List<TaskModel> Tasks = new List<TaskModel>();
	public List<Basic> Emotions = new List<Basic>();
	/// <summary>
	/// Empty means every emotion type is active; GetActiveEmotionsList fills it with all values
	/// when asked on an empty list.
	/// </summary>
	public List<Model.Emotion.Type> ActiveEmotions = new List<Model.Emotion.Type>();
	/// <summary>
	/// Empty means every situation is active; entries are template keys from GetSituationTemplates.
	/// </summary>
	public List<string> ActiveSituations = new List<string>();
	/// <summary>
	/// The user's situation order, merged with the current templates by GetOrderedSituationsList.
	/// </summary>
	public List<string> OrderedSituations = new List<string>();
	private bool _orderedSituationsLoaded = false; // should not be serialized
	/// <summary>
	/// Per-situation emotion overrides; a situation without an entry falls back to its template's
	/// Emotion.
	/// </summary>
	public List<SituationEmotion> SituationsEmotion = new List<SituationEmotion>();
	public string Version = "0.19";
	public int EmotionsGameLevel = 1;
	public int EmotionsGameLotoLevel = 1;
	public int EmotionsGamePexesoLevel = 1;
	public int EmotionsGameOneInRowLevel = 1;

	public int EmotionsGameLotoMaxLevel = -1;
	public int EmotionsGameLotoMaxLevelError = 3;
	public int EmotionsGamePexesoMaxLevel = -1;

	public int SituationsGameOneInRowLevel = 1;
	public int SituationsGameLevel = 1;
	public string Gender = "on";
	/// <summary>
	/// Resources path of the text asset parsed by GetSituationTemplates.
	/// </summary>
	private string _situationTemplatesListResource = "Situations/templates/situations";

	/// <summary>
	/// Cache keyed by the first field of each template line; a non-empty cache counts as already
	/// loaded.
	/// </summary>
	private Dictionary<string, UISituationTemplateList.TemplateListItem> _situationTemplates =
		new Dictionary<string, UISituationTemplateList.TemplateListItem>();

	/// <summary>
	/// Ids that are null, empty or "-1" mark an unsaved category; it gets max id + 1 and its
	/// recorded sound, stored under "-1", moves to the new id's path. Returns the id as an int, 0
	/// for a non-numeric id (the admin area's "cat" + n).
	/// </summary>
	public int AddCategory(Category category)
	{
		if (category.Id == null || category.Id == "-1" || category.Id.Length == 0)
		{
			// Example: ids 1000003 and "cat2" give GetCategoryMaxId 1000003, so the new id is
			// 1000004.
			int maxId = GetCategoryMaxId() + 1;
			string fileNameOld = Path.Combine(Application.persistentDataPath,
				UIAudioRecorderCategory.GetCustomAudioPath(category.Id));
			string fileNameNew = Path.Combine(Application.persistentDataPath,
				UIAudioRecorderCategory.GetCustomAudioPath(maxId.ToString()));

			// A sound recorded before saving sits at the "-1" path; a file left at the target
			// would make File.Move throw, so it is deleted first.
			if (category.Sound_SK == "-1" && File.Exists(fileNameOld))
			{
				if (File.Exists(fileNameNew))
				{
					File.Delete(fileNameNew);
				}

				File.Move(fileNameOld, fileNameNew);
			}
			else
			{
				// Without a pending recording, any file already at the new id's path is removed.
				if (File.Exists(fileNameNew))
				{
					File.Delete(fileNameNew);
				}
			}

			// Sound_SK takes the id in both branches, so the audio path follows the category id.
			category.Id = maxId.ToString();
			category.Sound_SK = category.Id;
		}

		this.Categories.Add(category);
		return int.TryParse(category.Id, out int id) ? id : 0;
	}

	/// <summary>
	/// Clears the category's symbol objects and id list, then drops it; its files and the symbols
	/// in Symbols stay.
	/// </summary>
	public void RemoveCategory(Category category)
	{
		category.RemoveAllSymbols();
		this.Categories.Remove(category);
	}

	/// <summary>
	/// Deletes the first category with this id together with its sound file and both picture files,
	/// then unloads unused assets and forces a garbage collection; an unknown id only logs.
	/// </summary>
	public void RemoveCategoryById(string categoryId)
	{
		bool removed = false;
		for (int i = 0; i < Categories.Count; i++)
		{
			if (Categories[i].Id == categoryId)
			{
				Categories[i].RemoveAllSymbols();
				if (Categories[i].Sound_SK != null && Categories[i].Sound_SK.Length > 0)
				{
					string fileName = Path.Combine(Application.persistentDataPath,
						UIAudioRecorderCategory.GetCustomAudioPath(Categories[i].Sound_SK));
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
				}

				if (Categories[i].Image1 != null && Categories[i].Image1.Length > 0)
				{
					string fileNamep = DrawingService.GetCustomPicturePath(Categories[i].Image1, false);
					if (File.Exists(fileNamep))
					{
						File.Delete(fileNamep);
					}
				}

				if (Categories[i].Image2 != null && Categories[i].Image2.Length > 0)
				{
					string fileNamep = DrawingService.GetCustomPicturePath(Categories[i].Image2, false);
					if (File.Exists(fileNamep))
					{
						File.Delete(fileNamep);
					}
				}

				Categories.Remove(Categories[i]);
				removed = true;

				break;
			}
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		if (!removed)
		{
			Debug.Log("Cant delete!");
		}
	}

	/// <summary>
	/// Replaces every entry with a matching Id by the given instance; nothing is added when none
	/// match.
	/// </summary>
	public void UpdateCategory(Category category)
	{
		for (int i = 0; i < Categories.Count; i++)
		{
			if (Categories[i].Id == category.Id)
			{
				Categories[i] = category;
			}
		}
	}

	/// <summary>
	/// Floor of 1000000 keeps generated ids at 1000001 and above. Ids that are not numbers (the
	/// admin area's "cat" + n) are skipped.
	/// </summary>
	public int GetCategoryMaxId()
	{
		int maxId = 1000000;

		for (int i = 0; i < Categories.Count; i++)
		{
			if (int.TryParse(Categories[i].Id, out int id) && id > maxId)
			{
				maxId = id;
			}
		}

		return maxId;
	}


	/// category is stored in memory not deep copy
	public Category GetCategoryById(string categoryId)
	{
		foreach (var category in Categories)
		{
			if (category.Id == categoryId)
			{
				return category;
			}
		}

		// Null when no category has this id.
		return null;
	}

	public List<Category> GetCategories()
	{
		return Categories;
	}

	public int GetCategoriesCount()
	{
		return Categories.Count;
	}

	/// <summary>
	/// Sums per-category memberships, so a symbol in two categories counts twice.
	/// </summary>
	public int GetSymbolsCount()
	{
		int count = 0;
		foreach (Category category in Categories)
		{
			count += category.GetSymbolsCount();
		}

		return count;
	}

	/// <summary>
	/// Gives an unsaved symbol (id null, empty or "-1") max id + 1, then registers it and adds it
	/// to the category Init names.
	/// </summary>
	public void AddSymbol(Model.Symbol.BaseSymbol symbol)
	{
		if (symbol.Id == null || symbol.Id == "" || symbol.Id == "-1")
		{
			// Example: symbol ids 1000010 and "c3" give the new id 1000011.
			symbol.Id = (GetSymbolMaxId() + 1).ToString();

			string fileNameOld =
				Path.Combine(Application.persistentDataPath, UIAudioRecorder.GetCustomAudioPath(symbol.Id));

			// Sound "-1" marks a fresh recording: Sound and Sound_SK take the new id, and the file
			// at the "-1" path replaces any file at the id's path.
			if (symbol.Sound == "-1")
			{
				symbol.Sound = symbol.Id;
				symbol.Sound_SK = symbol.Id;
				string fileNameNew =
					Path.Combine(Application.persistentDataPath, UIAudioRecorder.GetCustomAudioPath("-1"));
				if (File.Exists(fileNameOld))
				{
					File.Delete(fileNameOld);
				}

				File.Move(fileNameNew, fileNameOld);
			}
			else
			{
				// Otherwise a leftover file at the new id's path is deleted.
				if (File.Exists(fileNameOld))
				{
					File.Delete(fileNameOld);
				}
			}
		}

		// Init's result is used as a category id; an empty string or an id with no category leaves
		// the symbol in no category.
		string categoryId = symbol.Init();
		// Keeps a symbol already in Symbols from being listed twice.
		if (!this.Symbols.Contains(symbol))
		{
			this.Symbols.Add(symbol);
		}


		if (categoryId.Length > 0)
		{
			Category category = GetCategoryById(categoryId);
			if (category != null)
			{
				category.AddSymbol(symbol);
			}
		}
	}


	/// <summary>
	/// Replaces the entry IndexOf finds; when there is none, appends only if canAddSymbol is true.
	/// Category lists are left alone, see UpdateSymbolInCategories.
	/// </summary>
	public void UpdateSymbol(Model.Symbol.BaseSymbol symbol, bool canAddSymbol = false)
	{
		int index = this.Symbols.IndexOf(symbol);
		if (index >= 0)
		{
			this.Symbols[index] = symbol;
			return;
		}

		if (canAddSymbol == true)
		{
			this.Symbols.Add(symbol);
		}
	}

	public void UpdateSymbolInCategories(Model.Symbol.BaseSymbol symbol)
	{
		foreach (Category category in Categories)
		{
			category.UpdateSymbol(symbol);
		}
	}

	/// <summary>
	/// An unknown category id makes GetCategoryById return null and this call throw
	/// NullReferenceException.
	/// </summary>
	public void UpdateSymbolInCategory(string categoryId, Model.Symbol.BaseSymbol symbol, bool canAddSymbol = false)
	{
		GetCategoryById(categoryId).UpdateSymbol(symbol, canAddSymbol);
	}

	/// <summary>
	/// Removes the symbol from every category and from Symbols; its files stay on disk, unlike with
	/// RemoveSymbolById.
	/// </summary>
	public void RemoveSymbol(Model.Symbol.BaseSymbol symbol)
	{
		foreach (Category category in Categories)
		{
			category.RemoveSymbol(symbol);
		}

		Symbols.Remove(symbol);
	}

	/// <summary>
	/// Symbols is left unchanged, so GetSymbolById still finds the symbol.
	/// </summary>
	public void RemoveSymbolFromCategories(Model.Symbol.BaseSymbol symbol)
	{
		foreach (Category category in Categories)
		{
			category.RemoveSymbol(symbol);
		}
	}

	/// <summary>
	/// Reads each category's stored id list, not its loaded symbol objects.
	/// </summary>
	public List<String> GetSymbolCategories(string symbolId)
	{
		List<String> categoryIds = new List<string>();

		foreach (Category category in Categories)
		{
			if (category.IsSymbolIdIn(symbolId) == true)
			{
				categoryIds.Add(category.Id);
			}
		}

		return categoryIds;
	}

	/// <summary>
	/// Drops the id from every category, then deletes the sound and picture files of each matching
	/// entry in Symbols and removes it; unused assets are then unloaded and memory collected.
	/// </summary>
	public void RemoveSymbolById(string symbolId)
	{
		foreach (Category category in Categories)
		{
			category.RemoveSymbolById(symbolId);
		}

		for (int i = 0; i < Symbols.Count; i++)
		{
			if (Symbols[i].Id == symbolId)
			{
				if (Symbols[i].Sound != null && Symbols[i].Sound.Length > 0)
				{
					string fileName =
						Path.Combine(Application.persistentDataPath,
							UIAudioRecorder.GetCustomAudioPath(Symbols[i].Sound));
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
				}

				if (Symbols[i].Image1 != null && Symbols[i].Image1.Length > 0)
				{
					string fileNamep = DrawingService.GetCustomPicturePath(Symbols[i].Image1, false);
					if (File.Exists(fileNamep))
					{
						File.Delete(fileNamep);
					}
				}

				if (Symbols[i].Image2 != null && Symbols[i].Image2.Length > 0)
				{
					string fileNamep = DrawingService.GetCustomPicturePath(Symbols[i].Image2, false);
					if (File.Exists(fileNamep))
					{
						File.Delete(fileNamep);
					}
				}

				this.Symbols.RemoveAt(i);
			}
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// symbol is stored in memory not deep copy
	public Model.Symbol.BaseSymbol GetSymbolById(string symbolId)
	{
		foreach (Model.Symbol.BaseSymbol symbol in this.Symbols)
		{
			if (symbol.Id == symbolId)
			{
				return symbol;
			}
		}

		return null;
	}


	/// <summary>
	/// Matches on Locale and returns the first hit, or null.
	/// </summary>
	public Model.Symbol.BaseSymbol GetSymbolByCardName(string cardName)
	{
		foreach (Model.Symbol.BaseSymbol symbol in this.Symbols)
		{
			if (symbol.Locale == cardName)
			{
				return symbol;
			}
		}

		return null;
	}

	public List<Model.Symbol.BaseSymbol> GetSymbols()
	{
		return this.Symbols;
	}


	/// <summary>
	/// Same 1000000 floor as categories; ids that are not numbers (the admin area's "c" + n) are
	/// skipped.
	/// </summary>
	public int GetSymbolMaxId()
	{
		int maxId = 1000000;

		foreach (Model.Symbol.BaseSymbol symbol in this.Symbols)
		{
			if (int.TryParse(symbol.Id, out int id) && id > maxId)
			{
				maxId = id;
			}
		}

		return maxId;
	}

	/// <summary>
	/// Sequences and tasks store symbols as comma-separated ids, each with an optional "|and" or
	/// "|check" suffix, which is cut off before comparing.
	/// </summary>
	public bool IsSymbolUsed(string symbolId)
	{
		foreach (SequenceModel seq in Sequences)
		{
			// Example: "1000005|and,1000007" yields "1000005" and "1000007" after the cut, so both
			// ids count as used.
			if (seq.sequence.Split(',').FirstOrDefault(x => x.Split('|')[0] == symbolId) != null)
			{
				return true;
			}
		}

		foreach (TaskModel task in Tasks)
		{
			if (task.sequence.Split(',').FirstOrDefault(x => x.Split('|')[0] == symbolId) != null)
			{
				return true;
			}
		}

		return false;
	}


	public void ChangeLanguage(Language language)
	{
		this.Language = language;
	}

	/// <summary>
	/// Empties categories and symbols and unmutes; sequences, tasks, emotions, situations and game
	/// levels stay, and no files are deleted.
	/// </summary>
	public void ClearAll()
	{
		foreach (Category category in this.Categories)
		{
			category.RemoveAllSymbols();
		}

		this.Categories.Clear();
		this.Symbols.Clear();

		this.IsAudioMute = false;
	}

	public void MuteAudio()
	{
		IsAudioMute = true;
	}


	public void UnMuteAudio()
	{
		IsAudioMute = false;
	}

	/// <summary>
	/// Writes the user configuration through the ConfigurationService resolved from Injector; the
	/// sequence and task mutators below call it themselves.
	/// </summary>
	public void SaveConfig()
	{
		Injector.Resolve<ConfigurationService>().SaveUserConfigurationToFile();
	}

	/// <summary>
	/// With saveConfig false the list changes but nothing is written until SaveConfig runs.
	/// </summary>
	public void AddSequence(SequenceModel sequenceModel, bool saveConfig = true)
	{
		this.Sequences.Add(sequenceModel);
		if (saveConfig)
		{
			SaveConfig();
		}
	}

	public SequenceModel GetSequenceById(int sequenceId)
	{
		for (int i = 0; i < Sequences.Count; i++)
		{
			if (Sequences[i].id == sequenceId)
			{
				return Sequences[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Swaps in the given model for every entry with its id, then saves even when nothing matched.
	/// </summary>
	public void UpdateSequence(SequenceModel sequenceModel)
	{
		for (int i = 0; i < Sequences.Count; i++)
		{
			if (Sequences[i].id == sequenceModel.id)
			{
				this.Sequences[i] = sequenceModel;
			}
		}

		SaveConfig();
	}

	/// <summary>
	/// Edits the stored model in place instead of replacing it.
	/// </summary>
	public void UpdateSequence(int sequenceId, string sequence, string sound)
	{
		for (int i = 0; i < Sequences.Count; i++)
		{
			if (Sequences[i].id == sequenceId)
			{
				this.Sequences[i].sequence = sequence;
				this.Sequences[i].Sound = sound;
			}
		}

		SaveConfig();
	}

	public void DeleteSequence(int sequenceId)
	{
		for (int i = 0; i < Sequences.Count; i++)
		{
			if (Sequences[i].id == sequenceId)
			{
				Sequences.Remove(Sequences[i]);
			}
		}

		SaveConfig();
	}


	/// <summary>
	/// An empty list gives 1000000, so the first sequence gets id 1000001.
	/// </summary>
	public int GetSequenceMaxId()
	{
		int maxId = 1000000;

		foreach (var sequence in Sequences)
		{
			if (sequence.id > maxId)
			{
				maxId = sequence.id;
			}
		}

		return maxId;
	}

	/// <summary>
	/// Tasks mirror the sequence methods above, with the same 1000000 id floor and a save after
	/// each update or delete.
	/// </summary>
	public void AddTask(TaskModel taskModel, bool saveConfig = true)
	{
		this.Tasks.Add(taskModel);
		if (saveConfig)
		{
			SaveConfig();
		}
	}

	public TaskModel GetTaskById(int taskId)
	{
		for (int i = 0; i < Tasks.Count; i++)
		{
			if (Tasks[i].id == taskId)
			{
				return Tasks[i];
			}
		}

		return null;
	}

	public void UpdateTask(TaskModel taskModel)
	{
		for (int i = 0; i < Tasks.Count; i++)
		{
			if (Tasks[i].id == taskModel.id)
			{
				this.Tasks[i] = taskModel;
			}
		}

		SaveConfig();
	}

	public void UpdateTask(int taskId, string sequence, string sound)
	{
		for (int i = 0; i < Tasks.Count; i++)
		{
			if (Tasks[i].id == taskId)
			{
				this.Tasks[i].sequence = sequence;
				this.Tasks[i].Sound = sound;
			}
		}

		SaveConfig();
	}

	public void DeleteTask(int taskId)
	{
		for (int i = 0; i < Tasks.Count; i++)
		{
			if (Tasks[i].id == taskId)
			{
				Tasks.Remove(Tasks[i]);
			}
		}

		SaveConfig();
	}


	public int GetTaskMaxId()
	{
		int maxId = 1000000;

		foreach (var task in Tasks)
		{
			if (task.id > maxId)
			{
				maxId = task.id;
			}
		}

		return maxId;
	}


	/// <summary>
	/// Turns the empty-means-all rule into data: an empty list is replaced by every Type value, so
	/// later removals start from the full set.
	/// </summary>
	public List<Model.Emotion.Type> GetActiveEmotionsList()
	{
		if (ActiveEmotions.Count == 0)
		{
			Model.Emotion.Type[] emotionTypes = (Model.Emotion.Type[])Enum.GetValues(typeof(Model.Emotion.Type));
			ActiveEmotions = new List<Model.Emotion.Type>(emotionTypes);
		}

		return ActiveEmotions;
	}

	/// <summary>
	/// Does not fill the list; an empty list still answers true for every type.
	/// </summary>
	public bool IsActiveEmotion(Model.Emotion.Type emotionType)
	{
		if (ActiveEmotions.Count <= 0)
		{
			return true;
		}

		if (ActiveEmotions.Contains(emotionType))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Fills the list first, so removing one type from the all-active state leaves the others
	/// active; the loop removes every copy.
	/// </summary>
	public void RemoveActiveEmotion(Model.Emotion.Type emotionType)
	{
		GetActiveEmotionsList();
		while (ActiveEmotions.Contains(emotionType))
		{
			ActiveEmotions.Remove(emotionType);
		}
	}

	/// <summary>
	/// On an empty list this makes the added type the only active one.
	/// </summary>
	public void AddActiveEmotion(Model.Emotion.Type emotionType)
	{
		if (ActiveEmotions.Contains(emotionType))
		{
			return;
		}

		ActiveEmotions.Add(emotionType);
	}


	/// <summary>
	/// Parses the resource once: the first line and blank lines are skipped, each other line needs
	/// at least ten ';'-separated fields, and fields 1 to 6 must be integers or int.Parse throws. A
	/// repeated template name throws, since Dictionary.Add rejects duplicate keys.
	/// </summary>
	public Dictionary<string, UISituationTemplateList.TemplateListItem> GetSituationTemplates()
	{
		if (_situationTemplates.Count > 0)
		{
			return _situationTemplates;
		}

		var templateLines = Resources.Load<TextAsset>(_situationTemplatesListResource).text
			.Split('\n');

		for (int i = 0; i < templateLines.Length; i++)
		{
			if (i == 0)
			{
				continue;
			}

			String templateData = templateLines[i].Trim();
			//skip empty data
			if (templateData.Length <= 0)
			{
				continue;
			}

			var templateFields = templateData.Split(';');


			UISituationTemplateList.TemplateListItem templateListItem = new UISituationTemplateList.TemplateListItem();
			templateListItem.Template = templateFields[0];
			templateListItem.OnNovaSirka = int.Parse(templateFields[1]);
			templateListItem.OnPosX = int.Parse(templateFields[2]);
			templateListItem.OnPosY = int.Parse(templateFields[3]);
			templateListItem.OnaNovaSirka = int.Parse(templateFields[4]);
			templateListItem.OnaPosX = int.Parse(templateFields[5]);
			templateListItem.OnaPosY = int.Parse(templateFields[6]);
			templateListItem.Emotion = templateFields[7];
			templateListItem.Zvuk = templateFields[8];
			templateListItem.Text = templateFields[9];

			_situationTemplates.Add(templateFields[0], templateListItem);
		}


		return _situationTemplates;
	}

	/// <summary>
	/// Throws KeyNotFoundException for a name not among the templates.
	/// </summary>
	public UISituationTemplateList.TemplateListItem GetSituationTemplate(String situation)
	{
		GetSituationTemplates();
		return _situationTemplates[situation];
	}


	public bool IsActiveSituation(string situation)
	{
		if (ActiveSituations.Count <= 0)
		{
			return true;
		}

		if (ActiveSituations.Contains(situation))
		{
			return true;
		}

		return false;
	}

	public List<string> GetSituationsList()
	{
		List<string> situations = new List<string>();
		Dictionary<string, UISituationTemplateList.TemplateListItem> templates = GetSituationTemplates();

		foreach (var situationTemplate in templates)
		{
			situations.Add(situationTemplate.Key);
		}

		return situations;
	}


	/// <summary>
	/// When empty, returns a new list of all template keys instead of the stored field.
	/// </summary>
	public List<String> GetActiveSituationsList()
	{
		if (ActiveSituations.Count > 0)
		{
			return ActiveSituations;
		}

		return GetSituationsList();
	}


	/// <summary>
	/// From the all-active state it stores the full key list minus this one; otherwise it removes
	/// every copy.
	/// </summary>
	public void RemoveActiveSituation(string situation)
	{
		if (ActiveSituations.Count > 0)
		{
			while (ActiveSituations.Contains(situation))
			{
				ActiveSituations.Remove(situation);
			}

			return;
		}

		ActiveSituations = GetSituationsList();
		ActiveSituations.Remove(situation);
	}


	public void AddActiveSituation(string situation)
	{
		if (ActiveSituations.Contains(situation))
		{
			return;
		}

		ActiveSituations.Add(situation);
	}


	/// <summary>
	/// Merges once per App instance: template keys missing from the saved order are appended, saved
	/// keys no longer in the templates are dropped, and the flag makes later calls return the list
	/// as is. ToList gives a copy to loop over so entries can be removed inside the loop.
	/// </summary>
	public List<string> GetOrderedSituationsList()
	{
		if (_orderedSituationsLoaded)
		{
			return OrderedSituations;
		}

		if (OrderedSituations.Count == 0)
		{
			OrderedSituations = GetSituationsList();
		}

		Dictionary<string, UISituationTemplateList.TemplateListItem> templates = GetSituationTemplates();

		//found in templates but not in ordered situations -> probably new situation
		foreach (var situationTemplate in templates)
		{
			if (OrderedSituations.Contains(situationTemplate.Key) == false)
			{
				OrderedSituations.Add(situationTemplate.Key);
			}
		}

		//find situations user ordered but now do not exist -> probably removed
		foreach (var orderedSituation in OrderedSituations.ToList())
		{
			if (templates.ContainsKey(orderedSituation) == false)
			{
				OrderedSituations.Remove(orderedSituation);
			}
		}

		_orderedSituationsLoaded = true;
		return OrderedSituations;
	}

	/// <summary>
	/// The label must contain '('; only the part before it is the key. Items between the old and
	/// new index shift by one. Example: [A,B,C,D] moving A to 2 gives [B,C,A,D], and moving D to 1
	/// gives [A,D,B,C]. Returns false when the index is unchanged.
	/// </summary>
	public bool ReorderSituation(String situation, int newIndex)
	{
		GetOrderedSituationsList();
		situation = situation.Substring(0, situation.IndexOf('('));
		int oldIndex = OrderedSituations.IndexOf(situation);

		if (oldIndex == newIndex)
		{
			return false;
		}

		Debug.Log("situation: " + situation + " old index:" + oldIndex + " newIndex:" + newIndex);

		int i = 0;
		if (oldIndex < newIndex)
		{
			i = oldIndex;
			for (; i < newIndex; i++)
			{
				OrderedSituations[i] = OrderedSituations[i + 1];
			}

			OrderedSituations[newIndex] = situation;
		}
		else
		{
			i = oldIndex;
			for (; i > newIndex; i--)
			{
				OrderedSituations[i] = OrderedSituations[i - 1];
			}

			OrderedSituations[newIndex] = situation;
		}

		return true;
	}


	/// <summary>
	/// Updates the first entry for the situation or appends a new one.
	/// </summary>
	public void SetSituationEmotion(string situation, string emotion)
	{
		for (int i = 0; i < SituationsEmotion.Count; i++)
		{
			if (SituationsEmotion[i].Situation == situation)
			{
				SituationsEmotion[i].Emotion = emotion;
				return;
			}
		}

		SituationsEmotion.Add(new SituationEmotion(situation, emotion));
	}


	/// <summary>
	/// Returns the user's override, else the template default; a situation unknown to both throws
	/// KeyNotFoundException.
	/// </summary>
	public string GetSituationEmotion(string situation)
	{
		for (int i = 0; i < SituationsEmotion.Count; i++)
		{
			if (SituationsEmotion[i].Situation == situation)
			{
				return SituationsEmotion[i].Emotion;
			}
		}

		//default emotion
		return GetSituationTemplates()[situation].Emotion;
	}
}
