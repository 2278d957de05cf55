namespace Vuforia
{
    /// <summary>
    /// This class observes a MultiTarget.
    ///
    /// To do so, use the inspector to associate this script
    /// with the scene node that represents the MultiTarget.
    /// </summary>
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {

    }
}
