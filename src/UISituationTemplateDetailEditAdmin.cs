/*
 * Admin variant of the template detail: it preselects the emotion stored for the template.
 * Confirming stores the picked emotion in App, saves the config and flashes the OK mark for one
 * second.
 */
using System.Collections;

public class UISituationTemplateDetailEditAdmin : UISituationTemplateDetail
{
    public override void Initialize(UISituationTemplateList.TemplateListItem templateItem)
    {
        // The preset runs before base.Initialize, which sets up or re-sets the emotion
        // scroll-snap.
        _GetImageT().Find("EmotionsList").GetComponent<UISituationEmotionListPreset>().PresetEmotion(_GetApp().GetSituationEmotion(templateItem.Template));
        base.Initialize(templateItem);
    }

    public override void ConfirmSelection()
    {
        if (_selectedEmotion == null)
        {
            return;
        }

        _GetApp().SetSituationEmotion(_templateItem.Template, _selectedEmotion.emotion);
        _GetApp().SaveConfig();
        StartCoroutine(ShowOK());
    }

    public override IEnumerator ShowOK()
    {
        _detail.Find("EmotionOK").gameObject.SetActive(true);
        yield return new UnityEngine.WaitForSeconds(1.0f);
        // Unlike the base ShowOK, this version hides the mark again after the wait.
        HideOKFail();
    }
}
