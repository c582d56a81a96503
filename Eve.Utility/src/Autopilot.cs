/*
 * Finds a route between two solar systems with an A*-style search over each system's Jumps,
 * ranking open nodes by cost so far plus straight-line distance to the goal. GetShortestPath takes
 * the lowest-F node from a SortedList keyed by F, marks its system closed, and queues a PathNode
 * for each unclosed neighbour. PathNode works out G and F by walking its Parent chain. When the
 * goal comes off the list the route is rebuilt from Parent links; if the list empties first the
 * result is null.
 */
using System;
using System.Collections.Generic;

using Eve.Data;

namespace Eve.Utility {
    public class Autopilot {

        /// <summary>
        /// Returns the systems after start up to and including goal, in travel order; start is not
        /// in the list, so start equal to goal gives an empty list.
        /// </summary>
        public static List<SolarSystem> GetShortestPath(EveData data, SolarSystem start, SolarSystem goal) {
            SortedList<double, PathNode> open = new SortedList<double, PathNode>();
            List<int> closed = new List<int>();

            PathNode node = new PathNode(null, start, 0, (goal.Location - start.Location).Length);
            open[node.F] = node;

            PathNode last = null;

            do {
                // SortedList keeps its keys ascending, so Keys[0] is the node with the lowest F.
                PathNode current = open[open.Keys[0]];
                open.Remove(open.Keys[0]);

                if (current.System.Id == goal.Id) {
                    last = current;
                    break;
                }
                else {
                    closed.Add(current.System.Id);
                    foreach (SolarSystem adjacent in current.System.Jumps) {
                        if (!closed.Contains(adjacent.Id)) {
                            double g = 0;
                            double h = (goal.Location - adjacent.Location).Length;
                            Vector previous = current.System.Location;
                            Vector next = adjacent.Location;

                            if (current.Parent != null) {
                                previous = current.Parent.System.Location;
                            }
                            // Each jump adds a fixed 100000 plus a straight-line distance, so a
                            // two-jump route costs at least 200000 before distances.
                            g += 100000;
                            g += (next - previous).Length;

                            PathNode child = new PathNode(current, adjacent, g, h);
                            // can't handle duplicate values
                            open.Add(child.F, child);
                        }
                    }
                }
            }
            while (open.Count > 0);

            if (last == null) {
                return null;
            }
            else {
                List<SolarSystem> path = new List<SolarSystem>();

                // The loop stops at the start node, whose Parent is null, which is why start is
                // left out of the path.
                while (last.Parent != null) {
                    path.Insert(0, last.System);
                    last = last.Parent;
                }

                return path;
            }
        }

        /// <summary>
        /// g holds only the step cost into this system; H is the straight-line estimate from it to
        /// the goal.
        /// </summary>
        private class PathNode : IComparable<PathNode> {

            public PathNode Parent;
            public SolarSystem System;
            public double H;
            public double g;

            /// <summary>
            /// Recomputed on every read by summing g up the Parent chain, so a node three jumps
            /// from start adds four g values, the root's being 0.
            /// </summary>
            public double G {
                get {
                    double g = this.g;

                    if (Parent != null) {
                        g += Parent.G;
                    }

                    return g;
                }
            }

            public double F {
                get {
                    return G + H;
                }
            }

            public int jumps = 1;

            /// <summary>
            /// The first read adds the parent's count, so the root gives 1, its child 2 and a
            /// grandchild 3; after that jumps is above 1 and the stored value is returned.
            /// </summary>
            public int Jumps {
                get {
                    if (jumps == 1 && Parent != null) {
                        jumps += Parent.Jumps;
                    }
                    return jumps;
                }
            }        

            public PathNode() { }

            public PathNode(PathNode parent, SolarSystem system, double g, double h) {
                Parent = parent;
                this.System = system;
                this.g = g;
                this.H = h;
            }

            #region IComparable<PathNode> Members

            /// <summary>
            /// The F difference is truncated to int, so values less than 1 apart, such as 10.7 and
            /// 10.2, compare as equal.
            /// </summary>
            public int CompareTo(PathNode other) {
                return (int) (this.F - other.F);
            }

            #endregion
        }
    }
}
