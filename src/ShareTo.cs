/*
 * On each left mouse release, casts a ray from the main camera through the cursor. If the first
 * collider hit is named "share", ShareThis fills a Hashtable with the keys path, title,
 * description and url. It then passes that table and this object's name to
 * UnityCallAndroid.ShareTuwen.
 */
using System.Collections;
using UnityEngine;
                   
public class ShareTo : MonoBehaviour {

    // Update is called once per frame
    void Update() {
      if(Input.GetMouseButtonUp(0)){
         				Ray ray =
						      Camera.main.ScreenPointToRay(Input.mousePosition);
         				RaycastHit hit;
        				  // Only the first collider along the ray is checked, so a "share"
        				  // collider behind another object is never matched.
        				  if (Physics.Raycast(ray, out hit)&&
        				      hit.collider.name == "share")
        				  {          ShareThis ();
           				  print ("share=========================");
       				   }
      }
    
    }
    

    void ShareThis(){
        Hashtable imageOption = new Hashtable();
         imageOption["path"] ="http://a.picphotos.baidu.com/album/s%3D1600%3Bq%3D90/sign=d2a617716a224f4a5399771539c7ab23/94cad1c8a786c9171f63336ece3d70cf3bc75700.jpg";
         imageOption["title"] = "《魔幻砂画》";
                imageOption["description"] = "我用一把砂子，还你一个世界！——《魔幻砂画》";
                imageOption["url"] = "http://dwz.cn/1HIM5j";
                UnityCallAndroid.ShareTuwen(imageOption,gameObject.name);
    }
}
