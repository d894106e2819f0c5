/*
 * Builds the transitions and helper closures used when pruning and patching IMJ automata.
 * AddPairTransition turns one transition between two Hiding states of a nu construction into a
 * SetL transition into the initial state of one of two automaton tables, chosen by the "_val"
 * field at register a. ReachableStates lazily walks transitions from a frontier in whichever
 * direction its two selector closures give, and records each newly found state in a HashSet shared
 * with its caller. PlayerStateTransitions lazily pairs each Player.Second state with the
 * transitions TryGetPlayerTransitions returns for it. The remaining small classes are curried fold
 * steps, projections and filters passed to F# collection functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
    public static partial class IMJAModule
    {
        /// <summary>
        /// Prepends at most one transition to newC1sTrans.contents, so callers gather results by
        /// passing the same FSharpRef across repeated calls. start must be a Hiding state, or the
        /// cast below throws InvalidCastException. t.endState must also be Hiding, or a plain
        /// Exception is thrown. Missing keys in s, in the map stored at s[a], or in c1s/c2s make
        /// the map indexers throw. The new transition keeps t.startState as its source, so it
        /// replaces t's target rather than its origin.
        /// </summary>
        internal static void AddPairTransition(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, int a, FSharpSet<int> z0, FSharpMap<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Automaton> c1s, FSharpMap<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Automaton> c2s, FSharpRef<FSharpList<IMJATransition>> newC1sTrans, IMJATransition t, FSharpSet<int> x, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> b, IMJAState start, Unit unitVar)
        {
         
                // The store in the second item of the source Hiding state decides which registers
                // are kept when the keep set is built below.
                IMJAState.Hiding hiding = (IMJAState.Hiding) start;
                var sInQ1 = hiding.item2;
                IMJAState endState = t.endState;
                if (endState is IMJAState.Hiding)
                {
                    IMJAState.Hiding hiding2 = (IMJAState.Hiding) endState;
                    var sInQ2 = hiding2.item2;
                    // The target store is b merged with the end state's store and then trimmed
                    // against z0. That trimmed store qState is both the key used to pick the
                    // successor automaton and the source of the register set.
                    var qState = StoreModule.trim(Map.union(b, sInQ2), z0);
                    var regs = Map.domain(qState);
                    // A register is kept only if it is in the source store or in x, and it is also
                    // still present after trimming. Every other register of qState goes into the
                    // SetL label below.
                    var keep = Microsoft.FSharp.Collections.SetModule.Intersect(Map.domain(sInQ1) + x, regs);
                    // Which entries survive depends on KeyInSetPredicate applied to the keep set.
                    // The label below is computed from what remains here.
                    var kept = Microsoft.FSharp.Collections.MapModule.Filter<int, Tuple<string, FSharpMap<string, Val>>>(new KeyInSetPredicate(keep), qState);
                    IMJAState target;
                    // The branch depends only on the "_val" entry of the store held at register a,
                    // compared with VNum 0 under F# generic equality. If that value is VNum 0, the
                    // edge goes into the c2s automaton for qState. Any other value, such as VNum
                    // 1, sends it into the c1s automaton for the same qState.
                    if (s[a].Item2["_val"].Equals(Val.NewVNum(0), Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                    {
                        target = c2s[qState].initialState;
                    }
                    else
                    {
                        target = c1s[qState].initialState;
                    }
                    // The label is the set of registers in qState that did not survive the filter.
                    // For example, if regs is {1,2,3} and kept holds keys 1 and 3, the label is
                    // SetL {2}.
                    IMJATransition trans = new IMJATransition(t.startState, IMJALabel.NewSetL(regs - Map.domain(kept)), target);
                    // Cons prepends, so transitions collected over several calls end up in reverse
                    // order of creation.
                    newC1sTrans.contents = FSharpList<IMJATransition>.Cons(trans, newC1sTrans.contents);
                    return;
                }
                else
                {
                    // This is reached when t ends in any state case other than Hiding.
                    throw new System.Exception("Expected pair state from nu construction");
                }
        }

        /// <summary>
        /// This is the inner half of a curried fold step. It appends a value to a string-keyed map
        /// under the decimal text of a running index.
        /// </summary>
        internal class IndexedAppender : FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>>
        {
            public FSharpMap<string, Val> Entries;

            public int Index;

            internal IndexedAppender(FSharpMap<string, Val> m, int i)
            {
                this.Entries = m;
                this.Index = i;
            }

            /// <summary>
            /// Returns the extended map together with the next index, so a fold can thread both
            /// values. Starting from an empty map and index 0 over [v, w] gives a map with "0"→v
            /// and "1"→w, and index 2. FSharpMap.Add replaces any value already stored under the
            /// same key.
            /// </summary>
            public override Tuple<FSharpMap<string, Val>, int> Invoke(Val l)
            {

                FSharpMap<string, Val> m = this.Entries;
                int i = this.Index;
                string a;
                int num = i;
                a = num.ToString();
                return new Tuple<FSharpMap<string, Val>, int>(m.Add(a, l), i + 1);
            }
        }

        /// <summary>
        /// Curried entry point for the fold. It unpacks the (map, index) accumulator and returns an
        /// IndexedAppender that takes the next value.
        /// </summary>
        internal class IndexedAppenderFactory : FSharpFunc<Tuple<FSharpMap<string, Val>, int>, FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>>>
        {
            internal IndexedAppenderFactory()
            {
            }

            public override FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>> Invoke(Tuple<FSharpMap<string, Val>, int> tupledArg)
            {

                FSharpMap<string, Val> m = tupledArg.Item1;
                int i = tupledArg.Item2;
                return new IndexedAppender(m,i)
                    
                    ;
            }
        }

        /// <summary>
        /// Applies the same keying as IndexedAppender. The value goes under the index's ToString
        /// text, and the index is returned incremented by one.
        /// </summary>
        internal class KeyedAppender : FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>>
        {
            public FSharpMap<string, Val> Entries;

            public int Index;

            internal KeyedAppender(FSharpMap<string, Val> m, int i)
            {
                this.Entries = m;
                this.Index = i;
            }

            public override Tuple<FSharpMap<string, Val>, int> Invoke(Val l)
            {

                FSharpMap<string, Val> m = this.Entries;
                int i = this.Index;
                string a;
                int num = i;
                a = num.ToString();
                return new Tuple<FSharpMap<string, Val>, int>(m.Add(a, l), i + 1);
            }
        }

        /// <summary>
        /// Curried entry point that splits the (map, index) accumulator and returns a KeyedAppender
        /// for the next value.
        /// </summary>
        internal class KeyedAppenderFactory : FSharpFunc<Tuple<FSharpMap<string, Val>, int>, FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>>>
        {
            internal KeyedAppenderFactory()
            {
            }

            public override FSharpFunc<Val, Tuple<FSharpMap<string, Val>, int>> Invoke(Tuple<FSharpMap<string, Val>, int> tupledArg)
            {


                FSharpMap<string, Val> m = tupledArg.Item1;
                int i = tupledArg.Item2;
                return new KeyedAppender(m,i)
                    ;
            }
        }

        /// <summary>
        /// Fold step that unions the support registers of each transition's letter into the
        /// accumulated set.
        /// </summary>
        internal class LetterSupportCollector : OptimizedClosures.FSharpFunc<FSharpSet<int>, IMJATransition, FSharpSet<int>>
        {
            internal LetterSupportCollector()
            {
            }

            public override FSharpSet<int> Invoke(FSharpSet<int> regs, IMJATransition t)
            {
                

                Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> letter;
                var matchValue = letterOfTrans(t);
                // letterOfTrans returns an F# option, and None is represented as null. A
                // transition with no letter therefore leaves the accumulator unchanged.
                if (matchValue != null)
                {
                    letter = matchValue.Value;
                    var supp = letterSupp(letter.Item1, letter.Item2);
                    return regs + supp;
                }
                else
                {
                    return regs;
                }

               
            }
        }

        /// <summary>
        /// Lazy sequence over one step of graph expansion. For each frontier state it scans every
        /// automaton transition. It yields SecondSelector(t) for each transition where
        /// FirstSelector(t) equals that state and the selected state was not yet in Visited. With
        /// StartStateSelector first and EndStateSelector second this gives forward successors;
        /// swapping them gives predecessors.
        /// </summary>
        internal sealed class ReachableStates : GeneratedSequenceBase<IMJAState>
        {
            /// <summary>
            /// Besides the four capture fields, the arguments seed the iterator state.
            /// GetFreshEnumerator passes null for every per-step field and 0 for the program
            /// counter. Note that secondSelector comes before firstSelector in this argument list.
            /// </summary>
            public ReachableStates(Automaton automaton, FSharpFunc<IMJATransition, IMJAState> secondSelector, FSharpFunc<IMJATransition, IMJAState> firstSelector, HashSet<IMJAState> visited, FSharpList<IMJAState> frontier, IMJAState currentState, IMJATransition currentTransition, IMJAState firstState, IMJAState secondState, IEnumerator<IMJAState> stateEnumerator, IEnumerator<IMJATransition> transitionEnumerator, int programCounter, IMJAState current)
            {
         
                this.Automaton = automaton;
                this.SecondSelector = secondSelector;
                this.FirstSelector = firstSelector;
                this.Visited = visited;
                this.Frontier = frontier;
                this.CurrentState = currentState;
                this.CurrentTransition = currentTransition;
                this.FirstState = firstState;
                this.SecondState = secondState;
                this.StateEnumerator = stateEnumerator;
                this.TransitionEnumerator = transitionEnumerator;
                this.ProgramCounter = programCounter;
                this.current = current;
            }

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Automaton Automaton;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<IMJATransition, IMJAState> SecondSelector;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<IMJATransition, IMJAState> FirstSelector;

            /// <summary>
            /// This set is shared by reference with the creator and with every fresh enumerator.
            /// Adding a state here both marks it seen and stops it from being yielded again, even
            /// by a later enumeration of the same sequence.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public HashSet<IMJAState> Visited;

            /// <summary>
            /// These are the states whose outgoing edges, in the selector direction, are examined.
            /// The list is read once, in order, and never changed here.
            /// </summary>
            public FSharpList<IMJAState> Frontier;

            public IMJAState CurrentState;

            public IMJATransition CurrentTransition;

            public IMJAState FirstState;

            public IMJAState SecondState;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<IMJAState> StateEnumerator;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<IMJATransition> TransitionEnumerator;

            /// <summary>
            /// Resume point: 0 means not started, 1 means iterating frontier states, 2 means
            /// iterating transitions for the current state, 3 means just after a yield, and 4 means
            /// finished.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int ProgramCounter;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IMJAState current;

            /// <summary>
            /// Each call runs until it yields one state (returns 1 with current set) or the
            /// frontier is exhausted (returns 0). The switch restores the loop position from
            /// ProgramCounter.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<IMJAState> next)
            {
                bool resumeInner = false;
                switch (this.ProgramCounter)
                {
                    // Entering with 1 means the outer enumeration is being ended at this point, so
                    // the frontier enumerator is released and the sequence reports completion.
                    case 1:
                        this.ProgramCounter = 4;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                        this.StateEnumerator = null;
                        this.current = null;
                        return 0;
                    // Entering with 2 ends the current state's transition scan. It disposes that
                    // enumerator and then falls into the outer loop to fetch the next frontier
                    // state.
                    case 2:
                        this.ProgramCounter = 1;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJATransition>>(this.TransitionEnumerator);
                        this.TransitionEnumerator = null;
                        this.CurrentState = null;
                        break;
                    // Entering with 3 means a state was just yielded. The code goes back into the
                    // same transition enumerator instead of advancing to a new frontier state.
                    case 3:
                        resumeInner = true;
                        break;
                    case 4:
                        this.current = null;
                        return 0;
                    // Covers 0, the first call: the frontier enumerator is created here, so a
                    // fresh enumerator rescans Frontier from the start.
                    default:
                        this.StateEnumerator = ((IEnumerable<IMJAState>)this.Frontier).GetEnumerator();
                        this.ProgramCounter = 1;
                        break;
                }

                while (true)
                {
                    // When resuming after a yield, the fields of the last examined transition are
                    // cleared before MoveNext continues the inner loop. This skips the fetch of a
                    // new frontier state.
                    if (resumeInner)
                    {
                        this.SecondState = null;
                        this.FirstState = null;
                        this.CurrentTransition = null;
                        resumeInner = false;
                    }
                    else
                    {
                        // Once the frontier is exhausted, control leaves the outer loop for the
                        // shared finish code below.
                        if (!this.StateEnumerator.MoveNext())
                        {
                            break;
                        }
                        this.CurrentState = this.StateEnumerator.Current;
                        this.TransitionEnumerator = ((IEnumerable<IMJATransition>)this.Automaton.transitions).GetEnumerator();
                        this.ProgramCounter = 2;
                    }

                    // Every transition of the automaton is checked against every frontier state.
                    // The work is therefore frontier size times transition count per pass.
                    while (this.TransitionEnumerator.MoveNext())
                    {
                        this.CurrentTransition = this.TransitionEnumerator.Current;
                        this.FirstState = this.FirstSelector.Invoke(this.CurrentTransition);
                        this.SecondState = this.SecondSelector.Invoke(this.CurrentTransition);
                        bool added;
                        // HashSet.Add is only attempted when the selected first end matches the
                        // current state, and it returns false for states already seen. A state
                        // reachable by several matching transitions is therefore yielded once.
                        if (this.FirstState.Equals(this.CurrentState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                        {
                            added = this.Visited.Add(this.SecondState);
                        }
                        else
                        {
                            added = false;
                        }
                        // The program counter is set to 3 before returning, so the next
                        // GenerateNext call resumes with the following transition.
                        if (added)
                        {
                            this.ProgramCounter = 3;
                            this.current = this.SecondState;
                            return 1;
                        }
                        this.SecondState = null;
                        this.FirstState = null;
                        this.CurrentTransition = null;
                    }

                    // The current state's transitions are exhausted. The inner enumerator is
                    // released before the outer loop moves to the next frontier state.
                    this.ProgramCounter = 1;
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJATransition>>(this.TransitionEnumerator);
                    this.TransitionEnumerator = null;
                    this.CurrentState = null;
                }

                // Finish path: the state becomes 4 before disposal, so later calls and Close treat
                // the sequence as done.
                this.ProgramCounter = 4;
                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                this.StateEnumerator = null;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Releases whichever enumerators are still open, inner first and then outer, until the
            /// state reaches 4. ProgramCounter is moved forward before each Dispose, so a throwing
            /// Dispose cannot make the loop repeat the same step. The last caught exception is
            /// rethrown once cleanup is complete.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (this.ProgramCounter != 4)
                {
                    try
                    {
                        // States 2 and 3 both hold a live transition enumerator. After disposing
                        // it, execution falls into the state 1 branch to release the frontier
                        // enumerator as well.
                        if (this.ProgramCounter == 2 || this.ProgramCounter == 3)
                        {
                            this.ProgramCounter = 1;
                            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJATransition>>(this.TransitionEnumerator);
                        }
                        if (this.ProgramCounter == 1)
                        {
                            this.ProgramCounter = 4;
                            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                        }
                        this.ProgramCounter = 4;
                        this.current = null;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }
                // Cleanup finishes before any exception from Dispose is surfaced to the caller.
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Reports true only while an enumerator may still be held, meaning from the first call
            /// until completion. States 0 and 4 need no Close.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.ProgramCounter)
                    {
                        case 0:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IMJAState LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// The new enumerator starts at state 0 but reuses the same Visited set and Frontier
            /// list. States added by earlier enumerations are not yielded again.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<IMJAState> GetFreshEnumerator()
            {
                return new ReachableStates(this.Automaton, this.SecondSelector, this.FirstSelector, this.Visited, this.Frontier, null, null, null, null, null, null, 0, null);
            }
        }

        /// <summary>
        /// Closure that binds an automaton, two direction selectors and a shared Visited set. A
        /// frontier list can then be handed to ExpandFrontier as an F# function value.
        /// </summary>
        internal class FrontierExplorer : FSharpFunc<FSharpList<IMJAState>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Automaton Automaton;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<IMJATransition, IMJAState> FirstSelector;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<IMJATransition, IMJAState> SecondSelector;

            public HashSet<IMJAState> Visited;

            internal FrontierExplorer(Automaton automaton, FSharpFunc<IMJATransition, IMJAState> firstSelector, FSharpFunc<IMJATransition, IMJAState> secondSelector, HashSet<IMJAState> visited)
            {

                this.Automaton = automaton;
                this.FirstSelector = firstSelector;
                this.SecondSelector = secondSelector;
                this.Visited = visited;
            }

            /// <summary>
            /// SecondSelector is passed before FirstSelector, matching the argument order that
            /// ReachableStates' constructor uses. Returning null is how a C# FSharpFunc returns F#
            /// unit.
            /// </summary>
            public override Unit Invoke(FSharpList<IMJAState> fr)
            {

                IMJAModule.ExpandFrontier(this.Automaton, this.SecondSelector, this.FirstSelector, this.Visited, fr);
                return null;


            }
        }

        /// <summary>
        /// Projects a transition onto its source. As the first selector it makes expansion follow
        /// edges forward; as the second it makes expansion follow them backward.
        /// </summary>
        internal class StartStateSelector : FSharpFunc<IMJATransition, IMJAState>
        {
            internal StartStateSelector()
            {
            }

            public override IMJAState Invoke(IMJATransition t)
            {
                return t.startState;
            }
        }

        /// <summary>
        /// Projects a transition onto its target, the counterpart of StartStateSelector when
        /// choosing the expansion direction.
        /// </summary>
        internal class EndStateSelector : FSharpFunc<IMJATransition, IMJAState>
        {
            internal EndStateSelector()
            {
            }

            public override IMJAState Invoke(IMJATransition t)
            {
                return t.endState;
            }
        }

        /// <summary>
        /// Keeps a transition only when both its source and its target are in fwdSeen. Transitions
        /// touching any state not in fwdSeen are dropped.
        /// </summary>
        internal class BothEndsSeenFilter : FSharpFunc<IMJATransition, bool>
        {
            public HashSet<IMJAState> fwdSeen;

            internal BothEndsSeenFilter(HashSet<IMJAState> fwdSeen)
            {


                this.fwdSeen = fwdSeen;
            }

            public override bool Invoke(IMJATransition t)
            {
                if (this.fwdSeen.Contains(t.startState))
                {
                    return this.fwdSeen.Contains(t.endState);
                }
                return false;
            }
        }

        /// <summary>
        /// Keeps a state only if it is present in the fwdSeen set.
        /// </summary>
        internal class SeenStateFilter : FSharpFunc<IMJAState, bool>
        {
            public HashSet<IMJAState> fwdSeen;

            internal SeenStateFilter(HashSet<IMJAState> fwdSeen)
            {

                this.fwdSeen = fwdSeen;
            }

            public override bool Invoke(IMJAState q)
            {
                return this.fwdSeen.Contains(q);
            }
        }

        /// <summary>
        /// Keeps a transition only if its label is SetL or PermL and it starts at the captured
        /// state. Transitions with any other label are rejected whatever their source.
        /// </summary>
        internal class StartMatchesFilter : FSharpFunc<IMJATransition, bool>
        {
            public IMJAState StartState;

            internal StartMatchesFilter(IMJAState fr)
            {
                this.StartState = fr;
            }

            public override bool Invoke(IMJATransition t)
            {
                var matchValue = t.transitionLabel;
                // The SetL and PermL branches apply the same start-state test; only the label case
                // decides whether the test is reached at all.
                if (matchValue is IMJALabel.SetL)
                {
                    return t.startState.Equals(this.StartState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
                }
                else if (matchValue is IMJALabel.PermL)
                {
                    return t.startState.Equals(this.StartState, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This lazily yields each state owned by Player.Second whose TryGetPlayerTransitions
        /// result is Some, paired with that list. ProgramCounter values are 0 for not started, 1
        /// for iterating, 2 just after a yield, and 3 for finished.
        /// </summary>
        internal sealed class PlayerStateTransitions : GeneratedSequenceBase<Tuple<IMJAState, FSharpList<IMJATransition>>>
        {
            public Automaton Automaton;

            public IMJAState State;

            /// <summary>
            /// Holds the option from the latest TryGetPlayerTransitions call. It is cleared after
            /// each state so that no reference outlives the step.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<FSharpList<IMJATransition>> matchValue;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<FSharpList<IMJATransition>> unionCase;

            public FSharpList<IMJATransition> Outgoing;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<IMJAState> StateEnumerator;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int ProgramCounter;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Tuple<IMJAState, FSharpList<IMJATransition>> current;

            public PlayerStateTransitions(Automaton automaton, IMJAState state, FSharpOption<FSharpList<IMJATransition>> matchValue, FSharpOption<FSharpList<IMJATransition>> unionCase, FSharpList<IMJATransition> outgoing, IEnumerator<IMJAState> stateEnumerator, int programCounter, Tuple<IMJAState, FSharpList<IMJATransition>> current)
            {
               
                this.Automaton = automaton;
                this.State = state;
                this.matchValue = matchValue;
                this.unionCase = unionCase;
                this.Outgoing = outgoing;
                this.StateEnumerator = stateEnumerator;
                this.ProgramCounter = programCounter;
                this.current = current;
            }

            /// <summary>
            /// Scans Automaton.States in order. It yields (state, transitions) for each state owned
            /// by Player.Second whose lookup returned Some, and skips all other states.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Tuple<IMJAState, FSharpList<IMJATransition>>> next)
            {
                switch (this.ProgramCounter)
                {
                    case 1:
                        this.ProgramCounter = 3;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                        this.StateEnumerator = null;
                        this.current = null;
                        return 0;
                    // After a yield, the previous state's fields are cleared and the same state
                    // enumerator continues with the next state.
                    case 2:
                        this.Outgoing = null;
                        this.unionCase = null;
                        this.matchValue = null;
                        this.State = null;
                        break;
                    case 3:
                        this.current = null;
                        return 0;
                    default:
                        // The first call creates the state enumerator, so each fresh enumerator
                        // re-reads Automaton.States from the beginning.
                        this.StateEnumerator = ((IEnumerable<IMJAState>)this.Automaton.States).GetEnumerator();
                        this.ProgramCounter = 1;
                        break;
                }

                while (this.StateEnumerator.MoveNext())
                {
                    this.State = this.StateEnumerator.Current;
                    // The owner map is indexed directly, so a state missing from it makes the
                    // indexer throw instead of being skipped.
                    if (this.Automaton.owner[this.State].Equals(Player.Second, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                    {
                        this.matchValue = IMJAModule.TryGetPlayerTransitions(this.Automaton, this.State);
                        // None comes back as null. A Player.Second state whose lookup yields None
                        // produces no element.
                        if (this.matchValue != null)
                        {
                            this.unionCase = this.matchValue;
                            this.Outgoing = this.unionCase.Value;
                            this.ProgramCounter = 2;
                            this.current = new Tuple<IMJAState, FSharpList<IMJATransition>>(this.State, this.Outgoing);
                            return 1;
                        }
                        this.matchValue = null;
                    }
                    this.State = null;
                }

                this.ProgramCounter = 3;
                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                this.StateEnumerator = null;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Disposes the state enumerator unless the sequence never started (state 0) and ends
            /// in state 3. Any exception from Dispose is rethrown after the loop, because the state
            /// is already set to 3.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (this.ProgramCounter != 3)
                {
                    try
                    {
                        // In state 0 no enumerator exists yet, so only the finished state is
                        // recorded.
                        if (this.ProgramCounter != 0)
                        {
                            this.ProgramCounter = 3;
                            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.StateEnumerator);
                        }
                        this.ProgramCounter = 3;
                        this.current = null;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    switch (this.ProgramCounter)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Tuple<IMJAState, FSharpList<IMJATransition>> LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Only the automaton is carried over, so every fresh enumerator recomputes the owner
            /// checks and transition lookups from scratch.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<Tuple<IMJAState, FSharpList<IMJATransition>>> GetFreshEnumerator()
            {
                Automaton automaton = this.Automaton;
                FSharpOption<FSharpList<IMJATransition>> fSharpOption = null;
                return new PlayerStateTransitions(automaton, null, null, fSharpOption, null, null, 0, null);
            }
        }

        /// <summary>
        /// Projects the state out of a (state, transitions) pair, such as those
        /// PlayerStateTransitions yields.
        /// </summary>
        internal class FirstItemSelector : FSharpFunc<Tuple<IMJAState, FSharpList<IMJATransition>>, IMJAState>
        {
            internal FirstItemSelector()
            {
            }

            public override IMJAState Invoke(Tuple<IMJAState, FSharpList<IMJATransition>> tuple)
            {
                return tuple.Item1;
            }
        }

        /// <summary>
        /// Fold step adding one transition to a set. Structurally equal transitions collapse into a
        /// single element.
        /// </summary>
        internal class TransitionSetAdder : OptimizedClosures.FSharpFunc<FSharpSet<IMJATransition>, IMJATransition, FSharpSet<IMJATransition>>
        {
            internal TransitionSetAdder()
            {
            }

            public override FSharpSet<IMJATransition> Invoke(FSharpSet<IMJATransition> xs, IMJATransition t)
            {
                return xs.Add(t);
            }
        }

        /// <summary>
        /// Fold step that merges a pair's transition list into the accumulated set and ignores the
        /// pair's state. Folding it over pairs gives the set union of all their lists.
        /// </summary>
        internal class TupleTransitionFolder : OptimizedClosures.FSharpFunc<FSharpSet<IMJATransition>, Tuple<IMJAState, FSharpList<IMJATransition>>, FSharpSet<IMJATransition>>
        {
            internal TupleTransitionFolder()
            {
            }

            public override FSharpSet<IMJATransition> Invoke(FSharpSet<IMJATransition> acc, Tuple<IMJAState, FSharpList<IMJATransition>> tupledArg)
            {

                FSharpList<IMJATransition> ts = tupledArg.Item2;
                return Microsoft.FSharp.Collections.ListModule.Fold<IMJATransition, FSharpSet<IMJATransition>>(new TransitionSetAdder(), acc, ts);
            }
        }

        /// <summary>
        /// Fold step that builds one sink transition for each state folded over, between the
        /// captured sink and that state, using MakeSinkTransition.
        /// </summary>
        internal class SinkTransitionBuilder : OptimizedClosures.FSharpFunc<FSharpList<IMJATransition>, IMJAState, FSharpList<IMJATransition>>
        {
            public IMJAState sink;

            internal SinkTransitionBuilder(IMJAState sink)
            {

                this.sink = sink;
            }

            /// <summary>
            /// Each call prepends, so under a left fold over [q1, q2] the result lists q2's
            /// transition before q1's.
            /// </summary>
            public override FSharpList<IMJATransition> Invoke(FSharpList<IMJATransition> acc, IMJAState q)
            {
                IMJATransition item = IMJAModule.MakeSinkTransition(this.sink, q);
                return FSharpList<IMJATransition>.Cons(item, acc);
            }
        }

        /// <summary>
        /// Keeps only the transitions that are not members of the captured set.
        /// </summary>
        internal class NotInSetFilter : FSharpFunc<IMJATransition, bool>
        {
            public FSharpSet<IMJATransition> trans;

            internal NotInSetFilter(FSharpSet<IMJATransition> trans)
            {

                this.trans = trans;
            }

            public override bool Invoke(IMJATransition t)
            {
                // Seq.contains compares elements with F# generic equality by walking the set as a
                // sequence.
                return !Seq.contains<IMJATransition>(t, this.trans);
            }
        }

        /// <summary>
        /// Drops every transition whose source equals the captured state and keeps all others,
        /// including transitions that only end at that state.
        /// </summary>
        internal class NotEqualsStateFilter : FSharpFunc<IMJATransition, bool>
        {
            public IMJAState State;

            internal NotEqualsStateFilter(IMJAState q)
            {

                this.State = q;
            }

            public override bool Invoke(IMJATransition t)
            {
                IMJAState iMJAState = t.startState;
                return !iMJAState.Equals(this.State, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }

    }
}
