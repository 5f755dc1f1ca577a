/*
 * Models one category of symbols and its drawable card: id, name, two picture layers with colours,
 * border and sounds. Membership is held twice, as BaseSymbol objects in _symbols and as ids in
 * CategorySymbol, and the add, update and remove methods change both. InitSymbolsFromMap rebuilds
 * the objects from the ids, so it must run after App.Symbols holds them. Static helpers forward to
 * the App resolved through Injector and cached in a static field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Model
{
	[System.Serializable]
	public class Category : IConfigurable, IDrawable
	{
		public string Id = "";
		public string Locale = "";
		public string Border = "";
		public string Image1 = "";
		public string Image2 = "";
		public string Name = "";
		public string Color1 = "";
		public string Color2 = "";
		public bool IsCustom = false;
		public string Sound_SK = "";
		public string Sound_EN = "";
		public bool isSelected = true;
		/// <summary>
		/// The stored membership; GetCategorySymbol and InitSymbolsFromMap stamp it with this
		/// category's Id.
		/// </summary>
		public CategorySymbol CategorySymbol = new CategorySymbol();
		/// <summary>
		/// Symbol objects for this category, filled by AddSymbol, UpdateSymbol or
		/// InitSymbolsFromMap.
		/// </summary>
		private List<Symbol.BaseSymbol> _symbols = new List<Symbol.BaseSymbol>();

		private static App _app;
		protected Texture2D _texture2D;

		public void AddSymbol(Symbol.BaseSymbol symbol)
		{
			// Stores what getUpdatedSymbol returns; AddSymbolId skips an id already listed.
			symbol = Symbol.BaseSymbol.getUpdatedSymbol(symbol.Id, symbol);
			this._symbols.Add(symbol);
			CategorySymbol.AddSymbolId(symbol.Id);
		}

		/// <summary>
		/// Each id is looked up in App.Symbols; an id with no symbol there adds null.
		/// </summary>
		public void InitSymbolsFromMap()
		{
			this.CategorySymbol.CategoryId = Id;
			foreach (string symbolId in this.CategorySymbol.SymbolIds)
			{
				this._symbols.Add(_getApp().GetSymbolById(symbolId));
			}
		}

		/// <summary>
		/// Finds the symbol by id and replaces it when found; otherwise it appends it and registers
		/// the id only if canAddSymbol is true. Returns whether the list changed.
		/// </summary>
		public bool UpdateSymbol(Symbol.BaseSymbol symbol, bool canAddSymbol = false)
		{
			int index = 0;
			for (; index < _symbols.Count; index++)
			{
				if (_symbols[index].Id == symbol.Id)
				{
					break;
				}
			}

			if (index == _symbols.Count && canAddSymbol == false)
			{
				return false;
			}

			if (index >= 0 && index != _symbols.Count)
			{
				this._symbols[index] = symbol;
			}
			else if (canAddSymbol == true)
			{
				this._symbols.Add(symbol);
				this.CategorySymbol.AddSymbolId(symbol.Id);
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks the stored id list, so it works before InitSymbolsFromMap has run.
		/// </summary>
		public bool IsSymbolIdIn(string symbolId)
		{
			if (CategorySymbol.SymbolIds.IndexOf(symbolId) >= 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the object by list equality and the id by value.
		/// </summary>
		public void RemoveSymbol(Symbol.BaseSymbol symbol)
		{
			this._symbols.Remove(symbol);
			this.CategorySymbol.RemoveSymbolId(symbol.Id);
		}


		public void RemoveAllSymbols()
		{
			this._symbols.Clear();
			this.CategorySymbol.SymbolIds.Clear();
		}

		public List<Symbol.BaseSymbol> GetSymbols()
		{
			return _symbols;
		}

		public CategorySymbol GetCategorySymbol()
		{
			this.CategorySymbol.CategoryId = this.Id;
			return this.CategorySymbol;
		}

		public int GetSymbolsCount()
		{
			return _symbols.Count;
		}

		public int GetSelectedSymbolsCount()
		{
			int count = 0;
			foreach (Symbol.BaseSymbol symbol in this._symbols)
			{
				count += symbol.IsSelected ? 1 : 0;
			}

			return count;
		}

		public void RemoveSymbolById(string symbolId)
		{
			for (int i = 0; i < this._symbols.Count; i++)
			{
				if (_symbols[i].Id == symbolId)
				{
					this._symbols.RemoveAt(i);
				}
			}

			CategorySymbol.RemoveSymbolId(symbolId);
		}

		/// <summary>
		/// Writes the whole configuration only when persistChange is true.
		/// </summary>
		public void SetSelected(bool selected, bool persistChange = false)
		{
			isSelected = selected;
			if (persistChange)
			{
				_getApp().SaveConfig();
			}
		}

		public void Persist()
		{
			_getApp().SaveConfig();
		}
		public bool IsSelected()
		{
			return isSelected;
		}

		public string ToString()
		{
			return "Category id:" + this.Id + "| Locale:" + this.Locale + "| Border:" + this.Border + "| Image1:" +
			       this.Image1 + "| Image2:" + this.Image2 + "| Name:" + this.Name + "| Color1:" + this.Color1 +
			       "| Color2:" + this.Color2 + "| IsCustrom:" + this.IsCustom + "| isSelected:" + this.isSelected +
			       "| Sound_SK:" + this.Sound_SK + "| Sound_EN:" + this.Sound_EN;
		}

		/// <summary>
		/// Same rule as App.AddCategory: null, empty or "-1" means unsaved.
		/// </summary>
		public bool IsNew()
		{
			if (this.Id == null || this.Id == "-1" || this.Id.Length == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Resets an unsaved category to blank defaults with IsCustom true and drops its texture; a
		/// saved one is left unchanged and false is returned.
		/// </summary>
		public bool ClearIfNew()
		{
			if (this.IsNew())
			{
				Locale = null;
				Border = null;
				Image1 = "";
				Image2 = "";
				Name = null;
				Color1 = "";
				Color2 = "";
				IsCustom = true;
				Sound_SK = null;
				Sound_EN = null;
				isSelected = true;
				this._texture2D = null;
				return true;
			}

			return false;
		}

		public string GetId()
		{
			return Id;
		}

		public bool GetIsCustom()
		{
			return IsCustom;
		}

		/// <summary>
		/// Exposes Name, Color1 and Color2 under those keys; OverwriteConfiguration reads the same
		/// keys and throws if one is missing.
		/// </summary>
		public Dictionary<string, object> GetConfiguration()
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("Name", Name);
			data.Add("Color1", Color1);
			data.Add("Color2", Color2);
			return data;
		}

		public void OverwriteConfiguration(Dictionary<string, object> collection)
		{
			Name = collection["Name"].ToString();
			Color1 = collection["Color1"].ToString();
			Color2 = collection["Color2"].ToString();
		}

		/// <summary>
		/// Layer order is Image1 then Image2, matching Color1 and Color2 in GetColors.
		/// </summary>
		public List<string> GetLayers()
		{
			List<string> layers = new List<string>();
			layers.Add(Image1);
			layers.Add(Image2);

			return layers;
		}

		public string GetBorder()
		{
			return Border;
		}

		public List<string> GetColors()
		{
			List<string> colors = new List<string>();
			colors.Add(Color1);
			colors.Add(Color2);

			return colors;
		}


		/// <summary>
		/// Layer ids start at 1; any other value is ignored.
		/// </summary>
		public void SetLayerColor(int layerId, string hexColor)
		{
			switch (layerId)
			{
				case 1:
					Color1 = hexColor;
					break;
				case 2:
					Color2 = hexColor;
					break;
			}
		}

		public Texture2D GetTexture()
		{
			return _texture2D;
		}

		public void SetTexture(Texture2D texture2D)
		{
			_texture2D = texture2D;
		}

		/// <summary>
		/// Fills Name from the translated Locale only when Name is null.
		/// </summary>
		public static Category GetUpdatedCategory(string categoryId, Category category)
		{
			category.Name = category.Name ?? Injector.Resolve<LocalizationService>().Translate(category.Locale);
			return category;
		}

		public static void Add(Category category)
		{
			_getApp().AddCategory(category);
		}


		public static void Update(Category category)
		{
			_getApp().UpdateCategory(category);
		}

		public static Category Get(string categoryId)
		{
			return _getApp().GetCategoryById(categoryId);
		}

		/// <summary>
		/// Takes an int, so only numeric category ids can be deleted through it.
		/// </summary>
		public static void Delete(int categoryId)
		{
			_getApp().RemoveCategoryById(categoryId.ToString());
		}

		/// <summary>
		/// Resolves App once and reuses it for all categories.
		/// </summary>
		protected static App _getApp()
		{
			_app = _app ?? Injector.Resolve<App>();
			return _app;
		}
	}
}
