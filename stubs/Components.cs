// Stand-in for Unity's built-in components: colliders and Physics.Raycast, Camera, renderers and
// materials, Animator, and audio (no speaker here: a play prints the clip's name).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object that the ray meets within distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            float best = maxDistance;
            foreach (BoxCollider box in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled))
            {
                // In the box's own space a unit step along the ray is still one world unit of distance.
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(origin), d = t.InverseTransformPoint(origin + direction.normalized) - o;
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float half = box.size[i] / 2, c = box.center[i];
                    if (Math.Abs(d[i]) < 1e-7f)
                    {
                        if (Math.Abs(o[i] - c) > half) far = -1;
                        continue;
                    }
                    float t1 = (c - half - o[i]) / d[i], t2 = (c + half - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { transform = t, distance = near };
                }
            }
            return hit.transform != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any enabled camera counts in this stub; Unity's Camera.main takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }
    }

    public class Material
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Behaviour
    {
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            // The value is only stored: no controller or state machine runs, unlike Unity's
            // Animator.
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool v) && v;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound: " + clip?.name);
        }
    }
}
