/*
 * Defines the cell and game states, the view contract a path-finding game drives, and a Task that
 * generates a random path on a square node matrix and checks the player's clicks against it. Task
 * keeps two lists in step: inputPath grows with each correctly clicked node while restPathToFind
 * shrinks from the front. The front of restPathToFind is always the next node expected, and the
 * task counts as completed once that list is empty.
 */
using System;
using System.Collections.Generic;

namespace LorroMex
{
    public enum EsNodeState
    {
        Standard = 0,
        Vorgegeben = 1,
        VorgegebenStart = 2,
        VorgegebenZiel = 3,
        KorrektGeklickt = 4,
        FalschGeklickt = 5
    }
    public enum EsGameState
    {
        GrundstellungSingleTask = 0,
        GrundstellungTaskLimit = 1,
        GrundstellungTimeLimit = 2,
        ErgebnisAnzeigen = 3,
        Solving = 4,
        Learning = 5,
        Help = 6,
    }

    public interface IPfadfinderView : GameHelper.IFmGameView, GameHelper.IFmShowAutoMaskWindow
    {
        #region methods overrided by all games
        void ShowSolvedPath(List<Node> logicalNodes);
        #endregion
        void SetPath(List<Node> nodes, bool animated);
        void SetNodeStates(List<Node> nodes);
        void AddNodeToPath(Node vorgänger, Node newNode);
        void Clear();
        void SetupGameField(int feldgröße);
        void SetGameState(EsGameState state);
        void ShowWrongClick(int nodeNum);
        void ShowIntermediatePoints(String points);
        void ShowRemainingRounds(String rounds);
        void SetCountdown(LorroMex.Helper.FmCountdown countdown);
    }

    public class Task
    {
        public enum CheckResult
        {
            Ok,
            Error,
            Ignore
        }

        private NodesMatrix matrix;
        private int numRows;
        private int numCols;
        private int pathLength;
        private List<int> pathToFind;

        public int NumRows
        {
            get { return numRows; }
            set { numRows = value; }
        }
        public int NumCols
        {
            get { return numCols; }
            set { numCols = value; }
        }
        public int PathLength
        {
            get { return pathLength; }
            set { pathLength = value; }
        }
        public List<int> PathToFind
        {
            get { return pathToFind; }
            set { pathToFind = value; }
        }
        public bool IsCompleted
        {
            get { return (this.restPathToFind.Count == 0); }
        }

        /// <summary>
        /// The field is square, so feldgröße is used as both the column count and the row count.
        /// </summary>
        public Task(int feldgröße, int pathLength)
        {
            this.NewTask(feldgröße, feldgröße, pathLength);
        }

        /// <summary>
        /// Correctly clicked nodes, in the order they were found.
        /// </summary>
        private List<int> inputPath = new List<int>();
        /// <summary>
        /// Path nodes not yet found; index 0 is the next one expected.
        /// </summary>
        private List<int> restPathToFind = new List<int>();

        public int GetNumDirectionChanges()
        {
            return this.matrix.GetNumDirectionChanges(this.inputPath);
        }

        /// <summary>
        /// Example: path [3,4,5] with 3 already found. Clicking 4 gives Ok, clicking 3 again gives
        /// Ignore, a node that is not a neighbour of 3 gives Ignore, and a wrong neighbour gives
        /// Error. Before any node is found, every wrong click gives Error.
        /// </summary>
        public CheckResult CheckNodeSelection(int nodeNum)
        {
            if (this.restPathToFind.Count == 0)
                return CheckResult.Ignore;
            if (this.IsNodeAlreadyFound(nodeNum))
                return CheckResult.Ignore;            
            if (nodeNum == this.restPathToFind[0])
            {
                this.inputPath.Add(this.restPathToFind[0]);
                this.restPathToFind.RemoveAt(0);
                return CheckResult.Ok;
            }
            else
            {
                // Only wrong clicks adjacent to the last found node count as errors; clicks
                // farther away are ignored.
                if (this.inputPath.Count != 0)
                {
                    if (!this.matrix.IsNeighbor(nodeNum, this.inputPath[this.inputPath.Count - 1]))
                        return CheckResult.Ignore;
                }
            }
            return CheckResult.Error;
        }

        public int GetTheSecondLastSolvedNode()
        {
            if (this.inputPath.Count >= 2)
                return this.inputPath[this.inputPath.Count - 2];
            // Returns -1 when fewer than two nodes have been found.
            return -1;
        }

        public bool IsNodeAlreadyFound(int nodeNumToCheck)
        {
            foreach (int nodeNum in this.inputPath)
            {
                if (nodeNumToCheck == nodeNum)
                    return true;
            }
            return false;
        }

        private void NewTask(int numCols, int numRows, int pathLength)
        {
            this.NumCols = numCols;
            this.NumRows = numRows;
            this.pathLength = pathLength;

            // The matrix must exist before GetRandomPath is called on it.
            this.matrix = new NodesMatrix(numCols, numRows);
            this.PathToFind = this.matrix.GetRandomPath(pathLength);
            // AddRange copies the node numbers into restPathToFind, so removing found nodes from
            // it leaves PathToFind intact.
            this.restPathToFind.AddRange(PathToFind);

        }
    }
}
