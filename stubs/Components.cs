// Stand-in for the engine's built-in components and assets (namespace UnityEngine): the members
// that the scripts call. There is no renderer, sound or physics engine: art and sounds are blank
// placeholders with a name (and a length), and Engine.Frame advances clip, sound and body time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        float time;
        bool playing;

        public AudioClip clip;

        public bool isPlaying => playing && clip != null && time < clip.length;

        public void Play()
        {
            time = 0;
            playing = clip != null;
        }

        public void Stop() => playing = false;

        internal void Advance(float dt)
        {
            if (isPlaying) time += dt;
        }
    }

    public class AnimationState
    {
        public string name;

        // Whether the clip is playing.
        public bool enabled;

        public float time;

        // A clip lasts 1 s unless the host gives it another length.
        public float length = 1;
    }

    // Any clip name plays.
    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        internal override void Cloned() =>
            states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, length = s.length });

        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState { name = name };

        public IEnumerator<AnimationState> GetEnumerator() => states.Values.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public bool isPlaying => states.Values.Any(s => s.enabled);

        public bool IsPlaying(string name) => this[name].enabled;

        // Starts the clip from 0 unless it is already playing; the others stop.
        public bool Play(string name)
        {
            var state = this[name];
            if (state.enabled) return true;
            foreach (var other in states.Values) other.enabled = false;
            state.time = 0;
            state.enabled = true;
            return true;
        }

        public void CrossFade(string name, float fadeLength) => Play(name);

        internal void Advance(float dt)
        {
            foreach (var state in states.Values.Where(s => s.enabled))
            {
                state.time += dt;
                if (state.time >= state.length)
                {
                    state.time = state.length;
                    state.enabled = false;
                }
            }
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class Light : Behaviour
    {
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    // A sphere round its object's position.
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public Vector3 center = new Vector3(0, 1, 0);

        public bool isGrounded { get; private set; }

        // Moves the transform and stops at the ground; nothing moves while disabled.
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            var start = transform.position;
            var end = start + motion;
            bool above = start.y >= -0.001f;
            if (above && end.y < 0) end.y = 0;
            transform.position = end;
            isGrounded = above && end.y <= 0.001f;
        }
    }

    public class Rigidbody : Component
    {
        bool resting;

        public Vector3 velocity;
        public bool freezeRotation;

        // A force over one 0.02 s physics step on a body of mass 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
            resting = false;
        }

        // Moves under gravity until it rests on the ground.
        internal void Advance(float dt)
        {
            if (resting) return;
            velocity.y -= 9.81f * dt;
            var position = transform.position + velocity * dt;
            if (position.y <= 0)
            {
                position.y = 0;
                velocity = Vector3.zero;
                resting = true;
            }
            transform.position = position;
        }
    }
}
