/*
 * Only holds references to the register, login, logout and reset button objects.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class UIPanelAuthDefault : MonoBehaviour
{
    public GameObject ButtonRegister;
    public GameObject ButtonLogin;
    public GameObject ButtonLogout;
    public GameObject ButtonReset;

    void Start()
    {

    }

    void Update()
    {

    }
}
