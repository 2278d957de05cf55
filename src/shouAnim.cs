/*
 * On start, iTween moves the object linearly to local x=0, y=0 over half a second and back,
 * repeating forever.
 */
using UnityEngine;

public class shouAnim : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        iTween.MoveTo(this.gameObject,iTween.Hash("x",0,"y",0,"islocal",true,"time",0.5f,"easeType",iTween.EaseType.linear,"loopType","PingPong"));
	}
}
