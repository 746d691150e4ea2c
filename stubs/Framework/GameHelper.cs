// Stand-in for the maker's framework, LorroMex.GameHelper: results, points, levels, the config
// base, the game and main menu views and their controllers; a small working replacement with only
// the members that Pfadfinder calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorroMex.GameHelper.Config;
using LorroMex.Helper;
using LorroMex.PlatformHelper;

namespace LorroMex.GameHelper
{
    public class FmGameResults
    {
        public float LearningDuration { get; set; }
        public float SolvingDuration { get; set; }

        /// <summary>
        /// points * factor ^ numErrors
        /// </summary>
        protected float MultiplyPoints(float points, int numErrors, float factor)
        {
            return points * (float)Math.Pow(factor, numErrors);
        }
    }

    public static class FmSpeedPoints
    {
        /// <summary>
        /// maxPoints up to the optimal duration, falling linearly to basePoints at
        /// optimal * fastFactor, then to 0 at optimal * slowFactor.
        /// </summary>
        public static float GetSpeedPoints(float optimal, float duration, float basePoints, float maxPoints, float fastFactor, float slowFactor)
        {
            float fast = optimal * fastFactor;
            float slow = optimal * slowFactor;
            if (duration <= optimal)
            {
                return maxPoints;
            }
            if (duration <= fast)
            {
                return maxPoints - (maxPoints - basePoints) * (duration - optimal) / (fast - optimal);
            }
            if (duration <= slow)
            {
                return basePoints * (slow - duration) / (slow - fast);
            }
            return 0;
        }
    }

    public class FmGameResultCollection<T> where T : FmGameResults
    {
        private readonly List<T> results = new List<T>();

        public int NumResults { get { return results.Count; } }

        /// <summary>
        /// The sum of each result's own Points.
        /// </summary>
        public int Points { get { return results.Sum(result => (int)result.GetType().GetProperty("Points").GetValue(result)); } }

        public void Add(T result)
        {
            results.Add(result);
        }

        public float Avg(Func<T, float> selector)
        {
            return results.Count == 0 ? 0 : results.Average(selector);
        }

        public int Sum(Func<T, int> selector)
        {
            return results.Sum(selector);
        }
    }

    public class FmLevelParameter
    {
        internal FmLevelParameterCollection Collection { get; set; }

        public FmLevelParameter(string levelDescription, bool defaultLevel, int anzahlErfolgeBevorAufstieg, int anzahlMisserfolgeBevorAbstieg)
        {
            DefaultLevel = defaultLevel;
            AnzahlErfolgeBevorAufstieg = anzahlErfolgeBevorAufstieg;
            AnzahlMisserfolgeBevorAbstieg = anzahlMisserfolgeBevorAbstieg;
        }

        public bool DefaultLevel { get; private set; }
        public int AnzahlErfolgeBevorAufstieg { get; private set; }
        public int AnzahlMisserfolgeBevorAbstieg { get; private set; }

        /// <summary>
        /// The entry's 0-based place in its collection.
        /// </summary>
        public int Level { get { return Collection.IndexOf(this); } }
        public float LevelPercent { get { return 100.0f * Level / (Collection.Count - 1); } }
    }

    public class FmLevelParameterCollection : IEnumerable<FmLevelParameter>
    {
        private readonly List<FmLevelParameter> levels = new List<FmLevelParameter>();

        public int Count { get { return levels.Count; } }
        public FmLevelParameter this[int level] { get { return levels[level]; } }
        public FmLevelParameter Default { get { return levels.Find(level => level.DefaultLevel); } }

        public void Add(FmLevelParameter level)
        {
            level.Collection = this;
            levels.Add(level);
        }

        public int IndexOf(FmLevelParameter level)
        {
            return levels.IndexOf(level);
        }

