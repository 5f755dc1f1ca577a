// Stand-in for the scroll-snap plug-in's core class: it keeps the panels (the children of its
// ScrollRect's content) and the index of the current one; moving between panels is at once.
using UnityEngine;
using UnityEngine.UI;

namespace DanielLochner.Assets.SimpleScrollSnap
{
	/// <summary>
	/// Lists the content's children as Panels, with an index into them; GoToPanel ignores an index
	/// outside the children, and AddVelocity moves one panel forward for a positive y and back
	/// otherwise.
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class SimpleScrollSnap : MonoBehaviour
	{
		public int startingPanel;

		public GameObject[] Panels { get; private set; }
		public int CurrentPanel { get; set; }

		public RectTransform Content
		{
			get { return GetComponent<ScrollRect>().content; }
		}

		private void Start()
		{
			Initialize();
		}

		public void Initialize()
		{
			ReSetup();
			CurrentPanel = Mathf.Clamp(startingPanel, 0, System.Math.Max(0, Panels.Length - 1));
		}

		public void ReSetup()
		{
			Panels = new GameObject[Content.childCount];
			for (int i = 0; i < Panels.Length; i++)
			{
				Panels[i] = Content.GetChild(i).gameObject;
			}
		}

		public void GoToPanel(int panelNumber)
		{
			if (panelNumber >= 0 && panelNumber < Content.childCount)
			{
				CurrentPanel = panelNumber;
			}
		}

		public void GoToNextPanel()
		{
			GoToPanel(CurrentPanel + 1);
		}

		public void GoToPreviousPanel()
		{
			GoToPanel(CurrentPanel - 1);
		}

		public void AddToBack(GameObject panel)
		{
			Instantiate(panel, Content);
			ReSetup();
		}

		public void RemoveFromFront()
		{
			if (Content.childCount > 0)
			{
				DestroyImmediate(Content.GetChild(0).gameObject);
				CurrentPanel = System.Math.Max(0, CurrentPanel - 1);
				ReSetup();
			}
		}

		public void AddVelocity(Vector2 velocity)
		{
			GoToPanel(CurrentPanel + (velocity.y > 0f ? 1 : -1));
		}
	}
}
