using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A component for Extended Tracking based on a surface reconstruction
    /// </summary>
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour
    {

    }
}
