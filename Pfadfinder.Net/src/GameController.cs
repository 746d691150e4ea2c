using LorroMex.GameHelper;
using LorroMex.GameHelper.Config;
using LorroMex.Helper;
using LorroMex.PlatformHelper;

namespace LorroMex
{
  /// <summary>
  /// Runs the game on the view: a round shows a path to learn, then the player clicks it again.
  /// The variation (0 single task, 1 time limit, 2 several tasks) decides how many rounds make a
  /// session.
  /// </summary>
  public class GameController
  {
    private const int SingleTask = 0;
    private const int TimeLimit = 1;
    private const int SeveralTasks = 2;

    private IPfadfinderView gameView;
    private FieldViewConnector fieldView;
    private GameConfig config;
    private FmGameLevel gameLevel;
    private FmCountdown countdown;
    private FmStopwatch clock = new FmStopwatch();
    private EsGameState state;
    private Task task;
    private GameResult gameResult;
    private GameResultCollection results;
    private int feldgrösse;
    private int remainingRounds;

    public GameController(IPfadfinderView gameView)
    {
      this.gameView = gameView;
      this.fieldView = new FieldViewConnector(gameView);
    }

    private LevelParameter Level { get { return (LevelParameter)gameLevel.Current; } }

    public void RequestApplicationStarted()
    {
      config = (GameConfig)FmAppController.GameConfig;
      gameLevel = new FmGameLevel(LevelParameter.GetAllLevel(), config.StartLevel);
      feldgrösse = Level.Feldgrösse;
      fieldView.BuildField(feldgrösse);
      gameView.LevelChanged(Level);
      gameView.SetGameLevels(gameLevel);
      gameView.SetAutoLevelChange(true);
      gameView.SetLevelChangeVisualisationFlag(FmAppController.GameDef.PlayLevelChangeFeedback);
      gameView.ShowIntermediatePoints("0");
      gameView.ShowInfoMessage(LocPfadfinder.Translated.TaskDescription);
      SetFirstState();
    }

    public void RequestStartButtonClicked()
    {
      switch (state)
      {
        case EsGameState.GrundstellungSingleTask:
        case EsGameState.GrundstellungTimeLimit:
        case EsGameState.GrundstellungTaskLimit:
          StartSession();
          break;
        // Between the rounds of a session the next round starts, after a finished session a new one.
        case EsGameState.ErgebnisAnzeigen:
          if (results == null)
          {
            StartSession();
          }
          else
          {
            StartRound();
          }
          break;
        case EsGameState.Learning:
          gameResult.LearningDuration = clock.Seconds;
          fieldView.Clear();
          SetState(EsGameState.Solving);
          clock.Start();
          break;
      }
    }

    public void RequestNodeClicked(int nodeNum)
    {
      if (state != EsGameState.Solving)
      {
        return;
      }
      switch (task.CheckNodeSelection(nodeNum))
      {
        case Task.CheckResult.Ok:
          fieldView.AddCorrectClickedNode(task.GetTheSecondLastSolvedNode(), nodeNum);
          FmSound.Play(PfadfinderSounds.CorrectClick);
          break;
        case Task.CheckResult.Error:
          gameResult.AddError();
          fieldView.SetWrongClickedNode(nodeNum);
          FmSound.Play(PfadfinderSounds.WrongClick);
          break;
      }
      if (task.IsCompleted)
      {
        EndRound();
      }
    }

    public void RequestEndeButtonClicked()
    {
      if (countdown != null)
      {
        countdown.Stop();
      }
      gameView.BackToMainMenu();
    }

    public void RequestApplicationPause()
    {
      if (countdown != null)
      {
        countdown.Pause();
      }
      clock.Pause();
    }

    public void RequestApplicationResume()
    {
      if (countdown != null)
      {
        countdown.Resume();
      }
      clock.Resume();
    }

    private void SetState(EsGameState state)
    {
      this.state = state;
      gameView.SetGameState(state);
    }

