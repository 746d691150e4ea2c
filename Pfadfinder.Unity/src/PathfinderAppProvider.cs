/*
 * Bundles into one object the three roles that FmAppController.InitializeApp takes, passing the
 * same instance for each. Each getter builds a new definition object, and connecting the helper
 * DLLs is handed on to ConnectHelperDLLsToUnity.
 */
using LorroMex;
using LorroMex.GameHelper;
using LorroMex.Helper;
using LorroMex.GameHelper.Config;
using LorroMex.PlatformHelper;

using UnityEngine;

namespace LorroMex
{
    public class PathfinderAppProvider : IFmGetAppDef, IFmGetGameDef, IFmPlatformInitializer
    {
        public static bool InitializeApp()
        {
            var appProvider = new PathfinderAppProvider();
            return FmAppController.InitializeApp(appProvider, appProvider, appProvider);
        }

        public IFmAppDef GetAppDef()
        {
            return new PfadfinderAppDef();
        }

        public CsGameDefinition GetGameDef()
        {
            return new PfadfinderGameDef();
        }

        public void ConnectHelperDLLs(IFmAppDef appDefs)
        {
            ConnectHelperDLLsToUnity.Connect(appDefs);
        }
    }
}
