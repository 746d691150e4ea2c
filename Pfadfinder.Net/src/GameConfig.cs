/*
 * Stores this game's settings under the name Pfadfinder through the FmGameConfig base, adding how
 * many tasks to play (default 10) and a time limit (default 120).
 */
using System;
using LorroMex.GameHelper;

namespace LorroMex
{
  [Serializable]
  public class GameConfig : FmGameConfig
  {
    private const string configName = "Pfadfinder";

    //Felder für die Konfiguration
    private int numTasksToPlay = 10;
    private int timeLimit = 120;
    
    //Konstruktor
    public GameConfig(string userId, string systemDirectory) : base(configName, systemDirectory)
    {
      Init();
    }

    public GameConfig()
    {
      Init();
    }

    public GameConfig(string userId, string systemDirectory, string userDirectory) : base(configName, userId, systemDirectory, userDirectory)
    {
      Init();
    }

    //Konfiguration zum Spielstart setzen
    private void Init()
    {
		  // Every constructor runs Init, so each new config starts with VariationNumber 1.
		  VariationNumber = 1;
    }

    //Eigenschaften
    public int NumTasksToPlay { get { return numTasksToPlay; } set { numTasksToPlay = value; } }
    public int TimeLimit { get { return timeLimit; } set { timeLimit = value; } }
  }
}
