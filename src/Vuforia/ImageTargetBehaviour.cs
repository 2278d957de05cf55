using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes an ImageTarget.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the ImageTarget.
    /// </summary>
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {

    }
}
