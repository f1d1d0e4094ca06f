// Stand-in for UnityEngine's built-in components and assets (animation, audio, particles, rendering, camera): plain state, nothing drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }
    public class AudioClip : Object { public float length; }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Material() { }
        /// <summary>
        /// Copies only the color, the texture offset and the name; Unity's copy constructor copies
        /// the shader and all material properties.
        /// </summary>
        public Material(Material source) { color = source.color; mainTextureOffset = source.mainTextureOffset; name = source.name; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int normalsRecalculated;
        /// <summary>
        /// Only counts the calls; Unity computes the mesh's normals from its triangles.
        /// </summary>
        public void RecalculateNormals() { normalsRecalculated++; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public string currentState { get; private set; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public bool IsTriggerSet(string name) { return parameters.TryGetValue(name, out object v) && (v as string) == "trigger"; }
        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void Rebind() { parameters.Clear(); currentState = null; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool ignoreListenerPause;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public float lastOneShotVolume { get; private set; }
        public int oneShots { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; lastOneShotVolume = volumeScale; oneShots++; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Color startColor = Color.white;
        public float emissionRate = 10f;
        readonly EmissionData emissionData = new EmissionData();
        public EmissionModule emission { get { return new EmissionModule(emissionData); } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        internal class EmissionData { internal MinMaxCurve rate = 10f; internal bool enabled = true; }

        public struct EmissionModule
        {
            readonly EmissionData data;
            internal EmissionModule(EmissionData d) { data = d; }
            public MinMaxCurve rateOverTime { get { return data.rate; } set { data.rate = value; } }
            public bool enabled { get { return data.enabled; } set { data.enabled = value; } }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float c) { constant = c; }
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
        }
    }

    public class Light : Behaviour
    {
        public float range = 10f;
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        /// <summary>
        /// A plain field: reading it gives the same instance each time, and changes reach anything
        /// else that holds that Material. Unity's Renderer.material getter makes a copy of the
        /// shared material on first access, so changes through it stay on this renderer.
        /// </summary>
        public Material material = new Material();
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                // Takes the Camera on the object found by tag, even if that camera is disabled,
                // and gives null if the object has none; Unity returns the first enabled Camera
                // tagged MainCamera.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        public void SetAlpha(float a) { alpha = a; }
        public float GetAlpha() { return alpha; }
    }
}
