// Stand-in for the maker's framework, LorroMex.Helper: a small working replacement with only the
// members that Pfadfinder calls. Time runs on FmClock, which the host advances each frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace LorroMex.Helper
{
    public delegate void Callback();

    public static class FmRandom
    {
        /// <summary>
        /// Uniform in 0 .. n-1.
        /// </summary>
        public static int Next(int n)
        {
            return Random.Shared.Next(n);
        }
    }

    public static class FmAppType
    {
        /// <summary>
        /// The ad-funded, unpaid edition: true; only a test's own call sets it otherwise.
        /// </summary>
        public static bool IstWerbefinanziert { get; set; } = true;
    }

    public static class FmClock
    {
        public static double Now { get; private set; }

        public static void Advance(double seconds)
        {
            Now += seconds;
        }
    }

    /// <summary>
    /// Measures seconds on FmClock; a pause holds it.
    /// </summary>
    public class FmStopwatch
    {
        private double started;
        private double elapsed;
        private bool running;

        public float Seconds { get { return (float)(running ? elapsed + FmClock.Now - started : elapsed); } }

        public void Start()
        {
            elapsed = 0;
            running = false;
            Resume();
        }

        public void Pause()
        {
            elapsed = Seconds;
            running = false;
        }

        public void Resume()
        {
            if (!running)
            {
                started = FmClock.Now;
                running = true;
            }
        }
    }

    /// <summary>
    /// Counts down from its seconds; Check, called on the frame loop, calls the end callback once.
    /// </summary>
    public class FmCountdown
    {
        private readonly float seconds;
        private readonly Callback ended;
        private readonly FmStopwatch stopwatch = new FmStopwatch();
        private bool running;

        public FmCountdown(float seconds, Callback ended)
        {
            this.seconds = seconds;
            this.ended = ended;
        }

        public float Remaining { get { return Math.Max(0, seconds - stopwatch.Seconds); } }

        public void Start()
        {
            stopwatch.Start();
            running = true;
        }

        public void Stop()
        {
            stopwatch.Pause();
            running = false;
        }

        public void Pause()
        {
            stopwatch.Pause();
        }

        public void Resume()
        {
            if (running)
            {
                stopwatch.Resume();
            }
        }

        public void Check()
        {
            if (running && Remaining <= 0)
            {
                Stop();
                ended();
            }
        }
    }

    public static class FmDebug
    {
        private static readonly List<string> lines = new List<string>();

        public static List<string> Lines { get { return lines; } }
        /// <summary>
        /// Set by the platform's connection; null where the app has no file access.
        /// </summary>
        public static string LogFile { get; set; }

        /// <summary>
        /// Adds the calling method and the formatted message to the log.
        /// </summary>
        public static void LogMethod(bool isError, string format, params object[] args)
        {
            string line = new StackFrame(1).GetMethod().Name + ": " + string.Format(format, args);
            lines.Add(line);
            if (LogFile != null)
            {
                File.AppendAllLines(LogFile, new[] { line });
            }
        }
    }

    /// <summary>
    /// Calls its delegate when Signal comes the given number of times within the span.
    /// </summary>
    public class FmDelegateCaller
    {
        private readonly TimeSpan span;
        private readonly int count;
        private readonly Callback callback;
        private readonly List<double> signals = new List<double>();

        public FmDelegateCaller(TimeSpan span, int count, Callback callback)
        {
            this.span = span;
            this.count = count;
            this.callback = callback;
        }

        public void Signal()
        {
            signals.Add(FmClock.Now);
            signals.RemoveAll(time => FmClock.Now - time > span.TotalSeconds);
            if (signals.Count >= count)
            {
                signals.Clear();
                callback();
            }
        }
    }

    /// <summary>
    /// Plays a sound by its name through the player that the platform connects.
    /// </summary>
    public static class FmSound
    {
        public static Action<string> Player { get; set; }

        public static void Play(string name)
        {
            if (Player != null)
            {
                Player(name);
            }
        }
    }

    public class FmAutoMaskItem
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public List<string> Choices { get; set; }
        public int Selected { get; set; }
        public Action<int> Chosen { get; set; }
    }

    /// <summary>
    /// The items of a window in order, each a label and its formatted value, or a choice.
    /// </summary>
    public class FmAutoMaskCollection
    {
        private readonly List<FmAutoMaskItem> items = new List<FmAutoMaskItem>();

        public List<FmAutoMaskItem> Items { get { return items; } }

        public void AddInt(string label, int value)
        {
            Add(label, value.ToString());
        }

        public void AddFloat(string label, float value, int digits)
        {
            Add(label, value.ToString("F" + digits));
        }

        public void AddPercent(string label, float value, int digits)
        {
            Add(label, value.ToString("F" + digits) + " %");
        }

        public void AddSeconds(string label, float seconds)
        {
            Add(label, seconds.ToString("F1") + " s");
        }

        public void AddSeparator()
        {
            Add("", "----------");
        }

        public void AddEmptySeparator()
        {
            Add("", "");
        }

        public void AddChoice(string label, List<string> choices, int selected, Action<int> chosen)
        {
            items.Add(new FmAutoMaskItem { Label = label, Choices = choices, Selected = selected, Chosen = chosen });
        }

        /// <summary>
        /// Hands each choice's selected entry to its owner, as the window's OK does.
        /// </summary>
        public void ApplyChoices()
        {
            foreach (FmAutoMaskItem item in items.FindAll(item => item.Chosen != null))
            {
                item.Chosen(item.Selected);
            }
        }

        private void Add(string label, string value)
        {
            items.Add(new FmAutoMaskItem { Label = label, Value = value });
        }
    }
}
