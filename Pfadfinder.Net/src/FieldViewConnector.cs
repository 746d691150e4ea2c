/*
 * Turns plain node-number lists into Node objects with display states and passes them to an
 * IPfadfinderView, so the calling code never builds view nodes itself.
 */
using System.Collections.Generic;

namespace LorroMex
{
  public class FieldViewConnector
  {
    private IPfadfinderView gameView;

    public FieldViewConnector(IPfadfinderView gameView)
    {
      this.gameView = gameView;
    }
    public void BuildField(int feldgröße)
    {
      gameView.SetupGameField(feldgröße);
    }

    public void SetPathToFind(List<int> path, bool animate)
    {
      gameView.SetPath(CreateList(path, EsNodeState.Vorgegeben), animate);
    }

    public void Clear() {
      gameView.Clear(); 
    }

    public void AddCorrectClickedNode(int vorgänger, int nachfolger)
    {
      // Both ends of the new path segment are marked as correctly clicked.
      gameView.AddNodeToPath(new Node(vorgänger, EsNodeState.KorrektGeklickt), new Node(nachfolger, EsNodeState.KorrektGeklickt));
    }

    public void SetWrongClickedNode(int nodeNum)
    {
      gameView.ShowWrongClick(nodeNum);
    }

    public static List<Node> GetSolvedPath(List<int> path)
    {
      return CreateList(path, EsNodeState.KorrektGeklickt);
    }

    private static List<Node> CreateList(List<int> path, EsNodeState state)
    {
      List<Node> nodes = new List<Node>();

      // A null path gives an empty list rather than an exception.
      if (path == null)
      {
        return nodes;
      }

      foreach (int n in path)
      {
        nodes.Add(new Node(n, state));
      }

      // Only a given path of at least two nodes gets start and goal markers; a single given node
      // keeps plain Vorgegeben, and solved paths stay all KorrektGeklickt.
      if (nodes.Count >= 2 && state == EsNodeState.Vorgegeben)
      {
        nodes[0].State = EsNodeState.VorgegebenStart;
        nodes[nodes.Count-1].State = EsNodeState.VorgegebenZiel;
      }

      return nodes;
    }
    private List<Node> CreateList(int nodeNum, EsNodeState state)
    {
      return new List<Node>()
	  {
		new Node(nodeNum, state),
	  }
      ;
    }
  }
}
