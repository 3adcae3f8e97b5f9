// Stand-in for Unity's engine: only the members the mod calls. Objects live in memory, and
// textures hold real pixels, row by row from the bottom left.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only a null check here, while Unity's operator also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
        /// <summary>Copies the object, its child objects and its components' data; assets stay shared.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, the copy keeps the original's name without "(Clone)", and no Awake
            // runs on the copied components.
            GameObject copy = (GameObject)original.MemberwiseClone();
            copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
            copy.children = original.children.Select(Instantiate).ToList();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); }
        public Transform transform => (Transform)components[0];
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>Calls the new component's Awake, as Unity does.</summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        /// <summary>This object's components, then those of every object below it.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Unlike Unity, the object is only appended to the new parent's children and stays in any
        /// former parent's list.
        /// </summary>
        public void SetParent(Transform parent) => parent.gameObject.children.Add(gameObject);
    }

    public class MonoBehaviour : Component { }
    public class ScriptableObject : Object { }
    public class ParticleSystem : Component { }
    public class AudioSource : Component { }
    public class AudioClip : Object { }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Renderer : Component
    {
        Material[] materials = new Material[0];
        /// <summary>Gets and sets copies of the array, as Unity does.</summary>
        public Material[] sharedMaterials { get => (Material[])materials.Clone(); set => materials = (Material[])value.Clone(); }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public enum TextureFormat { RGBA32 }
    public enum RenderTextureFormat { ARGB32 }
    public enum TextureWrapMode { Repeat }
    public enum FilterMode { Bilinear }

    public class Texture : Object
    {
        public int width, height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode;
        internal Color[] pixels;
        internal Texture(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { }
        /// <summary>Copies a rectangle of RenderTexture.active to the given place.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < source.height; ++y)
                for (int x = 0; x < source.width; ++x)
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
        }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        /// <summary>
        /// Takes an array of any length, where Unity rejects one that does not hold width times
        /// height colors; width and height are left as they were.
        /// </summary>
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        RenderTexture(int width, int height) : base(width, height) { }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height);
        public static void ReleaseTemporary(RenderTexture temporary) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies the source pixel array as it is, with none of the scaling to dest's size that
        /// Unity's Blit does, and dest keeps its own width and height.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) => dest.pixels = (Color[])source.pixels.Clone();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1f };
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect textureRect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, textureRect = rect };
    }
}
