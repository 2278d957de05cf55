// Stand-in for the Vuforia SDK: the abstract behaviours that src/Vuforia derives from (empty unless
// called), the trackable whose status the host sets, and the player and factory hooks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface Trackable { }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName { get; set; }
        Status status;

        bool reported;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        // The tracker's first update reports that the camera doesn't see the target yet.
        void Update()
        {
            if (!reported) SetStatus(Status.NOT_FOUND);
            reported = true;
        }

        /// <summary>The host: the camera's view of this target changes.</summary>
        public void SetStatus(Status newStatus)
        {
            var previous = status;
            status = newStatus;
            handlers.ToList().ForEach(h => h.OnTrackableStateChanged(previous, newStatus));
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
    public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class PropAbstractBehaviour : TrackableBehaviour { }
    public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
    public abstract class WordAbstractBehaviour : TrackableBehaviour { }

    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
    public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
    public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
    public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
    public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }
    public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
    public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
    public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour { }
    public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour { }
    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
    public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
    public abstract class MaskOutAbstractBehaviour : MonoBehaviour { public Material maskMaterial; }
    public class WireframeBehaviour : MonoBehaviour { }

    public abstract class VuforiaAbstractBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Only prints the player type's name rather than installing the implementation.
        /// </summary>
        public void SetUnityPlayerImplementation(IUnityPlayer implementation) =>
            Host.Print("[vuforia] unity player " + implementation.GetType().Name);
    }

    public interface IUnityPlayer { }
    public class NullUnityPlayer : IUnityPlayer { }
    public class AndroidUnityPlayer : IUnityPlayer { }
    public class IOSUnityPlayer : IUnityPlayer { }
    public class PlayModeUnityPlayer : IUnityPlayer { }

    public static class VuforiaRuntimeUtilities
    {
        /// <summary>
        /// Fixed answers here, whereas Vuforia's result depends on configuration and whether the
        /// editor is in play mode.
        /// </summary>
        public static bool IsVuforiaEnabled() => true;
        public static bool IsPlayMode() => false;
    }

    public class BehaviourComponentFactory { public static BehaviourComponentFactory Instance { get; set; } }
    public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory { }

    [AttributeUsage(AttributeTargets.Method)]
    public class FactorySetter : Attribute { }
}
