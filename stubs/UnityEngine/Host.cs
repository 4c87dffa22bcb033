// Stand-in for the Unity engine, not Unity: the host side that runs frames and delivers the mouse,
// used only by the start and the tests.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Input
    {
        static int buttonDown = -1;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == buttonDown;

        /// <summary>Host side: presses a mouse button at a screen point for the next frame.</summary>
        public static void Press(int button, Vector3 screenPoint)
        {
            buttonDown = button;
            mousePosition = screenPoint;
        }

        internal static void EndOfFrame() => buttonDown = -1;
    }

    public static class Host
    {
        /// <summary>
        /// Runs one frame: Start on the scripts added before it, OnMouseDown on the scripts of the
        /// object clicked with the left button, Update, then the scene work deferred to its end.
        /// </summary>
        public static void Frame()
        {
            MonoBehaviour[] scripts = SceneManager.Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            if (Input.GetMouseButtonDown(0) && Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider is Collider2D clicked)
            {
                foreach (MonoBehaviour script in clicked.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    Call(script, "OnMouseDown");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                Call(script, "Update");
            }
            SceneManager.EndOfFrame();
            Input.EndOfFrame();
        }

        // Unity finds these messages by name, private ones included, and logs what a script throws.
        static void Call(MonoBehaviour script, string message)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
