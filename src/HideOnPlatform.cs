/*
 * In Awake, deactivates this GameObject if the running platform matches any entry in Platforms.
 */
using UnityEngine;

public class HideOnPlatform : MonoBehaviour {

	public RuntimePlatform[] Platforms;
	// Use this for initialization
	private void Awake () {
		foreach (RuntimePlatform entry in Platforms) {
			if (Application.platform == entry) {
				gameObject.SetActive(false);
			}
		}
	}
}
