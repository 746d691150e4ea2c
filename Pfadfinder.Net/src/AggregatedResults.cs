namespace LorroMex
{
  public class AggregatedResults
  {
    public float AvgLevelPercent { get; set; }  //Durchschnittlicher Schwierigkeitsgrad in %
    public float AvgLevel { get; set; }        //Durchschnittlicher Schwierigkeitsgrad
    public int SumErrors { get; set; }      //Summe aller Fehler
    public float AvgErrors { get; set; }   //Durchschnittliche Fehleranzahl
    /// <summary>
    /// Unlike GameResult.Success, a session counts as successful with up to 2 errors on average.
    /// </summary>
    public bool Success { get { return (AvgErrors <= 2); } }         //Erfolg (true oder false)
    public int Points { get; set; }    //Summe der Punkte
    /// <summary>
    /// Counts all played rounds, including ones that failed.
    /// </summary>
    public int NumRounds { get; set; } //Anzahl der gelösten Aufgaben
    public float AvgLearningDuration { get; set; }  //Durchschnittliche Lernzeit
    public float AvgSolvingDuration { get; set; }  //Durchschnittliche Lösungszeit
  }
}
