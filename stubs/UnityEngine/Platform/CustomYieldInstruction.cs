// Stand-in for UnityEngine.CustomYieldInstruction: a coroutine that yields one waits, frame after
// frame, while keepWaiting is true (it is an IEnumerator whose MoveNext answers keepWaiting).
// WWW derives from it, and so do WaitUntil and WaitWhile.
using System.Collections;

namespace UnityEngine
{
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}
}
