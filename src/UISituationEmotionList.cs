/*
 * Fills the scroll-snap emotion list with one item per active emotion, built for the app's gender.
 * Changed records the centred panel and sends its emotion upward as EmotionSelected, so a parent
 * such as UISituation learns the selection.
 */
using UnityEngine;
using DanielLochner.Assets.SimpleScrollSnap;

public class UISituationEmotionList : UIEmotionsList
{
    protected int _currentEmotionIndex = 0;
    protected bool _initialized = false;

	void Start () {
	}


	// Update is called once per frame
	void Update () {
	}

    override public void Initialize(EmotionsGameService.GameLevel gl = null) {

		SimpleScrollSnap simpleScrollSnap = this.gameObject.GetComponent<SimpleScrollSnap>();

		// The child count is read once, and one front panel is removed per child counted, which
		// clears every panel present before refilling.
		if (this.ListContent.transform.childCount > 0) {
			for (int i = 0, count = this.ListContent.transform.childCount; i < count; i++)
			{
				// toto zmaze aj tu testovaci v scene
				simpleScrollSnap.RemoveFromFront();
			}
		}

        foreach (Model.Emotion.Type item in Model.Emotion.Basic.GetActiveEmotions())
        {
            simpleScrollSnap.AddToBack(this.EmotionsListItem);
            // The new panel is last in Panels, so it is set up right after AddToBack.
            this._InitializeItem(simpleScrollSnap.Panels[simpleScrollSnap.Panels.Length - 1], item.ToString());
        }
        this._currentEmotionIndex = simpleScrollSnap.CurrentPanel;

        this.Changed();
        this._initialized = true;
	}

    protected override void _InitializeItem(GameObject listItemGO, string emotionName)
    {
        Model.Emotion.Basic emotion = Model.Emotion.Basic.GetEmotion(this._GetApp().Gender, emotionName);
        listItemGO.GetComponent<UIEmotionItem>().Initialize(emotion, null, true, EmotionsGameService.ArtifactType.MojZastupca);
    }

    /// <summary>
    /// The index is recorded even when there are no panels; the message is sent only when at least
    /// one panel exists.
    /// </summary>
    public virtual void Changed()
    {
		SimpleScrollSnap simpleScrollSnap = this.gameObject.GetComponent<SimpleScrollSnap>();
        int currentIndex = simpleScrollSnap.CurrentPanel;
        this._currentEmotionIndex = currentIndex;
        if (simpleScrollSnap.Panels != null && simpleScrollSnap.Panels.Length > 0) {
            UIEmotionItem selectedItem = simpleScrollSnap.Panels[currentIndex].GetComponent<UIEmotionItem>();
            this.SendMessageUpwards("EmotionSelected", selectedItem.GetEmotion());
        }
    }

    public int GetCurrentIndex()
    {
        return this._currentEmotionIndex;
    }

}
