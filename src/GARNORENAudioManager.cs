/*
 * Survives scene loads and pauses or resumes SoundManager as the application pauses or resumes.
 */
using UnityEngine;

public class GARNORENAudioManager : MonoBehaviour 
{	
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			SoundManager.Pause();
		}	
		else
		{
			SoundManager.UnPause();
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
