using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A component for Extended Tracking for targets based on a surface 
    /// reconstruction that uses the target as anchor point
    /// </summary>
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {

    }
}
