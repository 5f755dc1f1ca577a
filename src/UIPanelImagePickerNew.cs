/*
 * Image picker bound to a UIPanelCardNew; ResetPanel starts a fresh custom card by calling its
 * parameterless Initialize, which replaces the stored card.
 */
using UnityEngine;

public class UIPanelImagePickerNew : UIPanelImagePicker {
    // Use this for initialization
    void Start () {
        _uiPanelCard = PanelCard.GetComponent<UIPanelCardNew>();
        var symbol = _uiPanelCard.GetCard();
        _activateButton(DeleteButton.GetComponent<UnityEngine.UI.Button>(), (symbol.GetTexture() != null));
    }

    // Update is called once per frame
    void Update () {}

    public void ResetPanel() {
        _uiPanelCard = PanelCard.GetComponent<UIPanelCardNew>();
        ((UIPanelCardNew)_uiPanelCard).Initialize();
    }
}
