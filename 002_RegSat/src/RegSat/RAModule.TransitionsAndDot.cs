/*
 * Builds register automata from transition lists, counts their transitions, searches for states
 * reachable through register-manipulation transitions, and renders an automaton as Graphviz DOT.
 * Transitions are stored in a map from start state to a set, and AddTransition fills that map.
 * Reachability goes one frontier at a time: ExpandReachable keeps forcing ReachableStateSeq, which
 * records visited states in a shared set and raises a shared flag when it reaches a target. DOT
 * output numbers each distinct RegManip the first time an edge label uses it, then lists those
 * numbers in a legend table.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace RegSat {
    public static partial class RAModule {
        // Returns true if t is new
        internal static bool AddTransition(Dictionary<int, HashSet<Trans<int, RegisterOperation>>> ts,
                              Trans<int, RegisterOperation> t) {
            var hs = HashMap.tryFind(t.startState, ts);
            HashSet<Trans<int, RegisterOperation>> ds;
            if (hs == null) {
                ds = new HashSet<Trans<int, RegisterOperation>>();
                ts[t.startState] = ds;
            }
            else
                ds = hs.Value;
            // HashSet.Add returns false when an equal transition is already stored for that start
            // state, so a duplicate is dropped and reported as not new.
            return ds.Add(t);
        }

        public static RegisterAutomaton ofTransitions(int n, FSharpList<Trans<int, RegisterOperation>> ts) {
            Dictionary<int, HashSet<Trans<int, RegisterOperation>>> transMap
                = new Dictionary<int, HashSet<Trans<int, RegisterOperation>>>();

            HashSet<int> states = new HashSet<int>();

            // Both start and end states are recorded, so states with no outgoing transitions still
            // appear in the state set.
            ListModule.Iterate(FuncConvert.ToFSharpFunc<Trans<int, RegisterOperation>>(t => {
                AddTransition(transMap, t);
                states.Add(t.startState);
                states.Add(t.endState);
            }),
            ts);

            return new RegisterAutomaton(states, transMap, n);
        }

        /// <summary>
        /// Number of transitions
        /// </summary>
        public static int numTrans(RegisterAutomaton a) {
            int f(int n, KeyValuePair<int, HashSet<Trans<int, RegisterOperation>>> kvp) =>
                n + kvp.Value.Count;
            // Folds over the start-state buckets and sums their sizes; e.g. buckets holding 2 and
            // 3 transitions give 5.
            return a.TransitionMap.Aggregate(0, f);
        }

        internal static void ExpandReachable(FSharpList<int> qs2, RegisterAutomaton a, HashSet<int> seen, FSharpRef<bool> found, FSharpList<int> fr) {
            // Stops when a target is found or a round yields no unseen state. Results come back
            // only through found and seen, since fr is a local copy.
            while (!found.contents && !(fr.Equals(FSharpList<int>.Empty))) {
                // ToList forces the lazy sequence, and that is what actually updates seen and
                // found.
                fr = SeqModule.ToList(ReachableStateSeq(qs2, a, seen, found, fr));
            }
        }

        /// <summary>
        /// Only RegMan transitions are followed. States in fr are not tested against qs2
        /// themselves, only the states they lead to.
        /// </summary>
        static IEnumerable<int> ReachableStateSeq(FSharpList<int> qs2, RegisterAutomaton a, HashSet<int> seen, FSharpRef<bool> found, FSharpList<int> fr) {
            foreach (var q in fr) {
                var ots = HashMap.tryFind(q, a.TransitionMap);
                var ts = ots != null ? ots.Value : new HashSet<Trans<int, RegisterOperation>>();

                foreach (var t in ts) {
                    if (t.operation is RegisterOperation.RegMan) {
                        if (List.contains(t.endState, qs2))
                            found.contents = true;

                        // seen.Add is false for a state already visited, so each state enters a
                        // frontier at most once and cycles end.
                        if (seen.Add(t.endState))
                            yield return t.endState;
                    }
                }
            }
        }

        /// <summary>
        /// Example: ReadFresh 2 gives "(2,*)" and Read(1,3) gives "(1,3)". The first RegMan seen
        /// gives "R1", and an equal one later reuses "R1".
        /// </summary>
        internal static string FormatOp(Dictionary<RegManip, int> rmMap, FSharpRef<int> rmNum, RegisterOperation op) {
            if (op is RegisterOperation.ReadFresh) {
                var readFresh = (RegisterOperation.ReadFresh)op;
                var r = readFresh.Item;
                return "(" + r.ToString() + ",*)";
            } else if (op is RegisterOperation.RegMan) {
                var man = ((RegisterOperation.RegMan) op).Item;

                var rm = HashMap.tryFind(man, rmMap);

                int rmId;
                if (rm != null)
                    rmId = rm.Value;
                else {
                    rmNum.contents = rmNum.contents + 1;
                    rmId = rmNum.contents;
                    rmMap[man] = rmId;
                }

                return "R" + rmId;
            }
            else {
                var read = (RegisterOperation.Read)op;
                var r = read.Item1;
                var k = read.Item2;
                return "(" + r.ToString() + "," + k.ToString() + ")";
            }
        }

        /// <summary>
        /// Emits "i!=j'" for each j in js except 0, and nothing when i is 0; e.g. i=2, js=[0,3]
        /// gives ["2!=3'"].
        /// </summary>
        internal static FSharpList<string> FormatInequalities(int i, FSharpList<int> js) {
            if (i == 0)
                return FSharpList<string>.Empty;
            else if (js.TailOrNull != null &&
                js.HeadOrDefault == 0)
                return FormatInequalities(i, js.TailOrNull);
            else if (js.TailOrNull != null)
                return FSharpList<string>.Cons(
                            i + "!=" + js.HeadOrDefault + "'",
                                FormatInequalities(i,
                                 js.TailOrNull));
            else
                return FSharpList<string>.Empty;
        }

        internal static string FormatRegManip(RegManip r) {
            // Index 0, None entries and values of 0 are skipped; e.g. index 1 holding Some 2 gives
            // "1=2'".
            var es = r.eqValues.Select((oj, i) => {
                    if (i != 0 && oj != null && oj.Value != 0)
                        return FSharpOption<string>.Some(i + "=" + oj.Value + "'");
                    else
                        return null;
                });

            var ejs = r.neqSets.SelectMany((js, i) =>
                            FormatInequalities(i, SetModule.ToList(js)));

            // Equalities come before inequalities; e.g. the above plus neqSets[1]={0,3} yields "{
            // 1=2', 1!=3' }".
            var strs = Option.collect(es).Concat(ejs);

            return "{ " + string.Join(", ", strs.ToArray()) + " }";
        }

        public static string toDot(RegisterAutomaton a) {
            Dictionary<RegManip, int> rmMap = new Dictionary<RegManip, int>();
            var rmNum = new FSharpRef<int>(0);

            // ToArray runs FormatOp over every edge here, which fills rmMap before the legend
            // below reads it. Building the legend first would leave it empty.
            string s = string.Join("\n", a.TransitionMap.SelectMany(kvp => kvp.Value).Select(t => {
                    var sfrom = printState(t.startState);
                    var sto = printState(t.endState);

                    return sfrom + " -> " + sto + " [label=\"" + FormatOp(rmMap, rmNum, t.operation) + "\"];";
                }).ToArray());

            // Print states
            var states = string.Join("\n", a.StateSet.Select(q =>
                    printState(q) + "[label=\"" + effectOnString(q) + "\"]").ToArray());

            // Print RMs
            var rms = string.Join("\n", rmMap.Select(kvp =>
                    "\t\t<TR><TD>R" + kvp.Value + "</TD><TD>" + FormatRegManip(kvp.Key) + "</TD></TR>").ToArray());

            // Put the RMs into a table in the sink, to simulate a legend
            var legend = "{ rank=sink;\n Legend [shape=none, margin=0, label=<\n\t<TABLE>" + rms + "\n\t</TABLE>\n>];\n }";

            // State declarations come before the edges, and the legend sits in a sink-rank
            // subgraph so it is drawn at the bottom.
            return "digraph RA {\n" + states + "\n" + s + "\n\n" + legend + "\n}";
        }
    }
}
