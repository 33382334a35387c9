// Stand-in for Cinemachine: a virtual camera that keeps its lens settings; no rendering.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public LensSettings m_Lens;
    }
}
