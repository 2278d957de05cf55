using UnityEngine;


namespace Vuforia
{
    /// <summary>
    /// This class is used to render the video texture by Vuforia.
    ///
    /// To use Vuforia functionality on a mobile device, the ARCamera prefab
    /// should be added to the scene.  This script can be found on this prefab.
    /// Optionally this script can be added to any scene node to argument it
    /// with functionality to render the camera video feed, as requested to do so
    /// in the initialisation of tracking object targets.
    /// </summary>
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
