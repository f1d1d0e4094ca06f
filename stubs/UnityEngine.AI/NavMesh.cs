// Stand-in for UnityEngine.AI: NavMeshAgent walks straight toward its destination on a flat world; NavMeshSurface counts its builds.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, Engine.ITicking
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public bool updateRotation = true;
        public bool isStopped;
        /// <summary>
        /// Always false, unlike Unity, where it is true while a path is still being computed.
        /// </summary>
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; private set; }
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = new Vector3(target.x, transform.position.y, target.z);
            hasTarget = true;
            return true;
        }

        public void ResetPath() { hasTarget = false; velocity = Vector3.zero; }

        public float remainingDistance
        {
            get { return hasTarget ? Vector3.Distance(transform.position, target) : 0f; }
        }

        // As in Unity, a disabled agent leaves the mesh and loses its path.
        void OnDisable() { ResetPath(); }

        /// <summary>
        /// acceleration and angularSpeed go unread: the agent runs at full speed and faces its
        /// velocity at once, where Unity's agent speeds up and turns gradually.
        /// </summary>
        void Engine.ITicking.Tick()
        {
            if (!enabled || !hasTarget || isStopped || Time.deltaTime <= 0f) { velocity = Vector3.zero; return; }
            Vector3 before = transform.position;
            float left = Vector3.Distance(before, target);
            Vector3 next = left <= stoppingDistance ? before : Vector3.MoveTowards(before, target, System.Math.Min(speed * Time.deltaTime, left - stoppingDistance));
            transform.position = next;
            velocity = (next - before) / Time.deltaTime;
            if (updateRotation && velocity.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(velocity);
        }
    }

    public class NavMeshSurface : Behaviour
    {
        public int builds { get; private set; }
        public void BuildNavMesh() { builds++; }
    }
}
