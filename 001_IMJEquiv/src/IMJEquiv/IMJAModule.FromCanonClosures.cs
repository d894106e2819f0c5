/*
 * Closure objects that drive the automaton-building folds of IMJAModule, each wrapping one step as
 * an FSharpFunc so F# list, set and map folds can call it. ReachabilityCurry captures the
 * exploration tuple of states, owners, ranks, transitions and final states. It returns a
 * ReachableStateFolder, which folds a NumberExpanderFactory step over every number from 0 to
 * ValModule.maxint for one register store. AutomatonCollector and AutomatonCollectorByName map
 * each store to a built automaton. PartitionCurry and PartitionTransitions then pour each
 * automaton's states and transitions into three growing lists, split by whether a transition ends
 * in a final state. The remaining closures merge owner and rank maps, gather end states and look
 * states up by store.
 */
using System;
using System.Collections.Generic;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
    using NState = Tuple<string, FSharpMap<string, Val>>;
    using RegFile = FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>;
    using OwnerMap = FSharpMap<IMJAState, Player>;
    using RankMap = FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>;
    using Exploration = Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>;
    using Worklist = Tuple<FSharpList<IMJAState>, FSharpList<IMJATransition>, FSharpList<IMJATransition>>;

    /// <summary>
    /// Provides the F# module <c>IMJAModule</c>
    /// </summary>
    public static partial class IMJAModule
    {
        /// <summary>
        /// Explores every number for a given register store, starting from the accumulated
        /// states, owners, ranks, transitions and final states.
        /// </summary>
        internal partial class ReachableStateFolder : FSharpFunc<RegFile, Exploration>
        {
            public override Exploration Invoke(RegFile store)
            {
                // Splits the register numbers of Registers against this store into two sets via
                // freshAndHeldRegs; Item1 and Item2 are handed to the factory below in the order
                // second, then first.
                Tuple<FSharpSet<int>, FSharpSet<int>> split = IMJAModule.freshAndHeldRegs<NState>(Registers, store);
                FSharpSet<int> second = split.Item2;
                FSharpSet<int> first = split.Item1;

                // Curried step for the fold: given the running exploration it returns a function
                // of one number that yields the next exploration, with all context fixed here.
                FSharpFunc<Exploration, FSharpFunc<int, Exploration>> expand =
                    new NumberExpanderFactory(Tables, NamedTypes, Moves, Label, Method, CanonForm, ResultType, RegisterCount, StartState, store, second, first);

                // Inclusive range with step 1, so it holds maxint + 1 numbers; for example a
                // maxint of 2 gives [0; 1; 2]. If maxint were negative the list would be empty and
                // the fold would return the seed tuple unchanged.
                FSharpList<int> numbers = SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, ValModule.maxint)));

                // Each number's result becomes the next number's input, so later numbers see every
                // state and transition added by earlier ones; the seed is the exploration captured
                // when this folder was created.
                return ListModule.Fold<int, Exploration>(expand, new Exploration(states, owner, rank, trel, final), numbers);
            }
        }

        /// <summary>
        /// Takes the accumulated exploration and yields the folder over register stores.
        /// </summary>
        [Serializable]
        internal class ReachabilityCurry : FSharpFunc<Exploration, FSharpFunc<RegFile, Exploration>>
        {
            /// <summary>
            /// Context fields are only stored here and forwarded unchanged to ReachableStateFolder;
            /// Parameters is passed in the slot that the folder's Invoke hands on to the factory as
            /// NamedTypes.
            /// </summary>
            public FSharpMap<string, TableDefinition> Tables;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public RegFile Registers;
            public string Label;
            public string Method;
            public Canon Canonical;
            public TypeExpr ResultType;
            public int RegisterCount;
            public IMJAState StartState;

            internal ReachabilityCurry(FSharpMap<string, TableDefinition> tables, FSharpList<Tuple<string, TypeExpr>> parameters, FSharpList<Move> moves, RegFile registers, string label, string method, Canon canonical, TypeExpr resultType, int registerCount, IMJAState startState)
            {
                Tables = tables;
                Parameters = parameters;
                Moves = moves;
                Registers = registers;
                Label = label;
                Method = method;
                Canonical = canonical;
                ResultType = resultType;
                RegisterCount = registerCount;
                StartState = startState;
            }

            /// <summary>
            /// First stage of a curried two-argument function: it unpacks the five-part exploration
            /// and returns a folder that still waits for a register store, so a fold over stores
            /// can thread the exploration through.
            /// </summary>
            public override FSharpFunc<RegFile, Exploration> Invoke(Exploration tupledArg)
            {
                FSharpList<IMJAState> states = tupledArg.Item1;
                OwnerMap owner = tupledArg.Item2;
                RankMap rank = tupledArg.Item3;
                FSharpList<IMJATransition> trel = tupledArg.Item4;
                FSharpList<IMJAState> final = tupledArg.Item5;

                return new ReachableStateFolder(Tables, Parameters, Moves, Registers, Label, Method, Canonical, ResultType, RegisterCount, StartState, states, owner, rank, trel, final);
            }
        }

        /// <summary>
        /// Pairs a register with its type in the store.
        /// </summary>
        [Serializable]
        internal class RegisterTypeMapper3 : FSharpFunc<int, Tuple<int, string>>
        {
            /// <summary>
            /// Store that every register passed to Invoke is looked up in.
            /// </summary>
            public RegFile Store;

            internal RegisterTypeMapper3(RegFile store)
            {
                Store = store;
            }

            public override Tuple<int, string> Invoke(int register)
            {
                // Looks up the type name of the register in the captured store through tyOfReg.
                return new Tuple<int, string>(register, StoreModule.tyOfReg(Store, register));
            }
        }

        /// <summary>
        /// Adds the automaton built for a register store to the collected automata.
        /// </summary>
        [Serializable]
        internal class AutomatonCollector : OptimizedClosures.FSharpFunc<FSharpMap<RegFile, Automaton>, RegFile, FSharpMap<RegFile, Automaton>>
        {
            public FSharpMap<string, TableDefinition> Tables;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public Canon Canonical;

            internal AutomatonCollector(FSharpMap<string, TableDefinition> tables, FSharpList<Tuple<string, TypeExpr>> parameters, FSharpList<Move> moves, Canon canonical)
            {
                Tables = tables;
                Parameters = parameters;
                Moves = moves;
                Canonical = canonical;
            }

            /// <summary>
            /// Fold step over register stores: builds the loop-body automaton for this store and
            /// records it under that store. Map.Add replaces any entry already keyed by an equal
            /// store, so a duplicate store keeps only the latest automaton.
            /// </summary>
            public override FSharpMap<RegFile, Automaton> Invoke(FSharpMap<RegFile, Automaton> collected, RegFile store)
            {
                Automaton automaton = IMJAModule.loopBodyAutomaton(Tables, Parameters, Moves, Canonical, store);
                return collected.Add(store, automaton);
            }
        }

        /// <summary>
        /// Adds the automaton built for a register store and a name to the collected automata.
        /// </summary>
        [Serializable]
        internal class AutomatonCollectorByName : OptimizedClosures.FSharpFunc<FSharpMap<RegFile, Automaton>, RegFile, FSharpMap<RegFile, Automaton>>
        {
            public FSharpMap<string, TableDefinition> Tables;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public string Name;
            public Canon Canonical;

            internal AutomatonCollectorByName(FSharpMap<string, TableDefinition> tables, FSharpList<Tuple<string, TypeExpr>> parameters, FSharpList<Move> moves, string name, Canon canonical)
            {
                Tables = tables;
                Parameters = parameters;
                Moves = moves;
                Name = name;
                Canonical = canonical;
            }

            public override FSharpMap<RegFile, Automaton> Invoke(FSharpMap<RegFile, Automaton> collected, RegFile store)
            {
                // Same as AutomatonCollector but builds the after-loop automaton, passing the
                // captured Name as an extra argument.
                Automaton automaton = IMJAModule.afterLoopAutomaton(Tables, Parameters, Moves, Name, Canonical, store);
                return collected.Add(store, automaton);
            }
        }

        /// <summary>
        /// Holds for transitions whose end state is not a final state.
        /// </summary>
        [Serializable]
        internal class NonMatchingTransitionFilter : FSharpFunc<IMJATransition, bool>
        {
            public Automaton Automaton;

            internal NonMatchingTransitionFilter(Automaton automaton)
            {
                Automaton = automaton;
            }

            public override bool Invoke(IMJATransition transition)
            {
                // Linear scan of the automaton's final-state list; true means the transition stays
                // inside the automaton. TransitionTargetFilter is the exact complement.
                return !List.contains<IMJAState>(transition.endState, Automaton.finalStates);
            }
        }

        /// <summary>
        /// Appends an automaton's states and its non-final and final transitions to the work lists.
        /// </summary>
        [Serializable]
        internal class PartitionTransitions : FSharpFunc<Automaton, Worklist>
        {
            public FSharpList<IMJAState> CollectedStates;
            public FSharpList<IMJATransition> NonFinalTransitions;
            public FSharpList<IMJATransition> FinalTransitions;

            internal PartitionTransitions(FSharpList<IMJAState> collectedStates, FSharpList<IMJATransition> nonFinalTransitions, FSharpList<IMJATransition> finalTransitions)
            {
                CollectedStates = collectedStates;
                NonFinalTransitions = nonFinalTransitions;
                FinalTransitions = finalTransitions;
            }

            /// <summary>
            /// Fold step over automata: the captured lists are the accumulator so far and the
            /// result is the next accumulator.
            /// </summary>
            public override Worklist Invoke(Automaton automaton)
            {
                // List.partition puts the transitions for which the predicate holds in Item1, so
                // Item1 holds transitions that avoid final states and Item2 those that reach one.
                Tuple<FSharpList<IMJATransition>, FSharpList<IMJATransition>> parts =
                    ListModule.Partition<IMJATransition>(new NonMatchingTransitionFilter(automaton), automaton.transitions);

                FSharpList<IMJATransition> nonFinal = parts.Item1;
                FSharpList<IMJATransition> final = parts.Item2;

                // Appends keep the earlier automata's entries first and this automaton's after
                // them, in their original order. Nothing is deduplicated, and each append copies
                // the accumulated left-hand list, so the cost grows with everything collected so
                // far.
                return new Worklist(
                    Operators.op_Append<IMJAState>(CollectedStates, automaton.states),
                    Operators.op_Append<IMJATransition>(NonFinalTransitions, nonFinal),
                    Operators.op_Append<IMJATransition>(FinalTransitions, final));
            }
        }

        /// <summary>
        /// Takes the work lists and yields the transition partitioner.
        /// </summary>
        [Serializable]
        internal class PartitionCurry : FSharpFunc<Worklist, FSharpFunc<Automaton, Worklist>>
        {
            internal PartitionCurry()
            {
            }

            /// <summary>
            /// Curried entry for the fold over automata: takes the three accumulated lists and
            /// returns the step that consumes the next automaton.
            /// </summary>
            public override FSharpFunc<Automaton, Worklist> Invoke(Worklist tupledArg)
            {
                return new PartitionTransitions(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }
        }

        /// <summary>
        /// Holds for register keys contained in the given set.
        /// </summary>
        [Serializable]
        internal class KeyInSetPredicate : OptimizedClosures.FSharpFunc<int, NState, bool>
        {
            public FSharpSet<int> Keys;

            internal KeyInSetPredicate(FSharpSet<int> keys)
            {
                Keys = keys;
            }

            /// <summary>
            /// The register's stored state is ignored; only membership of the key decides, so a map
            /// filtered with this keeps exactly the registers listed in Keys.
            /// </summary>
            public override bool Invoke(int key, NState value)
            {
                return SetModule.Contains<int>(key, Keys);
            }
        }

        /// <summary>
        /// Adds the end state of a transition to a set of states.
        /// </summary>
        [Serializable]
        internal class CollectTargetStates : OptimizedClosures.FSharpFunc<FSharpSet<IMJAState>, IMJATransition, FSharpSet<IMJAState>>
        {
            internal CollectTargetStates()
            {
            }

            public override FSharpSet<IMJAState> Invoke(FSharpSet<IMJAState> targets, IMJATransition transition)
            {
                // Because the accumulator is a set, transitions sharing an end state add it once;
                // folding [t1; t2] where both end in s over an empty set yields {s}.
                return targets.Add(transition.endState);
            }
        }

        /// <summary>
        /// Merges an automaton's owner map into the accumulated one.
        /// </summary>
        [Serializable]
        internal class MergeOwners : OptimizedClosures.FSharpFunc<OwnerMap, RegFile, Automaton, OwnerMap>
        {
            internal MergeOwners()
            {
            }

            public override OwnerMap Invoke(OwnerMap owner, RegFile store, Automaton automaton)
            {
                return Map.union<IMJAState, Player>(owner, automaton.owner);
            }
        }

        /// <summary>
        /// Merges an automaton's owner map into the accumulated one.
        /// </summary>
        [Serializable]
        internal class MergeOwnerMaps : OptimizedClosures.FSharpFunc<OwnerMap, RegFile, Automaton, OwnerMap>
        {
            internal MergeOwnerMaps()
            {
            }

            /// <summary>
            /// Same body as MergeOwners: the store is ignored and the automaton's owners are merged
            /// with Map.union.
            /// </summary>
            public override OwnerMap Invoke(OwnerMap owner, RegFile store, Automaton automaton)
            {
                return Map.union<IMJAState, Player>(owner, automaton.owner);
            }
        }

        /// <summary>
        /// Merges an automaton's rank map into the accumulated one.
        /// </summary>
        [Serializable]
        internal class MergeRanks : OptimizedClosures.FSharpFunc<RankMap, RegFile, Automaton, RankMap>
        {
            internal MergeRanks()
            {
            }

            /// <summary>
            /// The register store argument is unused; the automaton's ranks map from states to
            /// register files and is merged into the accumulator with Map.union.
            /// </summary>
            public override RankMap Invoke(RankMap rank, RegFile store, Automaton automaton)
            {
                return Map.union<IMJAState, RegFile>(rank, automaton.ranks);
            }
        }

        /// <summary>
        /// Merges an automaton's rank map into the accumulated one.
        /// </summary>
        [Serializable]
        internal class MergeRankMaps : OptimizedClosures.FSharpFunc<RankMap, RegFile, Automaton, RankMap>
        {
            internal MergeRankMaps()
            {
            }

            /// <summary>
            /// Same body as MergeRanks: the store is ignored and the ranks are merged with
            /// Map.union.
            /// </summary>
            public override RankMap Invoke(RankMap rank, RegFile store, Automaton automaton)
            {
                return Map.union<IMJAState, RegFile>(rank, automaton.ranks);
            }
        }

        /// <summary>
        /// Holds for transitions whose end state is a final state.
        /// </summary>
        [Serializable]
        internal class TransitionTargetFilter : FSharpFunc<IMJATransition, bool>
        {
            public Automaton Automaton;

            internal TransitionTargetFilter(Automaton automaton)
            {
                Automaton = automaton;
            }

            public override bool Invoke(IMJATransition transition)
            {
                // True when the transition's end state appears in the automaton's final-state
                // list, found by a linear scan; used to pick out exits from an automaton.
                return List.contains<IMJAState>(transition.endState, Automaton.finalStates);
            }
        }

        /// <summary>
        /// Yields the end state of a transition.
        /// </summary>
        [Serializable]
        internal class TransitionTarget : FSharpFunc<IMJATransition, IMJAState>
        {
            internal TransitionTarget()
            {
            }

            public override IMJAState Invoke(IMJATransition transition)
            {
                // Projection used when mapping transitions to their end states; unlike
                // CollectTargetStates it keeps duplicates.
                return transition.endState;
            }
        }

        /// <summary>
        /// Finds the state recorded for a register store.
        /// </summary>
        [Serializable]
        internal class StateLookup : FSharpFunc<RegFile, IMJAState>
        {
            /// <summary>
            /// Dictionary keyed by register files; lookups rely on FSharpMap's own Equals and
            /// GetHashCode, so an equal store built separately still finds its entry.
            /// </summary>
            public Dictionary<RegFile, IMJAState> StateByStore;

            internal StateLookup(Dictionary<RegFile, IMJAState> stateByStore)
            {
                StateByStore = stateByStore;
            }

            public override IMJAState Invoke(RegFile store)
            {
                // The indexer throws KeyNotFoundException when no state was recorded for the
                // store, so every store mapped through this must have been added first.
                return StateByStore[store];
            }
        }

        /// <summary>
        /// Yields the end state of a transition.
        /// </summary>
        [Serializable]
        internal class TransitionTargetSelector : FSharpFunc<IMJATransition, IMJAState>
        {
            internal TransitionTargetSelector()
            {
            }

            public override IMJAState Invoke(IMJATransition transition)
            {
                // Same projection as TransitionTarget: returns the transition's end state as is.
                return transition.endState;
            }
        }
    }
}
