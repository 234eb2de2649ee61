// Stand-in for UnityEngine.YieldInstruction and UnityEngine.AsyncOperation: what a coroutine can yield
// on, and an operation (a scene or asset load) that completes over frames.
using System;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		Action<AsyncOperation> m_Completed;

		public bool isDone { get; private set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		/// <summary>Called once the operation is done; at once when it already is.</summary>
		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
					value(this);
				else
					m_Completed += value;
			}
			remove { m_Completed -= value; }
		}

		internal void Complete()
		{
			if (isDone)
				return;
			progress = 1f;
			isDone = true;
			if (m_Completed != null)
				m_Completed(this);
		}
	}
}
