/*
 * Mediator for the room view; Awake only sets its view reference and adds no listeners.
 */
using UnityEngine;
using Mgl;

namespace VisualNovelXZenvazo
{
    public class VisualNovelRoomControllerMediator : Mediator
    {
        VisualNovelRoomControllerView view;
        void Awake()
        {
            this.SetComponent(ref view);
        }
    }
}
