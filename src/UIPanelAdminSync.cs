/*
 * Loads or saves the configuration through ServerApiService, clearing both message texts first and
 * spinning the matching button until a callback arrives. Each success callback stops its own
 * spinner and shows a translated confirmation. Both calls share OnError, so it stops both
 * spinners, shows the error and then opens the admin panel through UIAdminManager.
 */
using System.Net.Mail;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAdminSync : MonoBehaviour
{
    public UIButtonAdminLoadConfig UIButtonAdminLoadConfig;
    public UIButtonAdminSaveConfig UIButtonAdminSaveConfig;

    public Text SuccessText;
    public Text ErrorText;

    void Awake()
    {
        Injector.Bind(this);
    }

    public void Load()
    {
        SuccessText.text = "";
        ErrorText.text = "";

        ServerApiService serverApi = Injector.Resolve<ServerApiService>();
        serverApi.LoadConfig(OnLoad, OnError);

        // Started after the request is issued; OnLoad or OnError stops it.
        UIButtonAdminLoadConfig.StartSpinning();
    }

    public void Save()
    {
        SuccessText.text = "";
        ErrorText.text = "";

        ServerApiService serverApi = Injector.Resolve<ServerApiService>();
        serverApi.SaveConfig(OnSave, OnError);

        UIButtonAdminSaveConfig.StartSpinning();
    }

    private void OnLoad()
    {
        UIButtonAdminLoadConfig.StopSpinning();

        LocalizationService loc = Injector.Resolve<LocalizationService>();
        SuccessText.text = loc.Translate("konfiguracia_nahrata");
    }
    private void OnSave()
    {
        UIButtonAdminSaveConfig.StopSpinning();

        LocalizationService loc = Injector.Resolve<LocalizationService>();
        SuccessText.text = loc.Translate("konfiguracia_ulozena");
    }

    private void OnError(string error)
    {
        UIButtonAdminLoadConfig.StopSpinning();
        UIButtonAdminSaveConfig.StopSpinning();

        ErrorText.text = error;

        UIAdminManager adminManager = Injector.Resolve<UIAdminManager>();
        adminManager.OpenAdminPanel();
    }
}
