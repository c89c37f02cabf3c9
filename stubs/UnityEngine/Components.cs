// Stand-in for the Unity engine's built-in components (Unity is not on these machines): they keep what is set or
// called so that a run can see it. Nothing is drawn or played, and no physics is simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip playedOneShot;
        public void PlayOneShot(AudioClip clip) => playedOneShot = clip;
    }

    public class Material : Object { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public int playedState = -1;
        public void Play(int stateNameHash) => playedState = stateNameHash;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationY = 32, FreezeRotationZ = 64 }

    /// <summary>Keeps its settings and the velocities that forces give it (mass 1); nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;
        public Vector3 velocity, angularVelocity;

        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque * Time.deltaTime;

        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) =>
            velocity += (transform.position - position + Vector3.up * upwardsModifier).normalized * force;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider { }
    public class WheelCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        /// <summary>There is no physics world here, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            return false;
        }
    }
}
