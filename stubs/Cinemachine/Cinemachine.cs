// Stand-in for Cinemachine: the virtual camera's follow target and lens, and the impulse source's last impulse.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60f };
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        public int impulses { get; private set; }
        public float lastForce { get; private set; }
        public void GenerateImpulse() { GenerateImpulse(1f); }
        public void GenerateImpulse(float force) { impulses++; lastForce = force; }
    }
}
