/*
 * Sets a picker button's state from whether the given symbol or category has recorded sound,
 * recognising the button by its GameObject name. Only buttons named Play or Delete change. Without
 * sound they are disabled with label alpha 0.33; with sound they are enabled at full alpha. Other
 * buttons only record the target. The symbol overload checks Sound and the category overload
 * checks Sound_SK.
 */
using Model.Symbol;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAudioPickerButton : MonoBehaviour
{
    private BaseSymbol _symbol;
    private Category _category;

    private Button _thisButton;
    private string _thisName;

    private UIAudioRecorder _refreshPanel;

    /// <summary>
    /// Each channel is its byte value over 256, e.g. 148/256 ≈ 0.578; only the alpha changes
    /// between states.
    /// </summary>
    private Color _activeColor = new Color(148f / 256f, 157f / 256f, 169f / 256f);
    void Start()
    {
    }

    void Update()
    {
        
    }

    public void Initialize(BaseSymbol symbol)
    {
        _thisName = gameObject.name;
        _thisButton = gameObject.GetComponent<Button>();
        var txt = _thisButton.GetComponentInChildren<Text>();
        Color c = _activeColor;


        // Null and zero length both count as no sound.
        if (symbol.Sound == null || symbol.Sound.Length == 0)
        {
            if (_thisName == "Play" || _thisName == "Delete")
            {
                _thisButton.interactable = false;
                c.a = 0.33f;
                txt.color = c;
            }
        }
        else
        {
            if (_thisName == "Play" || _thisName == "Delete")
            {
                _thisButton.interactable = true;
                c.a = 1f;
                txt.color = c;
            }
        }

        _symbol = symbol;
    }

    public void Initialize(Category category)
    {
        _thisName = gameObject.name;
        _thisButton = gameObject.GetComponent<Button>();
        var txt = _thisButton.GetComponentInChildren<Text>();
        Color c = _activeColor;


        // For a category only Sound_SK is checked.
        if (category.Sound_SK == null || category.Sound_SK.Length == 0)
        {
            if (_thisName == "Play" || _thisName == "Delete")
            {
                _thisButton.interactable = false;
                c.a = 0.33f;
                txt.color = c;
            }
        }
        else
        {
            if (_thisName == "Play" || _thisName == "Delete")
            {
                _thisButton.interactable = true;
                c.a = 1f;
                txt.color = c;
            }
        }

        _category = category;
    }
}
