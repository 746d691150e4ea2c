/*
 * Ties the generic main menu to this game. AppMainMenu, the scene component, supplies a
 * PathfinderMainMenuController to its base class. That controller initializes the app through
 * PathfinderAppProvider and hands out a config window controller whose mask shows the standard
 * controls for all levels from LevelParameter. PfadfinderAppDef holds the app's fixed names.
 */
using LorroMex.GameHelper;
using LorroMex.PlatformHelper;
using LorroMex.Helper;
using LorroMex.GameHelper.Config;

using UnityEngine;

namespace LorroMex
{
    public class PathfinderGameConfigController : FmGameConfigWindowController
    {
        protected override FmAutoMaskCollection CreateConfigAutoMask(FmGameConfig config)
        {
            var itemCollection = new FmAutoMaskCollection();
            var levels = LevelParameter.GetAllLevel();
            FmAutoMaskGameConfigStandardControls.Create(itemCollection, levels);
            return itemCollection;
        }
    }

    class PfadfinderAppDef : IFmAppDef
    {
        public string AppName { get { return "Pfadfinder"; } }
        public string AppNameWithoutSpaces { get { return "Pfadfinder"; } }
        public string ConfigFileName { get { return "Pfadfinder"; } }
        public string LicenseFileName { get { return "FmMobLic"; } }
        /// <summary>
        /// File access is reported on every platform except the web player.
        /// </summary>
        public bool HasFileAccess { get { return !Application.isWebPlayer; } }
    }

    public class AppMainMenu : FmUnityMainMenu
    {
        protected override FmMainMenuController GetMainMenuController(IFmMainMenuView view)
        {
            // Called from the base class Awake, with the menu component itself as the view.
            return new PathfinderMainMenuController(view);
        }
    }

    public class PathfinderMainMenuController : FmMainMenuController
    {
        public PathfinderMainMenuController(IFmMainMenuView view)
            : base(view)
        {
        }

        public override void InitializeApp()
        {
            PathfinderAppProvider.InitializeApp();
        }
        public override FmGameConfigWindowController GetGameConfigWindowController()
        {
            return new PathfinderGameConfigController();
        }
    }
}
