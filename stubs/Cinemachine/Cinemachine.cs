// Replacement for the parts of Cinemachine, the camera package, that its vendored files in src/
// use: vector helpers with real math, the camera types, and the Timeline shot and mixer.
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine
{
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public string Name
        {
            get { return name; }
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
    }
}

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        const float Epsilon = 0.0001f;

        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
        }

        public static bool AlmostZero(this Vector3 v)
        {
            return v.sqrMagnitude < Epsilon * Epsilon;
        }

        /// <summary>
        /// The angle in degrees, negative when turning from "from" to "to" goes clockwise about
        /// refNormal.
        /// </summary>
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 refNormal)
        {
            float angle = Vector3.Angle(from, to);
            return Vector3.Dot(Vector3.Cross(from, to), refNormal) < 0f ? -angle : angle;
        }
    }
}

namespace Cinemachine.Timeline
{
    public sealed class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;
    }

    public sealed class CinemachineMixer : PlayableBehaviour
    {
    }
}
