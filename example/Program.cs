using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace LorroMex.Example
{
    /// <summary>
    /// Starts in the scene "Main" and runs frames in real time while it reads commands, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host host = new Host();
            host.LoadScene("Main");
            host.Settle();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            Stopwatch watch = Stopwatch.StartNew();
            double last = 0;
            while (!lines.IsCompleted)
            {
                string line;
                bool typed = lines.TryTake(out line, 50);
                host.Frame((float)(watch.Elapsed.TotalSeconds - last));
                last = watch.Elapsed.TotalSeconds;
                if (typed && !host.Execute(line))
                {
                    return;
                }
            }
        }
    }
}
