// Stand-in for the Leap Motion Unity modules' hand models (RiggedHand, RigidHand, FingerModel).
// They only hold the rig's transforms: the host builds the rigs and moves them, and the scripts
// read and pose palm and finger bones through these references.
using UnityEngine;

namespace Leap.Unity
{
    public class RiggedHand : MonoBehaviour
    {
        public Transform palm;
        public FingerModel[] fingers;
    }

    public class RigidHand : MonoBehaviour
    {
        public Transform palm;
    }

    public class FingerModel : MonoBehaviour
    {
        public Transform[] bones;
    }
}
