// Stand-in for Unity's coroutines: Coroutine, the yield instructions (WaitForSeconds on game time,
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile) and the scheduler the frame loop runs. A coroutine runs at once to its first
// yield; null, WaitForSeconds and a pending AsyncOperation resume it in a later frame after Update; a
// Coroutine or IEnumerator yielded makes it wait for that one, and it resumes as soon as that ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal enum Wait
	{
		Frame,
		EndOfFrame,
		FixedUpdate,
		Coroutine
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool finished;
		internal bool aborted;
		internal Wait wait;
		internal int serial;
		internal int frame;
		internal double until = -1;
		internal AsyncOperation operation;
		internal Coroutine nested;
		internal List<Coroutine> waiters;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield that keeps the coroutine waiting while keepWaiting is true, checked once a frame.</summary>
	/// <summary>Waits on unscaled time (the frames' real time), which timeScale does not slow.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double m_Until = -1;

		public WaitForSecondsRealtime(float time) { waitTime = time; }

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				if (m_Until < 0)
					m_Until = Time.unscaledTime + waitTime;
				if (Time.unscaledTime < m_Until)
					return true;
				m_Until = -1;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public static partial class Engine
	{
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Resume(Coroutine c)
		{
			while (!c.finished)
			{
				if (c.owner.m_Destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					Stop(c);
					return;
				}
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop(c);
					return;
				}
				if (c.finished)
					return;
				if (!more)
				{
					Finish(c);
					return;
				}
				object current = c.routine.Current;
				c.serial++;
				c.frame = Time.frameCount;
				c.operation = null;
				c.until = -1;
				c.wait = Wait.Frame;
				IEnumerator inner = current as IEnumerator;
				if (inner != null)
				{
					// A yielded IEnumerator runs as a nested coroutine of the same behaviour; one that ends at once does not wait.
					Coroutine child = StartCoroutine(c.owner, inner);
					if (child.aborted)
					{
						Stop(c);
						return;
					}
					if (child.finished)
						continue;
					c.nested = child;
					WaitFor(c, child);
					return;
				}
				if (current is WaitForSeconds)
					c.until = Time.time + ((WaitForSeconds)current).m_Seconds;
				else if (current is WaitForEndOfFrame)
					c.wait = Wait.EndOfFrame;
				else if (current is WaitForFixedUpdate)
					c.wait = Wait.FixedUpdate;
				else if (current is AsyncOperation)
					c.operation = (AsyncOperation)current;
				else if (current is Coroutine && !((Coroutine)current).finished)
					WaitFor(c, (Coroutine)current);
				return;
			}
		}

		static void WaitFor(Coroutine c, Coroutine other)
		{
			c.wait = Wait.Coroutine;
			if (other.waiters == null)
				other.waiters = new List<Coroutine>();
			other.waiters.Add(c);
		}

		/// <summary>A coroutine that ran to its end: those waiting for it go on at once.</summary>
		static void Finish(Coroutine c)
		{
			c.finished = true;
			if (c.waiters == null)
				return;
			foreach (Coroutine w in c.waiters.ToArray())
				if (!w.finished && w.wait == Wait.Coroutine)
					Resume(w);
		}

		/// <summary>A stopped coroutine ends with its nested ones; those waiting for it keep waiting, as in Unity.</summary>
		static void Stop(Coroutine c)
		{
			if (c.finished)
				return;
			c.finished = true;
			c.aborted = true;
			if (c.nested != null)
				Stop(c.nested);
		}

		/// <summary>Resumes the coroutines that were waiting, at this point of the frame, for the given kind of yield.</summary>
		static void ResumeCoroutines(Wait kind)
		{
			List<KeyValuePair<Coroutine, int>> due = new List<KeyValuePair<Coroutine, int>>();
			foreach (Coroutine c in s_Coroutines)
				if (!c.finished && c.wait == kind)
					due.Add(new KeyValuePair<Coroutine, int>(c, c.serial));
			foreach (KeyValuePair<Coroutine, int> entry in due)
			{
				Coroutine c = entry.Key;
				if (c.finished || c.serial != entry.Value)
					continue;
				if (kind == Wait.Frame)
				{
					if (c.frame >= Time.frameCount)
						continue;
					if (c.until >= 0 && Time.time < c.until)
						continue;
					if (c.operation != null && !c.operation.isDone)
						continue;
				}
				Resume(c);
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, owner))
				Stop(routine);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.finished && ReferenceEquals(c.owner, owner) && c.routine == routine)
					Stop(c);
		}

		/// <summary>Stops every coroutine of the behaviour (StopAllCoroutines, and when its object is deactivated or destroyed).</summary>
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			for (int i = 0; i < s_Coroutines.Count; i++)
				if (!s_Coroutines[i].finished && ReferenceEquals(s_Coroutines[i].owner, owner))
					Stop(s_Coroutines[i]);
		}
	}
}
