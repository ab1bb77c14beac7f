using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// Normally, if you take the Slerp between two quaternions that differ only in roll,
        /// you will see the roll angle change between the values at the endpoints.
        /// This function takes an up vector as a reference, and eliminates any spurious roll
        /// from the result.
        /// </summary>
        /// <param name="up">Reference up direction</param>
        /// <returns>Interpolation between A and B, without spurious roll</returns>
        public static Quaternion SlerpWithReferenceUp(Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            Vector3 fA = qA * Vector3.forward;
            Vector3 fB = qB * Vector3.forward;

            // Flattening the forward vectors onto the plane normal to up gives each rotation's
            // heading.
            Vector3 fARot = fA.ProjectOntoPlane(up);
            Vector3 fBRot = fB.ProjectOntoPlane(up);

            // A forward parallel to up has no heading, so plain Slerp is used and roll may appear.
            if (fARot.AlmostZero() || fBRot.AlmostZero())
                return Quaternion.Slerp(qA, qB, t);

            // Both rotations are expressed relative to A's heading frame, so their euler angles
            // are pitch, yaw and roll about up.
            Quaternion baseRot = Quaternion.LookRotation(fARot, up);
            Quaternion qARelative = Quaternion.Inverse(baseRot) * qA;
            Quaternion qBRelative = Quaternion.Inverse(baseRot) * qB;

            Vector3 euler1 = qARelative.eulerAngles;
            Vector3 euler2 = qBRelative.eulerAngles;
            // LerpAngle takes the short way round: 350 to 10 passes through 0, not 180.
            Vector3 eulerInterp = new Vector3(
                Mathf.LerpAngle(euler1.x, euler2.x, t),
                Mathf.LerpAngle(euler1.y, euler2.y, t),
                Mathf.LerpAngle(euler1.z, euler2.z, t));
            return baseRot * Quaternion.Euler(eulerInterp);
        }

        /// <summary>
        /// Returns a properly normalized quaternion
        /// </summary>
        public static Quaternion Normalized(this Quaternion q)
        {
            var r = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(r.x, r.y, r.z, r.w);
        }
		

        /// <summary>
        /// Returns the euler angles that need to be applied to a camera
        /// in order to align it with the given target direction
        /// </summary>
        /// <param name="orient">The camera's starting orientation</param>
        /// <param name="lookAtDir">The target</param>
        /// <param name="worldUp">Which way is up, in world space</param>
        public static Vector2 GetCameraRotationToTarget(
            this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // In local space
            if (lookAtDir.AlmostZero())
                return Vector2.zero;

            // The inverse of orient brings worldUp and lookAtDir into the camera's own frame.
            Quaternion localToWorld = Quaternion.Inverse(orient);
            Vector3 up = localToWorld * worldUp;
            lookAtDir = localToWorld * lookAtDir;
            float heading = 0;

            // A target along up leaves heading at 0, so only pitch turns the camera.
            Vector3 targetHeadingVector = lookAtDir.ProjectOntoPlane(up);
            if (!targetHeadingVector.AlmostZero())
            {
                Vector3 cameraHeadingVector = Vector3.forward.ProjectOntoPlane(up);
                if (cameraHeadingVector.AlmostZero())
                {
                    if (Vector3.Dot(cameraHeadingVector, up) > 0)
                        cameraHeadingVector = Vector3.down.ProjectOntoPlane(up);
                    else
                        cameraHeadingVector = Vector3.up.ProjectOntoPlane(up);
                }
                heading = UnityVectorExtensions.SignedAngle(cameraHeadingVector, targetHeadingVector, up);
            }
            // Pitch is measured about the right axis after the heading turn, so the two angles are
            // independent.
            Quaternion q = Quaternion.AngleAxis(heading, up);

            float pitch = UnityVectorExtensions.SignedAngle(
                q * Vector3.forward, lookAtDir, q * Vector3.right);
            // Degrees, as x = pitch and y = heading, the layout ApplyCameraRotation expects.
            return new Vector2(pitch, heading);
        }

        /// <summary>
        /// Applies rot to the given orient, from local space
        /// </summary>
        /// <param name="orient">Local space</param>
        /// <param name="rot">Pitch, heading are in degrees</param>
        /// <param name="worldUp">Which way is up, in world space</param>
        public static Quaternion ApplyCameraRotation(
            this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            Quaternion pitch = Quaternion.AngleAxis(rot.x, Vector3.right);
            // Heading multiplies on the left (world axis), pitch on the right (local axis);
            // swapping them would tilt the yaw axis.
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * pitch;
        }
    }
}
