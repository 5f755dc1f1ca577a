using UnityEngine;
using UnityEngine.UI;
using Model.Symbol;

public class UICardSequenceItemInsert : UICardSequenceItemEdit
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Left empty on purpose, so tapping the insert slot neither plays audio nor opens a popup.
    /// </summary>
    public override void OnClick()
    {
    }
}
