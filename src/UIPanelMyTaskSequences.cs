/*
 * Subclass of UIPanelTaskSequences whose only addition is an empty Awake.
 */
using UnityEngine;

public class UIPanelMyTaskSequences : UIPanelTaskSequences
{
    void Awake()
    {
    }
}
