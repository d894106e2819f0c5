namespace RegSat {
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class FPDRSModule {
        /// <summary>
        /// Tests op against each StackOperation case by type in turn, and the first match decides
        /// the label. Anything that matches none of the six tested cases, null included, falls
        /// through to "eps".
        /// </summary>
        internal static string DescribeOp(StackOperation op) {
            StackOperation.LFresh opLFresh = op as StackOperation.LFresh;
            if (opLFresh != null) {
                int l = opLFresh.Item;
                // An LFresh of 4 is shown as "4*", while a GFresh of 4 below gets two stars,
                // "4**", so the two cases stay apart in the graph.
                return (l.ToString() + "*");
            }
            StackOperation.GFresh opGFresh = op as StackOperation.GFresh;
            if (opGFresh != null) {
                int g = opGFresh.Item;
                return (g.ToString() + "**");
            }
            StackOperation.Push opPush = op as StackOperation.Push;
            if (opPush != null) {
                int l = opPush.Item1;
                int i = opPush.Item2;
                // The format yields a curried function that takes l and then i, so Push(2,3)
                // prints as "push(2,3)".
                FSharpFunc<int, FSharpFunc<int, string>> format = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, FSharpFunc<int, string>>>(new IdentityPush(), new PrintfFormat<FSharpFunc<int, FSharpFunc<int, string>>, Unit, string, string, Tuple<int, int>>("push(%d,%d)"));
                // PartialPushFormat wraps the curried formatter so that InvokeFast can feed l and
                // then i through two ordinary Invoke calls.
                return FSharpFunc<int, int>.InvokeFast<string>(new PartialPushFormat(format), l, i);
            }
            StackOperation.Pop opPop = op as StackOperation.Pop;
            if (opPop != null) {
                int l = opPop.Item1;
                int i = opPop.Item2;
                // Same two-step shape as push, so Pop(1,0) prints as "pop(1,0)".
                FSharpFunc<int, FSharpFunc<int, string>> format = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, FSharpFunc<int, string>>>(new IdentityPop(), new PrintfFormat<FSharpFunc<int, FSharpFunc<int, string>>, Unit, string, string, Tuple<int, int>>("pop(%d,%d)"));
                return FSharpFunc<int, int>.InvokeFast<string>(new PartialPopFormat(format), l, i);
            }
            StackOperation.Erase opErase = op as StackOperation.Erase;
            if (opErase != null) {
                int i = opErase.Item;
                // Erase carries a single int, so the formatter is invoked once; for example, Erase
                // 5 gives "erase(5)".
                return PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, string>>(new IdentityErase(), new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("erase(%d)")).Invoke(i);
            }
            StackOperation.PopFresh opPopFresh = op as StackOperation.PopFresh;
            if (opPopFresh != null) {
                int l = opPopFresh.Item;
                // Only the first slot is a number and the star is literal text, so PopFresh 2
                // prints as "pop(2,*)". It differs from a Pop label only in that second slot.
                return PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, string>>(new IdentityPopFresh(), new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("pop(%d,*)")).Invoke(l);
            }
            // A format with no placeholders yields the string directly, with no argument to apply.
            return PrintfModule.PrintFormatToStringThen<string, string>(new IdentityEpsilon(), new PrintfFormat<string, Unit, string, string, Unit>("eps"));
        }

        /// <summary>
        /// Returns a new closure on each call. It is generic in the state type, but the edge text
        /// relies only on ToString of the states.
        /// </summary>
        internal static FSharpFunc<Trans<TState, StackOperation>, string> TransitionFormatter<TState>() {
            return new TransitionToDot<TState>();
        }

        /// <summary>
        /// Builds the whole DOT document. finals is used as given, so repeated states yield
        /// repeated doublecircle lines, and an empty list leaves a blank line after the opening
        /// brace. A final state that no transition touches still appears as an isolated node,
        /// because DOT creates a node from its declaration.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static string toDot(PushdownRegSystem p, FSharpList<int> finals) {
            // ToList forces the lazy DotLineSequence once. Edge order follows the enumeration
            // order of the transitions dictionary, then the order of each stored list.
            FSharpList<string> edgeLines = SeqModule.ToList<string>(DotLineSequence(p));
            string edges = string.Join("\n", SeqModule.ToArray<string>(edgeLines));
            // Final state 3 becomes the line "3 [shape=doublecircle]".
            FSharpList<string> finalLines = ListModule.Map<int, string>(new FinalStateLabel(), finals);
            string finalStates = string.Join("\n", SeqModule.ToArray<string>(finalLines));
            // In the layout, the first argument goes right after "digraph auto {" and the second
            // goes just before the closing brace.
            FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, string>>>(new IdentityDigraph(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("digraph auto {\n%s\n%s\n}"));
            // InvokeFast applies two arguments to a curried function. Swapping finalStates and
            // edges would put the transition edges above the doublecircle declarations.
            return FSharpFunc<string, string>.InvokeFast<string>(new PartialDigraph(format), finalStates, edges);
        }

        /// <summary>
        /// n is passed through unchanged. The state count comes instead from the distinct start and
        /// end states seen in ts, so a state with no transitions is not counted, while ts.Length
        /// counts every transition, repeats included. For example, transitions 0→1 and 1→1 give
        /// length 2, state set {0,1} with count 2, and a single dictionary key, 1.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static PushdownRegSystem ofTransitions(int n, FSharpList<Trans<int, StackOperation>> ts) {
            // Keyed by end state, so each key groups the transitions that arrive at that state.
            var ht = new Dictionary<int, FSharpList<Trans<int, StackOperation>>>();
            var hs = new HashSet<int>();
            // The indexer holds these same dictionary and set objects, so its updates are exactly
            // what this method reads afterwards.
            FSharpFunc<Trans<int, StackOperation>, Unit> action = new TransitionIndexer(ht, hs);
            ListModule.Iterate<Trans<int, StackOperation>>(action, ts);
            return new PushdownRegSystem(ht, n, hs.Count, ts.Length);
        }

        /// <summary>
        /// The states from which t leads to q: its start state when it ends at q, none otherwise.
        /// </summary>
        internal static FSharpList<int> backApply(Trans<int, StackOperation> t, int q) {
            // For a transition from 3 to 5, q = 5 gives [3] and q = 4 gives the empty list. The
            // operation is never looked at.
            return t.endState == q ? FSharpList<int>.Cons(t.startState, FSharpList<int>.Empty) : FSharpList<int>.Empty;
        }

        /// <summary>
        /// A lazy iterator over every stored transition: nothing is formatted until it is
        /// enumerated. As with any Dictionary enumeration, changing the dictionary mid-walk throws.
        /// </summary>
        private static IEnumerable<string> DotLineSequence(PushdownRegSystem automaton) {
            foreach (KeyValuePair<int, FSharpList<Trans<int, StackOperation>>> currentEntry in automaton.transitions) {
                // A new formatter closure is made for each dictionary entry. ListModule.Map builds
                // all the lines of that entry before any of them is yielded.
                foreach (string currentLine in ListModule.Map<Trans<int, StackOperation>, string>(TransitionFormatter<int>(), currentEntry.Value)) {
                    yield return currentLine;
                }
            }
        }

            /// <summary>
            /// The continuation handed to PrintFormatToStringThen receives the finished text and
            /// returns it unchanged, so the formatter's result is the plain string. The other
            /// Identity classes below play the same role for their own formats.
            /// </summary>
            internal class IdentityPush : FSharpFunc<string, string> {
                internal IdentityPush() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            /// <summary>
            /// Holds the formatter with the first int already applied, and finishes it with the
            /// second.
            /// </summary>
            internal class BoundPushFormat : FSharpFunc<int, string> {
                public FSharpFunc<int, string> InnerPushFormat;
                internal BoundPushFormat(FSharpFunc<int, string> innerPushFormat) {
                    this.InnerPushFormat = innerPushFormat;
                }

                public override string Invoke(int second) {
                    return InnerPushFormat.Invoke(second);
                }
            }

            /// <summary>
            /// An adapter whose Invoke takes the first int and returns a BoundPushFormat for the
            /// second. Because it is not an optimized multi-argument closure, InvokeFast on it
            /// falls back to these two plain Invoke calls.
            /// </summary>
            internal class PartialPushFormat : FSharpFunc<int, FSharpFunc<int, string>> {
                public FSharpFunc<int, FSharpFunc<int, string>> PushProducer;
                internal PartialPushFormat(FSharpFunc<int, FSharpFunc<int, string>> pushProducer) {
                    this.PushProducer = pushProducer;
                }

                public override FSharpFunc<int, string> Invoke(int first) {
                    FSharpFunc<int, string> func = this.PushProducer.Invoke(first);
                    return new BoundPushFormat(func);
                }
            }

            internal class IdentityPop : FSharpFunc<string, string> {
                internal IdentityPop() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            internal class BoundPopFormat : FSharpFunc<int, string> {
                public FSharpFunc<int, string> InnerPopFormat;
                internal BoundPopFormat(FSharpFunc<int, string> innerPopFormat) {
                    this.InnerPopFormat = innerPopFormat;
                }

                public override string Invoke(int second) {
                    return InnerPopFormat.Invoke(second);
                }
            }

            /// <summary>
            /// Same two-stage adapter as the push pair above, used for the "pop(%d,%d)" format.
            /// </summary>
            internal class PartialPopFormat : FSharpFunc<int, FSharpFunc<int, string>> {
                public FSharpFunc<int, FSharpFunc<int, string>> PopProducer;
                internal PartialPopFormat(FSharpFunc<int, FSharpFunc<int, string>> popProducer) {
                    this.PopProducer = popProducer;
                }

                public override FSharpFunc<int, string> Invoke(int first) {
                    FSharpFunc<int, string> func = this.PopProducer.Invoke(first);
                    return new BoundPopFormat(func);
                }
            }

            internal class IdentityErase : FSharpFunc<string, string> {
                internal IdentityErase() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            internal class IdentityPopFresh : FSharpFunc<string, string> {
                internal IdentityPopFresh() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            internal class IdentityEpsilon : FSharpFunc<string, string> {
                internal IdentityEpsilon() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            /// <summary>
            /// Identity continuation for the edge-line format used by TransitionToDot.
            /// </summary>
            internal class IdentityTransition : FSharpFunc<string, string> {
                internal IdentityTransition() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            /// <summary>
            /// The last stage of the edge adapter chain: it receives the label text.
            /// </summary>
            internal class BoundLabel : FSharpFunc<string, string> {
                public FSharpFunc<string, string> InnerLabel;
                internal BoundLabel(FSharpFunc<string, string> innerLabel) {
                    this.InnerLabel = innerLabel;
                }

                public override string Invoke(string third) {
                    return InnerLabel.Invoke(third);
                }
            }

            internal class PartialLabel : FSharpFunc<string, FSharpFunc<string, string>> {
                public FSharpFunc<string, FSharpFunc<string, string>> LabelProducer;
                internal PartialLabel(FSharpFunc<string, FSharpFunc<string, string>> labelProducer) {
                    this.LabelProducer = labelProducer;
                }

                public override FSharpFunc<string, string> Invoke(string second) {
                    FSharpFunc<string, string> func = this.LabelProducer.Invoke(second);
                    return new BoundLabel(func);
                }
            }

            /// <summary>
            /// A three-level adapter for the edge format. This stage takes the start text,
            /// PartialLabel takes the end text, and BoundLabel takes the label, each wrapping the
            /// function the previous stage returned.
            /// </summary>
            internal class TransitionLabelFormat : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
                public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> LabelFormatProducer;
                internal TransitionLabelFormat(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> labelFormatProducer) {
                    this.LabelFormatProducer = labelFormatProducer;
                }

                public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                    FSharpFunc<string, FSharpFunc<string, string>> func = this.LabelFormatProducer.Invoke(first);
                    return new PartialLabel(func);
                }
            }

            /// <summary>
            /// Turns one transition into a DOT edge line. The label is placed inside double quotes
            /// as is, and none of DescribeOp's labels contain a quote character.
            /// </summary>
            internal class TransitionToDot<TState> : FSharpFunc<Trans<TState, StackOperation>, string> {
                internal TransitionToDot() {
                }

                public override string Invoke(Trans<TState, StackOperation> t) {
                    // The format is rebuilt on every call. For example, a transition from 0 to 1
                    // doing Push(2,3) becomes 0 -> 1 [label="push(2,3)"].
                    FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> format = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new IdentityTransition(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s -> %s [label=\"%s\"]"));
                    TransitionLabelFormat label = new TransitionLabelFormat(format);
                    string start = t.startState.ToString();
                    // InvokeFast applies start, end and label in that order through the three
                    // adapter stages.
                    return FSharpFunc<string, string>.InvokeFast<string, string>(label, start, t.endState.ToString(), FPDRSModule.DescribeOp(t.operation));
                }
            }

            internal class IdentityFinalState : FSharpFunc<string, string> {
                internal IdentityFinalState() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            internal class FinalStateLabel : FSharpFunc<int, string> {
                internal FinalStateLabel() {
                }

                public override string Invoke(int x) {
                    return PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, string>>(new IdentityFinalState(), new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("%d [shape=doublecircle]")).Invoke(x);
                }
            }

            internal class IdentityDigraph : FSharpFunc<string, string> {
                internal IdentityDigraph() {
                }

                public override string Invoke(string x) {
                    return x;
                }
            }

            internal class BoundDigraph : FSharpFunc<string, string> {
                public FSharpFunc<string, string> InnerDigraph;
                internal BoundDigraph(FSharpFunc<string, string> innerDigraph) {
                    this.InnerDigraph = innerDigraph;
                }

                public override string Invoke(string second) {
                    return InnerDigraph.Invoke(second);
                }
            }

            internal class PartialDigraph : FSharpFunc<string, FSharpFunc<string, string>> {
                public FSharpFunc<string, FSharpFunc<string, string>> DigraphProducer;
                internal PartialDigraph(FSharpFunc<string, FSharpFunc<string, string>> digraphProducer) {
                    this.DigraphProducer = digraphProducer;
                }

                public override FSharpFunc<string, string> Invoke(string first) {
                    FSharpFunc<string, string> func = this.DigraphProducer.Invoke(first);
                    return new BoundDigraph(func);
                }
            }

            /// <summary>
            /// Puts its transition at the head of the list it receives and returns the new list.
            /// The F# list it was given is left as it was.
            /// </summary>
            internal class PrependTransition : FSharpFunc<FSharpList<Trans<int, StackOperation>>, FSharpList<Trans<int, StackOperation>>> {
                public Trans<int, StackOperation> Transition;
                internal PrependTransition(Trans<int, StackOperation> transition) {
                    this.Transition = transition;
                }

                public override FSharpList<Trans<int, StackOperation>> Invoke(FSharpList<Trans<int, StackOperation>> ts) {
                    return FSharpList<Trans<int, StackOperation>>.Cons(Transition, ts);
                }
            }

            /// <summary>
            /// The per-transition step run by ofTransitions. It changes the shared dictionary and
            /// set in place rather than returning new ones.
            /// </summary>
            internal class TransitionIndexer : FSharpFunc<Trans<int, StackOperation>, Unit> {
                public Dictionary<int, FSharpList<Trans<int, StackOperation>>> TransitionsByTarget;
                public HashSet<int> StateSet;

                internal TransitionIndexer(Dictionary<int, FSharpList<Trans<int, StackOperation>>> transitionsByTarget, HashSet<int> stateSet) {
                    this.TransitionsByTarget = transitionsByTarget;
                    this.StateSet = stateSet;
                }

                public override Unit Invoke(Trans<int, StackOperation> t) {
                    // Keys by end state, passing a prepend function and, as the default, a
                    // one-element list holding t.
                    HashMap.updateOrDefault<int, FSharpList<Trans<int, StackOperation>>>(t.endState, new PrependTransition(t), FSharpList<Trans<int, StackOperation>>.Cons(t, FSharpList<Trans<int, StackOperation>>.Empty), TransitionsByTarget);
                    // Both ends go into the set, and HashSet ignores repeats, so a self-loop or a
                    // reused state is counted once.
                    StateSet.Add(t.startState);
                    StateSet.Add(t.endState);
                    // Compiled F# represents unit as null, so this is the ordinary return value of
                    // a closure run only for its side effects.
                    return null;
                }
            }
    }
}
