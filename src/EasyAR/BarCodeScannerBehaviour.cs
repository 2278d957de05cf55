/*
 * Adds nothing to EasyAR's BarCodeScannerBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class BarCodeScannerBehaviour : EasyAR.BarCodeScannerBaseBehaviour
	{
	}
}
