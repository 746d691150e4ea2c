/*
 * Runs the view side of the game scene. LogicConnector is the scene component: Awake creates a
 * GameController with itself as the view, and the first Update starts it. From then on the
 * controller drives the screen through the view methods, and node clicks flow back as node
 * numbers. For the board, MainGuiElements turns the NGUI field placeholder into a world rect for a
 * UnityNodeList, and SetupNodes builds a grid of UnityNode prefabs inside such a rect. Each
 * UnityNode switches its material and animation with its state, and UnityLineList draws animated
 * lines between node objects.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LorroMex;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Config;
using LorroMex.Helper.Localization;

namespace LorroMex
{
    /// <summary>
    /// Serializable so that Unity shows these label and sprite references in the inspector of the
    /// component holding it; every reference that a property uses must be assigned there.
    /// </summary>
    [Serializable]
    public class MainGuiElements
    {
        public UILabel LabelHintWhatToTo;
        public UILabel LabelTimeTitle;
        public UILabel LabelTimeValue;
        public UILabel LabelLevelValue;
        public UILabel LabelStartButtonText;
        public UIButton StartButton;
        public UISprite FieldPlaceholderObject;
        public UISprite FieldPlaceholderObjectAds;
        public UILabel LabelPointsValue;

        /// <summary>
        /// Selects which placeholder defines the playing field: the Ads variant when
        /// FmAppType.IstWerbefinanziert is true, otherwise the plain one.
        /// </summary>
        public UISprite ValidFieldPlaceholder
        {
            get
            {
                return FmAppType.IstWerbefinanziert ? FieldPlaceholderObjectAds : FieldPlaceholderObject;
            }
        }

        /// <summary>
        /// The string properties read and write the NGUI label text directly, with no formatting of
        /// their own.
        /// </summary>
        public string HintWhatToDo
        {
            get { return LabelHintWhatToTo.text; }
            set { LabelHintWhatToTo.text = value; }
        }

        public string TimeValue
        {
            get { return LabelTimeValue.text; }
            set { LabelTimeValue.text = value; }
        }

        public string LevelValue
        {
            get { return LabelLevelValue.text; }
            set { LabelLevelValue.text = value; }
        }

        public string SumPointsValue
        {
            get { return LabelPointsValue.text; }
            set { LabelPointsValue.text = value; }
        }

        public string TextOnStartButton
        {
            get { return LabelStartButtonText.text; }
            set { LabelStartButtonText.text = value; }
        }

        public string TextOnTimeLabel
        {
            get { return LabelTimeTitle.text; }
            set { LabelTimeTitle.text = value; }
        }

        public bool StartButtonEnabled
        {
            get { return StartButton.isEnabled; }
            set { StartButton.isEnabled = value; }
        }

        /// <summary>
        /// Recomputed on every read from the current screen size and cameras, so callers get a rect
        /// that matches the present resolution.
        /// </summary>
        public Rect FieldMaxRect
        {
            get
            {
                return GetWorldRectFromNGuiObject(ValidFieldPlaceholder.gameObject);
            }
        }

        /// <summary>
        /// Maps an NGUI widget into the game camera's world units: its position and size as
        /// fractions of the UI camera view, scaled by the FmCameraView dimensions. For example, a
        /// widget filling the lower half gives percentTop 0.5 and percentHeight 0.5, so with a view
        /// height of 10 the rect is 5 units high.
        /// </summary>
        public Rect GetWorldRectFromNGuiObject(GameObject nguiObject)
        {
            var bounds = NGUIMath.CalculateAbsoluteWidgetBounds(nguiObject.transform);
            var uiRoot = FmFindComponent.FindInParents<UIRoot>(nguiObject);
            var resizeCam = uiRoot.gameObject.GetComponentInChildren<Camera>();
            // An orthographic camera shows 2 x orthographicSize units vertically, and the width
            // follows from the screen aspect; for example, size 5 on 1920x1080 gives 10 by about
            // 17.78 units.
            var camHeight = resizeCam.orthographicSize * 2.0f;
            var camWidth = camHeight * Screen.width / Screen.height;

            // Top and left edges of the UI camera view in world units, worked out from the
            // camera's centre.
            var camTop = resizeCam.transform.position.y + camHeight / 2.0f;
            var camLeft = resizeCam.transform.position.x - camWidth / 2.0f;

            var percentTop = Math.Abs((camTop - bounds.max.y) / camHeight); // Abstand zwischen "oben" des Canvas und oben der View in Prozent 
            var percentHeight = bounds.size.y / camHeight;                      // Größe des Objekts in Prozent, nur Höhe
            var percentWidth = bounds.size.x / camWidth;
            var percentLeft = Math.Abs((bounds.min.x - camLeft) / camWidth);    // Abstand zwischen "links" und links der View in Prozent

            var viewTop = FmCameraView.CameraViewHeight * percentTop;           // Abstand in Einheiten zwischen "oben" des Canvas und oben der View
            var viewHeight = FmCameraView.CameraViewHeight * percentHeight; // Größe des Objekts in Einheiten, nur Höhe
            var viewCameraYOffset = Math.Abs(FmCameraView.CameraYOffset);
            // Rect y is the object's top edge, measured down from the view top at |CameraYOffset|;
            // SetupNodes relies on this and places rows downwards from y.
            var fieldTop = viewCameraYOffset - viewTop;               // Oberkante des Objekts in Einheiten

            var viewWidth = FmCameraView.CameraViewWidth * percentWidth;  // Größe des Objekts in Einheiten, nur Breite
            var viewLeft = FmCameraView.CameraViewWidth * percentLeft;          // Abstand zwischen "links" und links der View in Einheiten
            var camOffsetX = FmCameraView.CameraXOffset;
            var fieldLeft = camOffsetX + viewLeft;

            // Width and height are positive sizes while y is a top edge, so the rect extends
            // downwards in world space from (x, y).
            var fieldRect = new Rect(fieldLeft, fieldTop, viewWidth, viewHeight);

            return fieldRect;
        }
    }

    /// <summary>
    /// Keeps the FmAnimatedLine components created for the current path, so that Clear can destroy
    /// their GameObjects together.
    /// </summary>
    public class UnityLineList
    {
        public void Clear()
        {
            if (lines == null)
            {
                return;
            }
            foreach (var line in lines)
            {
                // Destroys the GameObject that owns each line's LineRenderer, which removes the
                // drawn line from the scene; the list is emptied afterwards.
                GameObject.Destroy(line.LineRenderer.gameObject);
            }
            lines.Clear();
        }
        public void AddLine(GameObject linePrefab, UnityNode origin, UnityNode destination, bool animated)
        {
            var position = origin.NodeObject.position;
            // The prefab must have an FmAnimatedLine on its root; the line is created at the
            // origin node's position and tied to both node transforms.
            var lineObject = GameObject.Instantiate(linePrefab, position, Quaternion.identity) as GameObject;
            var unityLine = lineObject.transform.GetComponent<FmAnimatedLine>();
            unityLine.Origin = origin.NodeObject;
            unityLine.Destination = destination.NodeObject;
            if (!animated)
            {
                // A non-animated line keeps the prefab's settings except Duration, which is set to
                // 0 before Animate is called.
                unityLine.Duration = 0.0f;
            }

            // Stored before animating, so a Clear during the animation still destroys it.
            lines.Add(unityLine);
            unityLine.Animate();
        }

        private List<FmAnimatedLine> lines = new List<FmAnimatedLine>();
    }

    public class SetupNodes
    {
        /// <summary>
        /// Example: a 10 x 8 rect with 4 x 4 nodes and borderPercent 7 gives maxXYfieldSize 8, a
        /// first elemSize of 2, border 0.14, totalBorderDim 0.42, a final elemSize of (8 - 0.42) /
        /// 4 = 1.895 and maxDim 8. numCols and numRows must be at least 1.
        /// </summary>
        public static List<UnityNode> Run(int numCols, int numRows, Rect availableFieldRect, float borderPercent, GameObject spielsteinPrefab)
        {
            var maxXYfieldSize = Mathf.Min(availableFieldRect.width, availableFieldRect.height);         // Breite und Höhe gleich groß
            var elemSize = Mathf.Min(maxXYfieldSize / numCols, maxXYfieldSize / numRows);                               // quadratische Elemente werden in Feldbreite und -höhe eingepasst
            // The gap comes from the first estimate and is kept when elemSize is recomputed below,
            // so it stays a percentage of that estimate.
            var border = elemSize * borderPercent / 100.0f;                 // dazwischen soll vorgegebener Anteil sein
            var totalBorderDim = Mathf.Max((numCols - 1) * border, (numRows - 1) * border);       // breite bzw. Höhe der Gesamtrahmen
            elemSize = (maxXYfieldSize - totalBorderDim) / Mathf.Max(numCols, numRows);                                 // aber noch eine richtige Elementegröße rausrechnen
            // Both start positions are centred using maxDim, the span of the larger grid
            // dimension, so with fewer rows than columns the rows begin where those of a square
            // grid would.
            var maxDim = Mathf.Max(numRows, numCols) * elemSize + totalBorderDim;                       // größte Dimension komplett berechnen, entweder horizontal oder vertikal

            // linken oberen Wert für eine zentrierte Darstellung berechnen
            var startPosX = availableFieldRect.x + (availableFieldRect.width - maxDim) / 2.0f + elemSize / 2.0f;
            // Y decreases downwards: the start is half the spare height below the rect's top edge,
            // then half an element lower to reach the first node's centre. In the example above
            // this is y - 0 - 0.9475.
            var startPosY = availableFieldRect.y - (availableFieldRect.height - maxDim) / 2.0f - elemSize / 2.0f;

            return CreateAllNodes(numCols, numRows, spielsteinPrefab, elemSize, border, startPosX, startPosY);
        }

        private static List<UnityNode> CreateAllNodes(int numCols, int numRows, GameObject spielsteinPrefab, float elemSize, float border, float startPosX, float startPosY)
        {
            var nodeList = new List<UnityNode>();

            // Nodes are numbered row by row from the top left, so node n sits at row n / numCols
            // and column n % numCols; with 4 columns, node 6 is in row 1, column 2.
            var posX = startPosX;
            var posY = startPosY;
            // All nodes share z = 0.2; only x and y change in the loop.
            var nodePos = new Vector3(posX, posY, 0.2f);
            var nodeNum = 0;
            for (var rows = 0; rows < numRows; rows++)
            {
                for (var cols = 0; cols < numCols; cols++)
                {
                    nodePos.x = posX;
                    nodePos.y = posY;

                    var newNode = CreateNode(nodeNum, spielsteinPrefab, nodePos, Vector3.one * elemSize);
                    nodeList.Add(newNode);

                    // Adjacent centres are elemSize + border apart in both directions.
                    posX += elemSize + border;
                    nodeNum++;
                }

                posY -= elemSize + border;
                posX = startPosX;
            }

            return nodeList;
        }

        private static UnityNode CreateNode(int nodeNum, GameObject spielsteinPrefab, Vector3 position, Vector3 localScale)
        {
            // The uniform scale goes on the prefab root, while the UnityNode component and
            // NodeObject are taken from its first child; the prefab must have that child, carrying
            // a UnityNode.
            var nodeObject = GameObject.Instantiate(spielsteinPrefab, position, Quaternion.identity) as GameObject;
            nodeObject.transform.localScale = localScale;
            var result = nodeObject.transform.GetChild(0).GetComponent<UnityNode>();
            result.NodeNum = nodeNum;
            // Every new node starts in Standard, the only state in which it reports clicks.
            result.NodeState = EsNodeState.Standard;
            result.NodeObject = nodeObject.transform.GetChild(0);

            return result;
        }
    }

    /// <summary>
    /// One board cell: it reports clicks through Clicked, and SetState swaps its material and plays
    /// the matching tween on NodeObject.
    /// </summary>
    public class UnityNode : MonoBehaviour
    {
        public delegate void ClickedDelegate(UnityNode unityNode);

        /// <summary>
        /// Set by whoever owns the nodes; OnClicked does nothing while it is null.
        /// </summary>
        public ClickedDelegate Clicked;

        public Material MaterialStateStandard;
        public Material MaterialStateVorgegeben;
        public Material MaterialStateVorgegebenStart;
        public Material MaterialStateVorgegebenZiel;
        public Material MaterialStateKorrektGeklickt;
        public Material MaterialStateFalschGeklickt;

        public Transform NodeObject;

        public virtual void OnClicked(UnityNode unityNode)
        {
            if (Clicked != null)
            {
                Clicked(unityNode);
            }
        }
        public int NodeNum
        {
            get { return nodeNum; }
            set { nodeNum = value; }
        }
        public EsNodeState NodeState
        {
            get { return nodeState; }
            set { nodeState = value; }
        }

        /// <summary>
        /// Polled every frame. FmMouse.GetMouseOverGameObject with the main camera decides whether
        /// this node counts as hit, and the comparison is against this component's own GameObject,
        /// the prefab child.
        /// </summary>
        void Update()
        {
            var mouseOverGameObject = FmMouse.GetMouseOverGameObject(Camera.main);
            if (mouseOverGameObject != gameObject)                  // gehört der momentane MouseOverObject zum Node?
            {
                return;
            }

            // Only Standard nodes report, so nodes already on the path, given or marked wrong
            // ignore clicks; a node that ShowError returns to Standard becomes clickable again.
            if (NodeState == EsNodeState.Standard)                  // war der angeklickte Node im Zustand Standard?
            {
                OnClicked(this);
            }
        }

        internal void SetState(EsNodeState state)
        {
            SetState(state, false);
        }
        internal void SetState(EsNodeState state, bool animate)
        {
            // Standard has no animation, and the three given states share animationShowPath; the
            // material and state are set whether or not an animation runs.
            if (animate)
            {
                if (state == EsNodeState.KorrektGeklickt)
                {
                    animationCorrectClick.Run(NodeObject);
                }
                else if (state == EsNodeState.Vorgegeben || state == EsNodeState.VorgegebenStart || state == EsNodeState.VorgegebenZiel)
                {
                    animationShowPath.Run(NodeObject);
                }
                else if (state == EsNodeState.FalschGeklickt)
                {
                    animationWrongClick.Run(NodeObject);
                }
            }
            NodeObject.renderer.material = GetMaterial(state);
            NodeState = state;
        }
        /// <summary>
        /// Runs as a coroutine. It marks the node wrong with the shake and waits one second. It
        /// then returns the node to Standard without animation, but only if nothing changed its
        /// state during the wait, so a state set meanwhile is kept.
        /// </summary>
        internal System.Collections.IEnumerator ShowError()
        {
            SetState(EsNodeState.FalschGeklickt, true);
            yield return new WaitForSeconds(1.0f);
            if (NodeState == EsNodeState.FalschGeklickt)
            {
                SetState(EsNodeState.Standard);
            }
        }
        public void AnimatePathReady()
        {
            animationPathReady.Run(NodeObject);
        }
        public void AnimateReset()
        {
            animationReset.Run(NodeObject);
        }

        /// <summary>
        /// Any state without its own case falls back to the standard material.
        /// </summary>
        private Material GetMaterial(EsNodeState state)
        {
            switch (state)
            {
                case EsNodeState.Standard:
                    return MaterialStateStandard;

                case EsNodeState.Vorgegeben:
                    return MaterialStateVorgegeben;

                case EsNodeState.VorgegebenStart:
                    return MaterialStateVorgegebenStart;

                case EsNodeState.VorgegebenZiel:
                    return MaterialStateVorgegebenZiel;

                case EsNodeState.KorrektGeklickt:
                    return MaterialStateKorrektGeklickt;

                case EsNodeState.FalschGeklickt:
                    return MaterialStateFalschGeklickt;

                default:
                    return MaterialStateStandard;
            }
        }

        private int nodeNum;
        private EsNodeState nodeState;

        /// <summary>
        /// Each node owns its own tween instances, created with default settings when the component
        /// is constructed.
        /// </summary>
        public Tweening.TweenResizeAnimation animationCorrectClick = new Tweening.TweenResizeAnimation();
        public Tweening.TweenResizeAnimation animationShowPath = new Tweening.TweenResizeAnimation();
        public Tweening.TweenShakeAnimation animationWrongClick = new Tweening.TweenShakeAnimation();
        public Tweening.TweenResizeAnimation animationPathReady = new Tweening.TweenResizeAnimation();
        public Tweening.TweenResizeAnimation animationReset = new Tweening.TweenResizeAnimation();
    }

    public class LogicConnector : MonoBehaviour, IPfadfinderView, IFmShowAutoMaskWindow, IFmGameView, IFmLanguageChangedListener
    {
        public GameObject Spielfeld;
        public GameObject SpielsteinPrefab;
        public GameObject LinePrefab;
        public MainGuiElements MainGui;
        public FmNguiCountdown countdownViewer;
        private GameController gameController;
        private EsGameState currentGameState;
        private TweenColor levelColorTweener;
        private TweenScale levelScaleTweener;
        /// <summary>
        /// Last value written to the level label. It starts at 0, so the first visualized level
        /// change animates up from 0%.
        /// </summary>
        private float lastShownLevel;

        private UnityNodeList unityNodes = new UnityNodeList();
        /// <summary>
        /// Color.clear marks the color as not yet captured; SetGameState records the hint label's
        /// color on its first call, before any state turns it red.
        /// </summary>
        private Color HintLabelDefaultColor = Color.clear;

        /// <summary>
        /// When false, level changes are written directly without tweens.
        /// </summary>
        private bool visualizeLevelChanges = true;

        /// <summary>
        /// Gap between nodes as a percentage of the first element size estimate in SetupNodes.
        /// </summary>
        public float borderPercent = 7.0f;
        public float soundVolume = 1.0f;

        /// <summary>
        /// Stays true until the first Update has started the game controller.
        /// </summary>
        bool FirstUpdate = true;

        void Awake()
        {
            gameController = new GameController(this);
            FmLocalization.AddListener(this);
        }
        void Update()
        {
            // Starting in the first Update rather than in Awake means the Awake and Start of the
            // scene's objects have run before the controller begins making view calls.
            if (FirstUpdate)
            {
                FirstUpdate = false;
                gameController.RequestApplicationStarted();
            }
        }
        private void OnDestroy()
        {
            // Pairs with AddListener in Awake, so a destroyed connector gets no language
            // callbacks.
            FmLocalization.RemoveListener(this);
        }
        private void OnApplicationPause(bool paused)
        {
            // Ignores pause events while no controller exists.
            if (gameController == null)
            {
                return;
            }
            if (paused)
            {
                gameController.RequestApplicationPause();
            }
            else
            {
                gameController.RequestApplicationResume();
            }
        }
        public void StartButtonClicked()
        {
            // Presses are ignored while LeanTween has any tween running.
            if (LeanTween.isTweening())
            {
                return;
            }
            gameController.RequestStartButtonClicked();
        }
        public void CancelButtonClicked()
        {
            gameController.RequestEndeButtonClicked();
        }
        public void SetGameState(EsGameState state)
        {
            // Captured once, so that the Learning, Solving and ErgebnisAnzeigen states can restore
            // the label's original color after the start states made it red.
            if (HintLabelDefaultColor == Color.clear)
            {
                HintLabelDefaultColor = MainGui.LabelHintWhatToTo.color;
            }
            switch (state)
            {
                case EsGameState.GrundstellungSingleTask:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintClickStart;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonStart;
                        MainGui.StartButtonEnabled = true;
                        MainGui.LabelTimeValue.gameObject.SetActive(false);                            // Zeit-Anzeige aus
                        MainGui.LabelTimeTitle.gameObject.SetActive(false);                            // Zeit-Anzeige aus
                        MainGui.LabelPointsValue.gameObject.SetActive(false);
                        MainGui.LabelHintWhatToTo.color = Color.red;
                        break;
                    }
                case EsGameState.GrundstellungTimeLimit:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintClickStart;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonStart;
                        MainGui.StartButtonEnabled = true;
                        // The time title changes with the mode: Time for time-limited games and
                        // Tasks for task-limited games, where ShowRemainingRounds writes into the
                        // same value label.
                        MainGui.TextOnTimeLabel = LocCommon.Translated.Time;
                        MainGui.LabelTimeValue.gameObject.SetActive(true);                             // Zeit-Anzeige an
                        MainGui.LabelTimeTitle.gameObject.SetActive(true);                             // Zeit-Anzeige an
                        MainGui.LabelPointsValue.gameObject.SetActive(true);
                        MainGui.LabelHintWhatToTo.color = Color.red;
                        break;
                    }
                case EsGameState.GrundstellungTaskLimit:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintClickStart;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonStart;
                        MainGui.StartButtonEnabled = true;
                        MainGui.TextOnTimeLabel = LocCommonGame.Translated.Tasks;
                        MainGui.LabelTimeValue.gameObject.SetActive(true);                             // Zeit-Anzeige an
                        MainGui.LabelTimeTitle.gameObject.SetActive(true);                             // Zeit-Anzeige an
                        MainGui.LabelPointsValue.gameObject.SetActive(true);
                        MainGui.LabelHintWhatToTo.color = Color.red;
                        break;
                    }
                case EsGameState.Learning:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintLearning;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonContinue;
                        MainGui.StartButtonEnabled = true;
                        MainGui.LabelHintWhatToTo.color = HintLabelDefaultColor;
                        FmNguiShortResult.Close();
                        break;
                    }
                case EsGameState.Solving:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintSolving;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonContinue;
                        MainGui.StartButtonEnabled = false;
                        MainGui.LabelHintWhatToTo.color = HintLabelDefaultColor;
                        break;
                    }
                case EsGameState.ErgebnisAnzeigen:
                    {
                        MainGui.HintWhatToDo = LocPfadfinder.Translated.HintClickStart;
                        MainGui.TextOnStartButton = LocCommon.Translated.ButtonStart;
                        MainGui.StartButtonEnabled = true;
                        MainGui.LabelHintWhatToTo.color = HintLabelDefaultColor;
                        break;
                    }
                // Help leaves the GUI unchanged but is still stored as the current state.
                case EsGameState.Help:
                    {
                        break;
                    }
            }

            // Stored so that LanguageChanged can reapply the same state with texts in the new
            // language.
            currentGameState = state;
        }

        private void DestroyNodes()
        {
            unityNodes.DestroyNodes();
        }

        public void AddNodeToPath(Node vorgänger, Node newNode)
        {
            unityNodes.AddNodeToPath(vorgänger, newNode);
        }

        public void Clear()
        {
            unityNodes.Clear();
        }

        public void SetNodeStates(List<Node> logicalNodes)
        {
            unityNodes.SetNodeStates(logicalNodes);
        }
        public void SetPath(List<Node> logicalNodes, bool animated)
        {
            unityNodes.SetPath(logicalNodes, animated);
        }
        public void ShowSolvedPath(List<Node> logicalNodes)
        {
            unityNodes.ShowSolvedPath(logicalNodes);
        }

        public void ShowWrongClick(int nodeNum)
        {
            unityNodes.ShowWrongClick(nodeNum);
        }

        public void SetupGameField(int feldgröße)
        {
            // OnNodeClicked is handed in as the click callback, which sends the node number to the
            // controller.
            unityNodes.SetupGameField(feldgröße, MainGui.FieldMaxRect, borderPercent, SpielsteinPrefab, LinePrefab, OnNodeClicked);
        }

        private void AnimateLevelChange(float levelPercent)
        {
            // The color depends on the direction of change. TweenValueChange then calls ShowLevel
            // with the values it produces, and each call updates lastShownLevel, so the next
            // change starts from what was last displayed.
            AnimateLevelColor(lastShownLevel < levelPercent);
            TweenValueChange.Run(this, lastShownLevel, levelPercent, (value) => ShowLevel(value));
        }
        private void ShowLevel(float levelPercent)
        {
            // f0 rounds to a whole percent; for example, 42.6 gives 43%.
            MainGui.LevelValue = string.Format("{0:f0}%", levelPercent);
            lastShownLevel = levelPercent;
        }
        private void AnimateLevelColor(bool isGrown)
        {
            if (!visualizeLevelChanges)
            {
                return;
            }
            // The tweeners are added to the label once and reused; the color tween returns to the
            // label color captured here, at creation, before any tween changed it.
            if (levelColorTweener == null)
            {
                int delay = 3;
                int duration = 2;
                float initialScale = 1.3f;

                levelColorTweener = MainGui.LabelLevelValue.gameObject.AddComponent<TweenColor>();
                levelColorTweener.to = MainGui.LabelLevelValue.color;
                levelColorTweener.delay = delay;
                levelColorTweener.duration = duration;

                levelScaleTweener = MainGui.LabelLevelValue.gameObject.AddComponent<TweenScale>();
                levelScaleTweener.from = new Vector3(initialScale, initialScale, initialScale);
                levelScaleTweener.to = new Vector3(1.0f, 1.0f, 1.0f);
                levelScaleTweener.delay = 0.0f;
                // Scale runs from 1.3 to 1 over delay + duration = 5 seconds with no delay, so it
                // ends together with the color fade, which starts after 3 seconds and lasts 2.
                levelScaleTweener.duration = delay + duration;
            }

            if (isGrown)
            {
                // The start color is (109, 167, 72) for a rise and (240, 120, 120) for a fall;
                // each call resets both tweens, so overlapping changes restart from the beginning.
                levelColorTweener.from = CreateColor(109, 167, 72);
            }
            else
            {
                levelColorTweener.from = CreateColor(240, 120, 120);
            }
            levelColorTweener.ResetToBeginning();
            levelColorTweener.PlayForward();
            levelScaleTweener.ResetToBeginning();
            levelScaleTweener.PlayForward();
        }
        private Color CreateColor(int r, int g, int b)
        {
            // Maps 0-255 channels to Unity's 0-1 range with full alpha; for example, 109 becomes
            // about 0.427.
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1.0f);
        }

        internal void OnNodeClicked(UnityNode unityNode)
        {
            gameController.RequestNodeClicked(unityNode.NodeNum);
        }

        public void ShowHighscore(FmHighscoreViewController controller, Callback callback)
        {
            FmNguiHighscore.ShowHighscore(controller, callback);
        }
        public void ShowResults(int points, FmAutoMaskCollection itemCollection)
        {
            FmNguiShortResult.Show(points, itemCollection, gameController);
        }
        public void ShowTextFeedback(EFmFeedbackType feedbackType, string format, params object[] msgParams)
        {
            // The format must match the number of msgParams, otherwise string.Format throws.
            FmNguiFeedbackMessage.Show(feedbackType, string.Format(format, msgParams));
        }
        public void HideTextFeedback()
        {
            FmNguiFeedbackMessage.Close();
        }

        public void SetCountdown(FmCountdown countdown)
        {
            countdownViewer.Countdown = countdown;
        }

        public void ShowIntermediatePoints(string points)
        {
            MainGui.SumPointsValue = points;
        }
        public void ShowRemainingRounds(string rounds)
        {
            MainGui.TimeValue = rounds;
        }
        public void ShowInfoMessage(string text)
        {
            FmNguiInfoBox.ShowInfoBox(LocCommonGame.Translated.TheTask, text);
        }
        public void HideInfoMessage()
        {
            FmNguiInfoBox.CloseAll();
        }
        public void BackToMainMenu()
        {
            Application.LoadLevel("Main");
        }
        public void SetAutoLevelChange(bool isAutoAdjustable)
        {
        }
        public void ShowAutoMaskWindow(bool fullscreen, string title, FmAutoMaskCollection itemCollection, Callback callback)
        {
            FmNguiAutoMaskWindow.Create(fullscreen, title, itemCollection, callback);
        }
        public void SetGameLevels(FmGameLevel gameLevels)
        {
        }
        public void LanguageChanged(FmLanguage language)
        {
            // Reapplies the stored state; text set by other calls, such as points or rounds, is
            // not refreshed here.
            SetGameState(currentGameState);
        }
        public void LevelChanged(FmLevelParameter level)
        {
            if (!visualizeLevelChanges)
            {
                ShowLevel(level.LevelPercent);
            }
            else
            {
                // An unchanged level is skipped, so no tween runs for it.
                if (lastShownLevel != level.LevelPercent)
                {
                    AnimateLevelChange(level.LevelPercent);
                }
            }
        }
        public void SetLevelChangeVisualisationFlag(bool visualizeLevelChanges)
        {
            this.visualizeLevelChanges = visualizeLevelChanges;
        }
    }
}
