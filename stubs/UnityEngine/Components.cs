// Stand-in for the Unity engine (UnityEngine): renderers, animator, particles, canvas, camera,
// audio and assets. Nothing is drawn or played; they keep the state the game sets.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = Vector2.one;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Host side: the state that Play last started.
        /// </summary>
        public string CurrentState { get; private set; }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;

        /// <summary>
        /// The first enabled camera on an active GameObject tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.Collect<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The speaker's stand-in: the clip's name as a line of output; as in Unity, no clip plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
