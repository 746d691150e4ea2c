using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LorroMex;
using LorroMex.Example;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pfadfinder.Tests
{
    /// <summary>
    /// Runs the example's scenes with a fresh data folder and captures what the screen prints.
    /// </summary>
    public class Play
    {
        public Host Host { get; } = new Host();
        public string Output { get; private set; }

        public Play(int variation = -1, Action<GameConfig> configure = null)
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pfadfinder-tests", Guid.NewGuid().ToString());
            Restart();
            if (variation >= 0)
            {
                Config.VariationNumber = variation;
            }
            configure?.Invoke(Config);
            FmAppController.SaveGameConfig();
        }

        public static GameConfig Config { get { return (GameConfig)FmAppController.GameConfig; } }
        public static LogicConnector Game { get { return Host.Find<LogicConnector>(); } }

        public void Restart()
        {
            Capture(() =>
            {
                Host.LoadScene("Main");
                Host.Settle();
            });
        }

        public string Run(params string[] commands)
        {
            return Capture(() => Array.ForEach(commands, command => Host.Execute(command)));
        }

        public string Capture(Action action)
        {
            StringWriter writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return Output = writer.ToString();
        }

        /// <summary>
        /// The path of the running round, read off the game controller.
        /// </summary>
        public static List<int> PathToFind()
        {
            object controller = typeof(LogicConnector).GetField("gameController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            LorroMex.Task task = (LorroMex.Task)controller.GetType().GetField("task", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            return task.PathToFind;
        }

        public static EsNodeState Tile(int nodeNum)
        {
            return Host.Tiles().Find(tile => tile.NodeNum == nodeNum).NodeState;
        }

        /// <summary>
        /// Starts a round, learns it and clicks its path; withError clicks a wrong neighbour of the
        /// first tile after it.
        /// </summary>
        public string PlayRound(bool withError = false)
        {
            Run("start");
            List<int> path = PathToFind();
            Run("start", "click " + path[0]);
            if (withError)
            {
                Run("click " + WrongNeighbour(path));
            }
            return Run(path.GetRange(1, path.Count - 1).ConvertAll(node => "click " + node).ToArray());
        }

        /// <summary>
        /// A neighbour of the path's first tile (in column 0) that is not its second.
        /// </summary>
        public static int WrongNeighbour(List<int> path)
        {
            int size = (int)Math.Sqrt(Host.Tiles().Count);
            return Array.Find(new[] { path[0] - size, path[0] + size, path[0] + 1 }, node => node >= 0 && node < size * size && node != path[1]);
        }
    }
}
