// Stand-in for Unity's engine: Object.Instantiate. Copies a hierarchy with its components; the
// scripts' serialized fields (public or [SerializeField]) are copied and references into the
// copied hierarchy are pointed at the copies, as Unity does; then the copies wake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map, true);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}

			copy._activeSelf = false;
			copy.transform.SetParent(parent, false);
			copy.SetActive(source._activeSelf);
			return original is GameObject ? copy : map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, bool root)
		{
			GameObject copy = new GameObject(source.name + (root ? "(Clone)" : ""));
			copy._activeSelf = source._activeSelf;
			RectTransform from = (RectTransform)source.transform;
			RectTransform to = (RectTransform)copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.anchorMin = from.anchorMin;
			to.anchorMax = from.anchorMax;
			to.anchoredPosition = from.anchoredPosition;
			to.sizeDelta = from.sizeDelta;
			to.pivot = from.pivot;
			map[source] = copy;
			map[from] = to;

			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed)
				{
					continue;
				}
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachClone(clone);
				if (c is Behaviour b)
				{
					((Behaviour)clone).enabled = b.enabled;
				}
				map[c] = clone;
			}

			foreach (Transform child in source.transform._children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, false);
				childCopy.transform._parent = copy.transform;
				copy.transform._children.Add(childCopy.transform);
			}
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                    BindingFlags.DeclaredOnly))
				{
					bool copied = engineType || f.DeclaringType.Assembly == typeof(Object).Assembly
						? !f.IsDefined(typeof(NonSerializedAttribute))
						: (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) &&
						  Serializable(f.FieldType);
					// UnityEvent fields are skipped, so the clone keeps whatever its new instance
					// built for them, unlike Unity, which copies their persistent listeners into
					// the clone.
					if (!copied || typeof(UnityEventBase).IsAssignableFrom(f.FieldType) ||
					    typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly)
					{
						continue;
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static bool Serializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) ||
			    type.Assembly == typeof(Object).Assembly)
			{
				return true;
			}
			if (type.IsArray)
			{
				return Serializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(type.GetGenericArguments()[0]);
			}
			return !type.IsInterface && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// An instance of a [Serializable] class comes back as the same reference, so the
			// original and the clone share it, unlike Unity, which gives the clone its own copy of
			// such nested data.
			return value;
		}
	}
}
