using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This MonoBehaviour represents a handler for Vuforia Behaviour configuration.
    /// </summary>
    public class VuforiaBehaviour : VuforiaAbstractBehaviour
    {
        #region PRIVATE_MEMBERS

        private static VuforiaBehaviour mVuforiaBehaviour = null;

        #endregion // PRIVATE_MEMBERS

        #region UNITY_MONOBEHAVIOUR_METHODS
        protected void Awake ()
        {
            // This is the fallback when no branch matches, so SetUnityPlayerImplementation always
            // gets a non-null player.
            IUnityPlayer unityPlayer = new NullUnityPlayer();
            
            // The platform checks come before the play-mode check, so a device build never takes
            // the play-mode branch.
            if (Application.platform == RuntimePlatform.Android)
            {
                unityPlayer = new AndroidUnityPlayer();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                unityPlayer = new IOSUnityPlayer();
            }
            else if (VuforiaRuntimeUtilities.IsPlayMode())
            {
                // we add a Play Mode support if App runs in editor
                // or if Unity Remote is connected.
                unityPlayer = new PlayModeUnityPlayer();
            }

            SetUnityPlayerImplementation(unityPlayer);

            // add the Component Factory Starter
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
        }

        #endregion // UNITY_MONOBEHAVIOUR_METHODS

        #region PUBLIC_MEMBERS

        // Singleton accessor:
        public static VuforiaBehaviour Instance
        {
            get
            {
                if(mVuforiaBehaviour == null)
                {
                    // The lookup is lazy and cached after the first hit. With no instance in the
                    // scene it stays null and searches again on every call.
                    mVuforiaBehaviour = FindObjectOfType<VuforiaBehaviour>();
                }

                return mVuforiaBehaviour;
            }
        }

        #endregion // PUBLIC_MEMBERS
    }
}
