/*
 * Concrete user-defined target builder; all its behaviour comes from the abstract base.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
