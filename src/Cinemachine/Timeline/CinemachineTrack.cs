/*
 * Builds the timeline mixer for a track of Cinemachine shot clips bound to a brain. It first
 * renames each clip after the virtual camera its reference resolves to, then returns an empty
 * CinemachineMixer playable.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    /// <summary>
    /// A Track whose clips contain CinemachineShots
    /// </summary>
    [TrackColor(0.53f, 0.0f, 0.08f)]
    [TrackClipType(typeof(CinemachineShot))]
    [TrackBindingType(typeof(CinemachineBrain))]
    [TrackMediaType(TimelineAsset.MediaType.Script)]
    [Serializable]
    public class CinemachineTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            var clips = GetClips();
            var resolver = graph.GetResolver();
            foreach (var clip in clips)
            {
                // The cast throws if a clip's asset is not a CinemachineShot.
                var shot = (CinemachineShot)clip.asset;
                CinemachineVirtualCameraBase cam = shot.VirtualCamera.Resolve(resolver);
                // Clips whose camera reference resolves to null keep their current display name.
                if (cam != null)
                    clip.displayName = cam.Name;
            }
            var mixer = ScriptPlayable<CinemachineMixer>.Create(graph);
            // The mixer gets one input per input slot that Timeline passes in as inputCount.
            mixer.SetInputCount(inputCount);
            return mixer;
        }
    }
}
