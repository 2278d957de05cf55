/*
 * Concrete Smart Terrain tracker component; all behaviour comes from its base class.
 */
using UnityEngine;

namespace Vuforia
{
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
    }
}
