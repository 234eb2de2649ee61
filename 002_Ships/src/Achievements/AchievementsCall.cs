/*
 * Tracks one achievement's stack count, clamped to a maximum, and caches its done state from an
 * injected predicate. Each change fans out to registered callbacks: the update callbacks receive
 * the new count, and the done callbacks run when the count reaches the maximum. isDirty marks the
 * cache stale after every change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Achievements
{
    /// <summary>
    /// Class that unites Steam and internal achievements
    /// </summary>
    public class AchievementsCall
    {
        /// <summary>
        /// The backend's done test; isDone calls it only when the cache is stale.
        /// </summary>
        private readonly Func<bool> IsDone;
        private readonly int maxStacks;

        private bool _isDone;
        /// <summary>
        /// A local count kept separately from the settings entry; callbacks keep the two in step.
        /// </summary>
        private int currentStacks;

        private readonly List<Action> SetDone = new List<Action>();
        private readonly List<Action<int>> UpdateStats = new List<Action<int>>();

        /// <summary>
        /// Starts as true, so the first isDone read always queries the predicate.
        /// </summary>
        private bool isDirty = true;

        public AchievementsCall(Func<bool> IsDoneFunc, int currentStacksCount, int maxStacks)
        {
            IsDone = IsDoneFunc;
            this.maxStacks = maxStacks;
            currentStacks = currentStacksCount;
        }

        public bool isDone
        {
            get
            {
                if (isDirty)
                {
                    _isDone = IsDone();
                    isDirty = false;
                }

                return _isDone;
            }
        }

        public void AddSetDoneAction(Action action)
        {
            SetDone.Add(action);
        }

        /// <summary>
        /// Removal needs an equal delegate (same method and target), in practice the instance that
        /// was added; otherwise it only logs a warning.
        /// </summary>
        public void RemoveSetDoneAction(Action action)
        {
            if (SetDone.Contains(action))
            {
                SetDone.Remove(action);
            }
            else
            {
                Debug.LogWarning("Try to delete function from SetDone without adding it first");
            }
        }

        public void AddUpdateStatsAction(Action<int> action)
        {
            UpdateStats.Add(action);
        }

        public void RemoveUpdateStatsAction(Action<int> action)
        {
            if (UpdateStats.Contains(action))
            {
                UpdateStats.Remove(action);
            }
            else
            {
                Debug.LogWarning("Try to delete function from UpdateStats without adding it first");
            }
        }

        /// <summary>
        /// Ignored once done, so a completed achievement's count never changes through this path.
        /// </summary>
        public void AddStacks(int stack)
        {
            if (isDone)
            {
                return;
            }

            currentStacks += stack;
            // Example: max 5, current 3, AddStacks(4) gives 7, clamped to 5. A negative amount can
            // lower the count, but never below 0.
            currentStacks = Mathf.Clamp(currentStacks, 0, maxStacks);

            // ToArray iterates a snapshot, so a callback may add or remove callbacks without
            // breaking the loop.
            foreach (Action<int> updateAction in UpdateStats.ToArray())
            {
                updateAction(currentStacks);
            }

            // Done callbacks fire only when the clamped count hits the maximum exactly, after all
            // update callbacks have run.
            if (currentStacks == maxStacks)
            {
                foreach (Action doneAction in SetDone.ToArray())
                {
                    doneAction();
                }
            }

            // Marks the cache stale, so the next isDone read re-queries the backend and sees the
            // new count.
            isDirty = true;
        }

        public void ClearStacks()
        {
            if (isDone)
            {
                return;
            }

            // Resets without running the done callbacks, even when maxStacks is 0.
            currentStacks = 0;
            foreach (Action<int> action in UpdateStats.ToArray())
            {
                action(currentStacks);
            }

            isDirty = true;
        }
    }
}
