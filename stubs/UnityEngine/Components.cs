// Stand-in for the Unity engine, written for this project (not Unity's code): the built-in
// components the game's scripts use. Nothing is drawn or simulated beyond what the scripts read:
// sprites are named blank placeholders, colliders are boxes, sounds only know whether they play,
// and an Animator holds just the states and clip-end events that the host gives it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder for a picture; only its name tells it apart.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Screen and world are the same plane here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Rigidbody2D : Component { }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        internal static bool Ignored(int a, int b) => ignored.Contains((a, b));
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float startedAt = -1;

        public bool isPlaying => startedAt >= 0 && enabled && gameObject.activeInHierarchy && (loop || clip == null || Time.time - startedAt < clip.length);

        public void Play() => startedAt = Time.time;

        public void Stop() => startedAt = -1;

        internal override void EngineEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        internal override void EngineDisable() => Stop();
    }

    public class ParticleSystem : Component
    {
        Color color = Color.white;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) => this.system = system;

            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    /// <summary>Has no clips: the host tells it, per trigger, the state it leads to and the clip-end
    /// event to call by name on this object after a delay. The trigger "" is the entry state, played
    /// whenever the animator is switched on.</summary>
    public class Animator : Behaviour
    {
        sealed class Clip
        {
            public string state, evt;
            public float delay;
        }

        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        string state = "";
        int played;

        /// <summary>Host side: what a trigger leads to.</summary>
        public Animator On(string trigger, string state = null, string evt = null, float delay = 0f)
        {
            clips[trigger] = new Clip { state = state, evt = evt, delay = delay };
            return this;
        }

        public void SetTrigger(string name)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Play(name);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        void Play(string trigger)
        {
            if (!clips.TryGetValue(trigger, out Clip clip))
            {
                return;
            }
            if (clip.state != null)
            {
                state = clip.state;
            }
            int take = ++played;
            if (clip.evt != null)
            {
                Engine.AddTimer(this, clip.delay, null, () =>
                {
                    if (take == played && enabled)
                    {
                        gameObject.SendMessage(clip.evt);
                    }
                });
            }
        }

        internal override void EngineEnable()
        {
            state = "";
            Play("");
        }

        internal override void EngineDisable() => played++;
    }
}
