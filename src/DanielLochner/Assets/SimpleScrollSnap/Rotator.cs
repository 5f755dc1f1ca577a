/*
 * Turns the object about its local up axis at rotationSpeed degrees per second, scaled by frame
 * time.
 */
using UnityEngine;
namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class Rotator : MonoBehaviour
    {
        [SerializeField] private float rotationSpeed;

        private void Update()
        {
            transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }
    }
}
