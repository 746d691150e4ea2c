/*
 * Pairs a grid node number with its display state; both stay settable, which FieldViewConnector
 * uses to mark start and goal.
 */
namespace LorroMex
{
  public class Node
  {
    private int nodeNum;
    private EsNodeState state;

    public int NodeNum { get{ return nodeNum; } set{ nodeNum = value; } }
    public EsNodeState State { get { return state; } set{ state = value; } }

    public Node(int nodeNum, EsNodeState state)
    {
      this.nodeNum = nodeNum;
      this.state = state;
    }
  }
}
