// Stand-in for Unity's engine: its player loop. Not part of Unity's API: the example and the tests
// use it to run frames (Start, Update, coroutines, end of frame, deferred Destroy) on the
// stand-in's clock, and to reset the engine's state between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _waitingOn;
		internal float _resumeAt;
		internal bool _done;
	}

	public static class StandIn
	{
		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _toDestroy = new List<Object>();

		/// <summary>Exceptions the engine caught in callbacks and coroutines (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Seconds the clock moves on each frame.</summary>
		public static float FrameTime = 0.05f;

		/// <summary>Forgets every object, coroutine and setting kept by the stand-in.</summary>
		public static void Reset()
		{
			_objects.Clear();
			_coroutines.Clear();
			_toDestroy.Clear();
			Exceptions.Clear();
			Time.time = 0f;
			Debug.unityLogger.logEnabled = true;
			Application.Reset();
			PlayerPrefs.Reset();
			Microphone.Reset();
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			foreach (MonoBehaviour mb in Behaviours().Where(b => !b._started && b._awoken).ToArray())
			{
				if (mb.isActiveAndEnabled && !mb._destroyed)
				{
					mb._started = true;
					Messages.Call(mb, "Start");
				}
			}

			foreach (MonoBehaviour mb in Behaviours().Where(b => b._started).ToArray())
			{
				if (mb.isActiveAndEnabled && !mb._destroyed)
				{
					Messages.Call(mb, "Update");
				}
			}

			StepCoroutines(false);
			StepCoroutines(true);

			foreach (Object o in _toDestroy.ToArray())
			{
				DestroyNow(o);
			}
			_toDestroy.Clear();

			// The clock moves a fixed step each frame, whatever real time passed, unlike Unity's
			// Time.time.
			Time.time += FrameTime;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		/// <summary>Runs frames until the condition holds; frames wait a little real time for network replies.</summary>
		public static bool RunUntil(Func<bool> condition, float realSeconds = 10f)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
			while (!condition())
			{
				if (DateTime.UtcNow > end)
				{
					return false;
				}
				Frame();
				Thread.Sleep(2);
			}
			return true;
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			return _objects.Where(o => !o._destroyed).ToArray();
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			return LiveObjects().SelectMany(o => o._components).OfType<MonoBehaviour>();
		}

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		internal static void Wake(Component c)
		{
			if (c is Behaviour b)
			{
				if (!b._awoken)
				{
					b._awoken = true;
					Messages.Call(b, "Awake");
				}
				if (b.enabled && b.gameObject.activeInHierarchy && !b._destroyed)
				{
					Messages.Call(b, "OnEnable");
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go._components.ToArray())
			{
				if (active)
				{
					Wake(c);
				}
				else if (c is Behaviour b && b._awoken && b.enabled)
				{
					Messages.Call(b, "OnDisable");
					StopCoroutines(b as MonoBehaviour);
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				if (child.gameObject._activeSelf)
				{
					ActiveChanged(child.gameObject, active);
				}
			}
		}

		internal static void DestroyLater(Object obj)
		{
			if (!_toDestroy.Contains(obj))
			{
				_toDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				Transform[] tree = go.transform.GetComponentsInChildren<Transform>(true);
				foreach (Component c in go.GetComponentsInChildren<Component>(true))
				{
					DestroyComponent(c);
				}
				foreach (Transform t in tree)
				{
					t.gameObject._destroyed = true;
				}
				go.transform._parent?._children.Remove(go.transform);
				go.transform._parent = null;
				_objects.RemoveAll(o => o._destroyed);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject._components.Remove(c);
			}
			else
			{
				obj._destroyed = true;
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b._awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Messages.Call(b, "OnDisable");
				}
				Messages.Call(b, "OnDestroy");
				StopCoroutines(b as MonoBehaviour);
			}
			c._destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { _owner = owner };
			c._stack.Push(routine);
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			if (owner == null)
			{
				return;
			}
			foreach (Coroutine c in _coroutines.Where(c => ReferenceEquals(c._owner, owner)))
			{
				c._done = true;
			}
		}

		private static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c._done || (c._waitingOn is WaitForEndOfFrame) != endOfFrame || !Ready(c))
				{
					continue;
				}
				Step(c);
			}
			_coroutines.RemoveAll(c => c._done);
		}

		private static bool Ready(Coroutine c)
		{
			switch (c._waitingOn)
			{
				case WaitForSeconds _:
					return Time.time + 1e-4f >= c._resumeAt;
				case Coroutine other:
					return other._done;
				case AsyncOperation op:
					return op.isDone;
				default:
					return true;
			}
		}

		private static void Step(Coroutine c)
		{
			while (!c._done)
			{
				IEnumerator top = c._stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c._done = true;
					return;
				}

				if (!moved)
				{
					c._stack.Pop();
					if (c._stack.Count == 0)
					{
						c._done = true;
					}
					continue;
				}

				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					c._stack.Push(nested);
					continue;
				}

				c._waitingOn = yielded;
				if (yielded is WaitForSeconds wait)
				{
					c._resumeAt = Time.time + wait._seconds;
				}
				return;
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone
		{
			// Always done at once in this stub, while Unity's operations finish over later frames.
			get { return true; }
		}
	}
}
