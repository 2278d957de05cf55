/*
 * Adds nothing to EasyAR's VideoPlayerBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class VideoPlayerBehaviour : EasyAR.VideoPlayerBaseBehaviour
	{
	}
}
