// Stand-in for the Unity engine, not Unity: only the members the game's scripts call, doing the
// plainest working thing. No rendering and no real physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag;

        public GameObject()
        {
            name = "New Game Object";
            Attach(new Transform());
            SceneManager.GetActiveScene().objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            // Canvas and Text live on a RectTransform, which takes over the plain one.
            if ((typeof(T) == typeof(Canvas) || typeof(T) == typeof(UI.Text)) && !(transform is RectTransform))
            {
                Transform old = transform;
                components[0] = new RectTransform { gameObject = this, position = old.position, localScale = old.localScale, parent = old.parent };
            }
            return (T)Attach(new T());
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Compares the whole name, slashes included, against the objects of every loaded scene,
        /// which is how the x/y cell names are found. Unity reads a slash in the name as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => SceneManager.Objects().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal }

        // Sizes only matter to rendering, which the stand-in does not do.
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b;
        public static Color black => new Color();
        public static Color white => new Color { r = 1, g = 1, b = 1 };
    }

    public enum CameraClearFlags { Skybox }

    public enum RenderMode { ScreenSpaceCamera }

    public class Camera : Component
    {
        // The fixed screen the orthographic view is mapped onto, in pixels.
        const float ScreenWidth = 1600, ScreenHeight = 900;

        public bool orthographic;
        public float orthographicSize = 5;
        public CameraClearFlags clearFlags;
        public Color backgroundColor;

        public static Camera main => SceneManager.Objects().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float PixelsPerUnit => ScreenHeight / (2 * orthographicSize);

        /// <summary>
        /// Maps with the orthographic scale whatever orthographic holds, where Unity projects with
        /// perspective when it is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - ScreenWidth / 2) / PixelsPerUnit, transform.position.y + (p.y - ScreenHeight / 2) / PixelsPerUnit, p.z);

        /// <summary>Host side: where an object appears on the screen, so a click can aim at it.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3(ScreenWidth / 2 + (p.x - transform.position.x) * PixelsPerUnit, ScreenHeight / 2 + (p.y - transform.position.y) * PixelsPerUnit, p.z - transform.position.z);
    }

    public class Canvas : Component
    {
        public RenderMode renderMode;
        public float planeDistance;
        public Camera worldCamera;
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
        // The collider of a blank placeholder sprite: a unit square scaled by the object's scale.
        internal bool Contains(Vector2 p) =>
            Math.Abs(p.x - transform.position.x) <= transform.localScale.x / 2 && Math.Abs(p.y - transform.position.y) <= transform.localScale.y / 2;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Ignores direction and returns the first collider that holds origin, where Unity casts
        /// along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = SceneManager.Objects().Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c != null && c.Contains(origin)) };
    }

    public static class Resources
    {
        /// <summary>
        /// Returns a bare object named by the path when a PNG of that name sits under Resources
        /// beside the program, where Unity loads the asset itself from the project.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;

        public static Object GetBuiltinResource(Type type, string path)
        {
            Object resource = (Object)Activator.CreateInstance(type);
            resource.name = path;
            return resource;
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>Host side: set once a script has asked to quit; the host ends its run.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}
