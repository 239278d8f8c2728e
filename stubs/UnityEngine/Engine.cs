// Stand-in for the part that the Unity player itself plays (not the engine): it keeps the scene's
// objects, runs frames (Start once on each script before its first Update, then Update, on the
// components of active objects, found by name as Unity does), keeps the sounds' time, removes
// destroyed objects at the end of a frame, and sends mouse presses and releases.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        // Empties the scene, as loading a new one does.
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray())
                Remove(obj);
            destroyQueue.Clear();
        }

        public static void RunFrame()
        {
            Frame(null, null);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame(null, null);
        }

        // A frame in which the left mouse button goes down on obj.
        public static void Press(GameObject obj)
        {
            Input.buttonDown = true;
            Frame(obj, "OnMouseDown");
        }

        // A frame in which the left mouse button goes up on obj.
        public static void Release(GameObject obj)
        {
            Input.buttonUp = true;
            Frame(obj, "OnMouseUp");
        }

        // A frame in which the mouse leaves obj.
        public static void Exit(GameObject obj)
        {
            Frame(obj, "OnMouseExit");
        }

        private static void Frame(GameObject target, string mouseMessage)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeSelf)
                    scripts.AddRange(obj.components.OfType<MonoBehaviour>());
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            if (target != null)
            {
                foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                    Send(script, mouseMessage);
            }
            foreach (MonoBehaviour script in scripts)
                Send(script, "Update");

            foreach (GameObject obj in objects)
            {
                foreach (AudioSource source in obj.components.OfType<AudioSource>())
                    source.Advance(Time.deltaTime);
            }
            foreach (Object obj in destroyQueue)
                Remove(obj);
            destroyQueue.Clear();
            Input.buttonDown = false;
            Input.buttonUp = false;
        }

        private static void Remove(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
                return;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
                component.destroyed = true;
        }

        private static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(script, null);
        }
    }
}
