/*
 * Collects a model's ParticleSystems and plays them by name. The constructor walks the hierarchy,
 * starts systems whose names end in "loop", and reads range suffixes. playParticle starts systems
 * whose name equals the given full name, or whose range covers that name's trailing clip number.
 * Once a call has started something, each later call first stops or pauses the previous call's
 * systems, following ActionManager.isParStop, and then plays the new ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class Particle: MonoBehaviour
{
    /// <summary>
    /// Stays true until a call actually starts a system, so earlier calls have nothing to stop.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// Systems started by the most recent play, stopped or paused on the next one.
    /// </summary>
    private List<ParticleSystem> pre_par_system=new List<ParticleSystem>();

    public List<ParticleSystem> list=new List<ParticleSystem>();

    /// <summary>
    /// Lower and upper clip numbers of each range system; only names containing "-" get entries.
    /// </summary>
    private Dictionary<ParticleSystem,int> i1=new Dictionary<ParticleSystem,int>();
    private Dictionary<ParticleSystem,int> i2=new Dictionary<ParticleSystem,int>();

    public Particle(GameObject obj)
    {

		isFirst=true;

		findParticle(obj);

		for(int i=0;i<list.Count;i++)
		{
			string pname=list[i].name;

			if(pname.EndsWith("loop",System.StringComparison.Ordinal))
			{
				list[i].Play();
			}
			
			
			// A name ending "_<i1>-<i2>" marks a system that plays for any clip number in that
			// range, e.g. "_2-4" covers clips 2, 3 and 4; each system keeps its own range.
			if(list[i].name.LastIndexOf(ActionManager.jian_hao)>=0)
			{

				
				// The lower bound is the text between the last "_" and the last "-"; a non-numeric
				// part makes int.Parse throw FormatException.
				int ind1=list[i].name.LastIndexOf(ActionManager.jian_hao);

				int ind2=list[i].name.LastIndexOf(ActionManager.SplitSign);
				
				string temp1=list[i].name.Substring(ind2+1,ind1-ind2-1);
				
				string temp2=list[i].name.Substring(ind1+1,list[i].name.Length-ind1-1);
				
				i1[list[i]]=int.Parse(temp1);
				
				i2[list[i]]=int.Parse(temp2);
				
			}

		}
    }

    /// <summary>
    /// A system found on an object ends the search down that branch, and each collected system is
    /// stopped first.
    /// </summary>
    private void findParticle(GameObject obj)
    {
		if(obj.GetComponent<ParticleSystem>())
		{
			obj.GetComponent<ParticleSystem>().Stop();
			list.Add(obj.GetComponent<ParticleSystem>());
            Debug.Log("initParticle:" + obj.GetComponent<ParticleSystem>().name);
		}
		else
		{
			foreach (Transform child in obj.transform)
			{
				findParticle(child.gameObject);
			}
		}

    }

    public void playParticle(string fullName)
    {

		if(isFirst)
		{
			play1(fullName);

			if(pre_par_system.Count>0)
			{
				isFirst=false;
			}
		}
		else
		{
			Debug.Log("isFirst:"+isFirst);

            if (ActionManager.isParStop)
            {
                stopParticle();

            }
            else 
            {
                pauseParticle();
            }
			
			pre_par_system.Clear();

			play1(fullName);

		}

    }

	/// <summary>
	/// Simulate(0) rewinds the system so its next Play starts fresh, whereas pauseParticle keeps
	/// its state.
	/// </summary>
	public void stopParticle()
	{
		if(pre_par_system!=null&&pre_par_system.Count>0)
		{

			for(int i=0;i<pre_par_system.Count;i++)
			{
				
				pre_par_system[i].Stop();
				pre_par_system[i].Simulate(0);
				
			}
			
		}
	}

    public void pauseParticle()
    {
        if (pre_par_system != null && pre_par_system.Count > 0)
        {

            for (int i = 0; i < pre_par_system.Count; i++)
            {

                pre_par_system[i].Pause();

            }

        }
    }

    /// <summary>
    /// Stops every collected system, including the "loop" ones.
    /// </summary>
    public void stopAllParticle()
    {
        for (int i = 0; i < list.Count; i++)
        {

            list[i].Stop();

        }

    }

/// <param name="delta">调节粒子数目的数值</param>
/// <param name="min">调节后的粒子数目的最小置</param>
/// <param name="max">调节后的粒子数目的最大置</param>
	public void scaleParticle(int delta,int min, int max)
	{
		for(int i=0;i<list.Count;i++)
		{

				// Adds delta to each system's maxParticles and then clamps it: 100 + 20 with a max
				// of 110 gives 110.
				list[i].maxParticles= Mathf.Clamp(list[i].maxParticles+=delta,min,max);
		}
	}

	/// <summary>
	/// An exact name match plays first. Otherwise range systems compare the number after fullName's
	/// last "_": "P_bus_hd_3" gives 3, which plays a "_2-4" system. That text must be an integer,
	/// or int.Parse throws.
	/// </summary>
	private void play1(string fullName)

    {

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name.Equals(fullName))
            {
                Debug.Log("fullName:" + fullName);
                pre_par_system.Add(list[i]);

                list[i].Play();
            }
            else if (list[i].name.LastIndexOf(ActionManager.jian_hao) > -1)
            {

                int index=fullName.LastIndexOf(ActionManager.SplitSign);

                if(index<0)
                {
                    Debug.LogError("the fullName of obj is wrong");

                    continue;
                }

                string name = fullName.Substring(index + 1, fullName.Length-index-1);

                int name_temp = int.Parse(name);

                if (name_temp >= i1[list[i]] && name_temp <= i2[list[i]])
                {
                    pre_par_system.Add(list[i]);

                    list[i].Play();
                }

            }

        }
    }

}
