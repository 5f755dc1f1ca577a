// Stand-in for Unity's engine: its UI (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour,
// UnityEngine.Events). The components hold the values the scripts set and read; setting a
// Toggle's isOn, an InputField's text or a Dropdown's value raises its onValueChanged, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// Holds only listeners added in code; unlike Unity, there are no persistent listeners set
		/// up in the inspector.
		/// </summary>
		private readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			_listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in _listeners.ToArray())
			{
				call();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			_listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			_listeners.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in _listeners.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Start()
		{
		}

		protected virtual void OnRectTransformDimensionsChange()
		{
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	/// <summary>Measures nothing: there is no renderer, so best fit reports the text's own size.</summary>
	public class TextGenerator
	{
		internal Text _text;

		public int fontSizeUsedForBestFit
		{
			get { return _text.fontSize; }
		}
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public bool resizeTextForBestFit;

		public TextGenerator cachedTextGenerator
		{
			get { return new TextGenerator { _text = this }; }
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public bool preserveAspect;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color selectedColor;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock
		{
			normalColor = Color.white,
			selectedColor = Color.white
		};

		/// <summary>
		/// Does nothing in this stub, while Unity makes this the EventSystem's selected object.
		/// </summary>
		public virtual void Select()
		{
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool _isOn;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn != value)
				{
					_isOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string _text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return _text; }
			set
			{
				string v = value ?? "";
				if (_text != v)
				{
					_text = v;
					onValueChanged.Invoke(v);
				}
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		private int _value;
		public Text captionText;
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();

		public int value
		{
			get { return _value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (_value != v)
				{
					_value = v;
					if (captionText != null)
					{
						captionText.text = options[v].text;
					}
					onValueChanged.Invoke(v);
				}
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public float scrollSensitivity = 1f;
		/// <summary>
		/// A plain field here: setting it moves no content, unlike Unity, where it scrolls the
		/// content.
		/// </summary>
		public float horizontalNormalizedPosition;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		protected RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight;
	}
}
