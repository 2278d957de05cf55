using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes a CylinderTarget.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the CylinderTarget.
    /// </summary>
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {

    }
}
