using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes a ObjectTarget.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the ObjectTarget.
    /// </summary>
    public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
    {

    }
}
