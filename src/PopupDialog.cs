/*
 * Carries a dialog title and message as public strings with preset defaults.
 */
using UnityEngine;

public class PopupDialog
{
    public string Title = "Title";
    public string Message = "Message";
}
