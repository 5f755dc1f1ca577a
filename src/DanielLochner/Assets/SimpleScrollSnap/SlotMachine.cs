/*
 * OnSpin gives each slot in slots its own random upward velocity, from 2500 up to 9999.
 */
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SlotMachine : MonoBehaviour
    {
        [SerializeField] protected SimpleScrollSnap[] slots;


        public void OnSpin()
        {
            foreach (var t in slots)
            {
                t.AddVelocity(Random.Range(2500, 10000)*Vector2.up);
            }
        }
    }
}
