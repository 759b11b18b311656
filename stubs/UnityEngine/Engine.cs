// Stand-in for the Unity engine: the player loop that the host drives (scenes in build order, frames, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int frames_per_second = 10;
        internal const BindingFlags any_instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // The scenes in build order, each with the code that builds its objects as its scene file would.
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;

        internal static int frame, scene_index;
        internal static string next_scene;
        internal static bool building;
        internal static readonly List<(MonoBehaviour target, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Each coroutine moves one step per frame whatever it yields, so a WaitForSeconds lasts
        /// one frame here, unlike Unity, which waits for the yielded instruction.
        /// </summary>
        public static void Frame()
        {
            if (next_scene != null)
            {
                load(next_scene);
            }
            frame++;
            foreach (var script in active_scripts().Where(s => !s.started))
            {
                script.started = true;
                call(script, "Start");
            }
            foreach (var script in active_scripts())
            {
                call(script, "Update");
            }
            foreach (var due in invokes.Where(i => i.due <= frame).ToList())
            {
                invokes.Remove(due);
                call(due.target, due.method);
            }
            foreach (var routine in coroutines.ToList())
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }

        static void load(string name)
        {
            next_scene = null;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            scene_index = scenes.FindIndex(s => s.name == name);
            building = true;
            scenes[scene_index].build();
            building = false;
            wake(objects.Where(o => o.activeInHierarchy).ToList());
        }

        internal static void wake(List<GameObject> woken)
        {
            foreach (var script in woken.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    call(script, "Awake");
                }
                call(script, "OnEnable");
            }
        }

        static MonoBehaviour[] active_scripts() => (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));

        /// <summary>
        /// An IEnumerator Start is only called and its iterator is dropped, so its body never runs;
        /// Unity runs such a Start as a coroutine.
        /// </summary>
        static void call(MonoBehaviour script, string method) =>
            script.GetType().GetMethod(method, any_instance, Type.EmptyTypes)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
