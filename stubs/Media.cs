// Stand-in for the Unity engine's animation, sound, particles, physics body, renderers, camera,
// render settings and textures. Nothing is drawn or heard: clips, sounds and particle systems
// only keep time, with lengths that the host gives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2 }
    public enum PlayMode { StopSameLayer, StopAll }
    public enum ForceMode { VelocityChange }
    public enum TextureFormat { RGB24 }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode = WrapMode.Once;
        public float length { get; }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        internal string _name;
        internal AnimationClip _clip;
        internal bool _playing;
        internal float _time;
        public WrapMode wrapMode;
        public int layer;
        public float speed = 1f;
        public float normalizedTime => _time / _clip.length;
        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    /// <summary>
    /// Clips run at their speed; a Once clip stops and rewinds at its end, a Loop clip runs on.
    /// Play and CrossFade stop the other clips of the same layer; Blend stops none.
    /// </summary>
    public class Animation : Component
    {
        List<AnimationState> _states = new List<AnimationState>();

        public AnimationState this[string name] => _states.Find(s => s._name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.RemoveAll(s => s._name == newName);
            _states.Add(new AnimationState { _name = newName, _clip = clip, wrapMode = clip.wrapMode });
        }

        public void Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        public void Play(string animation, PlayMode mode)
        {
            var state = this[animation];
            if (state == null) return;
            foreach (var other in _states)
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer)) Stop(other);
            state._playing = true;
        }

        /// <summary>
        /// fadeLength is ignored and the clip switches at once, stopping its layer as Play does;
        /// Unity fades the weights over fadeLength.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        /// <summary>
        /// targetWeight is ignored and the clip just starts without stopping others; Unity moves
        /// the clip's weight toward targetWeight over a fade time.
        /// </summary>
        public void Blend(string animation, float targetWeight)
        {
            var state = this[animation];
            if (state != null) state._playing = true;
        }

        public void Stop(string name) { var state = this[name]; if (state != null) Stop(state); }
        static void Stop(AnimationState state) { state._playing = false; state._time = 0; }
        public bool IsPlaying(string name) => this[name]?._playing == true;

        internal override void Tick(float deltaTime)
        {
            foreach (var s in _states.Where(s => s._playing))
            {
                s._time += deltaTime * s.speed;
                if (s.wrapMode != WrapMode.Loop && s._time >= s._clip.length) Stop(s);
            }
        }

        internal override void AfterClone() => _states = _states.ConvertAll(s => s.Copy());
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays until Stop or until its clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool _playing;
        float _time;

        public bool isPlaying => _playing;
        public void Play() { _playing = clip != null; _time = 0; }
        public void Stop() => _playing = false;

        internal override void Tick(float deltaTime)
        {
            if (_playing && (_time += deltaTime) >= clip.length) _playing = false;
        }
    }

    /// <summary>Plays when it comes alive and is alive until its duration has passed.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool enableEmission = true;
        float _time;

        public bool IsAlive(bool withChildren) =>
            _time < duration || withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(false));

        public void Play(bool withChildren)
        {
            foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p._time = 0;
        }

        internal override void OnLive() => _time = 0;
        internal override void Tick(float deltaTime) => _time += deltaTime;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// The velocity changes at once, so a test can read it straight after the call; Unity
        /// applies the force in its next physics step, and this stub never integrates gravity or
        /// moves the body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color color) => _colors[propertyName] = color;
        public Color GetColor(string propertyName) => _colors.TryGetValue(propertyName, out var c) ? c : default;
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480 and can be assigned; Unity reports the real
        /// display or window size and makes these read-only.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public class Texture2D : Object
    {
        readonly int _width, _height;
        readonly byte[] _rgb;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            _width = width;
            _height = height;
            _rgb = new byte[width * height * 3];
        }

        // Nothing renders here, so the screen reads blank (black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < _height; y++)
                Array.Clear(_rgb, ((destY + y) * _width + destX) * 3, Math.Min((int)source.width, _width - destX) * 3);
        }

        /// <summary>
        /// The body is empty because there is no graphics card here; in Unity, Apply uploads the
        /// changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A PNG file of the pixels: 8-bit RGB, rows top first (texture rows are bottom first).</summary>
        public byte[] EncodeToPNG()
        {
            var rows = new MemoryStream();
            using (var z = new ZLibStream(rows, CompressionLevel.Optimal, true))
                for (int y = _height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(_rgb, y * _width * 3, _width * 3);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(_width).Concat(BigEndian(_height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int value) => BitConverter.GetBytes(value).Reverse().ToArray();

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            png.Write(BigEndian(data.Length));
            png.Write(body);
            png.Write(BigEndian((int)Crc32.HashToUInt32(body)));
        }
    }
}
