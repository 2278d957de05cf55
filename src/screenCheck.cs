/*
 * Keeps the phone layout on screens wider than 1.5:1, otherwise the pad layout, then destroys its
 * own object.
 */
using UnityEngine;

public class screenCheck : MonoBehaviour
{
	// Use this for initialization
	public GameObject pad;
	public GameObject phone;
	void Awake ()
	{
		if (((float)Screen.width / Screen.height) > 1.5f) {
			Destroy (pad);
			
			phone.SetActive (true);
		} else {
			Destroy (phone);
			
			pad.SetActive (true);
		}
		
		Destroy (gameObject);
	}
	
}
