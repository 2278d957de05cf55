using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes a Marker.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the Marker.
    /// </summary>
    public class MarkerBehaviour : MarkerAbstractBehaviour
    {
    }
}
