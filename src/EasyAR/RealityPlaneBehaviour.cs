/*
 * Adds nothing to EasyAR's RealityPlaneBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class RealityPlaneBehaviour : EasyAR.RealityPlaneBaseBehaviour
	{
	}
}
