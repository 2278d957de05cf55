using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class implements a MaskOut functionality
    ///
    /// To use this feature, add this script to an object that
    /// includes a plane and covers the targets for which
    /// the video overlay shall be masked out.
    /// </summary>
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        /// <summary>
        /// Runs once. When Vuforia is not enabled, the renderer keeps its original materials.
        /// </summary>
        void Start()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {

                // Get the renderer component
                Renderer maskOutRenderer = GetComponent<Renderer>();

                // Only the slot count is used, so the replacement keeps one material per submesh.
                int numberOfMaterials = maskOutRenderer.materials.Length;

                // A single slot takes the mask directly. Otherwise every slot gets the same mask
                // material, so no submesh stays visible.
                if (numberOfMaterials == 1)
                {
                    // Replace existing material with mask material
                    maskOutRenderer.sharedMaterial = maskMaterial;
                }
                else
                {
                    // Replace each material
                    Material[] maskOutMaterials = new Material[numberOfMaterials];
                    for (int i = 0; i < numberOfMaterials; i++)
                    {
                        maskOutMaterials[i] = maskMaterial;
                    }

                    // Replace existing materials with mask material
                    maskOutRenderer.sharedMaterials = maskOutMaterials;
                }
            }
        }

        #endregion // UNITY_MONOBEHAVIOUR_METHODS
    }
}
