/*
 * Adds nothing to EasyAR's ImageTrackerBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class ImageTrackerBehaviour : EasyAR.ImageTrackerBaseBehaviour
	{
	}
}
