/*
 * Shows a password panel in front of an action; the callback given to Show runs only after
 * StatusService accepts the typed password.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIParentalGate : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance woke last.
    /// </summary>
    public static UIParentalGate Instance;

    [SerializeField] private GameObject panel;
    [SerializeField] private Button backButton;
    [SerializeField] private Button nextButton;
    [SerializeField] private InputField passwordInput;
    [SerializeField] private Text errorText;

    private Action onSuccess;

    void Awake()
    {
        Instance = this;

        // Listeners are removed before adding, so each control has exactly one handler registered
        // from here.
        backButton.onClick.RemoveAllListeners();
        backButton.onClick.AddListener(Hide);

        nextButton.onClick.RemoveAllListeners();
        nextButton.onClick.AddListener(Validate);

        passwordInput.onValueChanged.RemoveAllListeners();
        passwordInput.onValueChanged.AddListener(PwdChanged);
    }

    public void Show(Action onSuccess)
    {
        this.onSuccess = onSuccess;
        passwordInput.text = "";
        errorText.text = "";
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);
        passwordInput.text = "";
        errorText.text = "";
    }

    /// <summary>
    /// Typing clears any earlier error message.
    /// </summary>
    private void PwdChanged(string pwd)
    {
        errorText.text = "";
    }

    private void Validate()
    {
        errorText.text = "";

        // An empty entry is rejected without calling StatusService. Hide runs before the callback,
        // so the panel is already closed when the callback executes.
        if (passwordInput.text.Length > 0 && StatusService.IsPwdValid(passwordInput.text))
        {
            Hide();
            onSuccess();
            return;
        }

        // On failure the panel stays open and shows an error message.
        errorText.text = "Nesprávne heslo. " + Environment.NewLine + " Ak opakovane nejde overiť heslo, odhláste a prihláste sa nanovo.";
    }
}
