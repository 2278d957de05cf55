/*
 * Adds nothing to EasyAR's AugmenterBaseBehaviour; all behaviour is inherited.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class AugmenterBehaviour : EasyAR.AugmenterBaseBehaviour
	{
	}
}
