// Stand-in for Unity's assets, built-in components and inspector attributes: state in plain fields, with no
// rendering, physics or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Cubemap : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        public void SetTexture(int nameID, Texture value) { textures[nameID] = value; }
        public Texture GetTexture(int nameID) { return textures.TryGetValue(nameID, out Texture t) ? t : null; }
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public int lightmapIndex = -1;
        public int realtimeLightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource " + name + " plays");
        }
    }

    public class WheelCollider : Component
    {
        /// <summary>
        /// isGrounded is a plain field that scripts may set, unlike Unity, where it is read-only
        /// and physics sets it.
        /// </summary>
        public bool isGrounded;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }
}
