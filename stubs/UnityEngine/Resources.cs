// Stand-in for Unity's engine: Resources (text assets from the build output's Resources folder;
// there is no art, so sprites and clips load as null, as a missing asset does in Unity) and
// JsonUtility (Unity's serializer rules, written over Newtonsoft.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		internal TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); }
		}
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.* beside the build's assemblies; null where it is missing.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset))
			{
				return null;
			}
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
			return file == null ? null : (T)(Object)new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Frees nothing and gives an operation that is already done, while Unity unloads
			// assets over later frames.
			return new AsyncOperation();
		}
	}

	/// <summary>
	/// Unity's rules: public and [SerializeField] fields of [Serializable] types, by their declared
	/// type; no properties, no dictionaries; enums as numbers; a null string is written as "", a
	/// null list as [] and a null object as one with default values; FromJson keeps the field
	/// initialisers where the text lacks a field.
	/// </summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			return obj == null ? "" : WriteObject(obj, obj.GetType()).ToString(Formatting.None);
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return default(T);
			}
			T obj = (T)Activator.CreateInstance(typeof(T), true);
			ReadObject(JObject.Parse(json), obj);
			return obj;
		}

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                    BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly &&
					    Supported(f.FieldType))
					{
						yield return f;
					}
				}
			}
		}

		private static bool Supported(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
			{
				return true;
			}
			Type element = ElementType(type);
			if (element != null)
			{
				return ElementType(element) == null && Supported(element);
			}
			return !type.IsAbstract && !type.IsInterface && !typeof(Object).IsAssignableFrom(type) &&
			       type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static Type ElementType(Type type)
		{
			if (type.IsArray)
			{
				return type.GetElementType();
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return type.GetGenericArguments()[0];
			}
			return null;
		}

		private static JObject WriteObject(object obj, Type type)
		{
			JObject o = new JObject();
			foreach (FieldInfo f in Fields(type))
			{
				o[f.Name] = WriteValue(f.GetValue(obj), f.FieldType);
			}
			return o;
		}

		private static JToken WriteValue(object value, Type type)
		{
			if (type == typeof(string))
			{
				return new JValue((string)value ?? "");
			}
			if (type.IsEnum)
			{
				return new JValue(Convert.ToInt64(value));
			}
			if (type.IsPrimitive)
			{
				return new JValue(value);
			}
			Type element = ElementType(type);
			if (element != null)
			{
				JArray array = new JArray();
				if (value != null)
				{
					foreach (object item in (IEnumerable)value)
					{
						array.Add(WriteValue(item, element));
					}
				}
				return array;
			}
			return WriteObject(value ?? Activator.CreateInstance(type, true), type);
		}

		private static void ReadObject(JObject data, object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (data.TryGetValue(f.Name, out JToken token))
				{
					f.SetValue(obj, ReadValue(token, f.FieldType, f.GetValue(obj)));
				}
			}
		}

		private static object ReadValue(JToken token, Type type, object current)
		{
			if (type.IsEnum)
			{
				return Enum.ToObject(type, token.Type == JTokenType.String ? 0 : token.Value<long>());
			}
			if (type.IsPrimitive || type == typeof(string))
			{
				return token.Type == JTokenType.Null ? current : token.ToObject(type);
			}
			Type element = ElementType(type);
			if (element != null)
			{
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				if (token is JArray array)
				{
					foreach (JToken item in array)
					{
						list.Add(ReadValue(item, element, null));
					}
				}
				if (!type.IsArray)
				{
					return list;
				}
				Array result = Array.CreateInstance(element, list.Count);
				list.CopyTo(result, 0);
				return result;
			}
			object obj = current ?? Activator.CreateInstance(type, true);
			if (token is JObject o)
			{
				ReadObject(o, obj);
			}
			return obj;
		}
	}
}
