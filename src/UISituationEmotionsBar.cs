using UnityEngine;

/// <summary>
/// Holds no behaviour yet; it only gives the bar its own component type.
/// </summary>
public class UISituationEmotionsBar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void Initialize() {

    }

}
