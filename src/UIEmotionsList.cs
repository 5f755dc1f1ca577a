/*
 * Builds a list of emotions. Initialize destroys every child of ListContent and then instantiates
 * the prefab once for each active emotion, setting each one up for the App's gender with the
 * shared ButtonClick event as an avatar item. The level argument is not used here, and
 * IsBoardEmpty and DecreaseBoardCountByCount are virtual hooks that by default never report empty
 * and ignore the count.
 */
using UnityEngine;
using UnityEngine.UI;
using Model.Emotion;

public class UIEmotionsList : MonoBehaviour , IRefreshable
{
    public GameObject EmotionsListItem;
    public Transform ListContent;

    public Button.ButtonClickedEvent ButtonClick;
    protected App _app;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public virtual void Initialize(EmotionsGameService.GameLevel gl=null)
    {
        Debug.Log("ui emotions list initialize");
        if (ListContent.transform.childCount > 0)
        {
            // Children are destroyed from the last index down. Unity's Destroy takes effect only
            // after the current frame, so the old items still exist while the new ones are being
            // added.
            for (int i = ListContent.transform.childCount-1; i >= 0; i--)
            {
                Destroy(ListContent.GetChild(i).gameObject);
            }
        }

        foreach (Type t in Basic.GetActiveEmotions())
        {
            GameObject listItem = Instantiate(EmotionsListItem, Vector3.zero, Quaternion.identity, ListContent);
            _InitializeItem(listItem, t.ToString());
        }

    }

    protected virtual void _InitializeItem(GameObject listItemGO, string emotionType)
    {
        Basic e = Basic.GetEmotion(_GetApp().Gender, emotionType);
        // Every item receives the same ButtonClick event, which a UIEmotionListItem invokes on
        // click.
        listItemGO.GetComponent<UIEmotionListItem>().Initialize(e, ButtonClick, false, EmotionsGameService.ArtifactType.MojZastupca);
    }


    public virtual bool IsBoardEmpty()
    {
        return false;
    }

    public virtual void DecreaseBoardCountByCount(int cnt=1)
    {

    }

    public bool RefreshContent()
    {
        Initialize();
        return true;
    }

    public void SetNeedRefresh()
    {
    }

    protected App _GetApp()
    {
        // Resolved on first use and cached per list instance.
        _app = _app ?? Injector.Resolve<App>();
        return _app;
    }

}
