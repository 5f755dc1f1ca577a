using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Represents a Button with Spinning effect
/// </summary>
public class UIButtonAdminSpin : MonoBehaviour
{
    public GameObject Spin;
    public GameObject HideTarget;
    public float SpinSpeed = 1.0f;

    /// <summary>
    /// Starts the spinning
    /// </summary>
    public void StartSpinning()
    {
        // Disabling the button blocks repeat clicks until StopSpinning runs.
        GetComponent<Button>().interactable = false;
        Spin.SetActive(true);
        HideTarget.SetActive(false);
    }

    /// <summary>
    /// Stops the spinning
    /// </summary>
    public void StopSpinning()
    {
        GetComponent<Button>().interactable = true;
        Spin.SetActive(false);
        HideTarget.SetActive(true);
    }

    /// <summary>
    /// Called on instance start.
    /// </summary>
    private void Start()
    {
        Spin.SetActive(false);
    }

    /// <summary>
    /// Called on each frame update.
    /// </summary>
    private void Update()
    {
        // Rotates by SpinSpeed degrees per frame, so speed depends on frame rate.
        Spin.transform.Rotate(Vector3.forward, SpinSpeed);
    }
}
