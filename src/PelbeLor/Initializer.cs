/*
 * Bootstraps the app once at startup. It keeps its GameObject across scene loads, logs device and
 * GPU details, keeps the screen awake and applies the inspector frame rate. It then activates
 * Google Play Games as the Social platform, starts the IgaworksUnityPluginAOS plugin and finally
 * creates the game's manager singletons. The Play Games activation comes before the managers are
 * created, so GameServiceManager's Social calls go through Play Games.
 */
using UnityEngine;

namespace PelbeLor
{
    public class Initializer : MonoBehaviour
    {
        public bool isReset;
        public bool UseNoAdPurchase;
        public int TargetFrameRate = 60;
        // Use this for initialization
        void Start () {
            Object.DontDestroyOnLoad(this);
            Debug.Log("deviceModel" + SystemInfo.deviceModel);
            Debug.Log("deviceName" + SystemInfo.deviceName);
            Debug.Log("deviceType" + SystemInfo.deviceType.ToString());
            Debug.Log("graphicsDeviceID" + SystemInfo.graphicsDeviceID.ToString());
            Debug.Log("graphicsDeviceVendorID" + SystemInfo.graphicsDeviceVendorID.ToString());
            Debug.Log("graphicsDeviceName" + SystemInfo.graphicsDeviceName);
            Debug.Log("graphicsDeviceVendor" + SystemInfo.graphicsDeviceVendor);
            Debug.Log("graphicsDeviceVersion" + SystemInfo.graphicsDeviceVersion);
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log(Screen.dpi.ToString());
            Application.targetFrameRate = TargetFrameRate;

            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();

            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
            // The user id is the device's unique identifier with its dashes removed, e.g.
            // "AB-12-CD" becomes "AB12CD".
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty));
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.requestPopupResource();

            initDefaultManager();
        }
       
        void initDefaultManager()
        {
           
            // GameServiceManager's Social calls rely on the Play Games activation done in Start
            // before this method runs.
            GameServiceManager.Create();
            PurchaseManager.Create();
            SystemManager.Create();
            OptionManager.Create();
            ShareManager.Create();
            DRABEROAdManager.Create();

            DRABEROAdManager.Instance.InitAdMob();
        }
    }
}
