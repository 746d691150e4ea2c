// Stand-in for the maker's framework, LorroMex.PlatformHelper: the app's definitions, the current
// user's config and the stored results, kept in the user's data folder where the app has file
// access. The stand-in knows one user, the system's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Config;

namespace LorroMex.PlatformHelper
{
    public interface IFmAppDef
    {
        string AppNameWithoutSpaces { get; }
        string ConfigFileName { get; }
        bool HasFileAccess { get; }
    }

    public interface IFmGetAppDef
    {
        IFmAppDef GetAppDef();
    }

    public interface IFmGetGameDef
    {
        CsGameDefinition GetGameDef();
    }

    public interface IFmPlatformInitializer
    {
        void ConnectHelperDLLs(IFmAppDef appDefs);
    }

    public static class FmAppController
    {
        private static string configFile;

        public static IFmAppDef AppDef { get; private set; }
        public static CsGameDefinition GameDef { get; private set; }
        public static FmGameConfig GameConfig { get; private set; }
        public static FmStoredResults Results { get; private set; }
        public static string CurrentUser { get { return Environment.UserName; } }
        /// <summary>
        /// Set by the platform's connection; null where the app has no file access.
        /// </summary>
        public static string DataFolder { get; set; }

        public static bool InitializeApp(IFmGetAppDef appDefProvider, IFmGetGameDef gameDefProvider, IFmPlatformInitializer platform)
        {
            AppDef = appDefProvider.GetAppDef();
            DataFolder = null;
            platform.ConnectHelperDLLs(AppDef);
            GameDef = gameDefProvider.GetGameDef();
            string userFolder = DataFolder == null ? null : Path.Combine(DataFolder, CurrentUser);
            if (userFolder != null)
            {
                Directory.CreateDirectory(userFolder);
            }
            GameConfig = (FmGameConfig)Activator.CreateInstance(GameDef.GameConfigType, CurrentUser, DataFolder, userFolder);
            configFile = userFolder == null ? null : Path.Combine(userFolder, AppDef.ConfigFileName);
            if (configFile != null && File.Exists(configFile))
            {
                foreach (string line in File.ReadAllLines(configFile))
                {
                    string[] parts = line.Split('=', 2);
                    FieldInfo field = ConfigFields().Find(f => f.Name == parts[0]);
                    field.SetValue(GameConfig, Convert.ChangeType(parts[1], field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            Results = new FmStoredResults(userFolder == null ? null : Path.Combine(userFolder, GameDef.FileSystemBaseName + ".results"));
            return true;
        }

        /// <summary>
        /// Keeps the config by its fields, one name=value a line.
        /// </summary>
        public static void SaveGameConfig()
        {
            if (configFile != null)
            {
                File.WriteAllLines(configFile, ConfigFields().ConvertAll(field => field.Name + "=" + Convert.ToString(field.GetValue(GameConfig), CultureInfo.InvariantCulture)));
            }
        }

        private static List<FieldInfo> ConfigFields()
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type type = GameConfig.GetType(); type != typeof(object); type = type.BaseType)
            {
                fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            return fields;
        }
    }

    /// <summary>
    /// Finished sessions, each its variation and its result values, in memory and in a file.
    /// </summary>
    public class FmStoredResults
    {
        private readonly string file;
        private readonly List<KeyValuePair<int, float[]>> sessions = new List<KeyValuePair<int, float[]>>();

        public FmStoredResults(string file)
        {
            this.file = file;
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    float[] numbers = Array.ConvertAll(line.Split(';'), number => float.Parse(number, CultureInfo.InvariantCulture));
                    sessions.Add(new KeyValuePair<int, float[]>((int)numbers[0], numbers[1..]));
                }
            }
        }

        public void Add(int variation, params float[] values)
        {
            sessions.Add(new KeyValuePair<int, float[]>(variation, values));
            if (file != null)
            {
                File.AppendAllLines(file, new[] { variation + ";" + string.Join(";", Array.ConvertAll(values, value => value.ToString(CultureInfo.InvariantCulture))) });
            }
        }

        /// <summary>
        /// The sessions of one variation, the most points (value 0) first.
        /// </summary>
        public List<float[]> GetBest(int variation)
        {
            List<float[]> best = sessions.FindAll(session => session.Key == variation).ConvertAll(session => session.Value);
            best.Sort((a, b) => b[0].CompareTo(a[0]));
            return best;
        }
    }
}
