using System.Collections;
using UnityEngine;

/// <summary>
/// Captures the child's drawing: reads the screen, cuts out the rectangle spanned by the card's corner
/// cubes, puts it on the figure and starts the figure's motions, which Update then drives.
/// </summary>
public class CropPicture : MonoBehaviour
{
	public IEnumerator CutImage ()
	{
		yield return new WaitForEndOfFrame ();
		Manager.t = new Texture2D (Screen.width, Screen.height);
		Manager.t.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		Manager.t.Apply ();

		Camera cam = GetComponent<Camera> ();
		Vector3 p1 = cam.WorldToScreenPoint (Manager.Cube1.transform.position);
		Vector3 p2 = cam.WorldToScreenPoint (Manager.Cube2.transform.position);
		Vector3 p3 = cam.WorldToScreenPoint (Manager.Cube3.transform.position);
		Vector3 p4 = cam.WorldToScreenPoint (Manager.Cube4.transform.position);
		int x = (int)Mathf.Min (p1.x, p2.x, p3.x, p4.x);
		int y = (int)Mathf.Min (p1.y, p2.y, p3.y, p4.y);
		int w = (int)Mathf.Max (p1.x, p2.x, p3.x, p4.x) - x;
		int h = (int)Mathf.Max (p1.y, p2.y, p3.y, p4.y) - y;

		Manager.M_tex = new Texture2D (w, h);
		Manager.M_tex.SetPixels (Manager.t.GetPixels (x, y, w, h));
		Manager.M_tex.Apply ();
		Manager.MoXing.GetComponent<Renderer> ().material.mainTexture = Manager.M_tex;
		Manager.MoXing.SetActive (true);

		Manager.oam = new OldActionMotion (Manager.MoXing);
		Manager.oam.MotionStart ();
	}

	void Update ()
	{
		if (Manager.oam == null) {
			return;
		}
		Manager.oam.judgeMotionState ();

		RaycastHit hit;
		if (Input.GetMouseButtonUp (0) && Physics.Raycast (GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition), out hit)
			&& hit.collider.name == Manager.str) {
			Manager.oam.playMotion ();
		}
	}
}
