using UnityEngine;

public class UIDialog : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Close()
    {
        // Only hides the panel; it can be shown again later.
        gameObject.SetActive(false);
    }
}
