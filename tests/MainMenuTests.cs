/*
 * Tests of the main menu scene through Play. They cover the shown user and game, variation choice
 * and its tooltip, the settings level list, config saved across a restart, the per-variation
 * highscore, and the help, logo, log and Esc actions. Restart reloads the scene in the same data
 * folder, so saved config is read back.
 */
using System;
using System.IO;
using LorroMex;
using LorroMex.Example;
using LorroMex.PlatformHelper;
using Xunit;

namespace Pfadfinder.Tests
{
    public class MainMenuTests
    {
        [Fact]
        public void MainMenuStartsWithTheCurrentUserAndTheGame()
        {
            Play play = new Play();
            Assert.Contains("User: " + Environment.UserName, play.Output);
            Assert.Equal(201, FmAppController.GameDef.Id);
            // Variation 1 is the one marked with "*" by default.
            Assert.Contains("* 1 " + LocPfadfinder.Translated.TimeLimitTitle, play.Output);
        }

        [Fact]
        public void VariationChoiceIsKeptAndDescribed()
        {
            Play play = new Play();
            string shown = play.Run("variation 2");
            Assert.Equal(2, Play.Config.VariationNumber);
            Assert.Contains("Tooltip at VariationSelection: " + LocPfadfinder.Translated.NumTasksDescription, shown);
        }

        [Fact]
        public void SettingsLevelIsWhereTheNextGameStarts()
        {
            Play play = new Play();
            string shown = play.Run("settings");
            // The current start level, entry 3, is marked. Choosing 5 gives 5/16 = 31 % and a 6x6
            // field.
            Assert.Contains("*3 " + LevelParameter.GetAllLevel()[3], shown);
            Assert.Contains(" 16 " + LevelParameter.GetAllLevel()[16], shown);
            play.Run("choose 5", "ok", "play");
            Assert.Equal(5, Play.Config.StartLevel);
            Assert.Equal("31%", Play.Game.MainGui.LevelValue);
            Assert.Equal(36, Host.Tiles().Count);
        }

        [Fact]
        public void ConfigIsReadBackAtTheNextStart()
        {
            Play play = new Play();
            play.Run("variation 0", "settings", "choose 7", "ok");
            play.Restart();
            Assert.Equal(0, Play.Config.VariationNumber);
            Assert.Equal(7, Play.Config.StartLevel);
        }

        [Fact]
        public void HighscoreListsTheStoredSessionsOfTheVariation()
        {
            Play play = new Play(0);
            play.Run("play");
            play.PlayRound();
            play.Run("end");
            string shown = play.Run("highscore");
            // The round played in variation 0 appears in its highscore, while variation 2 has no
            // stored sessions.
            Assert.Contains("[Bestenliste: " + LocPfadfinder.Translated.SingleTaskTitle + "]", shown);
            Assert.Contains("Anzahl Fehler: 0", shown);
            play.Run("variation 2");
            Assert.DoesNotContain("Anzahl Fehler", play.Run("highscore"));
        }

        [Fact]
        public void HelpLogoLogAndEsc()
        {
            Play play = new Play();
            string help = play.Run("help");
            Assert.Contains("Open address: file://", help);
            Assert.True(File.Exists(new Uri(help.Substring(help.IndexOf("file://")).Trim()).LocalPath));
            Assert.Contains("Open address: http://lorromex.example", play.Run("logo"));
            // The log only opens on the fourth header click in a row. A 2-second wait starts the
            // count over, so neither group of three opens it.
            Assert.DoesNotContain("[Log]", play.Run("header", "header", "header"));
            play.Run("wait 2");
            Assert.DoesNotContain("[Log]", play.Run("header", "header", "header"));
            Assert.Contains("[Log]", play.Run("header"));
            Assert.Contains("Application quits.", play.Run("esc"));
        }
    }
}
