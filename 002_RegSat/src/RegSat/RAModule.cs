using System.Collections.Generic;
using System.Linq;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace RegSat {
    public static partial class RAModule {
        /// <summary>
        /// Adds t and both its states to a; true if t is new.
        /// </summary>
        internal static bool addTrans(RegisterAutomaton a, Trans<int, RegisterOperation> t) {
            a.StateSet.Add(t.startState);
            a.StateSet.Add(t.endState);
            return AddTransition(a.TransitionMap, t);
        }

        // The DOT node id of a state, unquoted, as FPDRSModule.toDot prints its states.
        internal static string printState(int q) {
            return q.ToString();
        }

        // The node label of a state.
        internal static string effectOnString(int q) {
            return q.ToString();
        }

        /// <summary>
        /// True when some state of qs2 is reached from some state of qs1 through register-manipulation
        /// transitions only (a path of length 0 counts).
        /// </summary>
        public static bool reachable(RegisterAutomaton a, FSharpList<int> qs1, FSharpList<int> qs2) {
            var seen = new HashSet<int>(qs1);
            var found = new FSharpRef<bool>(qs1.Any(q => List.contains(q, qs2)));
            ExpandReachable(qs2, a, seen, found, qs1);
            return found.contents;
        }
    }
}
