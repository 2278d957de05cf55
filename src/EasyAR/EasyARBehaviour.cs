/*
 * Starts the EasyAR engine once with the inspector Key, and forwards application pause, resume and
 * quit to Engine.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
	public class EasyARBehaviour : MonoBehaviour
	{
		[TextArea(1, 10)]
		public string Key;
		private bool initialized;

		protected virtual void Awake()
		{
			Initialize();
		}

		protected virtual void OnApplicationPause(bool pause)
		{
			if (pause)
				Engine.Pause();
			else
				Engine.Resume();
		}

		protected virtual void OnApplicationQuit()
		{
			Engine.OnApplicationQuit();
		}

		public void Initialize()
		{
			// Other code can call Initialize before Awake does. The flag turns every later call
			// into a no-op, so a failed build is logged but never retried.
			if (initialized)
				return;
			initialized = true;

			ARBuilder.Instance.InitializeEasyAR(Key);
			if (!ARBuilder.Instance.EasyBuild())
				Debug.LogError("fail to build AR");
		}
	}
}
