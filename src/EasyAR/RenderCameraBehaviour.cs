/*
 * Adds nothing to EasyAR's RenderCameraBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class RenderCameraBehaviour : EasyAR.RenderCameraBaseBehaviour
	{
	}
}
