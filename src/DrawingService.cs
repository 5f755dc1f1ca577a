/*
 * Builds layered UI pictures from a drawing's layer names, colors and optional texture, each layer
 * being an Image stretched over a parent Transform. Draw and DrawSimple first clear the parent,
 * then create new child objects through DrawLayer or DrawTexture. DrawPrepared instead reuses the
 * parent's first two existing children through _setLayer and _setTexturePrepared. Sprites come
 * from a PNG under Application.persistentDataPath, taken from either the custom picture folder or
 * the symbol folder, and symbols fall back to Resources. The first color string tints the layers
 * and the second, when present, tints a separate background object.
 */
using Model;
using System;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DrawingService
{

    /// <summary>
    /// Reuse the first two child images of parent for the first two layers (or put the prepared texture into the second one) and color backgroundImageObject.
    /// </summary>
    /// <param name="drawing">Drawing.</param>
    /// <param name="parent">Parent.</param>
    public void DrawPrepared(IDrawable drawing, Transform parent, GameObject backgroundImageObject)
    {
        // Colors must hold at least one entry and, when there is no texture, layers must hold at
        // least two. The parent must already have two children with an Image, because nothing here
        // creates them.
        var colors = drawing.GetColors();
        var isCustom = drawing.GetIsCustom();
        var layers = drawing.GetLayers();

        // The second color goes to the background; with only one color or no background object,
        // the background is left as it is.
        if (backgroundImageObject != null && colors.Count > 1)
        {
            Color c;
            // The out parameter assigns c whether or not the string parses.
            ColorUtility.TryParseHtmlString(colors[1], out c);
            backgroundImageObject.GetComponent<Image>().color = c;
        }

        var texture = drawing.GetTexture();
        // A texture replaces both layers, but only child 1 is updated, so child 0 keeps whatever
        // sprite it already showed.
        if (texture != null)
        {
            _setTexturePrepared(colors[0], texture, parent);
        }
        else
        {
            // Both reused layers share the first color.
            _setLayer(0, layers[0], colors[0], isCustom, parent);
            _setLayer(1, layers[1], colors[0], isCustom, parent);

        }

    }

    /// <summary>
    /// Draw all layers in reverse order. 
    /// Custom drawings are not drawn.
    /// 
    /// </summary>
    /// <param name="drawing">Drawing. Must have all layers.</param>
    /// <param name="parent">Parent.</param>
    public void Draw(IDrawable drawing, Transform parent)
    {
        // GameObject.Destroy is deferred to the end of the frame, so destroying children while
        // iterating them works, and the old children still exist beside the new ones until then.
        if (parent != null)
        {
            foreach (Transform child in parent)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        var isCustom = drawing.GetIsCustom();
        var layers = drawing.GetLayers();
        // Reverse changes the list returned by GetLayers in place; the colors are reversed with
        // it below, so each layer keeps its own color. If GetLayers returns a shared list, the
        // drawing's own order flips on every call.
        layers.Reverse();

        // For a custom drawing the parent is only cleared and is left empty.
        if (!isCustom)
        {

            var colors = drawing.GetColors();
            colors.Reverse();

            // Each new child is appended as the last sibling, and Unity UI draws later siblings on
            // top, so after the reversal the original first layer ends up on top. Colors must have
            // at least as many entries as layers.
            for (var i = 0; i < layers.Count; i++)
            {
                var layer = layers[i];
                var color = colors[i];
                if (layer != null)
                {
                    // isCustom is always false inside this branch, so every layer loads as a
                    // symbol.
                    this.DrawLayer(layer, color, isCustom, parent);
                }
            }
        }
    }

    /// <summary>
    /// Draw the first two layers. If it's custom drawing, draw its texture or, without texture, its first layer.
    /// </summary>
    /// <param name="drawing">Drawing.</param>
    /// <param name="parent">Parent.</param>
    public void DrawSimple(IDrawable drawing, Transform parent, GameObject backgroundImageObject)
    {
        if (parent != null)
        {
            foreach (Transform child in parent)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        var colors = drawing.GetColors();
        var isCustom = drawing.GetIsCustom();
        var layers = drawing.GetLayers();

        if (backgroundImageObject != null && colors.Count > 1)
        {
            Color c;
            ColorUtility.TryParseHtmlString(colors[1], out c);
            backgroundImageObject.GetComponent<Image>().color = c;
        }

        // The texture is only used for custom drawings; a non-custom drawing that has a texture
        // still draws its two symbol layers.
        var texture = drawing.GetTexture();
        if (!isCustom)
        {
            DrawLayer(layers[0], colors[0], isCustom, parent);
            // A null color keeps the Image's default color and only forces alpha to 1, so the
            // second layer is not tinted.
            DrawLayer(layers[1], null, isCustom, parent);

        }
        else
        {
            if (texture != null)
            {
                string color = colors.Count > 0 ? colors[0] : "";
                this.DrawTexture("image1", color, texture, parent);
                return;
            }

            // With neither a layer nor a color, nothing is drawn. With only a color, DrawLayer
            // gets an empty name, loads no sprite and leaves a plain colored rectangle.
            if (layers.Count > 0 || colors.Count > 0)
            {
                string color = colors.Count > 0? colors[0] : "";
                var layerName = layers.Count > 0 ? layers[0] : "";
                DrawLayer(layerName, color, isCustom, parent);
            }
        }
    }

    public void DrawTexture(string name, string hexColor, Texture2D texture2d, Transform parent)
    {
        // Adds one more child on each call; DrawSimple clears the parent before calling it.
        var gameObject = new GameObject(name);
        // Setting transform.parent keeps the world transform, so the scale and offsets are reset
        // below to make the object fill the parent exactly.
        gameObject.transform.parent = parent;
        var rectTransform = gameObject.AddComponent<RectTransform>();
        rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
        rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
        rectTransform.offsetMin = new Vector2(0.0f, 0.0f);
        rectTransform.offsetMax = new Vector2(0.0f, 0.0f);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);

        Image image = gameObject.AddComponent<Image>();
        // The sprite covers the whole texture with a centered pivot at 100 pixels per unit, and
        // preserveAspect fits it inside the stretched rectangle.
        image.sprite = Sprite.Create(texture2d, new Rect(0.0f, 0.0f, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f), 100.0f);
        image.preserveAspect = true;

        // With a color string, the out parameter replaces the Image's color entirely; with null,
        // the existing color is kept and only made fully opaque.
        var color = image.color;
        if (hexColor != null)
        {
            ColorUtility.TryParseHtmlString(hexColor, out color);
        }
        else
        {

            color.a = 1.0f;
        }

        image.color = color;

    }

    /// <summary>
    /// Example: pictureName "a" gives persistentDataPath/custom/Picture/a.png. Creating the
    /// directory does nothing when it already exists.
    /// </summary>
    public static string GetCustomPicturePath(string pictureName, bool createDirIfNotExists = false)
    {
        var path = System.IO.Path.Combine(Application.persistentDataPath, "custom", "Picture", pictureName + ".png");
        if (createDirIfNotExists)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        }
        return path;
    }

    /// <summary>
    /// Names the same file that DrawLayer and _setLayer build inline with '/' separators.
    /// </summary>
    public static string GetSymbolPath(string symbolName)
    {
        var path = Path.Combine(Application.persistentDataPath, "assets", "Symbols", symbolName  + ".png");
        return path;
    }

    public void DrawLayer(string layer, string hexColor, bool isCustom, Transform parent)
    {
        // The layer name becomes the GameObject name. On the custom path the name must not be
        // null, because its Length is read.
        var gameObject = new GameObject(layer);

		gameObject.transform.parent = parent;
		var rectTransform = gameObject.AddComponent<RectTransform>();
        rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
        rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
        rectTransform.offsetMin = new Vector2(0.0f, 0.0f);
        rectTransform.offsetMax = new Vector2(0.0f, 0.0f);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);

        Image image = gameObject.AddComponent<Image>();

        if (isCustom)
        {
            if (layer.Length > 0)
            {
                // Passing true creates the custom picture folder as a side effect, even when the
                // file then turns out to be missing. A missing file leaves the sprite null, which
                // shows a plain colored rectangle.
                var texturePath = GetCustomPicturePath(layer, true);
                if (File.Exists(texturePath))
                {
                    image.sprite = TextureSprite.LoadSpriteFromPath(texturePath);
                }
            }
        }
        else
        {
            //try assets first
            if (File.Exists(Application.persistentDataPath + "/assets/Symbols/" + layer + ".png"))
            {
                
                // A symbol file under persistentDataPath wins over a Resources sprite of the same
                // name; Resources.Load returns null when neither exists.
                image.sprite = TextureSprite.LoadSpriteFromPath(Application.persistentDataPath + "/assets/Symbols/" + layer + ".png");

            }
            else
            {
                //relative path in resource
                image.sprite = Resources.Load<Sprite>("Symbols/" + layer);
            }

        }

        image.preserveAspect = true;

        var color = image.color;
        if (hexColor != null)
        {
            ColorUtility.TryParseHtmlString(hexColor, out color);
        }
        else
        {

            color.a = 1.0f;
        }

        image.color = color;
    }

    private void _setLayer(int layerIndex, string layer, string hexColor, bool isCustom, Transform parent)
    {
        // Reuses the existing child at layerIndex instead of creating one, so the parent keeps its
        // children and their order.
        var image = parent.GetChild(layerIndex).gameObject.GetComponent<Image>();

        if (isCustom)
        {
            //relative path in user dir
            if (layer != null && layer.Length > 0)
            {
                // Loads from the custom picture path directly; a null or empty name clears the
                // sprite instead.
                image.sprite = TextureSprite.LoadSpriteFromPath(GetCustomPicturePath(layer));
            }
            else
            {
                image.sprite = null;
            }
        }
        else
        {
            if (File.Exists(Application.persistentDataPath + "/assets/Symbols/" + layer + ".png"))
            {
                image.sprite = TextureSprite.LoadSpriteFromPath(Application.persistentDataPath + "/assets/Symbols/" + layer + ".png");

            }
            else
            {
                //relative path in resource
                image.sprite = Resources.Load<Sprite>("Symbols/" + layer);
            }
        }
        
        image.preserveAspect = true;

        var color = image.color;
        if (hexColor != null)
        {
            ColorUtility.TryParseHtmlString(hexColor, out color);
        }
        else
        {

            color.a = 1.0f;
        }
        
		image.color = color;
	}

    /// <summary>
    /// Always targets child 1, the second of the two children that DrawPrepared reuses.
    /// </summary>
    public void _setTexturePrepared(string hexColor, Texture2D texture2d, Transform parent)
    {
        var image = parent.GetChild(1).gameObject.GetComponent<Image>();

        image.sprite = Sprite.Create(texture2d, new Rect(0.0f, 0.0f, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f), 100.0f);
        image.preserveAspect = true;

        var color = image.color;
        if (hexColor != null)
        {
            ColorUtility.TryParseHtmlString(hexColor, out color);
        }
        else
        {

            color.a = 1.0f;
        }

        image.color = color;
    }

}
