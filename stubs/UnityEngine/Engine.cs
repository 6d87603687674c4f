// A plain stand-in for Unity's player loop and time: not Unity's API, but the call that the host runs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public static IEnumerable<GameObject> Objects => scene;

        public static void NewScene()
        {
            scene.Clear();
            Time.time = 0;
        }

        // A placeholder prefab: kept out of the scene, so it never starts, updates or is found.
        public static GameObject Prefab(string name, string tag)
        {
            GameObject prefab = new GameObject(name);
            prefab.tag = tag;
            scene.Remove(prefab);
            return prefab;
        }

        public static void RunFrame()
        {
            List<MonoBehaviour> scripts = scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && scene.Contains(s.gameObject)))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => scene.Contains(s.gameObject)))
            {
                Call(script, "Update");
            }
            Time.time += Time.deltaTime;
        }

        static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time { get; internal set; }

        public static float deltaTime => timeScale / 60f;
    }
}
