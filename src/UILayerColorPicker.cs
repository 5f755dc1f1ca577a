/*
 * Fills a container with one button per preset color for a single layer of a drawing. Each button
 * shows that layer drawn in its color. Initialize destroys the old buttons and builds new ones,
 * and each button gets the drawing, the layer number and the redraw callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UILayerColorPicker : MonoBehaviour
{
    public GameObject PrefabButtonColorVariant;
    public Transform Content;
    public int LayerID;

    public void Initialize(IDrawable drawing, Action onDrawCallback)
    {
        foreach (Transform child in Content.transform)
        {
            Destroy(child.gameObject);
        }
        var layers = drawing.GetLayers();
        // LayerID counts from 1, so LayerID 2 needs at least two layers; custom drawings get no
        // color buttons at all.
        if (layers.Count > LayerID - 1 && !drawing.GetIsCustom())
        {
            CreateColorVariants(drawing, layers[LayerID - 1], onDrawCallback);
        }
    }

    private void CreateColorVariants(IDrawable drawing, string layer, Action onDrawCallback)
    {
        var drawingService = Injector.Resolve<DrawingService>();
        var colors = new List<string>{
            "#3F8ECA",
            "#D23E27",
            "#EE8833",
            "#6BE344",
            "#00FFFF",
        };
        foreach (var color in colors)
        {
            var go = Instantiate(PrefabButtonColorVariant, Vector3.zero, Quaternion.identity, Content);
            drawingService.DrawLayer(layer, color, false, go.transform);
            var ui = go.GetComponent<UIButtonColorVariant>();
            ui.Initialize(drawing, LayerID, color, onDrawCallback);
        }
    }
}
