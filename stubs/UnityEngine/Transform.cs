// Stand-in for Unity's engine (Transform, RectTransform): the hierarchy of objects, their order,
// lookup by name, and the rect values the scripts set and read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (_parent == newParent)
			{
				return;
			}

			// worldPositionStays is ignored, so the local values never change, while Unity adjusts
			// them by default to keep the world position.
			bool wasActive = gameObject.activeInHierarchy;
			_parent?._children.Remove(this);
			_parent = newParent;
			newParent?._children.Add(this);
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive != isActive)
			{
				StandIn.ActiveChanged(gameObject, isActive);
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current._children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(_children).GetEnumerator();
		}

		public int GetSiblingIndex()
		{
			// A root gives 0 here, where Unity gives its index among the scene's root objects.
			return _parent == null ? 0 : _parent._children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (_parent == null)
			{
				return;
			}
			List<Transform> siblings = _parent._children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = Quaternion.AngleAxis(angle, axis) * localRotation;
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>The rect in local space, from the anchors within the parent's rect and sizeDelta.</summary>
		public Rect rect
		{
			get
			{
				Vector2 parentSize = _parent is RectTransform p
					? p.rect.size
					: new Vector2(Screen.width, Screen.height);
				float w = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float h = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - (anchoredPosition - Vector2.Scale(sizeDelta, pivot));
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - (anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot));
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
			}
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float anchor = end ? 1f : 0f;
			anchorMin[axis] = anchor;
			anchorMax[axis] = anchor;
			Vector2 size2 = sizeDelta;
			size2[axis] = size;
			sizeDelta = size2;
			Vector2 pos = anchoredPosition;
			pos[axis] = end ? -inset - size * (1f - pivot[axis]) : inset + size * pivot[axis];
			anchoredPosition = pos;
		}
	}
}
