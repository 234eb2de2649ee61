// Stand-in for UnityEngine.WWW (obsolete web request). There is no network: a request fails at once
// (isDone, error set, text empty), so a coroutine that yields it goes on in the next frame.
using System;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// The answer (a failure) comes in the frame after the request, never in the frame it is made.
		readonly int m_Frame = Time.frameCount;

		public WWW(string url)
		{
		}

		public bool isDone { get { return Time.frameCount > m_Frame; } }
		public string error { get { return "Cannot connect to destination host"; } }
		public string text { get { return ""; } }

		public override bool keepWaiting { get { return !isDone; } }

		public void Dispose() { }
	}
}
