/*
 * Base scene component for a main menu. In Awake a subclass supplies the controller through
 * GetMainMenuController. From then on the button handlers forward user actions to that controller,
 * and the controller calls back through the view interface to quit, load the game scene, show
 * highscores, auto-mask windows and tooltips. The controller sits in a static field, so every
 * instance shares it and the most recent Awake replaces it. Tooltips and ControlExists find menu
 * controls as scene GameObjects by name through GetControlName.
 */
using System;
using UnityEngine;
using LorroMex.Helper;
using LorroMex.GameHelper.Config;
using LorroMex.PlatformHelper;

namespace LorroMex.GameHelper
{
    public abstract class FmUnityMainMenu : MonoBehaviour, IFmMainMenuView, IFmShowAutoMaskWindow
    {
        /// <summary>
        /// Static: handlers read it when they are called, so they use the controller from the most
        /// recent Awake; it is null until the first Awake has run.
        /// </summary>
        private static FmMainMenuController controller;
        /// <summary>
        /// Built in Awake with a 1.5 second span and a count of 4. Each header click signals it,
        /// and FmDelegateCaller uses these values to decide when the delegate that opens the
        /// logfile view runs.
        /// </summary>
        private FmDelegateCaller logfileViewHandler;

        public FmNguiAnwenderauswahl anwenderauswahl;
        public FmNguiVariationSelection variationSelection;

        protected abstract FmMainMenuController GetMainMenuController(IFmMainMenuView view);

        /// <summary>
        /// Not used; Awake attaches an anonymous delegate with the same body instead.
        /// </summary>
        private void OnVariationChanged(FmGameVariation variation)
        {
            controller.RequestVariationChanged(variation);
        }

        void Awake()
        {
            // This must come first, since the variation delegate, Start and every button handler
            // dereference the controller.
            controller = GetMainMenuController(this);

            // The variation selector is optional; without it no variation changes reach the
            // controller.
            if (variationSelection != null)
            {
                variationSelection.VariationChanged = delegate (FmGameVariation variation)
                {
                    controller.RequestVariationChanged(variation);
                };
            }

            logfileViewHandler = new FmDelegateCaller(new TimeSpan(0, 0, 0, 0, 1500), 4, delegate()
                                                                                                                     {
                                                                                                                         FmNguiLogfileView.ShowLogfile();
                                                                                                                     });
        }
        public void Start()
        {
            DataToControls();
            // The method group binds to the controller instance held at this moment, so a later
            // Awake that replaces the static field does not redirect the Escape handler.
            FmNguiEscHandler.Register(gameObject, controller.RequestCanceling);
        }

        public void RunGameButtonPressed()
        {
            controller.RequestStartGame();
        }
        public void SettingsButtonPressed()
        {
            controller.RequestConfigView();
        }
        public void HighscoreViewSelected()
        {
            controller.RequestHighScoreView();
        }
        public void HelpButtonPressed()
        {
            Application.OpenURL(HelpFilePath.Get());
        }
        public void HeaderClicked()
        {
            logfileViewHandler.Signal();
        }
        public void LogoPressed()
        {
            Application.OpenURL("http://lorromex.example");
        }

        private void DataToControls()
        {
            // Used without a null check, so anwenderauswahl must be assigned on the component.
            anwenderauswahl.UpdateCurrentUser();            
        }

        public void CloseMainMenuView()
        {
            Application.Quit();
        }
        public void StartGame()
        {
            // Loads the scene named Uebung by name; it must be part of the build.
            Application.LoadLevel("Uebung");
        }
        public void ShowHighscore(FmHighscoreViewController highscoreController)
        {
            FmNguiHighscore.ShowHighscore(highscoreController, null);
        }
        public void ShowAutoMaskWindow(bool fullscreen, string title, FmAutoMaskCollection itemCollection, Callback callback)
        {
            FmNguiAutoMaskWindow.Create(fullscreen, title, itemCollection, callback);
        }

        public void ShowTooltip(EFmMainMenuControls control, string msg, Callback destroyCallback, int timeLimit)
        {
            // The menu view itself has no named control, so its bubble is shown with no anchor
            // transform and the last flag set; every other control is anchored to its scene
            // object.
            if (control != EFmMainMenuControls.MainMenuView)
            {
                var controlName = GetControlName(control);
                if (controlName == null)
                {
                    // GetControlName has already logged the unmapped control.
                    return;
                }
                var controlObject = FmGameObject.FindGameObjectInScene(controlName);
                if (controlObject == null)
                {
                    FmDebug.LogMethod(true, "Die Szene enthält kein GameObject mit dem Namen '{0}'", controlName);
                    return;
                }
                FmNguiSpeechBubble.Show(controlObject.transform, msg, destroyCallback, timeLimit, false);
            }
            else
            {
                FmNguiSpeechBubble.Show(null, msg, destroyCallback, timeLimit, true);
            }
        }
        /// <summary>
        /// Returns false both for unmapped controls, including MainMenuView, which GetControlName
        /// logs, and for names that are absent from the current scene.
        /// </summary>
        public bool ControlExists(EFmMainMenuControls control)
        {
            var controlName = GetControlName(control);
            if (controlName == null)
            {
                return false;
            }
            var controlObject = FmGameObject.FindGameObjectInScene(controlName);

            return (controlObject != null);
        }

        private string GetControlName(EFmMainMenuControls control)
        {
            // These names must match the GameObject names in the menu scene; any enum value not
            // listed here is logged and yields null.
            switch (control)
            {
                case EFmMainMenuControls.MainMenuHelpView:
                    return "ButtonHelp";

                case EFmMainMenuControls.MainMenuHighscoreView:
                    return "ButtonHighscore";

                case EFmMainMenuControls.MainMenuConfigView:
                    return "ButtonSettings";

                case EFmMainMenuControls.MainMenuVariationView:
                    return "VariationSelection";

                case EFmMainMenuControls.MainMenuUserView:
                    return "UserSelection";

                default:
                    FmDebug.LogMethod(true, "Zu '{0}' gibt es kein passendes Control", control);
                    return null;
            }
        }
        public void CloseTooltip()
        {
            FmNguiSpeechBubble.CloseAllSpeechBubbles();
        }

    }
}
