/*
 * A situation emotion list that shows every emotion, not only active ones. It opens on the emotion
 * set by PresetEmotion, so PresetEmotion must be called before Initialize.
 */
using UnityEngine;
using System.Collections;
using DanielLochner.Assets.SimpleScrollSnap;

public class UISituationEmotionListPreset : UISituationEmotionList
{
    protected bool _changed = false;
    /// <summary>
    /// An empty or unmatched preset leaves index 0, which opens the first panel.
    /// </summary>
    protected string _presetEmotion = "";
    protected int _presetEmotionIndex = 0;

    public override void Initialize(EmotionsGameService.GameLevel gl = null) {
        SimpleScrollSnap simpleScrollSnap = this.gameObject.GetComponent<SimpleScrollSnap>();

        if (this.ListContent.transform.childCount > 0) {
            for (int i = 0, count = this.ListContent.transform.childCount; i < count; i++)
            {
                simpleScrollSnap.RemoveFromFront();
            }
        }

        int index = 0;
        this._presetEmotionIndex = 0;
        foreach (Model.Emotion.Type item in Model.Emotion.Basic.GetEmotions())
        {
            simpleScrollSnap.AddToBack(this.EmotionsListItem);
            this._InitializeItem(simpleScrollSnap.Panels[simpleScrollSnap.Panels.Length - 1], item.ToString());
            // Example: a preset matching the third listed emotion sets index 2.
            if (this._presetEmotion == item.ToString()) {
                this._presetEmotionIndex = index;
            }
            index += 1;
        }

        // The list moves to the preset before Changed reads CurrentPanel, so the preset is
        // reported as the selection.
        simpleScrollSnap.CurrentPanel = this._presetEmotionIndex;
        simpleScrollSnap.GoToPanel(this._presetEmotionIndex);

        this._currentEmotionIndex = simpleScrollSnap.CurrentPanel;

        this.Changed();
        // Moves to the same panel again after half a second.
        StartCoroutine(GoToPanel(this._currentEmotionIndex));
        this._initialized = true;
    }

    public System.Collections.IEnumerator GoToPanel(int index)
    {
        yield return new WaitForSeconds(0.5f);
        SimpleScrollSnap simpleScrollSnap = this.gameObject.GetComponent<SimpleScrollSnap>();
        simpleScrollSnap.GoToPanel(index);
    }

    public void PresetEmotion(string emotion) {
        this._presetEmotion = emotion;
    }

    override public void Changed()
    {
        this._changed = true;
        base.Changed();
    }

}
