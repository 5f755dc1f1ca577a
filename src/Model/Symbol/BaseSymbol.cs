using System;
using System.Collections.Generic;
using UnityEngine;

namespace Model.Symbol
{
	/// <summary>
	/// Picture card. CategoryId names the category a default card (or one made in the admin area)
	/// is filed under when it is first added; the categories' CategorySymbol maps keep the
	/// membership that is saved.
	/// </summary>
	[Serializable]
	public class BaseSymbol : IDrawable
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
		public string Sound = "";
		public string Sound_SK = "";
		public string CategoryId = "";
		public bool IsSelected = true;

		[SerializeField] private bool _initialized;
		protected Texture2D _texture2D;

		/// <summary>
		/// The category to file the symbol under, once: CategoryId the first time (a default card on
		/// first launch, a card made in the admin area), "" after that, as for the cards loaded from
		/// config.json, which the categories' maps file.
		/// </summary>
		public string Init()
		{
			if (_initialized || CategoryId == null)
			{
				return "";
			}

			_initialized = true;
			return CategoryId;
		}

		public void CopyFrom(BaseSymbol symbol)
		{
			Id = symbol.Id;
			Locale = symbol.Locale;
			Border = symbol.Border;
			Image1 = symbol.Image1;
			Image2 = symbol.Image2;
			Name = symbol.Name;
			Color1 = symbol.Color1;
			Color2 = symbol.Color2;
			IsCustom = symbol.IsCustom;
			Sound = symbol.Sound;
			Sound_SK = symbol.Sound_SK;
			CategoryId = symbol.CategoryId;
			IsSelected = symbol.IsSelected;
			_texture2D = symbol._texture2D;
		}

		public bool GetIsCustom()
		{
			return IsCustom;
		}

		public List<string> GetLayers()
		{
			List<string> layers = new List<string>();
			layers.Add(Image1);
			layers.Add(Image2);

			return layers;
		}

		public List<string> GetColors()
		{
			List<string> colors = new List<string>();
			colors.Add(Color1);
			colors.Add(Color2);

			return colors;
		}

		/// <summary>
		/// Only layers 1 and 2 exist; other ids are ignored.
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
		/// Fills the name from its locale key only when Name is null, and hands back the same
		/// instance.
		/// </summary>
		public static BaseSymbol getUpdatedSymbol(string symbolId, BaseSymbol symbol)
		{
			symbol.Name = symbol.Name ?? Injector.Resolve<LocalizationService>().Translate(symbol.Locale);
			return symbol;
		}
	}
}
