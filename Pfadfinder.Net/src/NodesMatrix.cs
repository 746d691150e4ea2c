/*
 * Models a grid of numCols by numRows cells, numbered row by row (node = row*numCols + col), and
 * builds random paths from column 0 to the last column. GetRandomPath seeds one candidate per row,
 * GetValidPath grows all candidates by one cell per round through ExpandWithNeighbors, and the
 * whole attempt repeats until a candidate survives. The neighbor table is filled on the first
 * expansion and reused afterwards, also by IsNeighbor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorroMex.Helper;

namespace LorroMex
{
	public class NodesMatrix
	{
        private int numRows;
        private int numCols;
        /// <summary>
        /// Each node maps to its orthogonal neighbors in the order up, left, right, down, without
        /// off-grid sides.
        /// </summary>
        private Dictionary<int, List<int>> neighbors = new Dictionary<int, List<int>>();

        public NodesMatrix (int numCols, int numRows)
		{
			this.numCols = numCols;
			this.numRows = numRows;
		}
		/// <summary>
		/// length counts nodes. Only the final step may enter the last column, so length must be at
		/// least numCols, and in a 5-column grid a length of 5 can only give straight rows.
		/// </summary>
		public List<int> GetRandomPath(int length)
        {
            List<List<int>> paths = new List<List<int>>();

            //Solange Pfade erzeugen, bis ein gültiger Pfad gefunden wird
            do
            {
                paths.Clear();

				for(int row = 0; row < numRows; row++) 
                {
					var startList = new List<int>();
					startList.Add(GetNode (0, row));
					paths.Add(startList);
				}

                GetValidPath(paths, length);
            } while (paths.Count == 0);

			return paths[FmRandom.Next(paths.Count)];
        }

		/// <summary>
		/// Needs the neighbor table from an earlier expansion; otherwise the dictionary indexer
		/// throws KeyNotFoundException.
		/// </summary>
		public bool IsNeighbor(int node1, int node2)
		{
			var listOfNeighbours = GetNeighbors(node1);
			return IsNodeInPath(node2, listOfNeighbours);
		}

		/// <summary>
		/// Checks each interior node, so paths of fewer than three nodes give 0; in a 5-column
		/// grid, 0,1,2 gives 0 and 0,1,6 gives 1.
		/// </summary>
		public int GetNumDirectionChanges(List<int> path)
		{
		  int directionChanges = 0;
		  for(int i = 1; i <= path.Count - 2; i++)
		  {
			if(IsDirectionChange(path[i-1], path[i], path[i+1]))
			{
			  directionChanges++;
			}
		  } 
		  return directionChanges;
		}
		private void CreateNeighbors()
		{
			if(neighbors.Count == numRows * numCols)
			{
			 return;
			}
			for(int idx = 0; idx < numRows * numCols; idx++)
			{
				var list = new List<int>();
				//Nachbarknoten Liste für den Knoten anlegen
				AddNode(list, GetUpperNode(idx), null);
				AddNode(list, GetLeftNode(idx), null);
				AddNode(list, GetRightNode(idx), null); 
				AddNode(list, GetLowerNode(idx), null);
				neighbors[idx] = list;
			}
		}
        #region helper
		private int GetNode(int col, int row)
		{
			return numCols*row+col;
		}
		private bool IsValidNode(int node)
		{
			if(node < 0 || node >= numRows*numCols)
			{
				return false;
			}
			return true;
		}
		private int GetRow(int node)
		{
		  return node / numCols;
		}
		private int GetCol(int node)
		{
		  // Same as node % numCols: for numCols 5, node 7 is in column 2.
		  return node - (node / numCols)*numCols;
		}
		//Gibt den Knoten links zurück
		private int GetLeftNode(int node)
		{
			int leftNode = (node-1);
			// The row check stops wrapping: with numCols 5, node 5 minus 1 is node 4, which is in
			// row 0, so node 5 has no left neighbor.
			if( IsValidNode(leftNode) && (GetRow(node) == GetRow(leftNode)) )
			{
				return leftNode;
			}
			return -1;
		}
		//Gibt den Knoten rechts zurück
		private int GetRightNode(int node)
		{
			int rightNode = (node + 1);
			if( IsValidNode(rightNode) && (GetRow(node) == GetRow(rightNode)) )
			{
				return rightNode;
			}
			return -1;
		}
		//Gibt den Knoten oberhalb zurück
		private int GetUpperNode(int node)
		{
			// Above the top row the index is negative and IsValidNode rejects it; AddNode skips
			// the -1 result.
			int upperNode = (node-numCols);
			if(IsValidNode(upperNode) && (GetCol(node) == GetCol(upperNode)))
			{
				return upperNode;
			}
			return -1;
		}
		//Gibt den Knoten unterhalb zurück
		private int GetLowerNode(int node)
		{
			int lowerNode = (node+numCols);
			if(IsValidNode(lowerNode) && (GetCol(node) == GetCol(lowerNode)))
			{
				return lowerNode;
			}
			return -1;
		}

		private bool AddNode(List<int> list, int node, List<int> forbiddenNodes)
		{
			if(node >= 0 )
			{
				if(forbiddenNodes != null && IsNodeInPath(node, forbiddenNodes))
				{
					return false;
				}
				list.Add(node);
				return true;
			}
			return false;
		}

		private bool IsNodeInPath(int node, List<int> path)
		{
			int listLen = path.Count - 1;
			for( var i = listLen; i >= 0; i--)
			{
				if(node == path[i])
				{
					return true;
				}
			}
			return false;
		}
		private List<int> GetNeighbors(int node)
		{
			return neighbors[node];
		}
        //Erweitert die Pfade schrittweise bis zur vorgegebenen Länge
        private void GetValidPath(List<List<int>> pfade, int maxLen)
        {
            // maxLen - 1 rounds turn one-node seeds into maxLen-node paths. The empty check stops
            // once every candidate has died and keeps ExpandWithNeighbors from reading the first
            // element of an empty list.
            for (int i = 0; i < (maxLen - 1); i++)
            {
                if (pfade.Count == 0)
                {
                    break;
                }
                ExpandWithNeighbors(pfade, maxLen);
            }
		}

        //Erweitert mit einem Nachbarfeld
        private bool ExpandWithNeighbors(       List<List<int>> currentPathList,
                                                int maxPathLen)
        {
            var neueListe = new List<List<int>>();

            int curPathLen= currentPathList[0].Count+1;
            bool isLastIndex = (curPathLen == maxPathLen);

            CreateNeighbors();

            foreach(var currentPath in currentPathList)
            {
                int lastNode = currentPath[currentPath.Count-1];
                bool hasAddedOne = false;
                var neighbours = GetNeighbors(lastNode);

                foreach(int neighbourNode in neighbours)
                {
                    bool neighbourIsInZiel = IsNodeInZiel( neighbourNode);
                    
                    if(IsNodeInPath(neighbourNode, currentPath))
					{
					    continue;
				    }

                    // A path may touch the last column only with its final node: earlier rounds
                    // skip such neighbors, and the final round accepts only them.
                    if(!isLastIndex && neighbourIsInZiel)
					{
					    continue;
				    }
                    if(isLastIndex && !neighbourIsInZiel)
					{
					    continue;
				    }

					// The first acceptable neighbor is always kept, and each further one is
					// skipped when FmRandom.Next(100) is below 50. Paths with no acceptable
					// neighbor vanish when the list is replaced below.
					if(hasAddedOne && FmRandom.Next(100) < 50)
					   continue;
					hasAddedOne = true;

                    var newPath = new List<int>( currentPath);
                    newPath.Add(neighbourNode);
                    neueListe.Add(newPath);
                }
            }
            currentPathList.Clear();
            currentPathList.AddRange(neueListe);
            return true;
        }
		private bool IsNodeInZiel(int node) 
		{ 
			return GetCol(node) == (numCols-1);
        }

		/// <summary>
		/// A step is straight when the previous and next nodes lie on opposite sides of the current
		/// one, in either direction of travel; any other combination counts as a change.
		/// </summary>
		private bool IsDirectionChange(int prevNode, int curNode, int nextNode)
		{
			int upperNode = GetUpperNode(curNode);
			int lowerNode = GetLowerNode(curNode);
			int leftNode = GetLeftNode(curNode);
			int rightNode = GetRightNode(curNode);

			if((upperNode == prevNode) &&
				(lowerNode == nextNode))
			{
				//geradeaus
				return false;
			}
			if((upperNode == nextNode) &&
			   (lowerNode == prevNode))
			{
				//rückwwärts
				return false;
			}
			if((leftNode == prevNode) &&
				(rightNode == nextNode))
			{
				//geradeaus
				return false;
			}
			if((leftNode == nextNode) &&
			   (rightNode == prevNode))
			{
				//rückwwärts
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the grid to the console, showing each path cell as its two-digit step index and
		/// every other cell as a dot.
		/// </summary>
		private void PrintMatrix(List<int> pfad)
		{
            int i = 0;
            for(int idx = 0; idx < (numRows * numCols); idx++)
            {
                string s = " .";
                if(pfad != null)
				{				
					i=0;
					while(i < pfad.Count)
                    {
                        if(pfad[i] == idx)
                        {
                            s = i.ToString ("d2");
                        }
                        i++;
                    }
				}
				Console.Write(s+ " ");
                if(((idx+1) % numCols == 0) && idx != 0 )
                {
                    Console.WriteLine("\n");
                }
            }
            Console.WriteLine ("\n\n");
        }
        #endregion
    }
}
