// Stand-in for the Unity engine's Playables (UnityEngine.Playables) and its Timeline package
// (UnityEngine.Timeline): the host builds tracks with clips and graphs with a resolver.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableBehaviour
    {
    }

    public class PlayableAsset : ScriptableObject
    {
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    /// <summary>
    /// Host side: the director that resolves exposed references by name.
    /// </summary>
    public class PlayableDirector : IExposedPropertyTable
    {
        readonly Dictionary<string, Object> references = new Dictionary<string, Object>();

        public void SetReferenceValue(string id, Object value)
        {
            references[id] = value;
        }

        public Object GetReferenceValue(string id, out bool idValid)
        {
            idValid = references.TryGetValue(id, out var value);
            return value;
        }
    }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            // Here a found id whose value is null still falls back to defaultValue. Unity's
            // Resolve returns defaultValue only when there is no resolver or the id is not valid.
            var value = resolver == null || exposedName == null ? null : resolver.GetReferenceValue(exposedName, out _);
            return (value ?? defaultValue) as T;
        }
    }

    public class PlayableGraph
    {
        IExposedPropertyTable resolver;

        public static PlayableGraph Create(IExposedPropertyTable resolver = null)
        {
            return new PlayableGraph { resolver = resolver };
        }

        public IExposedPropertyTable GetResolver()
        {
            return resolver;
        }
    }

    public class Playable
    {
        internal Playable(PlayableBehaviour behaviour)
        {
            Behaviour = behaviour;
        }

        /// <summary>
        /// Host side: the behaviour behind the playable.
        /// </summary>
        public PlayableBehaviour Behaviour { get; }

        public int InputCount { get; private set; }

        public void SetInputCount(int count)
        {
            InputCount = count;
        }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable playable;

        public static ScriptPlayable<T> Create(PlayableGraph graph)
        {
            // The graph is ignored here, unlike Unity, which creates the playable inside that
            // graph.
            return new ScriptPlayable<T> { playable = new Playable(new T()) };
        }

        public void SetInputCount(int count)
        {
            playable.SetInputCount(count);
        }

        public static implicit operator Playable(ScriptPlayable<T> script)
        {
            return script.playable;
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public class TimelineAsset
    {
        public enum MediaType
        {
            Script
        }
    }

    public class TimelineClip
    {
        public Object asset;
        public string displayName;
    }

    public class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips()
        {
            return clips;
        }

        /// <summary>
        /// Host side: adds a clip whose asset is a new T.
        /// </summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // This stub returns null, while Unity's default makes a mixer playable with inputCount
            // inputs in the graph.
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackMediaTypeAttribute : Attribute
    {
        public TrackMediaTypeAttribute(TimelineAsset.MediaType mediaType)
        {
        }
    }
}
