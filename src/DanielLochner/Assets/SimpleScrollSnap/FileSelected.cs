/*
 * Each frame sets this Text to white while the parent's Toggle is on, and to black otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class FileSelected : MonoBehaviour
    {
        private void Update()
        {
            if (transform.parent.GetComponent<Toggle>().isOn)
            {
                GetComponent<Text>().color = Color.white;
            }
            else
            {
                GetComponent<Text>().color = Color.black;
            }
                
        }
    }
}
