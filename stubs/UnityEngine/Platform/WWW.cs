// Stand-in for UnityEngine.WWW (obsolete web request). There is no network: a request fails at once
// (isDone, error set, text empty), so a coroutine that yields it goes on in the next frame.
using System;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
		}

		public bool isDone { get { return true; } }
		public string error { get { return "Cannot connect to destination host"; } }
		public string text { get { return ""; } }

		public override bool keepWaiting { get { return !isDone; } }

		public void Dispose() { }
	}
}
