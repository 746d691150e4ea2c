/*
 * Builds the labelled result rows shown for a game, one set for a single task and one for a
 * summary over several tasks. Each method fills a new FmAutoMaskCollection in display order. An
 * empty separator goes between rows, and a separator comes right before points, which are always
 * the last row.
 */
using LorroMex.Helper;

namespace LorroMex
{
  class CreateAutoMask
  {
    public static FmAutoMaskCollection ForSingleTask(GameResult gameResult)
    {
      FmAutoMaskCollection mask = new FmAutoMaskCollection();
      mask.AddInt(LocCommonGame.Translated.NumErrors, gameResult.NumErrors);
      mask.AddEmptySeparator();
      // The single-task level percent is shown with 0 decimals, while the averages in the summary
      // use 1.
      mask.AddPercent(LocCommonGame.Translated.Level, gameResult.LevelPercent, 0);
      mask.AddEmptySeparator();
      mask.AddSeconds(LocCommonGame.Translated.LearningDuration, gameResult.LearningDuration);
      mask.AddEmptySeparator();
      mask.AddSeconds(LocCommonGame.Translated.SolvingDuration, gameResult.SolvingDuration);
      mask.AddEmptySeparator();
      mask.AddSeparator();
      mask.AddInt(LocCommonGame.Translated.Points, gameResult.Points);

      return mask;
    }

    public static FmAutoMaskCollection ForMultipleTasks(AggregatedResults results, bool timeLimit)
    {
      FmAutoMaskCollection mask = new FmAutoMaskCollection();
      // The task-count row is added only when timeLimit is true.
      if(timeLimit)
      {
        mask.AddInt(LocCommonGame.Translated.NumTasks, results.NumRounds);
        mask.AddEmptySeparator();
      }
      mask.AddInt(LocCommonGame.Translated.NumErrors, results.SumErrors);
      mask.AddEmptySeparator();
      mask.AddSeconds(LocCommonGame.Translated.AvgLearningDuration, results.AvgLearningDuration);
      mask.AddEmptySeparator();
      mask.AddSeconds(LocCommonGame.Translated.AvgSolvingDuration, results.AvgSolvingDuration);
      mask.AddEmptySeparator();
      mask.AddFloat(LocCommonGame.Translated.AvgErrors, results.AvgErrors, 1);
      mask.AddEmptySeparator();
      mask.AddPercent(LocCommonGame.Translated.AvgLevel, results.AvgLevelPercent, 1);
      mask.AddEmptySeparator();
      mask.AddSeparator();
      mask.AddInt(LocCommonGame.Translated.Points, results.Points);

      return mask;
    }
  }
}
