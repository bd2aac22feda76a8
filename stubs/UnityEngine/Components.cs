// Stand-in for the Unity engine's built-in components: camera projection, rigid bodies (no gravity,
// no collisions), renderers and materials (nothing drawn), the animator, audio and the UI widgets.
// Sound and vibration print one line each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2 }

    /// <summary>A perspective camera looking along its own z, over the whole Screen, y up from the bottom.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // World units per pixel one unit in front of the camera; fieldOfView is vertical.
        float PerPixel => Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);
        Vector3 Local(Vector3 screen) =>
            new Vector3((screen.x - Screen.width / 2f) * PerPixel, (screen.y - Screen.height / 2f) * PerPixel, 1);
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(l.x / l.z / PerPixel + Screen.width / 2f, l.y / l.z / PerPixel + Screen.height / 2f, l.z);
        }
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Local(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Local(position) * position.z);
    }

    public static class RenderSettings
    {
        public static Rendering.AmbientMode ambientMode;
        public static Color ambientLight;
    }

    public enum ForceMode { Force = 0, Impulse = 1 }

    /// <summary>Mass 1, no gravity, no collisions: forces change the velocity, drag slows it, the velocity moves the body.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag;
        public bool isKinematic;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * Engine.FixedStep;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += mode == ForceMode.Impulse ? torque : torque * Engine.FixedStep;
        /// <summary>
        /// Step ignores angularVelocity, so the body never turns; Unity's Rigidbody rotates a
        /// non-kinematic body by its angular velocity.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity *= Math.Max(0, 1 - dt * drag);
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component { }
    public class SphereCollider : Collider { }
    public class Cloth : Component
    {
        public ClothSphereColliderPair[] sphereColliders;
    }
    public struct ClothSphereColliderPair
    {
        public SphereCollider first;
        public ClothSphereColliderPair(SphereCollider a) { first = a; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
    }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Renderer : Component
    {
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip?.name}");
    }
    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Flat = 3 }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class Slider : Component
    {
        float current;
        /// <summary>
        /// The range is fixed at 0 to 1 here with no minValue or maxValue; Unity's Slider clamps to
        /// its own minValue and maxValue.
        /// </summary>
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }
}
