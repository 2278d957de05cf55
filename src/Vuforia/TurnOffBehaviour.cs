using UnityEngine;


namespace Vuforia
{
    /// <summary>
    /// This class observes a TurnOff.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the TurnOff.
    /// </summary>
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        void Awake()
        {
            // Only at runtime with Vuforia enabled are the renderer and mesh filter removed,
            // leaving the placeholder visible otherwise. Destroy takes effect at frame end.
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer);

                MeshFilter meshFilter = GetComponent<MeshFilter>();
                Destroy(meshFilter);
            }
        }

        #endregion UNITY_MONOBEHAVIOUR_METHODS
    }
}
