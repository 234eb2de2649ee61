// Stand-in for Steamworks.NET's SteamAPI callback pump and CallResult<T>. An asynchronous Steam call
// computes its answer from the in-memory store at once and hands back a call handle; the answer
// reaches the CallResult set on that handle at the next SteamAPI.RunCallbacks(), which SteamManager
// calls every Update, as Steam answers on a later frame (the callers are written for that).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamAPI
	{
		static ulong s_LastCall;
		static readonly Dictionary<ulong, object> s_Answers = new Dictionary<ulong, object>();
		static readonly List<Action> s_Due = new List<Action>();

		/// <summary>Delivers the answers of the calls whose CallResult was set before this run.</summary>
		public static void RunCallbacks()
		{
			// An answer nobody set a CallResult for is dropped, as Steam drops it.
			s_Answers.Clear();
			Action[] due = s_Due.ToArray();
			s_Due.Clear();
			foreach (Action deliver in due)
			{
				try
				{
					deliver();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		internal static SteamAPICall_t Post(object answer)
		{
			s_LastCall++;
			s_Answers[s_LastCall] = answer;
			return new SteamAPICall_t(s_LastCall);
		}

		internal static void Await<T>(SteamAPICall_t call, Action<T, bool> handler)
		{
			object answer;
			if (!s_Answers.TryGetValue(call.m_SteamAPICall, out answer))
			{
				Debug.LogWarning("Steam: no call " + call.m_SteamAPICall + " is waiting for an answer");
				return;
			}
			s_Answers.Remove(call.m_SteamAPICall);
			// An answer of another type than the CallResult expects arrives as an I/O failure.
			bool failed = !(answer is T);
			T result = failed ? default(T) : (T)answer;
			s_Due.Add(() => handler(result, failed));
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		APIDispatchDelegate m_Func;

		public CallResult(APIDispatchDelegate func = null)
		{
			m_Func = func;
		}

		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
				m_Func = func;
			SteamAPI.Await<T>(hAPICall, (result, failed) =>
			{
				if (m_Func != null)
					m_Func(result, failed);
			});
		}
	}
}
