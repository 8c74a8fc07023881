// Stand-in for the Unity engine's components (UnityEngine): animation, sound, effects, rendering
// and physics. Nothing is drawn, played or simulated: each keeps its state for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics }

    public class AnimationClip : Object { public float length; }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips; }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public string state; // the host's: the state that every layer is in
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorUpdateMode updateMode;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        /// <summary>
        /// SetTrigger stores true as a bool that stays set until the game clears it, while Unity
        /// resets a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => weights.GetValueOrDefault(layerIndex);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, and nothing in this stub turns it false again, while Unity's
        /// isPlaying drops once the animation ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Play(string animation) => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>(); // for the host
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Play() => played.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Canvas : Behaviour { }

    public class Mesh : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh sharedMesh; }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public Transform rootBone;
        public Mesh sharedMesh;
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        public float GetBlendShapeWeight(int index) => weights.GetValueOrDefault(index);
    }

    // Physics is not simulated: forces change the velocity only.
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
        /// <summary>
        /// Mass is taken as 1 and the change applies at once, while Unity's default force mode
        /// divides by the body's mass and applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * Time.fixedDeltaTime;
    }

    public class CapsuleCollider : Component { public float height = 2f; }

    // Made by the host, which delivers it with SendMessage("OnCollisionEnter", collision).
    public class Collision { public Transform transform; }
}
