// Stand-in for the Unity engine's player loop (not Unity API): the example and the tests drive the
// game through it, one frame, click, button press or input change at a time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        internal const float frameLength = 1 / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static HashSet<string> pressed = new HashSet<string>();
        internal static float mouseX, mouseY;
        internal static Touch[] touches = new Touch[0];
        private static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        // One frame: Start of new components, coroutines, Update, OnGUI, then the destroys asked for.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            // Coroutines resume here, before Update, unlike Unity, which resumes yield null and
            // WaitForSeconds after all Update calls.
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (Time.time >= c.resumeAt)
                {
                    coroutines.Remove(c);
                    Resume(c.owner, c.routine);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                // OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI
                // event, several times a frame.
                b.Call("OnGUI");
            }
            FlushDestroys();
            mouseX = mouseY = 0;
            touches = new Touch[0];
            pressed.Clear();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A yielded nested IEnumerator or Coroutine is not waited on here; the routine
                // resumes on the next coroutine pass, whereas Unity waits for the yielded routine
                // to finish.
                var wait = routine.Current as WaitForSeconds;
                coroutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
            }
        }

        private static void FlushDestroys()
        {
            while (destroying.Count > 0)
            {
                Object[] list = destroying.ToArray();
                destroying.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            var g = o as GameObject;
            if (g is null)
            {
                var c = (Component)o;
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (c.gameObject.activeInHierarchy) b.Call("OnDisable");
                    b.Call("OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (g.activeInHierarchy)
            {
                foreach (MonoBehaviour b in g.Live()) b.Call("OnDisable");
            }
            foreach (GameObject each in g.Tree().ToList())
            {
                foreach (Component c in each.components)
                {
                    if (c is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
                    c.destroyed = true;
                }
                each.destroyed = true;
                objects.Remove(each);
            }
            g.transform.SetParent(null, false);
        }

        // The player's click on a GameObject reaches the components on it that handle clicks.
        public static void Click(GameObject target)
        {
            foreach (IPointerClickHandler handler in target.components.OfType<IPointerClickHandler>().ToList())
            {
                handler.OnPointerClick(new PointerEventData());
            }
            FlushDestroys();
        }

        // Presses the OnGUI button with this label; GUI.Button answers it in the next frame.
        public static void Press(string label)
        {
            pressed.Add(label);
        }

        // Mouse movement, and the touches held, for the next frame.
        public static void Look(float x, float y, params TouchPhase[] touchPhases)
        {
            mouseX = x;
            mouseY = y;
            touches = touchPhases.Select(p => new Touch { phase = p }).ToArray();
        }

        // An empty scene, scaled time back to normal and no stored prefs.
        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
            }
            objects.Clear();
            destroying.Clear();
            coroutines.Clear();
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }
    }
}
