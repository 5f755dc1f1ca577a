/*
 * Serializable login state whose string fields start empty, not null.
 */
using System;
using UnityEngine;

[Serializable]
public class UserStatus
{
    public bool IsLoggedIn;
    public string Token = "";
    public string Email = "";
    public string Pwd = "";
}
