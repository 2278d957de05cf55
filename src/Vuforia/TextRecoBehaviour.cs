using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This MonoBehaviour implements the Reco Behaviour
    /// </summary>
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {

    }
}
