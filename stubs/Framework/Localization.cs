// Stand-in for the maker's framework, LorroMex.Helper.Localization and its common texts: texts
// come from the resource files "<name>.<language>.txt" beside the program, one key=value a line.
using System;
using System.Collections.Generic;
using System.IO;
using LorroMex.Helper.Localization;

namespace LorroMex.Helper.Localization
{
    public enum FmLanguage
    {
        German
    }

    public interface IFmLanguageChangedListener
    {
        void LanguageChanged(FmLanguage language);
    }

    public static class FmLocalization
    {
        private static readonly List<IFmLanguageChangedListener> listeners = new List<IFmLanguageChangedListener>();
        private static Dictionary<string, string> texts;
        private static FmLanguage language = FmLanguage.German;

        /// <summary>
        /// Setting the language loads its texts and tells every listener.
        /// </summary>
        public static FmLanguage Language
        {
            get { return language; }
            set
            {
                language = value;
                texts = null;
                foreach (IFmLanguageChangedListener listener in listeners.ToArray())
                {
                    listener.LanguageChanged(value);
                }
            }
        }

        /// <summary>
        /// A key with no entry comes back as the key.
        /// </summary>
        public static string Localize(string key)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*." + language + ".txt"))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int separator = line.IndexOf('=');
                        if (separator > 0)
                        {
                            texts[line.Substring(0, separator)] = line.Substring(separator + 1);
                        }
                    }
                }
            }
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public static void AddListener(IFmLanguageChangedListener listener)
        {
            listeners.Add(listener);
        }

        public static void RemoveListener(IFmLanguageChangedListener listener)
        {
            listeners.Remove(listener);
        }
    }
}

namespace LorroMex
{
    public class LocCommon
    {
        public class Translated
        {
            public static string ButtonStart { get { return FmLocalization.Localize("Common.ButtonStart"); } }
            public static string ButtonContinue { get { return FmLocalization.Localize("Common.ButtonContinue"); } }
            public static string Time { get { return FmLocalization.Localize("Common.Time"); } }
            public static string Settings { get { return FmLocalization.Localize("Common.Settings"); } }
            public static string Highscore { get { return FmLocalization.Localize("Common.Highscore"); } }
        }
    }

    public class LocCommonGame
    {
        public class Translated
        {
            public static string Tasks { get { return FmLocalization.Localize("Game.Tasks"); } }
            public static string TheTask { get { return FmLocalization.Localize("Game.TheTask"); } }
            public static string NumErrors { get { return FmLocalization.Localize("Game.NumErrors"); } }
            public static string Level { get { return FmLocalization.Localize("Game.Level"); } }
            public static string LearningDuration { get { return FmLocalization.Localize("Game.LearningDuration"); } }
            public static string SolvingDuration { get { return FmLocalization.Localize("Game.SolvingDuration"); } }
            public static string Points { get { return FmLocalization.Localize("Game.Points"); } }
            public static string NumTasks { get { return FmLocalization.Localize("Game.NumTasks"); } }
            public static string AvgLearningDuration { get { return FmLocalization.Localize("Game.AvgLearningDuration"); } }
            public static string AvgSolvingDuration { get { return FmLocalization.Localize("Game.AvgSolvingDuration"); } }
            public static string AvgErrors { get { return FmLocalization.Localize("Game.AvgErrors"); } }
            public static string AvgLevel { get { return FmLocalization.Localize("Game.AvgLevel"); } }
            public static string GameDefPointTitle { get { return FmLocalization.Localize("Game.DefPointTitle"); } }
            public static string GameDefPointFormatstring { get { return FmLocalization.Localize("Game.DefPointFormatstring"); } }
            public static string GameDefNumErrorTitle { get { return FmLocalization.Localize("Game.DefNumErrorTitle"); } }
            public static string GameDefNumErrorFormatstring { get { return FmLocalization.Localize("Game.DefNumErrorFormatstring"); } }
            public static string GameDefLearningDurationTitle { get { return FmLocalization.Localize("Game.DefLearningDurationTitle"); } }
            public static string GameDefLearningDurationFormatstring { get { return FmLocalization.Localize("Game.DefLearningDurationFormatstring"); } }
            public static string GameDefSolvingDurationTitle { get { return FmLocalization.Localize("Game.DefSolvingDurationTitle"); } }
            public static string GameDefSolvingDurationFormatstring { get { return FmLocalization.Localize("Game.DefSolvingDurationFormatstring"); } }
            public static string GameDefNumSolvedTasksTitle { get { return FmLocalization.Localize("Game.DefNumSolvedTasksTitle"); } }
            public static string GameDefNumSolvedTasksFormatstring { get { return FmLocalization.Localize("Game.DefNumSolvedTasksFormatstring"); } }
        }
    }
}
