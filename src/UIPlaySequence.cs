/*
 * Holds a SequenceContent reference and exposes a PlaySequence method whose body has no
 * statements.
 */
using UnityEngine;

public class UIPlaySequence : MonoBehaviour
{
    public GameObject SequenceContent;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void PlaySequence()
    {
    } 
}
