/*
 * Unit tests for the game's logic, built directly without a scene. They cover random paths on the
 * node grid, turn counting, in-order checking of clicked nodes, one round's points and success,
 * averaging over rounds, the summary mask and the level table. Nodes are numbered row by row, so
 * node % size gives the column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorroMex;
using LorroMex.GameHelper;
using LorroMex.Helper;
using Xunit;

namespace Pfadfinder.Tests
{
    public class GameLogicTests
    {
        [Fact]
        public void RandomPathRunsFromTheFirstToTheLastColumnThroughNeighbours()
        {
            int size = 7;
            int length = 22;
            NodesMatrix matrix = new NodesMatrix(size, size);
            // The path is random, so ten draws are checked. Each path must have 22 distinct nodes
            // on the 7x7 grid and start in column 0. It may reach column 6 only with its last
            // node, and each step must go to a grid neighbour.
            for (int i = 0; i < 10; i++)
            {
                List<int> path = matrix.GetRandomPath(length);
                Assert.Equal(length, path.Count);
                Assert.Equal(length, path.Distinct().Count());
                Assert.Equal(0, path[0] % size);
                Assert.Equal(size - 1, path[length - 1] % size);
                Assert.All(path.Take(length - 1), node => Assert.NotEqual(size - 1, node % size));
                Assert.All(Enumerable.Range(1, length - 1), n => Assert.True(matrix.IsNeighbor(path[n - 1], path[n])));
            }
        }

        [Fact]
        public void DirectionChangesCountTurnsOnly()
        {
            // Turns are counted on hand-built lists of a 4x4 grid. 4,5,6,7 runs straight along row
            // 1, so it has no turns. 0,1,5,6 goes right, down (+4) and right again, which is two
            // turns. A single step has nothing to turn from.
            NodesMatrix matrix = new NodesMatrix(4, 4);
            matrix.GetRandomPath(4);
            Assert.Equal(0, matrix.GetNumDirectionChanges(new List<int> { 4, 5, 6, 7 }));
            Assert.Equal(2, matrix.GetNumDirectionChanges(new List<int> { 0, 1, 5, 6 }));
            Assert.Equal(0, matrix.GetNumDirectionChanges(new List<int> { 0, 1 }));
        }

        [Fact]
        public void NodeSelectionAcceptsThePathInOrder()
        {
            Task task = new Task(5, 10);
            List<int> path = task.PathToFind;
            // A path touches the last column only at its end, as the first test expects, so at
            // most one of 24 and 19 lies on it.
            int stray = path.Contains(24) ? 19 : 24;
            // Before the start tile is accepted, a node off the path is an error. Once the first
            // node is accepted, clicking it again or clicking a non-neighbour is ignored.
            Assert.Equal(Task.CheckResult.Error, task.CheckNodeSelection(stray));
            Assert.Equal(Task.CheckResult.Ok, task.CheckNodeSelection(path[0]));
            Assert.Equal(Task.CheckResult.Ignore, task.CheckNodeSelection(path[0]));
            Assert.Equal(Task.CheckResult.Ignore, task.CheckNodeSelection(stray));
            // path[0] is in column 0, so its neighbours are above (-5), below (+5) and right (+1).
            // For path[0] = 0 with path[1] = 1, this picks 5.
            int wrongNeighbour = new[] { path[0] - 5, path[0] + 5, path[0] + 1 }.First(node => node >= 0 && node < 25 && node != path[1]);
            Assert.Equal(Task.CheckResult.Error, task.CheckNodeSelection(wrongNeighbour));
            // Each remaining node, clicked in order, is Ok. The task counts as completed only
            // after the last one, and after that every click is ignored.
            for (int n = 1; n < path.Count; n++)
            {
                Assert.False(task.IsCompleted);
                Assert.Equal(Task.CheckResult.Ok, task.CheckNodeSelection(path[n]));
            }
            Assert.True(task.IsCompleted);
            Assert.Equal(Task.CheckResult.Ignore, task.CheckNodeSelection(wrongNeighbour));
        }

        [Fact]
        public void AnErrorFailsTheRoundAndCutsThePoints()
        {
            LevelParameter level = (LevelParameter)LevelParameter.GetAllLevel()[8];
            Task task = new Task(level.Feldgrösse, level.PathLen);
            // Both results get equal durations, so the one error is the only difference. That
            // error makes the round fail and must cut the points below 80 % of the clean round's.
            GameResult clean = new GameResult(level, task) { LearningDuration = 5, SolvingDuration = 8 };
            GameResult failed = new GameResult(level, task) { LearningDuration = 5, SolvingDuration = 8 };
            failed.AddError();
            Assert.True(clean.Success);
            Assert.False(failed.Success);
            Assert.True(clean.Points > 1500);
            Assert.True(failed.Points < clean.Points * 0.8f);
        }

        [Fact]
        public void AggregatedResultAveragesEveryRound()
        {
            GameResultCollection results = new GameResultCollection();
            GameResult first = new GameResult((LevelParameter)LevelParameter.GetAllLevel()[0], new Task(4, 5)) { LearningDuration = 2, SolvingDuration = 4 };
            GameResult second = new GameResult((LevelParameter)LevelParameter.GetAllLevel()[16], new Task(7, 22)) { LearningDuration = 6, SolvingDuration = 8, NumErrors = 3 };
            results.Add(first);
            results.Add(second);
            // Entries 0 and 16 are averaged. Errors are 0 and 3, summing to 3 and averaging 1.5.
            // Learning times (2+6)/2 give 4 and solving times (4+8)/2 give 6. Level percents 0 and
            // 100 give 50, and levels 0 and 16 give 8. The aggregate still counts as a success.
            AggregatedResults aggregated = results.CreateAggregatedResult();
            Assert.Equal(2, aggregated.NumRounds);
            Assert.Equal(first.Points + second.Points, aggregated.Points);
            Assert.Equal(3, aggregated.SumErrors);
            Assert.Equal(1.5f, aggregated.AvgErrors);
            Assert.True(aggregated.Success);
            Assert.Equal(4, aggregated.AvgLearningDuration);
            Assert.Equal(6, aggregated.AvgSolvingDuration);
            Assert.Equal(50, aggregated.AvgLevelPercent);
            Assert.Equal(8, aggregated.AvgLevel);
        }

        [Fact]
        public void SummaryShowsTheNumberOfTasksOnlyWithTheTimeLimit()
        {
            AggregatedResults results = new AggregatedResults { NumRounds = 4, SumErrors = 2 };
            // Only NumRounds is set to 4. The NumTasks line with "4" must appear when the second
            // argument is true and be left out when it is false.
            Func<FmAutoMaskCollection, bool> showsTasks = mask => mask.Items.Any(item => item.Label == LocCommonGame.Translated.NumTasks && item.Value == "4");
            Assert.True(showsTasks(CreateAutoMask.ForMultipleTasks(results, true)));
            Assert.False(showsTasks(CreateAutoMask.ForMultipleTasks(results, false)));
        }

        [Fact]
        public void LevelTableStartsAtItsDefaultEntry()
        {
            FmLevelParameterCollection levels = LevelParameter.GetAllLevel();
            Assert.Equal(17, levels.Count);
            LevelParameter start = (LevelParameter)levels.Default;
            // The table has 17 entries and the last one is 100 %, so entry 3 gets 3/16 = 18.75 %.
            // ToString shows this rounded as "19 %" together with its 5x5 field and 10-node path.
            Assert.Equal(3, start.Level);
            Assert.Equal(18.75f, start.LevelPercent);
            Assert.Equal(100, levels[16].LevelPercent);
            Assert.Equal("Stufe 19 %: Feld 5x5, Pfad 10 Felder", start.ToString());
        }
    }
}
