using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes a Prop.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents a Prop.
    /// </summary>
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
