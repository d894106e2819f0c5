/*
 * Saturates a pushdown register system into the register automaton `a`, adding register-automaton
 * transitions until a fixed point is reached. SaturatePushdown drives a worklist of states. On
 * each round it calls NewSourceStates, which applies the pushdown transitions backwards from the
 * frontier states. Ordinary stack operations are translated into register operations by
 * ToRegisterOperation, while each push matched with a reachable read becomes a single manipulation
 * edge. The automaton `a` and the `pushStates` set are mutated in place and shared across rounds.
 * ExpandFrontier is a separate breadth-first closure over (state, accumulated manipulation) pairs
 * along manipulation edges, collecting every other edge into `terminals`.
 */
namespace RegSat
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Sat
    {
        /// <summary>
        /// Processes `fr` one layer at a time: only RegMan edges are followed, and `reached`
        /// suppresses revisits. Entries of the first `fr` are not added to `reached` here.
        /// </summary>
        internal static void ExpandFrontier(global::RegSat.RegisterAutomaton a, global::System.Collections.Generic.HashSet<global::System.Tuple<int, RegSat.RegManip>> reached, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<int, RegSat.RegManip, RegSat.RegisterOperation>>> terminals, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<int, RegSat.RegManip>> fr)
        {
            // A non-null tail means the list is non-empty, so the loop ends once a layer
            // contributes no new pair.
            while (fr.TailOrNull != null)
            {
                var next = new global::System.Collections.Generic.List<global::System.Tuple<int, RegSat.RegManip>>();
                foreach (global::System.Tuple<int, RegSat.RegManip> entry in fr)
                {
                    int q = entry.Item1;
                    global::RegSat.RegManip r = entry.Item2;
                    global::Microsoft.FSharp.Core.FSharpOption<global::System.Collections.Generic.HashSet<global::RegSat.Trans<int, global::RegSat.RegisterOperation>>> found = global::HashMap.tryFind<int, global::System.Collections.Generic.HashSet<global::RegSat.Trans<int, global::RegSat.RegisterOperation>>>(q, a.TransitionMap);
                    // A state with no entry in the map is treated as having no outgoing
                    // transitions.
                    global::System.Collections.Generic.HashSet<global::RegSat.Trans<int, global::RegSat.RegisterOperation>> ts = found != null
                        ? found.Value
                        : new global::System.Collections.Generic.HashSet<global::RegSat.Trans<int, global::RegSat.RegisterOperation>>();
                    foreach (global::RegSat.Trans<int, global::RegSat.RegisterOperation> t in ts)
                    {
                        var regMan = t.operation as global::RegSat.RegisterOperation.RegMan;
                        if (regMan != null)
                        {
                            // `r` is the manipulation accumulated along the path, and it is passed
                            // first to `compose`.
                            global::RegSat.RegManip u = global::RegSat.RegManipModule.compose(r, regMan.item);
                            // `HashSet.Add` returns false for a pair already present, so each pair
                            // enters the next layer at most once; this relies on the equality of
                            // the tuple items.
                            if (reached.Add(new global::System.Tuple<int, RegSat.RegManip>(t.endState, u)))
                                next.Add(new global::System.Tuple<int, RegSat.RegManip>(t.endState, u));
                        }
                        else
                        {
                            // Non-manipulation edges are not followed. They are prepended together
                            // with `r`, the manipulation in force before the edge.
                            terminals.contents = global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<int, RegSat.RegManip, RegSat.RegisterOperation>>.Cons(new global::System.Tuple<int, RegSat.RegManip, RegSat.RegisterOperation>(t.endState, r, t.operation), terminals.contents);
                        }
                    }
                }
                fr = global::Microsoft.FSharp.Collections.SeqModule.ToList<global::System.Tuple<int, RegSat.RegManip>>(next);
            }
        }
        /// <summary>
        /// Alternates two phases: follow newly created source states until none appear, then rescan
        /// every push state once. Reads that become reachable later can let an earlier push match,
        /// so the loop stops only when a full push rescan adds no state and no transition.
        /// </summary>
        internal static void SaturatePushdown(global::RegSat.PushdownRegSystem p, global::RegSat.RegisterAutomaton a, global::System.Collections.Generic.HashSet<int> pushStates, bool pushPhase, global::Microsoft.FSharp.Collections.FSharpList<int> fr)
        {
            // No transition count equals -1, so the first time the frontier empties the loop
            // rescans at least once, even if `pushPhase` came in as true.
            int rescanTrans = -1;
            while (true)
            {
                global::Microsoft.FSharp.Collections.FSharpList<int> b = global::Microsoft.FSharp.Collections.SeqModule.ToList<int>(NewSourceStates(p, a, pushStates, fr));
                if (b.Length > 0)
                {
                    fr = b;
                    // Clearing the flag makes the next empty frontier trigger a fresh push rescan
                    // instead of ending the loop.
                    pushPhase = false;
                }
                else
                {
                    // A rescan that only added summaries from existing states can still let a push
                    // scanned before them match, so only a rescan adding no transition ends the loop.
                    int transCount = global::RegSat.RAModule.numTrans(a);
                    // Example: a rescan starting at 40 transitions that ends with 40 stops the
                    // loop; ending with 43 starts another rescan.
                    if (pushPhase && transCount == rescanTrans)
                        break;
                    // A copy is required because NewSourceStates adds to `pushStates` while
                    // iterating `fr`, and enumerating a `HashSet` while it is modified throws.
                    fr = global::Microsoft.FSharp.Collections.SeqModule.ToList<int>(pushStates);
                    rescanTrans = transCount;
                    pushPhase = true;
                }
            }
        }
        /// <summary>
        /// Returns the source states that were not yet automaton states and gained a new
        /// transition. A state is listed once for every such transition, so duplicates are
        /// possible.
        /// </summary>
        private static global::System.Collections.Generic.List<int> NewSourceStates(global::RegSat.PushdownRegSystem p, global::RegSat.RegisterAutomaton a, global::System.Collections.Generic.HashSet<int> pushStates, global::Microsoft.FSharp.Collections.FSharpList<int> fr)
        {
            var result = new global::System.Collections.Generic.List<int>();
            foreach (int dq in fr)
            {
                // Transitions are looked up by `dq`, and `backApply` yields the source states `q`
                // from which they lead to `dq`.
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<global::RegSat.Trans<int, global::RegSat.StackOperation>>> found = global::HashMap.tryFind<int, global::Microsoft.FSharp.Collections.FSharpList<global::RegSat.Trans<int, global::RegSat.StackOperation>>>(dq, p.transitions);
                global::Microsoft.FSharp.Collections.FSharpList<global::RegSat.Trans<int, global::RegSat.StackOperation>> ts = found != null
                    ? found.Value
                    : global::Microsoft.FSharp.Collections.FSharpList<global::RegSat.Trans<int, global::RegSat.StackOperation>>.Empty;
                foreach (global::RegSat.Trans<int, global::RegSat.StackOperation> t in ts)
                {
                    foreach (int q in global::RegSat.FPDRSModule.backApply(t, dq))
                    {
                        // Read before any transition is added, so the test reflects the automaton
                        // as it stood before this step.
                        bool seen = a.StateSet.Contains(q);
                        var push = t.operation as global::RegSat.StackOperation.Push;
                        if (push != null)
                        {
                            // Recorded so that later rescans revisit this push once more reads
                            // become reachable.
                            pushStates.Add(dq);
                            foreach (global::System.Tuple<int, RegSat.RegManip, RegSat.RegisterOperation> read in global::RegSat.Sat.reachReads(a, dq))
                            {
                                int dr = read.Item1;
                                global::RegSat.RegManip r = read.Item2;
                                global::RegSat.RegisterOperation op = read.Item3;
                                bool matched = false;
                                global::RegSat.RegManip es = null;
                                var readOp = op as global::RegSat.RegisterOperation.Read;
                                // A Read matches when its first field equals the push's first
                                // field and `consWithEq` accepts the two second fields under `r`.
                                if (readOp != null && push.item1 == readOp.item1 && global::RegSat.RegManipModule.consWithEq(push.item2, readOp.item2, r))
                                {
                                    es = global::RegSat.RegManipModule.assertEq(push.item2, readOp.item2, r);
                                    matched = true;
                                }
                                else
                                {
                                    var readFresh = op as global::RegSat.RegisterOperation.ReadFresh;
                                    // A ReadFresh matches when the first fields agree and `r`
                                    // holds no equality entry for the pushed register.
                                    if (readFresh != null && push.item1 == readFresh.item && r.eqValues[push.item2] == null)
                                    {
                                        es = global::RegSat.RegManipModule.assertLFre(push.item2, r);
                                        matched = true;
                                    }
                                }
                                if (matched)
                                {
                                    // The summary edge goes straight from `q` to the read's end
                                    // state `dr`, labelled with the manipulation produced by the
                                    // assertion.
                                    var et = new global::RegSat.Trans<int, global::RegSat.RegisterOperation>(q, global::RegSat.RegisterOperation.NewRegMan(es), dr);
                                    if (global::RegSat.RAModule.addTrans(a, et) && !seen)
                                        result.Add(q);
                                }
                            }
                        }
                        else
                        {
                            // Every non-push stack operation becomes a single register-automaton
                            // edge from `q` to `dq`.
                            global::RegSat.RegisterOperation o = ToRegisterOperation(t.operation, a.RegisterCount);
                            var u = new global::RegSat.Trans<int, global::RegSat.RegisterOperation>(q, o, dq);
                            if (global::RegSat.RAModule.addTrans(a, u) && !seen)
                                result.Add(q);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps each stack operation to its register operation. Fresh and erase operations become
        /// manipulations sized by `registerCount`, and pops become reads.
        /// </summary>
        private static global::RegSat.RegisterOperation ToRegisterOperation(global::RegSat.StackOperation operation, int registerCount)
        {
            var lFresh = operation as global::RegSat.StackOperation.LFresh;
            if (lFresh != null)
                return global::RegSat.RegisterOperation.NewRegMan(global::RegSat.RegManipModule.locallyFresh(registerCount, lFresh.item));
            var gFresh = operation as global::RegSat.StackOperation.GFresh;
            if (gFresh != null)
                return global::RegSat.RegisterOperation.NewRegMan(global::RegSat.RegManipModule.globallyFresh(registerCount, gFresh.item));
            var pop = operation as global::RegSat.StackOperation.Pop;
            if (pop != null)
                return global::RegSat.RegisterOperation.NewRead(pop.item1, pop.item2);
            var erase = operation as global::RegSat.StackOperation.Erase;
            if (erase != null)
                return global::RegSat.RegisterOperation.NewRegMan(global::RegSat.RegManipModule.erase(registerCount, erase.item));
            var popFresh = operation as global::RegSat.StackOperation.PopFresh;
            if (popFresh != null)
                return global::RegSat.RegisterOperation.NewReadFresh(popFresh.item);
            // Any other case maps to the identity manipulation; a Push never reaches this point
            // from NewSourceStates.
            return global::RegSat.RegisterOperation.NewRegMan(global::RegSat.RegManipModule.Identity(registerCount));
        }
    }
}
