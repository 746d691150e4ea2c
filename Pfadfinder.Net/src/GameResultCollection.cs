/*
 * Reduces the collected GameResult entries to one AggregatedResults: round count and points come
 * from the FmGameResultCollection base, the other fields from Avg and Sum over each result.
 */
using LorroMex.GameHelper;
using LorroMex.Helper;

namespace LorroMex
{
    class GameResultCollection : FmGameResultCollection<GameResult>
    {
        internal AggregatedResults CreateAggregatedResult() 
        {
            AggregatedResults result = new AggregatedResults ();
            result.NumRounds = NumResults;
            result.Points = Points;
            result.AvgErrors = Avg((gameResult) => gameResult.NumErrors);
            // Errors are both averaged and summed; AggregatedResults.Success uses the average and
            // is true at 2 or fewer.
            result.SumErrors= Sum((gameResult) => gameResult.NumErrors);
            result.AvgLearningDuration = Avg((gameResult) => gameResult.LearningDuration);
            result.AvgSolvingDuration = Avg((gameResult) => gameResult.SolvingDuration);
            result.AvgLevelPercent = Avg((gameResult) => gameResult.LevelPercent);
            result.AvgLevel = Avg((gameResult) => gameResult.Level);

            return result;
        }

    }
}
