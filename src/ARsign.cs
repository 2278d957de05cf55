/*
 * Tracks the recognized sign objects in the scene and drives one OldActionMotion for each animated
 * child of each sign. addToList finds a sign by name, registers it and builds motions for its
 * Animation children, or falls back to its particle systems. When two signs share a name prefix up
 * to the last "_", it reparents one sign's model under the other. It then tries to show a combined
 * model named after the signs joined by "+". removeFromList undoes that parenting, drops the sign
 * and the motions whose model sat under it, and restarts the rest. The playThis overloads route
 * taps to motions, and updateState must run each frame so that motions can advance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class ARsign
{//每个sign识别对象的抽象
	/// <summary>
	/// Reused buffer for building combined names in multiplySign_Combine; it is cleared before each
	/// use.
	/// </summary>
	private StringBuilder sb = new StringBuilder();
	private int signNum;
	private string firstSignName_pre;//第一个出现的模型
	/// <summary>
	/// Maps each sign name passed to addToList to the GameObject found under that name.
	/// </summary>
	public Hashtable sign_hash;
	/// <summary>
	/// Keyed by the animated child's GameObject name; the combining code also looks motions up by
	/// sign name, so it expects a sign's animated child to carry the sign's own name.
	/// </summary>
	public Dictionary<string,OldActionMotion> motion_dic;

	/// <summary>
	/// Far-off local position used to hide models instead of destroying them.
	/// </summary>
	private Vector3 destroyPos=new Vector3 (1000,1000,1000);
	private Vector3 originePos=Vector3.zero;
	private string[] names;

	/// <summary>
	/// True while multiplySign_Combine has shown a "+" model; it is cleared once one sign or none
	/// remains.
	/// </summary>
	private bool alreadyCombineSign;
	/// <summary>
	/// True once two signs sharing a prefix have been parented together; playThis needs it for
	/// models under an "_" named parent, and removeFromList uses it to undo the parenting.
	/// </summary>
	private bool CombineSigned;
	/// <summary>
	/// Set when a sign had no animated direct child but has a ParticleSystem child;
	/// playThis(string) then toggles particles by name.
	/// </summary>
	private bool NoAnim_HaveParticle;

	private Particle par;
	private Music music;

	public ARsign()
	{
		sign_hash=new Hashtable ();

		motion_dic=new Dictionary<string, OldActionMotion> ();

		alreadyCombineSign=false;

	}

	/// <summary>
	/// Count of registered signs, read live from sign_hash.
	/// </summary>
	public int SignNum
	{
		get{return sign_hash.Count;}
	}

	/// <summary>
	/// The found object is dereferenced for logging, so the sign must be active in the scene; a
	/// name already registered changes nothing.
	/// </summary>
	public void addToList(string signName)
	{
		GameObject signObj=GameObject.Find(signName);

		Debug.Log ("signName:"+signObj.name);

		if(!sign_hash.Contains(signName))
		{
			sign_hash.Add (signName, signObj);

			findAnimationObj(signObj);

			if (SignNum >= 2)
			{

				// The prefix keeps the last "_": adding "shijing_2" gives "shijing_", which
				// matches a registered "shijing_1"; a name with no "_" skips the pairing but still
				// tries the combined model.
				int pos_lastIndex=signName.LastIndexOf(ActionManager.SplitSign);

				if (signName.LastIndexOf (ActionManager.SplitSign) > -1) {
										
					foreach (DictionaryEntry item in sign_hash) {

						if (item.Key.ToString () == signName) {
							continue;				
						}

						// The longer-named sign's model moves under the other sign; when the names
						// are equal in length, the newly added sign's model moves under the sign
						// already present, e.g. "shijing_2" goes under "shijing_1".
						if (item.Key.ToString ().StartsWith (signName.Substring (0, pos_lastIndex + 1), StringComparison.Ordinal)) {
							
							CombineSigned = true;

							if (item.Key.ToString ().Length > signName.Length) {//child:chicun_5     last:chicun

								motion_dic[item.Key.ToString()].animation_obj.transform.parent=((GameObject)sign_hash[signName]).transform;

								// Resets the local pose so the moved model sits at its new
								// parent's origin instead of keeping its old offset.
								motion_dic[item.Key.ToString()].animation_obj.transform.localPosition=originePos;
								motion_dic[item.Key.ToString()].animation_obj.transform.localRotation=Quaternion.identity;
							} else {//child:chicun  last:chicun_5//child:shijing_1    last:shijing_2	

								motion_dic[signName].animation_obj.transform.parent=((GameObject)sign_hash[item.Key.ToString()]).transform;

								motion_dic[signName].animation_obj.transform.localPosition=originePos;
								motion_dic[signName].animation_obj.transform.localRotation=Quaternion.identity;
							}

						}

					}

					// After reparenting, every registered sign object gets its local rotation
					// reset.
					foreach (DictionaryEntry item in sign_hash)
					{//child:shijing_1  last:shijing_2
						((GameObject)sign_hash[item.Key.ToString()]).transform.localRotation=Quaternion.identity;
					}

				}
				// Runs for every add once there are two signs, whether or not a prefix pair was
				// found.
				alreadyCombineSign=multiplySign_Combine ();

			}

		}

		Debug.Log ("motion_dic Count:"+motion_dic.Count);
		Debug.Log ("sign_hash Count:"+sign_hash.Count);

	}

	/// <summary>
	/// 作用：追踪到的一个sign对象移除后调用
	/// 步骤：1.取出需要移除的对象，并清空之前的变化 2.然后在移除motion_dic和sign_hash中对应的第一个key,value   3.遍历sign_hash中剩余的key
	/// </summary>
	/// <param name="signName">Sign name.</param>
	public void removeFromList(string signName)
	{
		// Each remaining sign either takes its own model back, when its name is longer, or hands
		// the removed sign's model back to it. Its renderers are then switched on again.
		if (CombineSigned)
		{

			foreach (DictionaryEntry item in sign_hash) {

				if (item.Key.ToString () == signName) {
					continue;				
				}

				if (item.Key.ToString ().Length > signName.Length) {//需要将parent移除的model还给原先所属的公仔，只是这时公仔已经为空，所以不能再执行到findAnimation
					
					motion_dic[item.Key.ToString()].animation_obj.transform.parent=((GameObject)sign_hash[item.Key.ToString()]).transform;
					
					motion_dic[item.Key.ToString()].animation_obj.transform.localPosition=originePos;
					motion_dic[item.Key.ToString()].animation_obj.transform.localRotation=Quaternion.identity;
				} else {//这个情况公仔已经包含findAnimation			
					
					motion_dic[signName].animation_obj.transform.parent=((GameObject)sign_hash[signName]).transform;
					
					motion_dic[signName].animation_obj.transform.localPosition=originePos;
					motion_dic[signName].animation_obj.transform.localRotation=Quaternion.identity;
				}

				setModelRender(((GameObject)sign_hash[item.Key.ToString()]),true);//来让New NGUI Text和字体消失
			}

			foreach (DictionaryEntry item in sign_hash) {
				((GameObject)sign_hash [item.Key.ToString ()]).transform.localRotation = Quaternion.identity;
			}
			
			CombineSigned=false;	
			
			setModelRender(((GameObject)sign_hash[signName]),false);//主要避免NGUiText文字不消失，只有字体消失
		}
		
		// The sign is removed only now, because the loops above still index sign_hash[signName].
		sign_hash.Remove(signName);
		
		// A snapshot of the models is taken so entries can be removed from motion_dic inside the
		// loop; removing during a foreach over the dictionary would throw.
		List<GameObject> cur_animationObjList=new List<GameObject>();
		foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
		{
			cur_animationObjList.Add(item.Value.animation_obj);
		}
		
		
		
		for(int i=0;i<cur_animationObjList.Count;i++)
		{
			// Combined models, whose names contain "+", are hidden and stopped; every other model
			// returns to its parent's origin.
			int index=cur_animationObjList[i].name.IndexOf(ActionManager.jia_hao);
			
			if(index>=0)
				
			{
				
				cur_animationObjList[i].transform.localPosition=destroyPos;
				
				motion_dic[cur_animationObjList[i].name].stopMotion();
				
			}
			else

			{

				cur_animationObjList[i].transform.localPosition=originePos;

			}
			
			// A model still parented to the removed sign loses its motion and audio object. Models
			// under other signs are stopped and restarted from their first state.
			GameObject temp_parent=cur_animationObjList[i].transform.parent.gameObject;

			if(temp_parent.name==signName)

			{
				motion_dic[cur_animationObjList[i].name].stopMotion();//停止动作，但是保留公仔

				motion_dic[cur_animationObjList[i].name].music.destroyAudioObj();
				
				motion_dic.Remove(cur_animationObjList[i].name);

			}
			else
			{
				motion_dic[cur_animationObjList[i].name].stopMotion();//停止之前的动作

				motion_dic[cur_animationObjList[i].name].MotionStart();//再开始动作
			}
			
		}	
		
		
		Debug.Log ("SignNum:"+SignNum);
		Debug.Log ("motion_dic Count:"+motion_dic.Count);
		Debug.Log ("sign_hash Count:"+sign_hash.Count);
		
		// With one sign or none left, no combined model can be showing.
		if(SignNum<=1)
		{
			alreadyCombineSign=false;
		}
		
	}

	/// <summary>
	/// Scans direct children only. Each child with an Animation becomes a motion keyed by its name.
	/// Dictionary.Add throws on a duplicate key, so animated child names must be unique across all
	/// registered signs.
	/// </summary>
	public void findAnimationObj(GameObject signObj)
	{

		if(signObj)
		{

			int count=0;
			
			//找animation
			
			foreach (Transform child in signObj.transform)

			{

				
				if(child.GetComponent<Animation>())
				{
					count++;

					// Combined "+" models stay hidden at destroyPos until multiplySign_Combine
					// shows one.
					int index=child.name.IndexOf(ActionManager.jia_hao);
					
					if(index>=0)
						
					{
						
						child.localPosition=destroyPos;
						
					}
					
					OldActionMotion temp=new OldActionMotion(child.gameObject);
					
					motion_dic.Add(child.name,temp);
					
					// Stop then MotionStart puts the motion in its opening state: an intro "cc"
					// clip, a looping first motion, or waiting for a tap.
					motion_dic[child.name].stopMotion();
					
					motion_dic[child.name].MotionStart();
					
					temp=null;

					Resources.UnloadUnusedAssets();
					
				}		
				
			}

			// Particles are looked for only when the sign had no animated direct child.
			if (count<=0) {
				//找ParticleSystem
				findParticleInSignObj(signObj);				
			}
		}
		else
		{
						
			Debug.LogError("don't find signObj");

		}

	}


	/// <summary>
	/// Joins the registered names with "+" in Hashtable enumeration order, e.g. "A+B", and looks
	/// for an object of that name. Hashtable order is not insertion order, so on a miss it swaps
	/// around the first "+" and tries "B+A". With three signs, "A+B+C" becomes "B+C+A". On a hit,
	/// every motion's model is hidden and the combined object is placed at its origin. Returns
	/// false when neither name is found.
	/// </summary>
	private bool multiplySign_Combine()
	{
		sb.Remove(0,sb.Length);

		int count=0;
		
		foreach (DictionaryEntry item in sign_hash)
		{
			
			sb.Append(item.Key.ToString());
			
			count++;
			
			if(count!=SignNum)
			{
				
				sb.Append("+");
				
			}
			
		}

		string tempName=sb.ToString();

		GameObject temp=GameObject.Find(tempName);
		
		if(temp)
		{
			
			foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
			{
				
				item.Value.cur_ani.transform.localPosition=destroyPos;					
				
			}

			// The combined object is placed after the hiding loop, so it ends up shown even if it
			// is itself an animated model in motion_dic.
			temp.transform.localPosition=originePos;
			
			return true;
		}
		
		sb.Remove(0,sb.Length);
		
		int index=tempName.IndexOf("+");
		
		sb.Append(tempName.Substring(index+1,tempName.Length-index-1));
		
		sb.Append("+");
		
		sb.Append(tempName.Substring(0,index));
		
		tempName=sb.ToString();
		
		GameObject temp2=GameObject.Find(tempName);
		
		if(temp2)
		{
			
			foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
			{
				
				item.Value.cur_ani.transform.localPosition=destroyPos;
				
			}

			temp2.transform.localPosition=originePos;
			
			return true;
			
		}
		
		return false;

	}

	/// <summary>
	/// With exactly one motion, a tap advances it. Once a combined model is shown, motions whose
	/// key contains "+" advance as well; both blocks can run on the same tap.
	/// </summary>
	public void playThis()
	{
		//只有一个sign，播放对应的动画
		if(motion_dic.Count==1)
		{
			
			foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
			{
								
				item.Value.playMotion();

			}

		}
		if(alreadyCombineSign)
		{
			foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
			{
				int index=item.Key.IndexOf(ActionManager.jia_hao);
				if(index>-1)
					item.Value.playMotion();
			}
		}
	}

	/// <summary>
	/// For a particle-only sign, a system with this exact name that is playing is stopped and
	/// rewound with Simulate(0), otherwise it is started. A motion under an "_" named parent then
	/// plays only after combining; any other motion plays at once.
	/// </summary>
	public void playThis(string animation_objStr)
	{
		if (NoAnim_HaveParticle) {
			
			
			string fullName=animation_objStr;
			
			
			for(int i=0;i<par.list.Count;i++)
			{
				
				if(par.list[i].name.Equals(fullName))
				{

					if(par.list[i].isPlaying)
					{
						UnityEngine.Debug.Log("particleName:"+par.list[i].name);
						par.list[i].Stop();
						par.list[i].Simulate(0);
						
					}
					else
					{
						par.list[i].Play();

					}
					
				}
				
			}
			
		}
		

		if(!motion_dic.ContainsKey(animation_objStr))
		{
			
			return;
			
		}

		GameObject temp=motion_dic[animation_objStr].animation_obj.transform.parent.gameObject;
		
		if(temp.name.LastIndexOf(ActionManager.SplitSign)>-1)
		{
			
			if(CombineSigned)
			{

				motion_dic[animation_objStr].playMotion();

			}
			
		}
		else
		{
			
			
			motion_dic[animation_objStr].playMotion();
			
		}

	}

	/// <summary>
	/// Same gating as playThis(string), with back_dj passed on so the motion skips that slot and
	/// returns to it after a one-shot clip.
	/// </summary>
	public void playThis(string animation_objStr,int back_dj)
	{
		if(!motion_dic.ContainsKey(animation_objStr))
		{
			
			return;
			
		}

		GameObject temp=motion_dic[animation_objStr].animation_obj.transform.parent.gameObject;
		
		if(temp.name.LastIndexOf(ActionManager.SplitSign)>-1)
		{

			if(CombineSigned)
			{
				motion_dic[animation_objStr].playMotion(back_dj);

			}

		}
		else
		{
			
			
			motion_dic[animation_objStr].playMotion(back_dj);

		}

	}

	/// <summary>
	/// Only list[0] and list[1] are read, so at least two names are required. If both motions sit
	/// at the same slot and the second loops, the first advances; if the slots differ and the first
	/// loops, the second advances.
	/// </summary>
	public void playThis(int back_dj,params string[] list)
	{
		
		AnimationState[] stateArray=new AnimationState[list.Length];
		
		stateArray[0]=motion_dic[list[0]].cur_aniState;
		stateArray[1]=motion_dic[list[1]].cur_aniState;
		
		int[] index=new int[list.Length];
		
		index[0]=motion_dic[list[0]].Index;
		index[1]=motion_dic[list[1]].Index;
		
		if(index[0]==index[1]&&stateArray[1].wrapMode==WrapMode.Loop)

		{
			
			motion_dic[list[0]].playMotion(back_dj);
			
		}
		else if(index[0]!=index[1]&&stateArray[0].wrapMode==WrapMode.Loop)
		{
			
			motion_dic[list[1]].playMotion(back_dj);
			
		}
		
		stateArray=null;
		index=null;
		
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Must run every frame: each motion checks whether its one-shot clip has ended and picks what
	/// plays next.
	/// </summary>
	public void updateState()
	{
		
		foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
		{
			
			item.Value.judgeMotionState();
			
		}
		
		
	}
	
	private void setModelRender(GameObject signObj,bool isRenderer)
	{
		
		// Passing true includes inactive children, so hidden parts are switched as well.
		Renderer[] rendererArray=signObj.GetComponentsInChildren<Renderer>(true);

		foreach (Renderer item in rendererArray)
		{
			item.enabled=isRenderer;	
		}
		
	}


	/// <summary>
	/// Only direct children decide whether the sign counts as particle-only, but Particle then
	/// collects systems from the whole hierarchy.
	/// </summary>
	private void findParticleInSignObj(GameObject signObj)
	{
		foreach (Transform child in signObj.transform)

		{
			
			
			if(child.GetComponent<ParticleSystem>())
			{
				
				NoAnim_HaveParticle=true;
				
			}
			

		}

		if (NoAnim_HaveParticle) {
			
			par=new Particle(signObj);
		}
	}





	/// <summary>
	/// Plays the clip on the given source of every motion; a Music that has no clip of that name
	/// plays nothing.
	/// </summary>
	public void playMusicAboutLanguage(string clipFileName,int audio_i)
	{//语言
		
		foreach (KeyValuePair<string,OldActionMotion> item in motion_dic)
		{
			Debug.Log("ssss:"+item.Key);
			item.Value.music.playMusic(clipFileName,false,audio_i);
			
		}

	}
}
