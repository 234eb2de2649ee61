/*
 * Other code calls this view to switch novels and queue branches. SetNovel and AddBranchInQueue
 * only dispatch signals that VisualNovelControllerMediator handles, and the view also keeps the
 * created command components and the current novel data.
 */
using UnityEngine;
using System.Collections.Generic;
using Mgl;

namespace VisualNovelXZenvazo
{
    [RequireComponent(typeof(VisualNovelControllerMediator))]
    public class VisualNovelControllerView : MonoBehaviour
    {
        public List<VisualNovelCommand> commands = new List<VisualNovelCommand>();

        public Signal<int> AddBranchInQueueSignal = new Signal<int>();

        public Signal<int> SetNovelSignal = new Signal<int>();

        public NovelData settings;

        public void SetNovel(int num)
        {
            SetNovelSignal.Dispatch(num);
        }
        
        public void AddBranchInQueue(int branchNum)
        {
            AddBranchInQueueSignal.Dispatch(branchNum);
        }
    }
}
