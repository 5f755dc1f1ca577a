/*
 * Toggle for a card's and-marker button: when set, it shows its label on red. When unset, it shows
 * NotSetColor, or hides this component's object when read-only.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICardAndButton : MonoBehaviour
{
    public GameObject ThisButton;

    public Color NotSetColor;

    bool _hasAnd;

    bool _readOnly;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(bool hasAnd = false)
    {
        _hasAnd = hasAnd;

        Text text = ThisButton.GetComponentInChildren<Text>(true);
        Image image = ThisButton.GetComponent<Image>();

        text.gameObject.SetActive(hasAnd);

        if (hasAnd)
            image.color = Color.red;
        else
        {
            // SetRO must be called before Initialize, because read-only mode decides here between
            // hiding and recoloring.
            if (_readOnly)
                gameObject.SetActive(false);
            else
                image.color = NotSetColor;
        }
    }

    public bool HasAnd()
    {
        return _hasAnd;
    }

    public void OnClick()
    {
        if (!_readOnly)
            Initialize(!_hasAnd);
    }

    public void SetRO(bool ro)
    {
        _readOnly = ro;
    }
}
