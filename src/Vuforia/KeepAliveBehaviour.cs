using UnityEngine;


namespace Vuforia
{
    /// <summary>
    /// This class triggers the keeping alive process in native
    /// code and broadcast it to all registered callbacks
    /// </summary>
    [RequireComponent(typeof(VuforiaBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {

    }
}
