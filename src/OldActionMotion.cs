/*
 * Drives one animated model through its clips. The constructor sorts clips named
 * "<prefix>_<number>": "cc" clips go into ccArray as intros, all others into motionArray at that
 * slot, and "dj" clips are forced to loop. MotionStart plays the next intro or a looping first
 * motion. The playMotion overloads advance on taps and lock while a one-shot clip runs.
 * judgeMotionState, called each frame through ARsign.updateState, notices the end of that clip and
 * picks what follows. Every play1 also starts the matching sound in Music and particles in
 * Particle.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class OldActionMotion
{
    /// <summary>
    /// Current slot in motionArray; -1 means the next tap plays slot 0, which is why it is
    /// sometimes set directly past the Index clamp.
    /// </summary>
    private int index;

    /// <summary>
    /// Next intro clip to play; it is never reset, so a restart plays the following intro.
    /// </summary>
    private int ccIndex;

    private int startIndex;

    /// <summary>
    /// Slot to return to after a tapped one-shot clip ends outside order mode.
    /// </summary>
    private int back_dj;

    private int count;

    /// <summary>
    /// Number of "cc" clips; motionArray holds count - ccLength slots.
    /// </summary>
    private int ccLength;

    private int loopMotionCount;

    public Animation cur_ani;
    
    public AnimationState cur_aniState;
    
    public GameObject animation_obj;
    
    private bool preIsLoop;

    private bool curIsOnce;

    /// <summary>
    /// True when driven by playMotion(), false for the overloads taking back_dj; it decides what
    /// judgeMotionState plays next.
    /// </summary>
    private bool isOrderPlay;

    /// <summary>
    /// True while a one-shot clip plays; taps are ignored until judgeMotionState clears it at the
    /// clip's end.
    /// </summary>
    private bool isJudgeMotionState;

    public  bool theMotionCanPlay;

    /// <summary>
    /// Set when the firetruck's hd_2 starts, so its particles fire once after one second.
    /// </summary>
    private bool isTimeCount;

    AnimationState[] motionArray;
    
    private AnimationState[] ccArray;
    
    public Music music;

	public Particle par;

    private string[] allStr = { "cc", "dj", "hd" };
    private float offsetx;
    private float offsety;
    static Dictionary<string, int> nameIndexDic;

    public OldActionMotion()
    {
    }

    /// <summary>
    /// Every clip name needs a "_" or Substring throws. Non-intro numbers must lie in
    /// 0..count-ccLength-1; a non-numeric one is logged and goes to slot 0. Example: clips cc_0,
    /// dj_0 and hd_1 give count 3, ccLength 1, ccArray [cc_0] and motionArray [dj_0 looping, hd_1].
    /// </summary>
    public OldActionMotion(GameObject animation_obj)
    {
        Debug.Log(animation_obj.name);



        cur_ani = animation_obj.GetComponent<Animation>();
        count = cur_ani.GetComponent<Animation>().GetClipCount();
        this.animation_obj = animation_obj;
        cur_ani.playAutomatically = false;
        music = new Music(animation_obj);
		par= new Particle(animation_obj);

		// Resets the global flag so that later particle switches stop, rather than pause, the
		// previous systems.
		ActionManager.isParStop=true;

        startIndex =0;

        Index = startIndex;

        ccIndex = 0;

        ccLength = 0;
        foreach (AnimationState item in cur_ani)
        {
            string pre = item.clip.name;

            int index = pre.IndexOf(ActionManager.SplitSign);

            pre = pre.Substring(0, index);
            if (pre == allStr[0])
            {
                ccLength++;
            }
        }

        ccArray = new AnimationState[ccLength];

        motionArray = new AnimationState[count - ccLength];

        foreach (AnimationState item in cur_ani)
        {
            string preName = item.clip.name;

            int index = preName.IndexOf(ActionManager.SplitSign);

            string headerString = preName.Substring(0, index);

            string lastName = preName.Substring(index + 1, preName.Length - index - 1);

            if (headerString == allStr[0])
            {
                  
                int _index=int.Parse(lastName);
                ccArray[_index]=item;

            }
            else
            {
                int _index=0;
                try
                {
                    _index = int.Parse(lastName);

                }
                catch(Exception e)
                {
                    Debug.LogError(e.Message);
                }

                Debug.Log("_index:"+_index);
                motionArray[_index]=item;

                if(headerString==allStr[1])
                {
                    item.wrapMode=WrapMode.Loop;
                }
            }

        }

    }

    /// <summary>
    /// Any value below startIndex or past the last slot becomes startIndex: with 3 slots, setting 3
    /// or -1 yields 0.
    /// </summary>
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            if (index < startIndex)
            {
                index = startIndex;
            }
            else if (index > count - ccLength - 1)
            {
                index = startIndex;
            }
        }
    }


    public void MotionStart()
    {


        Index = startIndex;


        if (ccArray.Length > 0)
        {
            play1(ccArray[ccIndex]);
            ccIndex++;
            isJudgeMotionState = true;
            // The setter clamps -1 to 0, so after an intro index is 0, matching the looping motion
            // 0 that judgeMotionState starts when the intro ends.
            Index = startIndex - 1;
        }
        else if (motionArray[0].wrapMode == WrapMode.Loop)
        {

            Debug.Log("play");
            play1(motionArray[0]);
        }
        else
        {
            // The field is set directly, since the setter would clamp -1 to 0 and the first tap
            // would then skip motion 0.
            index = startIndex - 1;
        }
    }

	/// <summary>
	/// For each particle system, takes the four characters after the second "_" of its name as a
	/// new clip covering frames 0 to 2 of the default clip. For example, "P_bus_hd_1" adds "hd_1".
	/// </summary>
	public void addMotionClip()
	{
		Debug.Log(par.list.Count);

		for(int i=0;i<par.list.Count;i++)
		{
			string name=par.list[i].name;

			int pre=0;

			for(int j=0;j<name.Length;j++)
			{
				
				if(name[j]=='_')
				{
					
					pre++;
					if(pre==2)
					{
						
						cur_ani.AddClip(cur_ani.clip,name.Substring(j+1,4),0,2);

						break;
						
					}
					
				}
			}
		}
	}

    /// <summary>
    /// A tap: after MotionStart left index at -1, slot 0 plays and locks. Otherwise it advances one
    /// slot, wrapping through the setter, and locks if the new clip is one-shot. Example with 3
    /// slots at index 2: Index++ sets 3, which becomes 0.
    /// </summary>
    public void playMotion()
    {
        if (isJudgeMotionState)
            return;
        isOrderPlay = true;
        Debug.Log("click");
        if (Index < 0)
        {
            Index++;
            play1(motionArray[Index]);
            isJudgeMotionState = true;
            return;
        }

        curIsOnce = motionArray[Index].wrapMode == WrapMode.Once;

        if ((curIsOnce && !isJudgeMotionState) || (!curIsOnce))
        {
			Index++;
			
			Debug.Log ("Index:" + Index);
			
			play1 (motionArray [Index]);
			curIsOnce = cur_aniState.wrapMode == WrapMode.Once;
			if (curIsOnce) {
				isJudgeMotionState = true;
			}
        }
    }

    /// <summary>
    /// Advances like playMotion() but jumps over the back_dj slot. With 4 slots at index 0 and
    /// back_dj 1, it plays slot 2. It records back_dj so judgeMotionState returns there after a
    /// one-shot clip.
    /// </summary>
    public void playMotion(int back_dj)
    {
        Debug.Log("pp");

        if (isJudgeMotionState)
            return;
        isOrderPlay = false;

        this.back_dj = back_dj;


        curIsOnce = motionArray[Index].wrapMode == WrapMode.Once;

        if ((curIsOnce && !isJudgeMotionState) || (!curIsOnce))
        {

            Index++;

            if (Index == back_dj)
            {

                Index++;

            }

            play1(motionArray[Index]);


            curIsOnce = cur_aniState.wrapMode == WrapMode.Once;
            if (curIsOnce)
            {
                isJudgeMotionState = true;
            }
        }

    }


    /// <summary>
    /// Jumps straight to the given slot and locks whatever its wrap mode.
    /// </summary>
    public void playMotion(int playThis, int back_dj)
    {

        if (isJudgeMotionState)
            return;
        isOrderPlay = false;

        this.back_dj = back_dj;



        Index = playThis;

        curIsOnce = cur_ani[motionArray[Index].name].wrapMode == WrapMode.Once;


        if ((curIsOnce && !isJudgeMotionState) || (!curIsOnce))
        {
			Debug.Log ("1");
            play1(motionArray[playThis]);

            isJudgeMotionState = true;
        }
    }

    /// <summary>
    /// Restarts the Animation on this clip, plays the same-named sound on source 0, and starts
    /// particles named "P_&lt;object name&gt;_&lt;clip name&gt;". The sound loops when the clip
    /// loops, or for camel's hd_1.
    /// </summary>
    private void play1(AnimationState state)
    {
        music.curMotionIsLoop = false;



        loopMotionCount = 0;


        cur_ani.Stop();
        cur_ani.Play(state.name);
        cur_aniState = state;

        bool playLoop = (state.wrapMode == WrapMode.Loop);

        if (Manager.MoXing.name == "camel" && state.name == "hd_1")
        {
            playLoop = true;

        }

        music.playMusic(state.name, playLoop, 0);

		// Firetruck models get no particles here; hd_2's particles come from judgeMotionState
		// after one second.
		if(Manager.MoXing.name!="firetruck")
		{
			par.playParticle (ActionManager.particle_preName + cur_ani.name + ActionManager.SplitSign + state.name);			
		}


        if (Manager.MoXing.name == "firetruck" && state.name == "hd_2")
        {
            isTimeCount = true;
        }
    }



    public void stopMotion()
    {
        // stopAllMusic also destroys the audio object.
        music.stopAllMusic();

		par.stopAllParticle ();

        cur_ani.Rewind();
        cur_ani.Stop();
    }

    /// <summary>
    /// A clip counts as ended when under 0.05s remains. After an intro, looping motion 0 starts.
    /// After a tapped clip outside order mode, the back_dj slot plays if it is non-negative. In
    /// order mode the next slot plays only if it loops.
    /// </summary>
    public void judgeMotionState()
    {
        if (isJudgeMotionState)
        {

            if (Manager.MoXing.name == "firetruck" && cur_aniState.name == "hd_2" && cur_aniState.time > 1 && isTimeCount)
            {

                Debug.Log("tttttttt");

				par.playParticle (ActionManager.particle_preName + cur_ani.name + ActionManager.SplitSign + "hd_2");

                isTimeCount = false;

            }

            if (cur_aniState.length - cur_aniState.time < 0.05f)
            {
                // Compares only first letters, so any clip starting like the last intro's name is
                // treated as an intro.
                if (ccArray.Length > 0 && (cur_aniState).name[0] == ccArray[ccIndex - 1].name[0])
                {
                    if (motionArray[0].wrapMode == WrapMode.Loop)
                    {
                        play1(motionArray[0]);
                    }
                    isJudgeMotionState = false;
                    return;
                }
                if (!isOrderPlay)
                {//依据追踪到的顺序播放动作
                    if (back_dj >= 0)
                    {
                        play1(motionArray[back_dj]);
                    }
                    isJudgeMotionState = false;
                    return;

                }
                else
                {//仅顺序播放动作

                    AnimationState state;
                    int index_temp = (Index + 1);

                    // Past the last slot (with 3 slots, index 2 gives 3), it wraps to the next
                    // intro if one remains, else to motion 0. That clip plays only if it loops;
                    // otherwise index -1 makes the next tap play slot 0.
                    if (index_temp > count - ccLength - 1)
                    {
                        Index = 0;

                        if (ccArray.Length > 0)
                        {

                            if (ccIndex > ccArray.Length - 1)
                            {
								
                                state = motionArray[0];
                            }
                            else
                            {
                                state = ccArray[ccIndex];
                                ccIndex++;
                            }

                        }
                        else
                        {
                            state = motionArray[Index];

                        }
                        if (state.wrapMode == WrapMode.Loop)
                        {

                            play1(state);

                        }
                        else
                        {
                            index = startIndex - 1;
                        }

                        isJudgeMotionState = false;
                        return;
                    }
                    else
                    {

                        state = motionArray[index_temp];
                        Debug.Log("next:" + state.name);
                        if (state.wrapMode == WrapMode.Loop)
                        {
                            Index++;
                            play1(state);
                        }
                        isJudgeMotionState = false;
                    }

                }

            }


        }

        // Runs every frame, locked or not: while a "dj" clip plays, taxi and bus scroll the
        // "<name>_road" texture horizontally at 0.5 per second.
        if (cur_aniState != null && cur_aniState.name.Substring(0, 2) == allStr[1])
        {
            switch (Manager.MoXing.name)
            {
                case "taxi":
                case "bus":
                    GameObject road = GameObject.Find(Manager.MoXing.name + "_road");
                    offsetx -= Time.deltaTime * 0.5f;
                    road.transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetx, 0);
                    break;
            }
        }

        // suvs scrolls its road vertically at 0.28 per second whatever clip is playing.
        if (Manager.MoXing.name == "suvs")
        {
            GameObject suvsRoad = GameObject.Find(Manager.MoXing.name + "_road");
            offsety -= Time.deltaTime * 0.28f;
            suvsRoad.transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, offsety);
        }

    }

} //obj类结束
