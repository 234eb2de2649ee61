/*
 * Empty act component; Unity adds EmptyWallsMediator alongside it.
 */
using UnityEngine;

namespace Acts
{
    [RequireComponent(typeof(EmptyWallsMediator))]
    public class EmptyWalls : IAct
    {
    }
}