    private void SetFirstState()
    {
      switch (config.VariationNumber)
      {
        case TimeLimit:
          countdown = new FmCountdown(config.TimeLimit, TimeIsUp);
          gameView.SetCountdown(countdown);
          SetState(EsGameState.GrundstellungTimeLimit);
          break;
        case SeveralTasks:
          gameView.ShowRemainingRounds(config.NumTasksToPlay.ToString());
          SetState(EsGameState.GrundstellungTaskLimit);
          break;
        default:
          SetState(EsGameState.GrundstellungSingleTask);
          break;
      }
    }

    private void StartSession()
    {
      gameView.HideInfoMessage();
      results = new GameResultCollection();
      remainingRounds = config.NumTasksToPlay;
      gameView.ShowIntermediatePoints("0");
      if (countdown != null)
      {
        countdown.Start();
      }
      StartRound();
    }

    private void StartRound()
    {
      LevelParameter level = Level;
      task = new Task(level.Feldgrösse, level.PathLen);
      gameResult = new GameResult(level, task);
      if (level.Feldgrösse != feldgrösse)
      {
        feldgrösse = level.Feldgrösse;
        fieldView.BuildField(feldgrösse);
      }
      fieldView.Clear();
      fieldView.SetPathToFind(task.PathToFind, true);
      gameView.HideTextFeedback();
      SetState(EsGameState.Learning);
      clock.Start();
    }

    private void EndRound()
    {
      gameResult.SolvingDuration = clock.Seconds;
      gameView.ShowSolvedPath(FieldViewConnector.GetSolvedPath(task.PathToFind));
      FmSound.Play(PfadfinderSounds.Ready);
      task = null;
      results.Add(gameResult);
      if (gameLevel.AddResult(gameResult.Success))
      {
        gameView.LevelChanged(Level);
        if (FmAppController.GameDef.PlayLevelChangeFeedback)
        {
          gameView.ShowTextFeedback(gameResult.Success ? EFmFeedbackType.Positive : EFmFeedbackType.Negative, "{0}", Level);
        }
        config.StartLevel = Level.Level;
        FmAppController.SaveGameConfig();
      }
      gameView.ShowIntermediatePoints(results.Points.ToString());
      gameView.ShowResults(gameResult.Points, CreateAutoMask.ForSingleTask(gameResult));
      switch (config.VariationNumber)
      {
        case SeveralTasks:
          remainingRounds--;
          gameView.ShowRemainingRounds(remainingRounds.ToString());
          if (remainingRounds > 0)
          {
            SetState(EsGameState.ErgebnisAnzeigen);
          }
          else
          {
            EndSession();
          }
          break;
        case TimeLimit:
          SetState(EsGameState.ErgebnisAnzeigen);
          break;
        default:
          EndSession();
          break;
      }
    }

    /// <summary>
    /// A round still open when the time is up is dropped; its path is shown.
    /// </summary>
    private void TimeIsUp()
    {
      if (task != null)
      {
        gameView.SetNodeStates(FieldViewConnector.GetSolvedPath(task.PathToFind));
        task = null;
      }
      EndSession();
    }

    /// <summary>
    /// Stores the session; after several tasks or the time limit the summary and the highscore
    /// follow, then the variation's first state.
    /// </summary>
    private void EndSession()
    {
      AggregatedResults aggregated = results.CreateAggregatedResult();
      results = null;
      FmAppController.Results.Add(config.VariationNumber, aggregated.Points, aggregated.SumErrors, aggregated.AvgLearningDuration, aggregated.AvgSolvingDuration, aggregated.NumRounds);
      if (config.VariationNumber == SingleTask)
      {
        SetState(EsGameState.ErgebnisAnzeigen);
        return;
      }
      if (countdown != null)
      {
        countdown.Stop();
      }
      SetState(EsGameState.Help);
      FmGameVariation variation = FmAppController.GameDef.Variations.Find(v => v.Id == config.VariationNumber);
      gameView.ShowAutoMaskWindow(false, variation.Name, CreateAutoMask.ForMultipleTasks(aggregated, variation.Id == TimeLimit), delegate
      {
        gameView.ShowHighscore(new FmHighscoreViewController(variation.Id), SetFirstState);
      });
    }
  }
}
