// Stand-in for the Unity engine (UnityEngine): the parts that are blank here. Rendering (cameras map world to
// screen as identity), audio (Play records what would play), particles, GUI, attributes; a nav agent walks straight
// to its destination. Animation is in Animation.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Unlike Unity, whose Camera.main takes only a camera tagged MainCamera, this stub
                // also falls back to an object named "Main Camera".
                GameObject go = GameObject.FindWithTag("MainCamera") ?? GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray always starts at z = -1000 and points along +z through the screen point's x
            // and y, unlike Unity, which casts it through the camera's projection.
            return new Ray(new Vector3(position.x, position.y, -1000f), Vector3.forward);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        // What would have been heard, in order.
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = clip != null;
            Played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Played.Add(oneShot);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Played.Add(oneShot);
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        public Texture mainTexture { get; set; }

        public bool HasProperty(string propertyName)
        {
            // Only "_Color" counts as a property here, whatever the shader, unlike Unity, which
            // asks the material's shader.
            return propertyName == "_Color";
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public Material[] materials { get; set; } = { new Material() };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        public float remainingDistance
        {
            get { return Vector3.Distance(transform.position, destination); }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true here; Unity returns false when the path request fails.
            return true;
        }

        public void Stop()
        {
            target = null;
        }

        // Walks straight toward the destination at its speed (no mesh here).
        internal void Tick(float delta)
        {
            Vector3 way = destination - transform.position;
            float step = speed * delta;
            transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void Box(Rect position, string text)
        {
        }

    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97, D = 100, E = 101, I = 105, K = 107, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, W = 119, Y = 121,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10
    }
}
