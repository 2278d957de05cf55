/*
 * Shows or hides an image target's child renderers and colliders as EasyAR finds or loses it, and
 * keeps the static Manager fields pointing at the single card on display. On found, the name is
 * checked against three lists, and OnTrackingFound acts only while Manager.isFound is false, so
 * another card is ignored until isFound is cleared, as OnTrackingLost does. On lost, only the card
 * named in Manager.str resets that state, reactivates its model and destroys Manager.M_tex and
 * Manager.t.
 */
using System;
using UnityEngine;
using EasyAR;

public class DefaultTrackableEventHandler : ImageTargetBaseBehaviour
{
	string targetName = string.Empty;
	public System.Collections.ArrayList draw_first;
	public System.Collections.ArrayList draw_testing;
	public System.Collections.ArrayList draw_testing2;
	public static bool Btn_Audio;
	protected override void Start ()
	{
		base.Start ();
		// This runs before targetName is set, so targetName is still empty and the guard in
		// OnTrackingLost does not return: every child renderer and collider is disabled and the
		// Manager fields are fully reset.
		OnTrackingLost ();
		draw_first = new System.Collections.ArrayList {
			"fish",
			"camel",
			"tiger",
			"panda",
			"fox",
			"elephant",
			"crab",
			"kangaroo",
			"ML",
			"camel1",
			"crab1",
			"wdttl"
		};
		draw_testing = new System.Collections.ArrayList {
			"pig",
			"plane",
			"wdttl",
			"fish",
			"dog",
			"panda",
			"taxi",
			"horse"
		};
		draw_testing2 = new System.Collections.ArrayList {
			"dancer",
			"rainbow"
		};
		TargetFound += OnTagetFound;
		TargetLost += OnTargetLost;
		targetName = Name;
		Destroy (gameObject.GetComponent<MeshRenderer> ());//主动销毁掉图像物件


	}

	void OnTargetLoad (ImageTargetBaseBehaviour arg1, ImageTrackerBaseBehaviour arg2, bool arg3)
	{
	}

	void OnTagetFound (ImageTargetBaseBehaviour obj)
	{
		// The lists are tested in order, so the first match wins. "fish", "panda" and "wdttl" are
		// in both draw_testing and draw_first, so they show without the PlayerPrefs key and leave
		// Btn_Audio alone. "camel" is only in draw_first, so it needs the key and sets Btn_Audio.
		if (draw_testing.Contains (targetName)) {
			OnTrackingFound ();
		} else if (draw_testing2.Contains (targetName)) {
			OnTrackingFound ();
		} else if (draw_first.Contains (targetName) && PlayerPrefs.HasKey (CheckDevice.ha)) {
			OnTrackingFound ();
			Btn_Audio = true;
		} else {
			PlayGame.isShowTou_JH = true;
			print ("000000000000000000000请激活");
		}
		OnTrackingFound ();

		Debug.Log (targetName);
	}

	void OnTargetLost (ImageTargetBaseBehaviour obj)
	{
		OnTrackingLost ();
	}

	void OnTrackingFound ()
	{
		if (Manager.isFound == false) {
			Renderer[] renderers = GetComponentsInChildren<Renderer> (true);
			Collider[] colliders = GetComponentsInChildren<Collider> (true);

			foreach (Renderer component in renderers) {
				component.enabled = true;
			}
			foreach (Collider component in colliders) {
				component.enabled = true;
			}

			Debug.Log ("Trackable " + targetName + " found");
			Manager.isFound = true;
			Manager.list.Add (targetName);
			Manager.str = targetName;
			Cards_Bear.isYES = true;
		
			Manager.cutIng = true;
			GameObject.Find ("RenderCamera").GetComponentInChildren<Cards_Bear> ().enabled = true;
			GameObject.Find ("RenderCamera").GetComponentInChildren<Cards_Bear> ().getCube ();
			// Both paths are built from the name. For "fish" they are "ImageTargetB_fish/fish" and
			// "ImageTargetB_fish/Plane". The model is hidden while the card is tracked and is made
			// active again when it is lost.
			Manager.MoXing = GameObject.Find ("ImageTargetB_" + Manager.str + "/" + Manager.str);
			Manager.color_plane = GameObject.Find ("ImageTargetB_" + Manager.str + "/Plane");
			if (Manager.MoXing != null) {
				Manager.MoXing.SetActive (false);
			}
			Debug.Log ("Trackable " + targetName + " 000000000000");
		}
	}

	void OnTrackingLost ()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer> (true);
		Collider[] colliders = GetComponentsInChildren<Collider> (true);

		foreach (Renderer component in renderers) {
			component.enabled = false;
		}
		foreach (Collider component in colliders) {
			component.enabled = false;
		}

		Debug.Log ("Trackable " + targetName + " lost");
		// A card whose detection was ignored leaves the shown card's shared state alone.
		if (targetName != String.Empty && Manager.str != targetName) {
			return;
		}
		Manager.isFound = false;
		Manager.list.Remove (targetName);
		Cards_Bear.isYES = false;

		if (Manager.oam !=null) {
			Manager.oam.stopMotion ();
			Manager.oam = null;
		}
		if (Manager.str != String.Empty && Manager.MoXing != null) {
			Manager.MoXing.SetActive (true);
		}
		Manager.cutIng = false;
		if (Manager.str != String.Empty) {
			DestroyImmediate (Manager.M_tex);
			DestroyImmediate (Manager.t);
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		// Cleared last because the checks above need a non-empty Manager.str to decide whether to
		// reactivate the model and destroy M_tex and t.
		Manager.str = String.Empty;
		Caching.CleanCache ();	
	}
}
