// Stand-in for the Unity engine, which is not rebuilt: meshes, materials, text, sound and animation
// as plain data. Nothing is drawn; a sound or an animation state played prints one line instead.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>What was last played: the object's own sound, or the clip given.</summary>
        public string played;

        public void Play()
        {
            played = gameObject.name;
            Console.WriteLine($"[sound] {played}");
        }

        public void PlayOneShot(AudioClip clip)
        {
            played = clip.name;
            Console.WriteLine($"[sound] {gameObject.name}: {played}");
        }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine($"[animation] {gameObject.name}: {stateName}");
        }
    }
}
