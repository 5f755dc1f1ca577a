/*
 * Stores the login flag, email and token in PlayerPrefs, so they persist between sessions.
 */
using UnityEngine;

public class UserService
{
    public string resetPwdCodeValid = "";
    public string email = "";
    public bool IsUserLoggedIn()
    {
        // The user counts as logged in only if the key exists and holds 1.
        return (PlayerPrefs.HasKey("IsLoggedIn") && PlayerPrefs.GetInt("IsLoggedIn") == 1);
    }

    public void LoginUser(string email, string token)
    {
        PlayerPrefs.SetString("UserEmail", email);
        PlayerPrefs.SetString("UserToken", token);
        PlayerPrefs.SetInt("IsLoggedIn", 1);
    }

    public void LogoutUser()
    {
        // The email is kept on logout. Only the token and the login flag are cleared, and admin
        // mode is turned off.
        PlayerPrefs.SetString("UserToken", "");
        PlayerPrefs.SetInt("IsLoggedIn", 0);
        UIState.SetAdmin(false);
    }
    public string GetToken()
    {
        // A missing key gives an empty string here, and GetEmail works the same way.
        if (!PlayerPrefs.HasKey("UserToken"))
        {
            return "";
        }
        return PlayerPrefs.GetString("UserToken");
    }
    public string GetEmail()
    {
        if (!PlayerPrefs.HasKey("UserEmail"))
        {
            return "";
        }
        return PlayerPrefs.GetString("UserEmail");
    }
}
