// Stand-in for the Unity engine's built-in components, assets and ray casts (not Unity itself; no
// renderer, no physics engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Keeps the state last played and the bools set.
    public class Animator : Component
    {
        internal string state;
        private Dictionary<string, bool> bools;

        /// <summary>
        /// Only records the state name, whereas Unity's Play starts that state in the controller
        /// and animates the object.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string name, bool value)
        {
            (bools ?? (bools = new Dictionary<string, bool>()))[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools != null && bools.TryGetValue(name, out value) && value;
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Player.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }

        // Cameras look along +z; the ray leaves the camera through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unity turns the ray by the camera's rotation and field of view; this stub ignores
            // both. For example, the centre (540, 960) gives direction (0, 0, 1), and the top
            // middle (540, 1920) gives (0, 0.5, 1).
            var direction = new Vector3((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height, 1);
            return new Ray(transform.position, direction);
        }
    }

    public class Light : Component
    {
        public Color color;
    }

    public class Renderer : Component
    {
        private Material _material;
        public Material material { get { return _material ?? (_material = new Material()); } }
    }

    // Keeps colours by name.
    public class Material
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color GetColor(string name)
        {
            Color color;
            colors.TryGetValue(name, out color);
            return color;
        }

        public void SetColor(string name, Color color)
        {
            colors[name] = color;
        }
    }

    public class Collider : Component { }

    // A flat rectangle in its transform's x-y plane, turned with the transform.
    public class BoxCollider : Collider
    {
        public Vector3 center, size;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Only writes the clip's name and ignores position, where Unity plays the clip as
            // sound there.
            Console.WriteLine("AudioSource: play " + clip.name);
        }

        public void Stop()
        {
            Console.WriteLine("AudioSource: stop on " + name);
        }
    }

    public static class Physics
    {
        // The nearest active box collider whose rectangle the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject g in Player.objects.Where(g => g.activeInHierarchy))
            {
                foreach (BoxCollider box in g.components.OfType<BoxCollider>())
                {
                    float distance = (g.transform.position.z - ray.origin.z) / ray.direction.z;
                    if (ray.direction.z == 0 || distance < 0 || distance >= nearest)
                    {
                        continue;
                    }
                    Vector3 point = ray.origin + ray.direction * distance;
                    Vector3 local = g.transform.InverseTransformPoint(point) - box.center;
                    if (Mathf.Abs(local.x) <= box.size.x / 2 && Mathf.Abs(local.y) <= box.size.y / 2)
                    {
                        nearest = distance;
                        hitInfo.collider = box;
                        hitInfo.point = point;
                    }
                }
            }
            return !(hitInfo.collider is null);
        }
    }
}