        public IEnumerator<FmLevelParameter> GetEnumerator()
        {
            return levels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The current level of a collection: after the level's successes in a row one up, after its
    /// failures in a row one down, within the collection; counting starts again after a change.
    /// </summary>
    public class FmGameLevel
    {
        private readonly FmLevelParameterCollection levels;
        private int current;
        private int successes;
        private int failures;

        public FmGameLevel(FmLevelParameterCollection levels, int startLevel)
        {
            this.levels = levels;
            current = startLevel >= 0 ? startLevel : levels.Default.Level;
        }

        public FmLevelParameter Current { get { return levels[current]; } }

        /// <summary>
        /// Counts a round; true when the level moved.
        /// </summary>
        public bool AddResult(bool success)
        {
            int before = current;
            successes = success ? successes + 1 : 0;
            failures = success ? 0 : failures + 1;
            if (successes >= Current.AnzahlErfolgeBevorAufstieg)
            {
                current = Math.Min(current + 1, levels.Count - 1);
            }
            if (failures >= Current.AnzahlMisserfolgeBevorAbstieg)
            {
                current = Math.Max(current - 1, 0);
            }
            if (current == before)
            {
                return false;
            }
            successes = 0;
            failures = 0;
            return true;
        }
    }

    /// <summary>
    /// The config base; FmAppController keeps a config by its fields.
    /// </summary>
    [Serializable]
    public class FmGameConfig
    {
        private int variationNumber;
        private int startLevel = -1;

        public FmGameConfig()
        {
        }

        public FmGameConfig(string configName, string systemDirectory)
        {
        }

        public FmGameConfig(string configName, string userId, string systemDirectory, string userDirectory)
        {
        }

        public int VariationNumber { get { return variationNumber; } set { variationNumber = value; } }
        /// <summary>
        /// Where the next game starts; -1 for the level table's default entry.
        /// </summary>
        public int StartLevel { get { return startLevel; } set { startLevel = value; } }
    }

    public enum EFmFeedbackType
    {
        Positive,
        Negative
    }

    public interface IFmShowAutoMaskWindow
    {
        void ShowAutoMaskWindow(bool fullscreen, string title, FmAutoMaskCollection itemCollection, Callback callback);
    }

    public interface IFmGameView
    {
        void ShowResults(int points, FmAutoMaskCollection itemCollection);
        void ShowTextFeedback(EFmFeedbackType feedbackType, string format, params object[] msgParams);
        void HideTextFeedback();
        void ShowInfoMessage(string text);
        void HideInfoMessage();
        void ShowHighscore(FmHighscoreViewController controller, Callback callback);
        void BackToMainMenu();
        void SetAutoLevelChange(bool isAutoAdjustable);
        void SetGameLevels(FmGameLevel gameLevels);
        void LevelChanged(FmLevelParameter level);
        void SetLevelChangeVisualisationFlag(bool visualizeLevelChanges);
    }

    /// <summary>
    /// The stored sessions of one variation, best points first, each value formatted by the game's
    /// ResultsDescriptions.
    /// </summary>
    public class FmHighscoreViewController
    {
        private readonly int variationId;

        public FmHighscoreViewController(int variationId)
        {
            this.variationId = variationId;
        }

        public string Title { get { return FmAppController.GameDef.Variations.Find(variation => variation.Id == variationId).Name; } }

        public List<string> Lines
        {
            get
            {
                List<FmResultDescription> descriptions = FmAppController.GameDef.ResultsDescriptions;
                return FmAppController.Results.GetBest(variationId).ConvertAll(values => string.Join(", ", descriptions.ConvertAll(description =>
                    description.Name + ": " + string.Format(description.FormatString, Math.Round(values[description.Index], description.NumDigits)))));
            }
        }
    }

    public enum EFmMainMenuControls
    {
        MainMenuView,
        MainMenuHelpView,
        MainMenuHighscoreView,
        MainMenuConfigView,
        MainMenuVariationView,
        MainMenuUserView
    }

    public interface IFmMainMenuView : IFmShowAutoMaskWindow
    {
        void CloseMainMenuView();
        void StartGame();
        void ShowHighscore(FmHighscoreViewController highscoreController);
        void ShowTooltip(EFmMainMenuControls control, string msg, Callback destroyCallback, int timeLimit);
        bool ControlExists(EFmMainMenuControls control);
        void CloseTooltip();
    }

    /// <summary>
    /// The main menu's logic; when it is made it initializes the app.
    /// </summary>
    public abstract class FmMainMenuController
    {
        private const int TooltipSeconds = 5;
        private readonly IFmMainMenuView view;

        protected FmMainMenuController(IFmMainMenuView view)
        {
            this.view = view;
            InitializeApp();
        }

        public abstract void InitializeApp();
        public abstract FmGameConfigWindowController GetGameConfigWindowController();

        public void RequestVariationChanged(FmGameVariation variation)
        {
            FmAppController.GameConfig.VariationNumber = variation.Id;
            FmAppController.SaveGameConfig();
            if (view.ControlExists(EFmMainMenuControls.MainMenuVariationView))
            {
                view.ShowTooltip(EFmMainMenuControls.MainMenuVariationView, variation.Description, null, TooltipSeconds);
            }
        }

        public void RequestCanceling()
        {
            view.CloseMainMenuView();
        }

        public void RequestStartGame()
        {
            view.CloseTooltip();
            view.StartGame();
        }

        public void RequestConfigView()
        {
            GetGameConfigWindowController().ShowConfigWindow(view);
        }

        public void RequestHighScoreView()
        {
            view.ShowHighscore(new FmHighscoreViewController(FmAppController.GameConfig.VariationNumber));
        }
    }

    public abstract class FmGameConfigWindowController
    {
        protected abstract FmAutoMaskCollection CreateConfigAutoMask(FmGameConfig config);

        /// <summary>
        /// Shows the game's settings mask; its OK applies the choices and keeps the config.
        /// </summary>
        public void ShowConfigWindow(IFmShowAutoMaskWindow view)
        {
            FmAutoMaskCollection mask = CreateConfigAutoMask(FmAppController.GameConfig);
            view.ShowAutoMaskWindow(false, LocCommon.Translated.Settings, mask, delegate
            {
                mask.ApplyChoices();
                FmAppController.SaveGameConfig();
            });
        }
    }

    public static class FmAutoMaskGameConfigStandardControls
    {
        /// <summary>
        /// A choice of every level, the config's start level marked; the chosen one becomes the
        /// start level.
        /// </summary>
        public static void Create(FmAutoMaskCollection itemCollection, FmLevelParameterCollection levels)
        {
            FmGameConfig config = FmAppController.GameConfig;
            int selected = config.StartLevel >= 0 ? config.StartLevel : levels.Default.Level;
            itemCollection.AddChoice(LocCommonGame.Translated.Level, levels.Select(level => level.ToString()).ToList(), selected, delegate (int level)
            {
                config.StartLevel = level;
            });
        }
    }
}
