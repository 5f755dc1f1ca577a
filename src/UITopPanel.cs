using UnityEngine;

public class UITopPanel : MonoBehaviour {

	public float MatchWidthOrHeight = 0.8f;
	private int _counter;
	private int _refreshed;

	// Use this for initialization
	private void Start () {
	}

	// Update is called once per frame
	private void Update () {
	}

	// <summary>
	// Sets the panel active or inactive.
	// </summary>
	// <param name="active">A value of true  the panel and its children are hidden or shown. </param>
	public void SetActive(bool active) {
		// Activate first: BroadcastMessage skips inactive objects, so children only get
		// RefreshContent once the panel is shown.
		gameObject.SetActive(active);

		if (active) {
			UIState uiState = Injector.Resolve<UIState>();
			// Each panel pushes its own width/height match onto the shared canvas scaler whenever
			// it is shown.
			uiState.GetComponent<UICanvasScaler> ().matchWidthOrHeight = MatchWidthOrHeight;

			_counter = 0;
			_refreshed = 0;
			BroadcastMessage("RefreshContent");
		}
	}

	// Gets called whenever the panel receives focus, for instance when a
	// panel on top of it gets closed. 
	public void RefreshContent()
	{
	}
}
