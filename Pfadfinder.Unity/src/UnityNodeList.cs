/*
 * Keeps the on-screen nodes of a square game field in step with logical Node objects and draws the
 * lines of a path between them. SetupGameField must run first: it stores the line prefab, destroys
 * any old nodes, builds the grid and wires each node's click handler. Later calls look up the
 * on-screen node for each logical Node by its number through FindNode, then set states, add lines
 * to the shared line list, or run timed coroutines hosted on a path's first node.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



namespace LorroMex
{
    public class UnityNodeList
    {
        public delegate void ClickedDelegate(UnityNode unityNode);

        /// <summary>
        /// Holds the on-screen nodes in the order SetupNodes.Run returns them; FindNode's fast path
        /// relies on a node's position matching its number.
        /// </summary>
        List<UnityNode> unityNodes = new List<UnityNode>();
        /// <summary>
        /// Lines drawn between path nodes; they are cleared together with the nodes so no line
        /// outlives its endpoints.
        /// </summary>
        UnityLineList lineList = new UnityLineList();
        GameObject linePrefab;



        public void DestroyNodes()
        {
            if (unityNodes == null)
                return;

            foreach (UnityNode node in unityNodes)
                GameObject.Destroy(node.NodeObject.gameObject);

            unityNodes.Clear();
            lineList.Clear();
        }


        internal void SetupGameField(int feldgröße, Rect fieldMaxRect, float borderPercent, GameObject spielsteinPrefab, GameObject linePrefab, UnityNode.ClickedDelegate onClick)
        {
            this.linePrefab = linePrefab;
            // Old nodes and lines are destroyed before the new grid replaces the list, so nothing
            // from a previous field stays on screen.
            DestroyNodes();
            // Width and height both come from feldgröße, so a size of 5 yields a 5 by 5 grid.
            unityNodes = SetupNodes.Run(feldgröße, feldgröße, fieldMaxRect, borderPercent, spielsteinPrefab);
            ConnectToClickEvent(onClick);
        }



        internal void Clear()
        {
            lineList.Clear();
            SetAllNodesState(EsNodeState.Standard, true);
        }


        public void SetAllNodesState(EsNodeState state, bool animate)
        {
            // When animated, all resets run before any state is set, so every node is reset before
            // the new states are applied.
            if (animate)
                foreach (UnityNode node in unityNodes)
                    node.AnimateReset(); 

            foreach (UnityNode node in unityNodes)
                node.SetState(state);
        }

        internal void SetNodeState(Node logicalNode, bool animate)
        {
            UnityNode node = FindNode(logicalNode.NodeNum);
            node.SetState(logicalNode.State, animate);
        }

        internal void ShowWrongClick(int nodeNum)
        {
            UnityNode node = FindNode(nodeNum);
            node.StartCoroutine(node.ShowError());
        }

        internal void SetNodeStates(List<Node> logicalNodes)
        {
            foreach (Node node in logicalNodes)
            {
                UnityNode unityNode = FindNode(node.NodeNum);
                unityNode.SetState(node.State);
            }
        }

        public void SetPath(List<Node> logicalNodes, bool animated)
        {
            // logicalNodes must hold at least one node, since element 0 is read; that node hosts
            // the coroutine, so the animation runs only while its game object is alive.
            UnityNode startNode = FindNode(logicalNodes[0].NodeNum);

            if (!animated)
                SetPathNotAnimated(logicalNodes);
            else
                startNode.StartCoroutine(SetPathAnimated(logicalNodes));            
        }


        public void ShowSolvedPath(List<Node> logicalNodes)
        {
            UnityNode startNode = FindNode(logicalNodes[0].NodeNum);
            startNode.StartCoroutine(AnimateTheSolvedPath(logicalNodes));
        }

        IEnumerator AnimateTheSolvedPath(List<Node> logicalNodes)
        {
            float pause = 0.01f;
            foreach (Node node in logicalNodes)
            {
                UnityNode unityNode = FindNode(node.NodeNum);
                unityNode.AnimatePathReady();

                yield return new WaitForSeconds(pause);
            }
        }


        IEnumerator SetPathAnimated(List<Node> logicalNodes)
        {
            // With 0.08 seconds per step, a path of 5 nodes shows its first node at once and its
            // fourth line after 0.32 seconds.
            float pause = 0.08f;

            UnityNode firstNode = FindNode(logicalNodes[0].NodeNum);
            firstNode.SetState(logicalNodes[0].State, true);
            yield return new WaitForSeconds(pause);

            // Each pass joins node i to node i+1, so n nodes give n-1 lines, and each
            // destination's state is set as its line appears.
            for (int i = 0; i < logicalNodes.Count - 1; i++)
            {
                UnityNode origin = FindNode(logicalNodes[i].NodeNum);
                UnityNode dest = FindNode(logicalNodes[i + 1].NodeNum);

                lineList.AddLine(linePrefab, origin, dest, false);
                dest.SetState(logicalNodes[i + 1].State, true);
                yield return new WaitForSeconds(pause);
            }
        }

        void SetPathNotAnimated(List<Node> logicalNodes)
        {
            UnityNode firstNode = FindNode(logicalNodes[0].NodeNum);
            firstNode.SetState(logicalNodes[0].State, false);

            for (int i = 0; i < logicalNodes.Count - 1; i++)
            {
                UnityNode origin = FindNode(logicalNodes[i].NodeNum);
                UnityNode dest = FindNode(logicalNodes[i + 1].NodeNum);

                lineList.AddLine(linePrefab, origin, dest, false);
                dest.SetState(logicalNodes[i + 1].State, false);
            }
        }


        public void AddNodeToPath(Node vorgänger, Node newNode)
        {                
            // A predecessor number of -1 marks a node without a predecessor, so only its state is
            // shown and no line is drawn.
            if (vorgänger.NodeNum != -1)
            {
                UnityNode origin = FindNode(vorgänger.NodeNum);
                UnityNode dest = FindNode(newNode.NodeNum);

                lineList.AddLine(linePrefab, origin, dest, true);
            }

            SetNodeState(newNode, true);
        }


        UnityNode FindNode(int nodeNum)
        {
            // When the node at a list position has that same number, it is returned without
            // scanning; otherwise a linear search by number follows.
            if (unityNodes.Count > nodeNum)
                if (unityNodes[nodeNum].NodeNum == nodeNum)
                    return unityNodes[nodeNum];

            foreach (UnityNode unityNode in unityNodes)
                if (unityNode.NodeNum == nodeNum)
                    return unityNode;

            return unityNodes[0];            
        }

        private void ConnectToClickEvent(UnityNode.ClickedDelegate onClick)
        {
            // Every node gets the same handler, and assignment replaces any handler set by an
            // earlier setup.
            foreach (UnityNode node in unityNodes)
                node.Clicked = onClick;
        }
    }
}
