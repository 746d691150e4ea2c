/*
 * End-to-end tests that drive the example app through Play. Each test starts with a fresh data
 * folder and the main scene, may set the variation, then sends text commands such as "play",
 * "start", "click n", "wait s" and "ok". Play.Game and Play.Config look up the currently loaded
 * scene and config, which is why the assembly runs tests one at a time. Checks read the captured
 * console output, the GUI labels and the tile states. Variation 0 is the single task, 1 has the
 * time limit and 2 plays a fixed number of tasks.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using LorroMex;
using LorroMex.Helper.Localization;
using LorroMex.Example;
using Xunit;

namespace Pfadfinder.Tests
{
    public class GameTests
    {
        [Fact]
        public void PlayLoadsTheGameSceneAtTheStartLevel()
        {
            Play play = new Play(0);
            string shown = play.Run("play");
            Assert.NotNull(Play.Game);
            // Start level entry 3 gives a 5x5 field, shown as 19 %. The single-task variation
            // hides the time label.
            Assert.Equal(25, Host.Tiles().Count);
            Assert.Contains(LocPfadfinder.Translated.TaskDescription, shown);
            Assert.Equal(LocPfadfinder.Translated.HintClickStart, Play.Game.MainGui.HintWhatToDo);
            Assert.Equal("19%", Play.Game.MainGui.LevelValue);
            Assert.False(Play.Game.MainGui.LabelTimeTitle.gameObject.activeSelf);
        }

        [Fact]
        public void RoundShowsThePathAndCountsAWrongNeighbour()
        {
            Play play = new Play(0);
            // The first "start" shows the path for learning, and the second hides it again for
            // solving.
            play.Run("play", "start");
            List<int> path = Play.PathToFind();
            Assert.Equal(EsNodeState.VorgegebenStart, Play.Tile(path[0]));
            Assert.Equal(EsNodeState.Vorgegeben, Play.Tile(path[1]));
            Assert.Equal(EsNodeState.VorgegebenZiel, Play.Tile(path[path.Count - 1]));
            play.Run("start", "click " + path[1], "click " + path[0]);
            // Clicking path[1] before the start tile is not accepted, so that tile stays Standard.
            Assert.Equal(EsNodeState.Standard, Play.Tile(path[1]));
            Assert.Equal(EsNodeState.KorrektGeklickt, Play.Tile(path[0]));
            // path[0] + 4 is column 4 of the same row, which is not a neighbour, so it is ignored.
            // The two errors counted are the early click on path[1] and the wrong neighbour.
            play.Run("click " + Play.WrongNeighbour(path), "click " + (path[0] + 4));
            string shown = play.Run(path.GetRange(1, path.Count - 1).ConvertAll(node => "click " + node).ToArray());
            Assert.Contains("Fehler: 2", shown);
            Assert.Contains("Sound: Fertig", shown);
            Assert.All(path, node => Assert.Equal(EsNodeState.KorrektGeklickt, Play.Tile(node)));
        }

        [Fact]
        public void EachRoundShowsItsOwnLearningAndSolvingTimes()
        {
            Play play = new Play(0);
            play.Run("play");
            for (int round = 0; round < 2; round++)
            {
                play.Run("start", "wait 3");
                List<int> path = Play.PathToFind();
                play.Run("start", "wait 5");
                string shown = play.Run(path.ConvertAll(node => "click " + node).ToArray());
                // Each round must report only its own 3 s of learning and 5 s of solving. Times
                // carried over from the first round would push the second round out of these
                // ranges.
                Assert.InRange(Seconds(shown, LocCommonGame.Translated.LearningDuration), 3, 4);
                Assert.InRange(Seconds(shown, LocCommonGame.Translated.SolvingDuration), 5, 7);
            }
        }

        private static double Seconds(string shown, string title)
        {
            // Reads the number after "<title>: " and before " s", using invariant culture for the
            // dot. If no match is found, the empty group makes Parse throw.
            return double.Parse(Regex.Match(shown, title + ": ([0-9.]+) s").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FailuresMoveTheLevelDown()
        {
            Play play = new Play(0);
            play.Run("play");
            // After one failed round the level stays at 19 %. A second failure moves down to entry
            // 2, shown as 12 %, and stores it as the config's start level.
            Assert.Contains("Fehler: 1", play.PlayRound(true));
            Assert.Equal("19%", Play.Game.MainGui.LevelValue);
            string shown = play.PlayRound(true);
            Assert.Contains("Feedback (Negative): " + LevelParameter.GetAllLevel()[2], shown);
            Assert.Equal("12%", Play.Game.MainGui.LevelValue);
            Assert.Equal(2, Play.Config.StartLevel);
        }

        [Fact]
        public void SuccessesMoveTheLevelUpAndGrowTheField()
        {
            Play play = new Play(0);
            play.Run("play");
            play.PlayRound();
            play.PlayRound();
            // Two successes move up to entry 4 (4/16 = 25 %). The field keeps its 25 tiles until
            // the next "start" builds a 6x6 round with a 9-node path.
            Assert.Equal("25%", Play.Game.MainGui.LevelValue);
            Assert.Equal(25, Host.Tiles().Count);
            play.Run("start");
            Assert.Equal(36, Host.Tiles().Count);
            Assert.Equal(9, Play.PathToFind().Count);
        }

        [Fact]
        public void SeveralTasksEndWithSummaryAndHighscore()
        {
            Play play = new Play(2, config => config.NumTasksToPlay = 2);
            play.Run("play");
            // TimeValue counts down the tasks left. The summary for a fixed number of tasks omits
            // the NumTasks line.
            Assert.Equal("2", Play.Game.MainGui.TimeValue);
            play.PlayRound();
            Assert.Equal("1", Play.Game.MainGui.TimeValue);
            string summary = play.PlayRound();
            Assert.Contains("[" + LocPfadfinder.Translated.NumTasksTitle + "]", summary);
            Assert.DoesNotContain(LocCommonGame.Translated.NumTasks, summary);
            // The first "ok" closes the summary and shows the highscore. The second "ok" returns
            // to the start hint with the counter back at 2.
            string highscore = play.Run("ok");
            Assert.Contains("Anzahl gelöster Aufgaben: 2", highscore);
            play.Run("ok");
            Assert.Equal("2", Play.Game.MainGui.TimeValue);
            Assert.Equal(LocPfadfinder.Translated.HintClickStart, Play.Game.MainGui.HintWhatToDo);
        }

        [Fact]
        public void TimeLimitDropsTheOpenRound()
        {
            Play play = new Play(1, config => config.TimeLimit = 60);
            play.Run("play");
            play.PlayRound();
            play.Run("start");
            // Sixty seconds end the time limit while a round is open. Only the one finished round
            // is counted.
            string summary = play.Run("wait 60");
            Assert.Contains(LocCommonGame.Translated.NumTasks + ": 1", summary);
            Assert.Contains("Anzahl gelöster Aufgaben: 1", play.Run("ok"));
        }

        [Fact]
        public void PauseHoldsTheCountdown()
        {
            Play play = new Play(1);
            play.Run("play", "start", "pause", "wait 10");
            // The countdown must not move during a pause. After resuming, ten seconds must take
            // off more than nine.
            float remaining = Play.Game.countdownViewer.Countdown.Remaining;
            play.Run("wait 10");
            Assert.Equal(remaining, Play.Game.countdownViewer.Countdown.Remaining);
            play.Run("resume", "wait 10");
            Assert.True(Play.Game.countdownViewer.Countdown.Remaining < remaining - 9);
        }

        [Fact]
        public void EndButtonGoesBackToTheMainMenu()
        {
            Play play = new Play(1);
            play.Run("play", "start", "end");
            Assert.Null(Play.Game);
            Assert.NotNull(Host.Find<AppMainMenu>());
        }

        [Fact]
        public void LanguageChangeAppliesTheStateTextsAgain()
        {
            Play play = new Play(0);
            play.Run("play", "start");
            // The hint is blanked so that only a language change can set it back to the learning
            // hint.
            Play.Game.MainGui.HintWhatToDo = "";
            FmLocalization.Language = FmLanguage.German;
            Assert.Equal(LocPfadfinder.Translated.HintLearning, Play.Game.MainGui.HintWhatToDo);
        }
    }
}
