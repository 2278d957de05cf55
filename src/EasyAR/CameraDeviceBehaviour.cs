/*
 * Adds nothing to EasyAR's CameraDeviceBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class CameraDeviceBehaviour : EasyAR.CameraDeviceBaseBehaviour
	{
	}
}
