/*
 * Adds nothing to EasyAR's ImageTargetBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class ImageTargetBehaviour : EasyAR.ImageTargetBaseBehaviour
	{
	}
}
