using UnityEngine;

namespace Vuforia{
	/// <summary>
	/// This class observes an HideExcessArea.
	/// It sets the hide excess areas as owner of the manager
	/// and triggers the initialization of the clipping planes.
	/// 
	/// To do so, use the inspector to associate this script
	/// with the scene node that represents the HideExcessArea.
	/// </summary>
	public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
	{
		
	}
}
