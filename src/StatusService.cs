/*
 * Keeps the local login state, email, password hash and token in one UserStatus cached in a static
 * field. It is loaded lazily from status.json in persistent data and written back in full after
 * every change. Passwords are stored as "salt:key" in Base64, using PBKDF2 with a random 16-byte
 * salt. IsPwdValid also accepts a stored value without a colon, and on a match rewrites it in the
 * salted form.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class StatusService
{
    private static UserStatus _userStatus = null;

    public static void SetLoggedIn(bool loggedIn, string email = "", string pwd = "")
    {
        var status = _getUserStatus();
        status.IsLoggedIn = loggedIn;
        // Logging out clears both the email and the stored hash.
        status.Email = loggedIn ? email : "";
        status.Pwd = loggedIn ? _hashPwd(pwd) : "";
        _store();
    }

    public static bool IsLoggedIn()
    {
        return _getUserStatus().IsLoggedIn;
    }

    public static string GetEmail()
    {
        return _getUserStatus().Email;
    }

    public static bool IsPwdValid(string pwd)
    {
        var status = _getUserStatus();
        string stored = status.Pwd ?? "";
        int sep = stored.IndexOf(':');
        // A colon at index 0 or no colon at all skips this branch. An empty salt part is not
        // treated as salted.
        if (sep > 0)
        {
            byte[] salt;
            try
            {
                salt = Convert.FromBase64String(stored.Substring(0, sep));
            }
            catch (FormatException)
            {
                return false;
            }
            // The password is hashed again with the stored salt, so the whole "salt:key" strings
            // can be compared.
            return _fixedTimeEquals(_hashPwd(pwd, salt), stored);
        }
        if (stored == Encoder.Base64Encode(pwd))
        {
            if (stored.Length > 0)
            {
                // A non-empty match is replaced by a salted hash and saved. An empty stored value
                // that matches returns true without being rewritten.
                status.Pwd = _hashPwd(pwd);
                _store();
            }
            return true;
        }
        return false;
    }

    private static string _hashPwd(string pwd, byte[] salt = null)
    {
        if (salt == null)
        {
            salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
        }
        // The parameters are 10000 iterations and a 32-byte key. Changing them makes every
        // existing salted hash fail to verify.
        using (var kdf = new Rfc2898DeriveBytes(pwd, salt, 10000))
        {
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
        }
    }

    private static bool _fixedTimeEquals(string a, string b)
    {
        // A length mismatch returns at once. Equal-length strings are always scanned to the end,
        // with the differences collected in diff.
        if (a.Length != b.Length)
        {
            return false;
        }
        int diff = 0;
        for (int i = 0; i < a.Length; i++)
        {
            diff |= a[i] ^ b[i];
        }
        return diff == 0;
    }

    public static void SetToken(string token)
    {
        _getUserStatus().Token = token;
        _store();
    }

    private static void _load()
    {
        string pathToFile = Path.Combine(Application.persistentDataPath, "status.json");
        if (!File.Exists(pathToFile))
        {
            // With no file yet, a fresh empty status is used. It is written only on the next
            // change.
            _userStatus = new UserStatus();
            return;
        }
        _userStatus = JsonUtility.FromJson<UserStatus>(File.ReadAllText(pathToFile, Encoding.UTF8));
    }

    private static void _store()
    {
        string pathToFile = Path.Combine(Application.persistentDataPath, "status.json");
        string strJson = JsonUtility.ToJson(_getUserStatus());
        File.WriteAllText(pathToFile, strJson);
    }

    private static UserStatus _getUserStatus()
    {
        if (_userStatus == null)
        {
            _load();
        }
        return _userStatus;
    }
}
