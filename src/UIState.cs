/*
 * Switches which top-level panel under this object is visible, chosen by GameObject name, and
 * keeps a static list of admin views to refresh when login status changes. Each Show method passes
 * a fixed name to _showGameObject. That method collects the UITopPanel children once, activates
 * the match and deactivates the rest except two panels that are left alone. Admin status is read
 * and written through StatusService, and SetAdmin then calls RefreshAdmin so every registered view
 * updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIState : MonoBehaviour
{
  public GameObject PanelEditMain;

  /// <summary>
  /// Filled on the first _showGameObject call and then reused, so panels added under this object
  /// later are not seen.
  /// </summary>
  private UITopPanel[] _uiTopPanels;

  /// <summary>
  /// Static, so registrations are shared across instances and outlive this component. Nothing here
  /// removes entries, and registering the same object twice makes it refresh twice.
  /// </summary>
  private static List<IRefreshable> _refreshableAdmins = new List<IRefreshable>();

  public static void RegisterAdminRefresh(IRefreshable refreshable)
  {
    _refreshableAdmins.Add(refreshable);
  }

  public static void RefreshAdmin()
  {
    // Entries are flagged and then refreshed immediately, in registration order. Registering a new
    // entry from inside RefreshContent would change the list during enumeration and throw.
    foreach (var refresh in _refreshableAdmins)
    {
      refresh.SetNeedRefresh();
      refresh.RefreshContent();
    }
  }

  private void Awake()
  {
    Injector.Bind(this);
  }

  // Start is called before the first frame update
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
  
  /// <summary>
  /// Admin status is the same as login status here.
  /// </summary>
  public static bool IsAdmin()
  {
    return StatusService.IsLoggedIn();
  }

  public static string GetEmail()
  {
    return StatusService.GetEmail();
  }

  /// <summary>
  /// Refreshing after the status change means callers never need to trigger admin views themselves.
  /// </summary>
  public static void SetAdmin(bool isAdmin, string email = null, string pwd = null)
  {
    StatusService.SetLoggedIn(isAdmin, email, pwd);
    RefreshAdmin();
  }

  public void ShowMainPanel()
  {
    _showGameObject("PanelMain");
  }

  public void ShowPanelEditMain()
  {
    _showGameObject("PanelEditMain");
  }

  public void ShowPanelSequenceList()
  {
    _showGameObject("PanelSequenceList");
  }

  public void ShowPanelNewTask()
  {
    _showGameObject("PanelNewTask");
  }

  public void ShowPanelEditTask()
  {
    _showGameObject("PanelEditTask");
  }

  public void ShowPanelTaskList()
  {
    _showGameObject("PanelTaskList");
  }

  public void ShowPanelMyTaskList()
  {
    _showGameObject("PanelMyTaskList");
  }

  public void ShowPanelManageCardMenu()
  {
    _showGameObject("PanelManageCardMenu");
  }

  public void ShowPanelCategories()
  {
    _showGameObject("PanelCategories");
  }

  public void ShowPanelCategoryNew()
  {
    _showGameObject("PanelCategoryNew");
  }

  public void ShowPanelCategoryEdit()
  {
    _showGameObject("PanelCategoryEdit");
  }

  public void ShowPanelNewCard()
  {
    _showGameObject("PanelNewCard");
  }

  public void ShowPanelEditCard()
  {
    _showGameObject("PanelEditCard");
  }

  public void ShowPanelSelectCards()
  {
    _showGameObject("PanelSelectCards");
  }

  public void ShowPanelSymbols()
  {
    _showGameObject("PanelSymbols");
  }

  public void ShowPanelSymbolNew()
  {
    _showGameObject("PanelSymbolNew");
  }

  public void ShowPanelSymbolEdit()
  {
    _showGameObject("PanelSymbolEdit");
  }

  public void ShowPanelSettings()
  {
    _showGameObject("PanelSettings");
  }

  public void ShowPanelPrintManage()
  {
    _showGameObject("PanelPrintManage");
  }

  public void ShowPanelPrintShowPrintSize()
  {
    _showGameObject("PanelPrintShowPrintSize");
  }

  public void ShowPanelPrintShowSelected()
  {
    _showGameObject("PanelPrintShowSelected");
  }

  /// <summary>
  /// From here on the strings drop the Panel prefix the method names carry, so they must match the
  /// scene's GameObject names exactly.
  /// </summary>
  public void ShowPanelEmotionsMenu()
  {
    _showGameObject("EmotionsMenu");
  }

  public void ShowPanelEmotionOneInRow()
  {
    _showGameObject("EmotionOneInRow");
  }

  public void ShowPanelSituation()
  {
    _showGameObject("Situation");
  }

  public void ShowPanelSituationTemplatesPanel()
  {
    _showGameObject("SituationTemplatesPanel");
  }

  public void ShowPanelSituationTemplateDetail()
  {
    _showGameObject("SituationTemplateDetail");
  }

  public void ShowPanelEmotionsSetup()
  {
    _showGameObject("EmotionsSetup");
  }

  public void ShowPanelEmotionEdit()
  {
    _showGameObject("EmotionEdit");
  }

  public void ShowPanelLoto()
  {
    _showGameObject("Loto");
  }

  public void ShowPanelPexeso()
  {
    _showGameObject("Pexeso");
  }

  public void ShowPanelEmotionsGame()
  {
    _showGameObject("EmotionsGame");
  }

  public void ShowEmotionsAdmin()
  {
    _showGameObject("EmotionsAdmin");
  }

  public void ShowSituationsAdmin()
  {
    _showGameObject("SituationsAdmin");
  }

  public void ShowEmotionsPickerAdmin()
  {
    _showGameObject("EmotionsPickerAdmin");
  }

  public void ShowSituationTemplatesPickerAdmin()
  {
    _showGameObject("SituationTemplatesPickerAdmin");
  }

  public void ShowSituationTemplateDetailEditAdmin()
  {
    _showGameObject("SituationTemplateDetailEditAdmin");
  }

  public void ShowSituationOneInRow()
  {
    _showGameObject("SituationOneInRow");
  }

  public void ShowPrivacyPolicy()
  {
    // The page opens only if the gate runs the callback.
    UIParentalGate.Instance.Show(() =>
    {
      Application.OpenURL("http://www.app-vendor.example/app-privacy");
    });
  }

  private void _showGameObject(string objectName)
  {
    if (_uiTopPanels == null)
    {
      // Passing true includes inactive children, which is needed because hidden panels are
      // inactive.
      _uiTopPanels = this.GetComponentsInChildren<UITopPanel>(true);
    }
    bool found = false;
    // Names are compared exactly and case-sensitively. With PanelMain, PanelAdmin and
    // PanelTaskList present, showing PanelTaskList activates it, deactivates PanelMain and leaves
    // PanelAdmin as it was.
    foreach (var uiTopPanel in _uiTopPanels)
    {
      if (uiTopPanel.gameObject.name == objectName)
      {
        uiTopPanel.SetActive(true);
        found = true;
      }
      else if (uiTopPanel.gameObject.name != "PanelAdmin" && uiTopPanel.gameObject.name != "PanelAuth")
      {
        uiTopPanel.SetActive(false);
      }
    }

    // An unknown name still deactivates every other panel, leaving only PanelAdmin and PanelAuth
    // untouched, and only logs a warning.
    if (!found)
    {
      Debug.LogWarning("UIState cannot find:" + objectName);
    }
  }
}
