/*
 * Shows or hides a card's child renderers and colliders as Vuforia reports its tracking state, and
 * publishes the one card currently shown through static fields on Manager and Cards_Bear. Start
 * fills the name lists and then registers with the TrackableBehaviour on the same object.
 * OnTrackableStateChanged uses the trackable name and a PlayerPrefs key to choose one outcome for
 * a detected card: shown, shown with Btn_Audio set, or only flagged through PlayGame.isShowTou_JH.
 * OnTrackingFound claims the shared Manager state when Manager.isFound is clear, and
 * OnTrackingLost releases it and frees assets only when the lost card is the one recorded in
 * Manager.str.
 */
using UnityEngine;
using System.Collections;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
       
        /// <summary>
        /// The TrackableBehaviour on this same object; its TrackableName is the key for every list
        /// check and for the Manager fields.
        /// </summary>
        private TrackableBehaviour mTrackableBehaviour;
        #endregion // PRIVATE_MEMBER_VARIABLES
        
        
        public interface ExtendedTrackable : Trackable
        {
            bool StartExtendedTracking();
            bool StopExtendedTracking();
        }
        #region PUBLIC_MEMBER_VARIABLES


        public ExtendedTrackable Trackable;

		/// <summary>
		/// Lists of trackable names, filled in Start; ArrayList.Contains compares the names as
		/// string values. The checks in OnTrackableStateChanged consult draw_testing, then
		/// draw_testing2, then draw_first.
		/// </summary>
		public ArrayList draw_first;
        public ArrayList draw_second;
        public ArrayList draw_third;
        public ArrayList draw_forth;
        public ArrayList draw_fifth;
        public ArrayList draw_sixth;
        public ArrayList draw_seventh;
        public ArrayList draw_eighth;
        public ArrayList draw_testing;
        public ArrayList draw_testing2;
        public ArrayList draw_all;
        #endregion // PUBLIC_MEMBER_VARIABLES
        
        bool str_bool = false;
        #region UNTIY_MONOBEHAVIOUR_METHODS

        /// <summary>
        /// Static, so one value is shared by every handler instance; in this file it is only set to
        /// true, when a draw_first card is detected and the PlayerPrefs key is present.
        /// </summary>
        public static bool Btn_Audio = false;
        void Start()
        {
            // The lists must exist before the handler is registered below, because
            // OnTrackableStateChanged calls Contains on them and a null list would throw
            // NullReferenceException.
            draw_first = new ArrayList();
            draw_first.Add("fish");
            draw_first.Add("camel");
            draw_first.Add("tiger");
            draw_first.Add("panda");
            draw_first.Add("fox");
            draw_first.Add("elephant");
            draw_first.Add("crab");
            draw_first.Add("kangaroo");
            draw_first.Add("ML");
            draw_first.Add("camel1");
            draw_first.Add("crab1");
            draw_first.Add("WD_TTL");

            draw_second = new ArrayList();
            draw_second.Add("frog");
            draw_second.Add("butterfly");
            draw_second.Add("dog");
            draw_second.Add("rabbit");
            draw_second.Add("horse");
            draw_second.Add("duck");
            draw_second.Add("bee");
            draw_second.Add("chick");
            draw_second.Add("china");
            draw_second.Add("bee1");
            draw_second.Add("WD_TTL");

            draw_third = new ArrayList();
            draw_third.Add("suvs");
            draw_third.Add("cruiseship");
            draw_third.Add("helicopter");
            draw_third.Add("parachute");
            draw_third.Add("dance");
            draw_third.Add("firetruck");
            draw_third.Add("bus");
            draw_third.Add("taxi");
            draw_third.Add("bike");
            draw_third.Add("WD_TTL");

            draw_forth = new ArrayList();
            draw_forth.Add("clock");
            draw_forth.Add("shoes");
            draw_forth.Add("ball");
            draw_forth.Add("apple");
            draw_forth.Add("clown");
            draw_forth.Add("dress");
            draw_forth.Add("candy");
            draw_forth.Add("cap");
            draw_forth.Add("quer");
            draw_forth.Add("WD_TTL");

            draw_fifth = new ArrayList();
            draw_fifth.Add("artist");
            draw_fifth.Add("soldier");
            draw_fifth.Add("farmer");
            draw_fifth.Add("magician");
            draw_fifth.Add("nurse");
            draw_fifth.Add("pilot");
            draw_fifth.Add("police");
            draw_fifth.Add("soldier");
            draw_fifth.Add("student");
            draw_fifth.Add("teacher");
            draw_fifth.Add("WD_TTL");

            draw_sixth = new ArrayList();
            draw_sixth.Add("autumn");
            draw_sixth.Add("forest");
            draw_sixth.Add("moon");
            draw_sixth.Add("rainbow");
            draw_sixth.Add("rocket");
            draw_sixth.Add("spring");
            draw_sixth.Add("summer");
            draw_sixth.Add("sun");
            draw_sixth.Add("volcano");
            draw_sixth.Add("winter");
            draw_sixth.Add("WD_TTL");

            draw_seventh = new ArrayList();
            draw_seventh.Add("airport");
            draw_seventh.Add("busStation");
            draw_seventh.Add("cinema");
            draw_seventh.Add("hospital");
            draw_seventh.Add("park");
            draw_seventh.Add("railwayStation");
            draw_seventh.Add("school");
            draw_seventh.Add("shop");
            draw_seventh.Add("world");
            draw_seventh.Add("zoo");
            draw_seventh.Add("WD_TTL");

            draw_eighth = new ArrayList();
            draw_eighth.Add("bag");
            draw_eighth.Add("balloon");
            draw_eighth.Add("drum");
            draw_eighth.Add("globe");
            draw_eighth.Add("kite");
            draw_eighth.Add("penguin");
            draw_eighth.Add("piano");
            draw_eighth.Add("time");
            draw_eighth.Add("umbrella");
            draw_eighth.Add("windmill");
            draw_eighth.Add("WD_TTL");

            draw_testing = new ArrayList();
            draw_testing.Add("pig");
            draw_testing.Add("plane");
            draw_testing.Add("WD_TTL");
            draw_testing.Add("fish");
            draw_testing.Add("dog");
            draw_testing.Add("panda");
            draw_testing.Add("taxi");
            draw_testing.Add("horse");

            draw_testing2 = new ArrayList();
            draw_testing2.Add("dancer");
            draw_testing2.Add("rainbow");





            // Registration happens only when a TrackableBehaviour sits on the same object; without
            // one, this handler is not registered for state changes.
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS
		
		
        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Any other status, such as NOT_FOUND, counts as lost; losing the shown card resets the
            // shared Manager state.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                // 这些图片，不用开启音频服务
                if (draw_testing.Contains(mTrackableBehaviour.TrackableName))
                {
                    // Branch order matters: a name in draw_testing or draw_testing2 is shown
                    // without checking the PlayerPrefs key. For example, "fish" is in both
                    // draw_testing and draw_first, so it matches here and Btn_Audio is left
                    // unchanged.
                    OnTrackingFound();
                }
                else if (draw_testing2.Contains(mTrackableBehaviour.TrackableName))
                {
                    OnTrackingFound();
                }
                else if (draw_first.Contains(mTrackableBehaviour.TrackableName) && PlayerPrefs.HasKey(CheckDevice.ha))
                {
                    // A name found only in draw_first is shown only if PlayerPrefs has the key
                    // named by CheckDevice.ha. For example, "camel" without that key falls to the
                    // else branch. Btn_Audio is set even when OnTrackingFound does nothing because
                    // another card already holds Manager.isFound.
                    OnTrackingFound();
                    Btn_Audio = true;
                }
                else
                {
                    // Any other detected name, such as "frog" from draw_second, is not shown; only
                    // PlayGame.isShowTou_JH is raised.
                    PlayGame.isShowTou_JH = true;
                    print("000000000000000000000未激活");
                }
            }
            else
            {
                OnTrackingLost();
            }
        }
        #endregion // PUBLIC_METHODS
             
        #region PRIVATE_METHODS

        /// <summary>
        /// Shows this card's children and publishes it through the static Manager fields.
        /// Manager.isFound lets only one card be handled at a time; a card found meanwhile is
        /// ignored until the shown card's loss clears the flag.
        /// </summary>
        private void OnTrackingFound()
        {
            if (!Manager.isFound)
            {
                // Passing true includes inactive children, so components under inactive objects
                // are enabled too and show once those objects are activated.
                Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
                Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

                // Enable rendering:
                foreach (Renderer component in rendererComponents)
                {
                    component.enabled = true;

                }

                // Enable colliders:
                foreach (Collider component in colliderComponents)
                {
                    component.enabled = true;
                }

                Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
                Manager.isFound = true;
             
                // The name is added here and removed when this card is lost, so each accepted
                // detection is matched by one removal.
                Manager.list.Add(mTrackableBehaviour.TrackableName);

                // Manager.str is set before the lookups below because both paths are built from
                // it; for a card named "fish" they are "ImageTargetB_fish/fish" and
                // "ImageTargetB_fish/Plane".
                Manager.str = mTrackableBehaviour.TrackableName;
                Cards_Bear.isYES = true;
                Manager.cutIng = true;   //图像替换
                // Cards_Bear.isYES and Manager.cutIng are already true when getCube runs.
                // GameObject.Find returns only active objects, so a missing or inactive ARCamera,
                // or one with no Cards_Bear in it or its children, makes these calls throw
                // NullReferenceException.
                GameObject.Find("ARCamera").GetComponentInChildren<Cards_Bear>().enabled = true;
                GameObject.Find("ARCamera").GetComponentInChildren<Cards_Bear>().getCube();
                Manager.MoXing = GameObject.Find("ImageTargetB_" + Manager.str + "/" + Manager.str);
                Manager.color_plane = GameObject.Find("ImageTargetB_" + Manager.str + "/Plane");

                // Find returns null when no active object matches the path, so a card without a
                // model child skips the hiding; OnTrackingLost makes the model active again later.
                if (Manager.MoXing != null)
                {
                    Manager.MoXing.SetActive(false);
                 
               
                }

                Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " 000000000000");
             

            }



        }
     

        /// <summary>
        /// Runs for every target using this handler; only the loss of the shown card clears
        /// Manager.isFound and Manager.str.
        /// </summary>
        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            
            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }

            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

            // A card whose detection was ignored leaves the shown card's shared state alone.
            if (Manager.str != mTrackableBehaviour.TrackableName)
            {
                return;
            }
            // Clearing the gate lets the next detected card pass OnTrackingFound.
            Manager.isFound = false;
          
            Manager.list.Remove(mTrackableBehaviour.TrackableName);

            Cards_Bear.isYES = false;
            // Whatever Manager.oam holds has stopMotion called and is then cleared, so the next
            // found card starts with no leftover reference.
            if (Manager.oam != null)
            {
                Manager.oam.stopMotion();
                Manager.oam = null;
            }

            // Manager.str equals this card's name at this point, so the empty check only excludes
            // a card whose name is empty. The model hidden on detection is made active again
            // together with its children.
            if (Manager.str != string.Empty && Manager.MoXing != null)
            {
                Manager.MoXing.SetActiveRecursively(true);

            }

            Manager.cutIng = false;           //图像替换

            if (Manager.str != string.Empty)
            {
                // DestroyImmediate frees these objects at once rather than at the end of the
                // frame, ahead of the UnloadUnusedAssets request that follows.
                Object.DestroyImmediate(Manager.M_tex);
                Object.DestroyImmediate(Manager.t);
            }
            
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            // Because Manager.str is cleared here, a repeated loss report for the same card
            // returns early at the name check above and does not destroy the objects again.
            Manager.str = string.Empty;

            // Caching.CleanCache empties Unity's asset bundle cache each time the shown card is
            // released.
            Caching.CleanCache();
        }

        #endregion // PRIVATE_METHODS
    }
}
