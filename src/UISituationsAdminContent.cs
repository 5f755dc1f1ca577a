using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Uses the base admin content behaviour unchanged.
/// </summary>
public class UISituationsAdminContent : UIEmotionsAdminContent
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
