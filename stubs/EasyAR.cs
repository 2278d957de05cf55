// Stand-in for the EasyAR SDK: the base behaviours that src/EasyAR derives from, the image target whose
// TargetFound and TargetLost the host raises, the engine's pause, resume and quit, and the AR builder,
// which keeps the key and refuses to build: no SDK licence key can be checked here.
using System;
using UnityEngine;

namespace EasyAR
{
    public class AugmenterBaseBehaviour : MonoBehaviour { }
    public class BarCodeScannerBaseBehaviour : MonoBehaviour { }
    public class CameraDeviceBaseBehaviour : MonoBehaviour { }
    public class ImageTrackerBaseBehaviour : MonoBehaviour { }
    public class RealityPlaneBaseBehaviour : MonoBehaviour { }
    public class RenderCameraBaseBehaviour : MonoBehaviour { }
    public class VideoPlayerBaseBehaviour : MonoBehaviour { }

    public class ImageTargetBaseBehaviour : MonoBehaviour
    {
        public string Name { get; set; }
        public event Action<ImageTargetBaseBehaviour> TargetFound;
        public event Action<ImageTargetBaseBehaviour> TargetLost;
        protected virtual void Start() { }

        /// <summary>The host: the camera starts or stops seeing this target.</summary>
        public void Track(bool seen) => (seen ? TargetFound : TargetLost)?.Invoke(this);
    }

    public static class Engine
    {
        public static void Pause() => Host.Print("[easyar] pause");
        public static void Resume() => Host.Print("[easyar] resume");
        public static void OnApplicationQuit() => Host.Print("[easyar] quit");
    }

    public class ARBuilder
    {
        public static ARBuilder Instance { get; } = new ARBuilder();
        public string Key { get; private set; }
        public void InitializeEasyAR(string key) => Key = key;
        public bool EasyBuild() => false;
    }
}
