/*
 * Lets the user pick a body part variant by scrolling a SimpleScrollSnap child. On start it moves
 * one panel away and back, likely so the scroller settles on its current panel. Each change sends
 * the body part name and panel index to the UIEmotionItemEdit instance.
 */
using System.Collections;
using UnityEngine;

public class UIEmotionBodyPartEdit : MonoBehaviour, IScreenChangeHandler
{
    public enum Direction { Forward, Backward }
    public Direction InitMoveDirection;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap sss = GetComponentInChildren<DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap>();
        // The direction of the nudge avoids the ends. For Backward, panel 0 nudges forward first.
        // For Forward, panel 4 nudges backward first. Otherwise the nudge goes in the given
        // direction.
        if (InitMoveDirection == Direction.Backward)
        {
            if (sss.CurrentPanel == 0)
            {
                StartCoroutine(ScrollOnInitNext());
            }
            else
            {
                StartCoroutine(ScrollOnInitPrev());
            }
        }
        else
        {
            if (sss.CurrentPanel == 4)
            {
                StartCoroutine(ScrollOnInitPrev());
            }
            else
            {
                StartCoroutine(ScrollOnInitNext());
            }
        }
    }

    void Update()
    {

    }

    public IEnumerator ScrollOnInitNext()
    {
        // The 0.1 s wait delays the nudge until after the first frames. The second move comes 0.05
        // s later and returns to the starting panel.
        yield return new WaitForSeconds(0.1f);
        DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap sss = GetComponentInChildren<DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap>();
        sss.GoToNextPanel();
        yield return new WaitForSeconds(0.05f);
        sss.GoToPreviousPanel();
    }

    public IEnumerator ScrollOnInitPrev()
    {
        yield return new WaitForSeconds(0.1f);
        DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap sss = GetComponentInChildren<DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap>();
        sss.GoToPreviousPanel();
        yield return new WaitForSeconds(0.05f);
        sss.GoToNextPanel();
    }

    public void HandleBodyPartChange()
    {
        DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap sss = GetComponentInChildren<DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap>();
        // The body part key is the GameObject name before its first '-'. A name like "Eyes-Edit"
        // gives "Eyes", and a name with no '-' is used whole.
        UIEmotionItemEdit.GetInstance().SetBPIndex(gameObject.name.Split('-')[0], sss.CurrentPanel);
    }

    public void OnScreenSizeChanged(object message)
    {
        DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap sss = GetComponentInChildren<DanielLochner.Assets.SimpleScrollSnap.SimpleScrollSnap>();
        // Rebuilds the scroll snap layout so its panels match the new screen size.
        sss.ReSetup();
    }
}
