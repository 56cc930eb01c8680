// Stand-in for Unity's engine API: MonoBehaviour (Invoke, coroutines, print) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awakeDone, startDone;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return Engine.invokes.Any(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.Methods(GetType(), methodName).FirstOrDefault();
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, method = methodName, routine = routine };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName) { Stop(c => c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
		public void StopAllCoroutines() { Stop(c => true); }
		void Stop(Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && match(c)).ToList())
			{
				c.done = true;
				Engine.coroutines.Remove(c);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal int frame;
		internal float time;
		internal Coroutine waitFor;

		// Runs the routine to its next yield and notes what it waits for.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				frame = Time.frameCount + 1;
				time = y is WaitForSeconds w ? Time.time + w.seconds : 0;
				endOfFrame = y is WaitForEndOfFrame;
				if (endOfFrame)
					frame = Time.frameCount;
				waitFor = y as Coroutine;
				return;
			}
		}
	}
}
