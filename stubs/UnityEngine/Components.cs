// Stand-in for the Unity engine, which cannot be had here: the components that the scripts use. Animations
// and sounds only keep what is playing, so it can be read back; there is no physics, and a NavMeshAgent
// walks a straight line, with no navigation mesh.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string playing { get; private set; }

        public void Play(string stateName) => playing = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(playing);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        public void Play(string animation) => playing = animation;

        public void Stop(string name)
        {
            if (playing == name)
            {
                playing = null;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CapsuleCollider : Component
    {
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination.HasValue)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
            }
        }
    }
}
