using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class observes a TurnOffWord.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the TurnOffWord.
    /// </summary>
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        void Awake()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var meshRenderer = GetComponent<MeshRenderer>();
                Destroy(meshRenderer); // destroy the mesh
                // Looks only at a direct child named "Text". If it is absent, the text step is
                // skipped, but the mesh renderer is still removed.
                var wordTransform = transform.FindChild("Text");
                if (wordTransform != null)
                    Destroy(wordTransform.gameObject); // destroy the text
            }
        }

        #endregion // UNITY_MONOBEHAVIOUR_METHODS

    }
}
