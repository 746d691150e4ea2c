// Stand-in for the maker's framework's NGUI widgets (LorroMex.GameHelper): plain stand-ins that
// print what they are given. A window with a callback stays open until the host closes it (ok).
using System;
using System.Collections.Generic;
using LorroMex.GameHelper.Config;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;

namespace LorroMex.GameHelper
{
    public static class FmNguiWindow
    {
        private static readonly List<KeyValuePair<FmAutoMaskCollection, Callback>> open = new List<KeyValuePair<FmAutoMaskCollection, Callback>>();

        public static void Show(string title, IEnumerable<string> lines, FmAutoMaskCollection mask, Callback callback)
        {
            Console.WriteLine("[" + title + "]");
            foreach (string line in lines ?? new string[0])
            {
                Console.WriteLine("  " + line);
            }
            foreach (FmAutoMaskItem item in mask == null ? new List<FmAutoMaskItem>() : mask.Items)
            {
                if (item.Choices != null)
                {
                    Console.WriteLine("  " + item.Label + ":");
                    for (int i = 0; i < item.Choices.Count; i++)
                    {
                        Console.WriteLine("   " + (i == item.Selected ? "*" : " ") + i + " " + item.Choices[i]);
                    }
                }
                else if (item.Value != "")
                {
                    Console.WriteLine("  " + (item.Label == "" ? "" : item.Label + ": ") + item.Value);
                }
            }
            if (callback != null)
            {
                open.Add(new KeyValuePair<FmAutoMaskCollection, Callback>(mask, callback));
                Console.WriteLine("  (ok closes)");
            }
        }

        /// <summary>
        /// Closes the window on top and runs its callback; false when none is open.
        /// </summary>
        public static bool CloseTop()
        {
            if (open.Count == 0)
            {
                return false;
            }
            Callback callback = open[open.Count - 1].Value;
            open.RemoveAt(open.Count - 1);
            callback();
            return true;
        }

        /// <summary>
        /// Picks entry n of the choice in the window on top.
        /// </summary>
        public static void Choose(int n)
        {
            FmAutoMaskItem choice = open.Count == 0 || open[open.Count - 1].Key == null ? null : open[open.Count - 1].Key.Items.Find(item => item.Choices != null);
            if (choice != null && n >= 0 && n < choice.Choices.Count)
            {
                choice.Selected = n;
                Console.WriteLine("Chosen: " + choice.Choices[n]);
            }
        }

        /// <summary>
        /// A scene change takes its windows with it.
        /// </summary>
        public static void Clear()
        {
            open.Clear();
        }
    }

    public static class FmNguiShortResult
    {
        public static void Show(int points, FmAutoMaskCollection itemCollection, object gameController)
        {
            FmNguiWindow.Show(LocCommonGame.Translated.Points + ": " + points, null, itemCollection, null);
        }

        public static void Close()
        {
        }
    }

    public static class FmNguiAutoMaskWindow
    {
        public static void Create(bool fullscreen, string title, FmAutoMaskCollection itemCollection, Callback callback)
        {
            FmNguiWindow.Show(title, null, itemCollection, callback);
        }
    }

    public static class FmNguiHighscore
    {
        public static void ShowHighscore(FmHighscoreViewController controller, Callback callback)
        {
            FmNguiWindow.Show(LocCommon.Translated.Highscore + ": " + controller.Title, controller.Lines, null, callback);
        }
    }

    public static class FmNguiInfoBox
    {
        public static void ShowInfoBox(string title, string text)
        {
            FmNguiWindow.Show(title, new[] { text }, null, null);
        }

        public static void CloseAll()
        {
        }
    }

    public static class FmNguiFeedbackMessage
    {
        public static void Show(EFmFeedbackType feedbackType, string text)
        {
            Console.WriteLine("Feedback (" + feedbackType + "): " + text);
        }

        public static void Close()
        {
        }
    }

    public static class FmNguiSpeechBubble
    {
        public static void Show(Transform anchor, string msg, Callback destroyCallback, int timeLimit, bool free)
        {
            Console.WriteLine("Tooltip" + (anchor == null ? "" : " at " + anchor.gameObject.name) + ": " + msg);
        }

        public static void CloseAllSpeechBubbles()
        {
        }
    }

    public static class FmNguiLogfileView
    {
        public static void ShowLogfile()
        {
            FmNguiWindow.Show("Log", FmDebug.Lines, null, null);
        }
    }

    public static class FmNguiEscHandler
    {
        private static readonly Dictionary<GameObject, Callback> handlers = new Dictionary<GameObject, Callback>();

        public static void Register(GameObject owner, Callback callback)
        {
            handlers[owner] = callback;
        }

        /// <summary>
        /// The Esc key: calls the callbacks of the objects still in the scene.
        /// </summary>
        public static void EscapePressed()
        {
            foreach (KeyValuePair<GameObject, Callback> handler in new List<KeyValuePair<GameObject, Callback>>(handlers))
            {
                if (handler.Key.IsDestroyed)
                {
                    handlers.Remove(handler.Key);
                }
                else
                {
                    handler.Value();
                }
            }
        }
    }

    public class FmNguiAnwenderauswahl : MonoBehaviour
    {
        public void UpdateCurrentUser()
        {
            Console.WriteLine("User: " + FmAppController.CurrentUser);
        }
    }

    /// <summary>
    /// Lists the game's variations, the config's marked; a choice goes to VariationChanged.
    /// </summary>
    public class FmNguiVariationSelection : MonoBehaviour
    {
        public Action<FmGameVariation> VariationChanged;

        private void Start()
        {
            foreach (FmGameVariation variation in FmAppController.GameDef.Variations)
            {
                Console.WriteLine((variation.Id == FmAppController.GameConfig.VariationNumber ? "* " : "  ") + variation.Id + " " + variation.Name);
            }
        }

        public void Select(int id)
        {
            FmGameVariation variation = FmAppController.GameDef.Variations.Find(v => v.Id == id);
            if (variation != null)
            {
                Console.WriteLine("Variation: " + variation.Name);
                VariationChanged(variation);
            }
        }
    }

    /// <summary>
    /// Shows a countdown; its Update lets the countdown check its end on the frame loop.
    /// </summary>
    public class FmNguiCountdown : MonoBehaviour
    {
        public FmCountdown Countdown { get; set; }

        private void Update()
        {
            if (Countdown != null)
            {
                Countdown.Check();
            }
        }
    }
}
