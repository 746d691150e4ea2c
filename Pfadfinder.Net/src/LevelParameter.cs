/*
 * Defines the difficulty levels. Each entry adds a field size, a path length and an error limit to
 * the promotion and demotion counts passed to the FmLevelParameter base. GetAllLevel builds the
 * fixed list on first use and returns that same collection afterwards, so changes made through the
 * setters persist.
 */
using System;
using LorroMex.GameHelper;
using LorroMex.Helper;

namespace LorroMex
{
    public class LevelParameter : FmLevelParameter
    {
        private static FmLevelParameterCollection collection;

        private int anzahlFehlerFürMisserfolg;
        private int feldgrösse;
        private int pathLen;

        public static FmLevelParameterCollection GetAllLevel() 
        {
            if(collection != null)
            {
                return collection;
            }
            collection = new FmLevelParameterCollection();
            // Arguments are description, default flag, successes before promotion, failures before
            // demotion, errors that make a round a failure, field size and path length. Across the
            // 17 entries the field size rises from 4 to 7 and the path length from 5 to 22, which
            // is also the maxPathLength used in GameResult; the fourth entry is the default.
            collection.Add (new LevelParameter("", false, 1, 2, 1, 4, 5));
            collection.Add (new LevelParameter("", false, 1, 2, 1, 5, 7));
            collection.Add (new LevelParameter("", false, 1, 2, 1, 5, 9));
            collection.Add (new LevelParameter("", true, 2, 2, 1, 5, 10));
            collection.Add (new LevelParameter("", false, 2, 2, 1, 6, 9));
            collection.Add (new LevelParameter("", false, 2, 2, 1, 6, 10));
            collection.Add (new LevelParameter("", false, 2, 3, 1, 6, 11));
            collection.Add (new LevelParameter("", false, 2, 3, 1, 6, 12));
            collection.Add (new LevelParameter("", false, 2, 3, 1, 6, 13));
            collection.Add (new LevelParameter("", false, 2, 3, 1, 6, 14));
            collection.Add (new LevelParameter("", false, 2, 3, 1, 6, 15));
            // From here on, more successes are needed to move up: 3 here, then 4 for the top five
            // entries.
            collection.Add (new LevelParameter("", false, 3, 3, 1, 6, 16));
            collection.Add (new LevelParameter("", false, 4, 3, 1, 7, 17));
            collection.Add (new LevelParameter("", false, 4, 3, 1, 7, 18));
            collection.Add (new LevelParameter("", false, 4, 3, 1, 7, 19));
            collection.Add (new LevelParameter("", false, 4, 3, 1, 7, 20));
            collection.Add (new LevelParameter("", false, 4, 3, 1, 7, 22));
            return collection;
        }

    public LevelParameter (string levelDescription,
                            bool defaultLevel, 
                            int anzahlErfolgeBevorAufstieg, 
                            int anzahlMisserfolgeBevorAbstieg,
                            int anzahlFehlerFürMisserfolg, 
                            int feldgröße, 
                            int pathLen)
        : base (levelDescription, defaultLevel, anzahlErfolgeBevorAufstieg, anzahlMisserfolgeBevorAbstieg)
    {
        this.feldgrösse = feldgröße;
        this.pathLen = pathLen;
        this.anzahlFehlerFürMisserfolg = anzahlFehlerFürMisserfolg;
    }

    public int AnzahlFehlerFürMisserfolg { get { return anzahlFehlerFürMisserfolg; } set { anzahlFehlerFürMisserfolg = value; } }
    public int Feldgrösse { get { return feldgrösse; } set { feldgrösse = value; } }
    public int PathLen { get { return pathLen; } set { pathLen = value; } }

    public override string ToString()
    {
      // Fills placeholders 0, 1 and 2 of the localized format with LevelPercent, field size and
      // path length.
      return String.Format(LocPfadfinder.Translated.LevelFormatString, LevelPercent, this.Feldgrösse, this.PathLen);
    }
  }
}
