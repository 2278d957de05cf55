/*
 * Holds the separators used to parse object, clip and particle names, the Resources folder and
 * source count for audio, a global particle-stop flag read by Particle, and a shared ARsign.
 */
using UnityEngine;

public class ActionManager : MonoBehaviour
{
    public static string loadMusicPath="Audios/";
    public static string particle_preName="P_";
    public static int audioSourceNum=2;
    public static string SplitSign="_";
    public static string jian_hao="-";
    public static string jia_hao="+";

    public static bool isParStop=true;

    public static ARsign modelSign;
	/// <summary>
	/// Loads every asset under the Resources path and casts each one, so any asset there that is
	/// not an AudioClip throws InvalidCastException.
	/// </summary>
	public static AudioClip[] loadMusic(string path)
	{
		Object[] ios= Resources.LoadAll(path);
		
		AudioClip[] tempclips = new AudioClip[ios.Length];
		
		for(int i=0;i<ios.Length;i++)
		{
			
			AudioClip temp=(AudioClip)ios[i];
			
			tempclips[i]=temp;
			
		}
		
		return tempclips;
		
	}
	
	/// <summary>
	/// Ordinal equality; a null s1 throws.
	/// </summary>
	public static bool compare(string s1,string s2)
	{
		if(s1.Equals(s2))
		{
			return true;
		}
		return false;
	}
}
