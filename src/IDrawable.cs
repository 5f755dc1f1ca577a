using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something DrawingService can draw: layers tinted with colours, or a prepared texture.
/// </summary>
public interface IDrawable
{
	List<string> GetColors();

	bool GetIsCustom();

	List<string> GetLayers();

	Texture2D GetTexture();

	void SetTexture(Texture2D texture2D);

	void SetLayerColor(int layerId, string hexColor);
}
