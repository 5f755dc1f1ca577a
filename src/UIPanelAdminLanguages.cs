/*
 * Refresh hands the Language values, in the order Enum.GetValues returns them, to the
 * LanguageButtons one by one. The array therefore needs at least as many entries as the enum has
 * values.
 */
using System;
using UnityEngine;

public class UIPanelAdminLanguages : MonoBehaviour
{
    public GameObject ButtonChangeLanguagePrefab;
    public Transform ContentGO;
    public GameObject[] LanguageButtons;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Refresh()
    {
        var i = 0;
        foreach (Language language in Enum.GetValues(typeof(Language)))
        {
            LanguageButtons[i].GetComponent<UIButtonAdminLanguage>().Initialize(language);
            i++;
        }
    }
}
