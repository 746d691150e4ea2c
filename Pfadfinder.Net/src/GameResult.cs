/*
 * Holds one round's outcome: the level, the task and the error count, plus the durations from the
 * FmGameResults base. Success and Points are computed on each read, Points from level, path
 * length, direction changes, both durations and errors.
 */
using LorroMex.GameHelper;


namespace LorroMex
{
  public class GameResult : FmGameResults
  {
    private LevelParameter levelParameter;
    private int numErrors;
    private Task task;

    public float LevelPercent { get { return levelParameter.LevelPercent; }}
    public float Level { get {return levelParameter.Level; }}
    public int NumErrors { get { return numErrors; } set { this.numErrors = value; } }
    /// <summary>
    /// Every entry in LevelParameter.GetAllLevel sets the limit to 1, so only an error-free round
    /// counts as a success.
    /// </summary>
    public bool Success { get { return numErrors < levelParameter.AnzahlFehlerFürMisserfolg; } }
    public int Points { get { return GetPoints(); } }

    public GameResult(LevelParameter levelParameter, Task task)
    {
      this.levelParameter = levelParameter;
      this.task = task;
    }

    public void AddError()
    {
      numErrors++;
    }

    public int GetNumDirectionChanges()
    {
      if(task != null)
      {
        return task.GetNumDirectionChanges();
      }
      return 0;
    }

    private int GetPoints()
    {
      float chg = GetNumDirectionChanges();
      float maxPointsProRunde = 5000;
      float speedPointRateForLearning = 0.6f;
      float speedPointRateForThinking = 0.3f;
      float correctPointRateForThinkingDuration = 0.1f;
      float baseDurationPoints      =    2000;
      float baseDurationPointsRateThinkingTime = 0.7f;
      float baseDurationPointsRate  = 0.3f;
      float maxLevel = 16;
      float maxPathLength = 22;
      float maxDirectionChanges = 16;

      // Example with Level 8, PathLength 11 and 8 direction changes: gameLevelFactor is 0.5 and
      // thinkingTimeFactor is (0.5 + 0.5)/2 * 0.5 = 0.25, so maxPointsProModus is 1500 and the
      // caps passed below become 375 and 725 for learning, 125 and 275 for solving.
      float maxLearningPoints = maxPointsProRunde * speedPointRateForLearning;
      float maxThinkingPointsMultiMove = maxPointsProRunde * speedPointRateForThinking;
      float maxThinkingPoints = maxThinkingPointsMultiMove + baseDurationPoints * baseDurationPointsRateThinkingTime;
      float maxCorrectPointsThinkingTime =  maxPointsProRunde * correctPointRateForThinkingDuration;
      float maxCorrectPoints = maxCorrectPointsThinkingTime +  baseDurationPoints * baseDurationPointsRate;
      float gameLevelFactor =  levelParameter.Level / maxLevel;
      float thinkingTimeFactor =  (chg/maxDirectionChanges + this.task.PathLength/maxPathLength)/2 * gameLevelFactor;
      float maxPointsProModus = maxLearningPoints * gameLevelFactor;
      float maxThinkingPointsProModusThinking = maxThinkingPoints * thinkingTimeFactor;
      float maxCorrectPointsProModus = maxCorrectPoints * thinkingTimeFactor;
      float maxThinkingPointsProModusMultiMove = maxThinkingPointsMultiMove * thinkingTimeFactor;
      float maxCorrectPointsProModusThinking = maxCorrectPointsThinkingTime * thinkingTimeFactor;

      // Ermitteln, wie viele Überlegungszüge der Spieler (voraussichtlich) für die
      // Lösung der Aufgabe gebraucht hat. 
      float expMoves = (this.task.PathLength + 2*chg)/3 *1.3f;
      // For the same example expMoves is (11 + 16)/3 * 1.3 = 11.7 and optimalTime is 11*0.7 +
      // 8*0.25 = 9.7; these reference values go to FmSpeedPoints together with the measured
      // durations.
      float optimalTime = this.task.PathLength*0.7f + chg*0.25f;

      float learningPoints = FmSpeedPoints.GetSpeedPoints(expMoves, this.LearningDuration, maxThinkingPointsProModusMultiMove, maxThinkingPointsProModusThinking, 1.4f, 5f);

      float thinkingPoints = FmSpeedPoints.GetSpeedPoints(optimalTime, this.SolvingDuration, maxCorrectPointsProModusThinking, maxCorrectPointsProModus, 1.4f, 5f);
      // Any error keeps the fixed level part but cuts both speed parts to a tenth, and the sum
      // then goes to MultiplyPoints with the error count and 0.8.
      if(NumErrors > 0)
      {
        thinkingPoints = thinkingPoints * 0.1f;
        learningPoints = learningPoints *0.1f;
      }
      float sessionPoints = maxPointsProModus + learningPoints + thinkingPoints;
      float result = MultiplyPoints(sessionPoints, this.numErrors, 0.8f);
      // The cast truncates, so 1499.9 becomes 1499.
      return (int) result;
    }
  }
}
