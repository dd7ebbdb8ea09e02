// Stand-in for the Unity engine (UnityEngine): renderers, the animator, the sound device, UI text and
// the script attributes. The renderer-like parts only record what they are told, or log it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        private Material[] mMaterials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material[] materials
        {
            get => (Material[])mMaterials.Clone();
            set => mMaterials = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1.0f;

        // Recorded by the stand-in: the state last played and the flags set.
        public string StateName { get; private set; } = "";

        public IReadOnlyDictionary<string, bool> Bools => mBools;

        public void SetBool(string name, bool value) => mBools[name] = value;

        public bool GetBool(string name) => mBools.TryGetValue(name, out bool value) && value;

        public void Play(string stateName) => StateName = stateName;
    }

    public class AudioClip : Object
    {
    }

    // The sound device: a sound played is logged.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("SE " + clip.name);
    }

    public enum SystemLanguage
    {
        English,
        Japanese,
    }

    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
