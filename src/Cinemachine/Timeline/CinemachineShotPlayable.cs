/*
 * Per-clip playable that carries the virtual camera assigned to a shot.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    internal sealed class CinemachineShotPlayable : PlayableBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera;
    }
}
