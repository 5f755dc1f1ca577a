/*
 * Gender selection screen: each click stores "on" or "ona" as the app gender, saves the config and
 * sends GenderChanged up the hierarchy. Initialize broadcasts RefreshContent so the child items
 * redraw their selection, and the App is resolved on first use and cached.
 */
using UnityEngine;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;

public class UIEmotionsSelectGender : MonoBehaviour
{
	private App _app;
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Initialize()
	{
		BroadcastMessage("RefreshContent");
	}
	
	public void ClickBoy()
	{
		_getApp().Gender = "on";
		_getApp().SaveConfig();
		SendMessageUpwards("GenderChanged");
	}
	
	public void ClickGirl()
	{
		_getApp().Gender = "ona";
		_getApp().SaveConfig();
		SendMessageUpwards("GenderChanged");
	}
	
	public void HideSelf()
	{
		gameObject.SetActive(false);
	}
	
	public void ShowSelf()
	{
		gameObject.SetActive(true);
	}
	
	private App _getApp()
	{
		if (_app == null)
		{
			_app = Injector.Resolve<App>();
		}
		return _app;
	}
}
