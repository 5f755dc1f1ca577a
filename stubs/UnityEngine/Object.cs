// Stand-in for Unity's engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// the object model the app's scripts use, with Awake/OnEnable/OnDisable/OnDestroy run as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		private string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && _destroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Deferred to the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				StandIn.DestroyLater(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
			{
				StandIn.DestroyNow(obj);
			}
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T clone = (T)Cloner.Instantiate(original, parent);
			GameObject go = clone is GameObject g ? g : (clone as Component)?.gameObject;
			if (go != null)
			{
				// Position and rotation are set as local values here, unlike Unity, where this
				// overload takes them in world space.
				go.transform.localPosition = position;
				go.transform.localRotation = rotation;
			}
			return clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return StandIn.LiveObjects()
				.Where(go => go.activeInHierarchy)
				.SelectMany(go => go._components)
				.OfType<T>()
				.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		private Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			// Every GameObject here gets a RectTransform, unlike Unity, where a new GameObject has
			// a plain Transform. Cloner relies on this when it casts each transform to
			// RectTransform.
			_transform = new RectTransform();
			_transform.gameObject = this;
			_components.Add(_transform);
			StandIn.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				return _activeSelf && !_destroyed &&
				       (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
			{
				return;
			}

			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			bool isActive = activeInHierarchy;
			if (wasActive != isActive)
			{
				StandIn.ActiveChanged(this, isActive);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return _transform;
			}

			if (typeof(UI.Graphic).IsAssignableFrom(type) && GetComponent<UI.Graphic>() != null)
			{
				Debug.LogError("Can't add component '" + type.Name + "' to " + name +
				               " because it already has a Graphic");
				return null;
			}

			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}

			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			_components.Add(c);
			if (activeInHierarchy)
			{
				StandIn.Wake(c);
			}
			return c;
		}

		internal void AttachClone(Component c)
		{
			c.gameObject = this;
			_components.Add(c);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c) && !c._destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (go._destroyed || (!includeInactive && !go.activeInHierarchy))
			{
				return;
			}
			found.AddRange(go._components.Where(c => !c._destroyed).OfType<T>());
			foreach (Transform child in go.transform._children.ToArray())
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null)
					{
						return c;
					}
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Messages.Send(this, methodName, value))
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				received |= Messages.Send(t.gameObject, methodName, value);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName, object parameter = null)
		{
			bool received = false;
			foreach (Transform t in GetComponentsInChildren<Transform>())
			{
				received |= Messages.Send(t.gameObject, methodName, parameter);
			}
			if (!received)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			gameObject.SendMessageUpwards(methodName, value);
		}

		public void BroadcastMessage(string methodName, object parameter = null)
		{
			gameObject.BroadcastMessage(methodName, parameter);
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (gameObject.activeInHierarchy && _awoken)
				{
					Messages.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && gameObject.activeInHierarchy; }
		}

		internal bool _awoken;
		internal bool _started;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			return StandIn.StartCoroutine(this, routine);
		}

		/// <summary>Calls the named method after time seconds on the stand-in's clock.</summary>
		public void Invoke(string methodName, float time)
		{
			StandIn.StartCoroutine(this, InvokeLater(methodName, time));
		}

		private IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Messages.Call(this, methodName);
		}
	}

	/// <summary>Finds and calls the engine's messages (Awake, Start, Update...) and SendMessage targets by name.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> _cache =
			new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (_cache.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                     BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
				if (found != null)
				{
					break;
				}
			}
			_cache[key] = found;
			return found;
		}

		internal static bool Call(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name, 0);
			if (m == null)
			{
				return false;
			}
			Invoke(c, m, new object[0]);
			return true;
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb && m.Name == "Start")
				{
					StandIn.StartCoroutine(mb, routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb._destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				MethodInfo m = Find(mb.GetType(), name, 1);
				if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				{
					Invoke(mb, m, new[] { value });
					received = true;
					continue;
				}
				m = Find(mb.GetType(), name, 0);
				if (m != null)
				{
					Invoke(mb, m, new object[0]);
					received = true;
				}
			}
			return received;
		}
	}
}
