/*
 * Supplies the game's user-visible texts. Each Translated property passes a key from Constant to
 * FmLocalization.Localize on every read, so nothing is cached here and the text follows the
 * current localization. Constant holds the keys, all prefixed with App.
 */
using LorroMex.Helper.Localization;

namespace LorroMex
{
    public class LocPfadfinder
    {
        public class Translated
        {
            /// <summary>
            /// Hint texts for the start click, the learning phase and the solving phase.
            /// </summary>
            public static string HintClickStart { get { return FmLocalization.Localize(Constant.HintClickStart); } }
            public static string HintLearning { get { return FmLocalization.Localize(Constant.HintLearning); } }
            public static string HintSolving { get { return FmLocalization.Localize(Constant.HintSolving); } }
            /// <summary>
            /// Appname and AppName are separate properties with separate keys that differ only in
            /// letter case; PfadfinderGameDef reads AppName.
            /// </summary>
            public static string Appname { get { return FmLocalization.Localize(Constant.Appname); } }
            public static string TimeLimitTitle { get { return FmLocalization.Localize(Constant.TimeLimitTitle); } }
            public static string TimeLimitDescription { get { return FmLocalization.Localize(Constant.TimeLimitDescription); } }
            public static string SingleTaskTitle { get { return FmLocalization.Localize(Constant.SingleTaskTitle); } }
            public static string SingleTaskDescription { get { return FmLocalization.Localize(Constant.SingleTaskDescription); } }
            public static string NumTasksTitle { get { return FmLocalization.Localize(Constant.NumTasksTitle); } }
            public static string NumTasksDescription { get { return FmLocalization.Localize(Constant.NumTasksDescription); } }
            public static string AppName { get { return FmLocalization.Localize(Constant.AppName); } }
            public static string MenuEntry { get { return FmLocalization.Localize(Constant.MenuEntry); } }
            public static string MainSubtitle { get { return FmLocalization.Localize(Constant.MainSubtitle); } }
            /// <summary>
            /// Read by LevelParameter.ToString, which fills placeholders 0 to 2 with level percent,
            /// field size and path length.
            /// </summary>
            public static string LevelFormatString { get { return FmLocalization.Localize(Constant.LevelFormatString); } }
            public static string TaskDescription { get { return FmLocalization.Localize(Constant.TaskDescription); } }
        }

        /// <summary>
        /// Changing a value here changes which localized entry is looked up, since the Translated
        /// properties refer to these constants by name.
        /// </summary>
        public class Constant
        {
            public const string HintClickStart = "App.HintClickStart";
            public const string HintLearning = "App.HintLearning";
            public const string HintSolving = "App.HintSolving";
            public const string Appname = "App.Appname";
            public const string TimeLimitTitle = "App.TimeLimitTitle";
            public const string TimeLimitDescription = "App.TimeLimitDescription";
            public const string SingleTaskTitle = "App.SingleTaskTitle";
            public const string SingleTaskDescription = "App.SingleTaskDescription";
            public const string NumTasksTitle = "App.NumTasksTitle";
            public const string NumTasksDescription = "App.NumTasksDescription";
            public const string AppName = "App.AppName";
            public const string MenuEntry = "App.MenuEntry";
            public const string MainSubtitle = "App.MainSubtitle";
            public const string LevelFormatString = "App.LevelFormatString"; 
            public const string TaskDescription = "App.TaskDescription";
      }
 
    }
}
