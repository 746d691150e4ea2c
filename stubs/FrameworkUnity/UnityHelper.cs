// Stand-in for the maker's framework's Unity helpers: pointer, camera view, lines, tweens, the
// help page and the connection of the framework to the engine; plain stand-ins with only the
// members that Pfadfinder calls.
using System;
using System.Collections;
using System.IO;
using LorroMex.GameHelper;
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.Helper
{
    public static class FmMouse
    {
        /// <summary>
        /// The object a click points at; the host sets it for one frame.
        /// </summary>
        public static GameObject Pointed { get; set; }

        public static GameObject GetMouseOverGameObject(Camera camera)
        {
            return Pointed;
        }
    }

    public static class FmFindComponent
    {
        public static T FindInParents<T>(GameObject gameObject) where T : Component
        {
            for (Transform transform = gameObject.transform; transform != null; transform = transform.parent)
            {
                if (transform.GetComponent<T>() != null)
                {
                    return transform.GetComponent<T>();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The game camera's view in world units, centred on the origin.
    /// </summary>
    public static class FmCameraView
    {
        public static float CameraViewHeight { get { return 10.0f; } }
        public static float CameraViewWidth { get { return CameraViewHeight * Screen.width / Screen.height; } }
        public static float CameraXOffset { get { return -CameraViewWidth / 2; } }
        public static float CameraYOffset { get { return CameraViewHeight / 2; } }
    }

    public static class FmGameObject
    {
        public static GameObject FindGameObjectInScene(string name)
        {
            return GameObject.Scene.Find(gameObject => gameObject.name == name && !gameObject.IsDestroyed);
        }
    }

    public class FmAnimatedLine : MonoBehaviour
    {
        public Transform Origin;
        public Transform Destination;
        public float Duration = 0.3f;

        public Renderer LineRenderer { get { return GetComponent<Renderer>(); } }

        public void Animate()
        {
        }
    }

    /// <summary>
    /// Steps a shown value from one number to another over frames.
    /// </summary>
    public static class TweenValueChange
    {
        private const int Steps = 10;

        public static void Run(MonoBehaviour owner, float from, float to, Action<float> show)
        {
            owner.StartCoroutine(Run(from, to, show));
        }

        private static IEnumerator Run(float from, float to, Action<float> show)
        {
            for (int step = 1; step <= Steps; step++)
            {
                show(from + (to - from) * step / Steps);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}

namespace LorroMex.Tweening
{
    public class TweenResizeAnimation
    {
        public void Run(Transform target)
        {
        }
    }

    public class TweenShakeAnimation
    {
        public void Run(Transform target)
        {
        }
    }
}

namespace LorroMex.GameHelper
{
    public static class HelpFilePath
    {
        /// <summary>
        /// The address of the help page shipped with the app: Help/&lt;app name&gt;.html.
        /// </summary>
        public static string Get()
        {
            return new Uri(Path.Combine(AppContext.BaseDirectory, "Help", PlatformHelper.FmAppController.AppDef.AppNameWithoutSpaces + ".html")).AbsoluteUri;
        }
    }
}

namespace LorroMex.PlatformHelper
{
    public static class ConnectHelperDLLsToUnity
    {
        /// <summary>
        /// The data folder is Unity's persistent data path where the app has file access, and the
        /// log is written there; sounds are played by name (printed here).
        /// </summary>
        public static void Connect(IFmAppDef appDef)
        {
            FmAppController.DataFolder = appDef.HasFileAccess ? Application.persistentDataPath : null;
            FmDebug.LogFile = appDef.HasFileAccess ? Path.Combine(Application.persistentDataPath, appDef.AppNameWithoutSpaces + ".log") : null;
            FmSound.Player = delegate (string name)
            {
                Console.WriteLine("Sound: " + name);
            };
        }
    }
}
