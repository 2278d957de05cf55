/*
 * Gives each animated model its own audio player. It creates a separate GameObject at the model's
 * position with ActionManager.audioSourceNum AudioSources, and loads every clip under
 * "Audios/<model name>" into dic by clip name. OldActionMotion plays motion sounds on source 0,
 * and ARsign.playMusicAboutLanguage picks the source index itself. destroyAudioObj removes the
 * audio object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioClip[] clips;
    
    public AudioSource[] m_audios;
    
    private GameObject m_audioObj;
    
    /// <summary>
    /// Clip name to clip; two clips with the same name in the folder make Add throw.
    /// </summary>
    public Dictionary<string,AudioClip> dic=new Dictionary<string, AudioClip>();

    public bool curMotionIsLoop;

    public bool canPlayTheMusic;


    public Music(GameObject animation_obj)
    {
        canPlayTheMusic=true;

        string path=ActionManager.loadMusicPath+animation_obj.name;
        
        m_audioObj=new GameObject(animation_obj.name+"  audioSource");
        
        m_audioObj.transform.position=animation_obj.transform.position;
        
        for (int i = 0; i < ActionManager.audioSourceNum; i++)
        {
            
            AudioSource as_arry=m_audioObj.AddComponent<AudioSource>();
            
            as_arry.playOnAwake=false;
            
        }

		m_audios=m_audioObj.GetComponents<AudioSource>();

		if(m_audios==null)
		{
			Debug.LogWarning("have not audioSource");
		}
		
		clips=ActionManager.loadMusic(path);
		
		foreach (AudioClip item in clips)
		{
			string name=item.name;

			dic.Add(name,item);

            print("musci:"+name);
		}


        // Only the array is emptied; dic still references the clips, so UnloadUnusedAssets keeps
        // them loaded.
        System.Array.Clear(clips,0,clips.Length);

        clips=null;

        Resources.UnloadUnusedAssets();

    }



    /// <summary>
    /// Source 0 always interrupts its current clip; source 1 never interrupts a clip it is playing.
    /// An unknown name leaves source 0 stopped and plays nothing.
    /// </summary>
    public void playMusic(string fullName,bool isloop,int audio_i)
    {
        if(canPlayTheMusic)
        {

		if(audio_i==0)
		{
			m_audios[audio_i].Stop();
		}
		else if(audio_i==1)
		{
			
			if(m_audios[audio_i].isPlaying)
			{
				return;
			}
			
		}

		if(dic.ContainsKey(fullName))
		{

			m_audios[audio_i].clip=dic[fullName];

			curMotionIsLoop=isloop;

			m_audios[audio_i].loop=isloop;

			m_audios[audio_i].Play();

		}


        }

	}

    public void stopMusic(int audio_i)
    {

		// Bounds are checked against the configured source count, not against m_audios.
		if (audio_i<0||audio_i>ActionManager.audioSourceNum-1)
		{

			Debug.LogError("out of array bound");
			return;
		}

		m_audios[audio_i].Stop();
       
	}


	public void stopAllMusic()
	{
		
		for(int i=0;i<m_audios.Length;i++)
		{

			if(m_audios[i]!=null)
			{
				m_audios[i].Stop();
			}

		}

		// Also destroys the audio object, so a stopped Music cannot play again.
		destroyAudioObj ();

	}

	public void destroyAudioObj()
	{
		if(m_audioObj)
		{
			Destroy(m_audioObj);
			m_audioObj=null;
			
			Resources.UnloadUnusedAssets();
		}
	}
}
