/*
 * Builds the automaton pieces for return moves and method expansion as F# function objects over
 * immutable F# lists, maps and sets. For one store at a time, the expansion classes add a return
 * transition from a source state to a fresh Player.Second state, then a set transition into an
 * automaton built by fromCanon. They merge that fragment into a five-part accumulator of states,
 * owners, ranks, transitions and final states. The Partial classes take the accumulator first and
 * the store second, so each step hands the next one a new tuple. Smaller closures test final
 * transitions, merge int maps, read parameter values from moves and pair registers with their
 * types.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
    public static partial class IMJAModule
    {
        /// <summary>
        /// Per-method closure. Invoking it on a CanMeth runs ExpandCallStores with the captured
        /// definitions, pending set, method types and store union. It then applies a PhiRecorder to
        /// every store-expansion item that call returns, so results reach the caller only through
        /// PhiRecorder's side effects.
        /// </summary>
        [Serializable]
        internal class MethodHandler : FSharpFunc<CanMeth, Unit>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public string VarName;
            public int Rank;
            public string MethodName;
            public FSharpList<Move> Moves;
            /// <summary>
            /// Set of (int, string) pairs passed straight to ExpandCallStores. The handler only
            /// reads it.
            /// </summary>
            public FSharpSet<Tuple<int, string>> Pending;
            public FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths;
            public FSharpSet<Tuple<int, string>> unionOfStores;
            /// <summary>
            /// Mutable dictionary shared by reference with every PhiRecorder this handler creates.
            /// Entries added by one method's expansion stay visible to later invocations that hold
            /// the same dictionary.
            /// </summary>
            public Dictionary<Tuple<string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, Automaton> cPhis;
            /// <summary>
            /// Stores each argument unchanged. Nothing is copied or validated here, so null lists
            /// or maps surface only when Invoke uses them.
            /// </summary>
            internal MethodHandler(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, int rk, string i, FSharpList<Move> mu, FSharpSet<Tuple<int, string>> pending, FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths, FSharpSet<Tuple<int, string>> unionOfStores, Dictionary<Tuple<string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, Automaton> cPhis)
            {
                this.Definitions = d;
                this.Parameters = g;
                this.VarName = x;
                this.Rank = rk;
                this.MethodName = i;
                this.Moves = mu;
                this.Pending = pending;
                this.tyMths = tyMths;
                this.unionOfStores = unionOfStores;
                this.cPhis = cPhis;
            }
            /// <summary>
            /// Returns null because F# represents the unit value as null in compiled code. The
            /// closure exists for its effects on cPhis through PhiRecorder.
            /// </summary>
            public override Unit Invoke(CanMeth mth)
            {
                // A fresh PhiRecorder is built for each method, carrying mth, so every recorded
                // entry is tied to the method being expanded. If ExpandCallStores yields an empty
                // list, nothing is recorded.
                ListModule.Iterate(new PhiRecorder(this.Definitions, this.Parameters, this.VarName, this.Rank, this.MethodName, this.Moves, this.tyMths, this.cPhis, mth), IMJAModule.ExpandCallStores(this.Definitions, this.Pending, this.tyMths, this.unionOfStores, mth));
                return null;
            }
        }
        /// <summary>
        /// Predicate over transitions bound to one automaton. A transition qualifies when its end
        /// state appears in that automaton's finalStates list.
        /// </summary>
        [Serializable]
        internal class FinalTransitionPredicate : FSharpFunc<IMJATransition, bool>
        {
            public Automaton Automaton;
            internal FinalTransitionPredicate(Automaton ci)
            {
                this.Automaton = ci;
            }
            public override bool Invoke(IMJATransition tr)
            {
                // List.contains uses structural equality on IMJAState and scans the whole list, so
                // each call is linear in the number of final states.
                return List.contains(tr.endState, Automaton.finalStates);
            }
        }
        /// <summary>
        /// Three-argument folder that inserts one key/value pair into an int-to-int map.
        /// </summary>
        [Serializable]
        internal class RankMerger : OptimizedClosures.FSharpFunc<FSharpMap<int, int>, int, int, FSharpMap<int, int>>
        {
            internal RankMerger()
            {
            }
            public override FSharpMap<int, int> Invoke(FSharpMap<int, int> acc, int k, int v)
            {
                // F# Map.Add replaces an existing key. When folding several maps, the value seen
                // last for a key wins. For example, folding {1→2} then {1→5} gives {1→5}.
                return acc.Add(k, v);
            }
        }
        /// <summary>
        /// Maps a parameter name to the value of the move at the same position. The Moves list must
        /// line up index for index with Parameters.
        /// </summary>
        [Serializable]
        internal class RegisterValueLookup : FSharpFunc<string, Val>
        {
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            internal RegisterValueLookup(FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu)
            {
                this.Parameters = g;
                this.Moves = mu;
            }
            public override Val Invoke(string z)
            {
                // TyEnvModule.index locates z in Parameters, and that index selects the move.
                // Indexing an F# list walks from the head, so the cost is linear. An index past
                // the end of Moves makes the indexer throw.
                return MoveModule.toValue(this.Moves[TyEnvModule.index(z, this.Parameters)]);
            }
        }
        /// <summary>
        /// Pairs a register number with the type string that StoreModule.tyOfReg reports for it in
        /// the captured register map.
        /// </summary>
        [Serializable]
        internal class RegisterTypeMapper : FSharpFunc<int, Tuple<int, string>>
        {
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            internal RegisterTypeMapper(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s)
            {
                this.Registers = s;
            }
            /// <summary>
            /// The register number is kept as the first tuple item, so callers can map a register
            /// set to (register, type) pairs and still know which register each type came from.
            /// </summary>
            public override Tuple<int, string> Invoke(int r)
            {
                return new Tuple<int, string>(r, StoreModule.tyOfReg(this.Registers, r));
            }
        }
        /// <summary>
        /// Expands one store for a return carrying Val.VStar. It extends the parameter environment
        /// with VarName of VarType and builds the inner automaton under that environment. The
        /// result is merged with the accumulator captured at construction.
        /// </summary>
        [Serializable]
        internal class StateExpansion : FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            public string VarName;
            public string MethodName;
            /// <summary>
            /// Canonical form that fromCanon turns into the inner automaton for each store.
            /// </summary>
            public Canon Canonical;
            public TypeExpr VarType;
            /// <summary>
            /// Register number placed in the Ret move of the return transition.
            /// </summary>
            public int ReturnReg;
            /// <summary>
            /// State that every return transition built by this closure leaves from.
            /// </summary>
            public IMJAState SourceState;
            /// <summary>
            /// The fields from states through final are the accumulator taken from
            /// PartialStateExpansion. They are read but never modified.
            /// </summary>
            public FSharpList<IMJAState> states;
            public FSharpMap<IMJAState, Player> owner;
            public FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank;
            public FSharpList<IMJATransition> trel;
            public FSharpList<IMJAState> final;
            internal StateExpansion(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, string x, string m, Canon c, TypeExpr xty, int rj, IMJAState q1, FSharpList<IMJAState> states, FSharpMap<IMJAState, Player> owner, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank, FSharpList<IMJATransition> trel, FSharpList<IMJAState> final)
            {
                this.Definitions = d;
                this.Parameters = g;
                this.Moves = mu;
                this.Registers = s;
                this.VarName = x;
                this.MethodName = m;
                this.Canonical = c;
                this.VarType = xty;
                this.ReturnReg = rj;
                this.SourceState = q1;
                this.states = states;
                this.owner = owner;
                this.rank = rank;
                this.trel = trel;
                this.final = final;
            }
            public override Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>> Invoke(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> store)
            {
                // freshAndHeldRegs compares the captured register map with the store. Its first
                // set labels the Noop return transition and its second labels the Set transition.
                Tuple<FSharpSet<int>, FSharpSet<int>> tuple = IMJAModule.freshAndHeldRegs(this.Registers, store);
                FSharpSet<int> setRegisters = tuple.Item2;
                FSharpSet<int> noopRegisters = tuple.Item1;
                // VStar is appended as the last move, matching the parameter appended on the next
                // line. Keeping moves and parameters the same length preserves the position-based
                // lookup that RegisterValueLookup relies on.
                FSharpList<Move> moves = Operators.op_Append<Move>(this.Moves, FSharpList<Move>.Cons(Move.NewValM(Val.VStar), FSharpList<Move>.Empty));
                // The new parameter goes last, so existing parameter indices are unchanged and
                // only VarName gains the new final index.
                FSharpList<Tuple<string, TypeExpr>> parameters = Operators.op_Append<Tuple<string, TypeExpr>>(this.Parameters, FSharpList<Tuple<string, TypeExpr>>.Cons(new Tuple<string, TypeExpr>(this.VarName, this.VarType), FSharpList<Tuple<string, TypeExpr>>.Empty));
                // The inner automaton is built per store, so each store gets its own states and
                // transitions, linked to SourceState through its own midState.
                Automaton inner = IMJAModule.fromCanon(this.Definitions, parameters, this.Canonical, moves, store);
                // newState is called once per Invoke, so each store gets its own intermediate
                // state between the return and the inner automaton.
                IMJAState midState = IMJAModule.newState();
                // The label pairs the Ret move with the store, so the transition records the store
                // in effect when the method returns.
                IMJATransition retTransition = new IMJATransition(this.SourceState, IMJALabel.NewMoveL(MoveLabel.NewNoopL(noopRegisters, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(Move.NewRet(this.ReturnReg, this.MethodName, Val.VStar), store))), midState);
                // Second hop. From midState, the Set label with the second register set leads to
                // the inner automaton's initial state.
                IMJATransition setTransition = new IMJATransition(midState, IMJALabel.NewSetL(setRegisters), inner.initialState);
                // midState is placed in front of the accumulated states and the inner states
                // follow, so the list grows with every store folded in.
                FSharpList<IMJAState> allStates = Operators.op_Append<IMJAState>(FSharpList<IMJAState>.Cons(midState, this.states), inner.states);
                // midState's rank is the store itself. The inner automaton's ranks are then merged
                // in with Map.union.
                FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> ranks = Map.union<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(this.rank.Add(midState, store), inner.ranks);
                // The intermediate state always belongs to Player.Second.
                // The two new transitions come first, followed by the accumulated transitions and
                // then the inner ones. Final states are the accumulated ones plus the inner
                // automaton's, and midState is never final. The accumulator lists are not mutated;
                // a new tuple is returned.
                return new Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>(allStates, Map.union<IMJAState, Player>(this.owner.Add(midState, Player.Second), inner.owner), ranks, Operators.op_Append<IMJATransition>(FSharpList<IMJATransition>.Cons(retTransition, FSharpList<IMJATransition>.Cons(setTransition, FSharpList<IMJATransition>.Empty)), Operators.op_Append<IMJATransition>(this.trel, inner.transitions)), Operators.op_Append<IMJAState>(this.final, inner.finalStates));
            }
        }
        /// <summary>
        /// Curried front end for StateExpansion. Given the five-part accumulator it returns a
        /// function that still waits for a store. This is the accumulator-then-element order a
        /// List.fold folder uses.
        /// </summary>
        [Serializable]
        internal class PartialStateExpansion : FSharpFunc<Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>>>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            public string VarName;
            public string MethodName;
            public Canon Canonical;
            public TypeExpr VarType;
            public int ReturnReg;
            public IMJAState SourceState;
            internal PartialStateExpansion(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, string x, string m, Canon c, TypeExpr xty, int rj, IMJAState q1)
            {
                this.Definitions = d;
                this.Parameters = g;
                this.Moves = mu;
                this.Registers = s;
                this.VarName = x;
                this.MethodName = m;
                this.Canonical = c;
                this.VarType = xty;
                this.ReturnReg = rj;
                this.SourceState = q1;
            }
            public override FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>> Invoke(Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>> tupledArg)
            {
                FSharpList<IMJAState> states = tupledArg.Item1;
                FSharpMap<IMJAState, Player> owner = tupledArg.Item2;
                FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank = tupledArg.Item3;
                FSharpList<IMJATransition> trel = tupledArg.Item4;
                FSharpList<IMJAState> final = tupledArg.Item5;
                // Only unpacks the tuple and captures its parts. No automaton work happens until
                // the returned closure receives a store.
                return new StateExpansion(this.Definitions, this.Parameters, this.Moves, this.Registers, this.VarName, this.MethodName, this.Canonical, this.VarType, this.ReturnReg, this.SourceState, states, owner, rank, trel, final);
            }
        }
        /// <summary>
        /// Same mapping as RegisterTypeMapper: it pairs a register with StoreModule.tyOfReg's type
        /// for it in the captured map.
        /// </summary>
        [Serializable]
        internal class RegisterTypeMapper2 : FSharpFunc<int, Tuple<int, string>>
        {
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            internal RegisterTypeMapper2(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s)
            {
                this.Registers = s;
            }
            public override Tuple<int, string> Invoke(int r)
            {
                return new Tuple<int, string>(r, StoreModule.tyOfReg(this.Registers, r));
            }
        }
        /// <summary>
        /// Variant of StateExpansion whose return value is the register ValueReg, not VStar. The
        /// parameter list and moves are used exactly as supplied, with no extra parameter or move
        /// appended.
        /// </summary>
        [Serializable]
        internal class RegisterReturnExpansion : FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            public string MethodName;
            public Canon Canonical;
            public int ReturnReg;
            public IMJAState SourceState;
            /// <summary>
            /// Register wrapped as Val.NewVReg in the Ret move, so the returned value refers to
            /// this register.
            /// </summary>
            public int ValueReg;
            public FSharpList<Move> Moves;
            /// <summary>
            /// Passed to fromCanon unchanged. Any alignment with Moves has to be set up by whoever
            /// builds this closure.
            /// </summary>
            public FSharpList<Tuple<string, TypeExpr>> ParamList;
            public FSharpList<IMJAState> states;
            public FSharpMap<IMJAState, Player> owner;
            public FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank;
            public FSharpList<IMJATransition> trel;
            public FSharpList<IMJAState> final;
            internal RegisterReturnExpansion(FSharpMap<string, TableDefinition> d, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, string m, Canon c, int rj, IMJAState q1, int valueReg, FSharpList<Move> moves, FSharpList<Tuple<string, TypeExpr>> paramList, FSharpList<IMJAState> states, FSharpMap<IMJAState, Player> owner, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank, FSharpList<IMJATransition> trel, FSharpList<IMJAState> final)
            {
                this.Definitions = d;
                this.Registers = s;
                this.MethodName = m;
                this.Canonical = c;
                this.ReturnReg = rj;
                this.SourceState = q1;
                this.ValueReg = valueReg;
                this.Moves = moves;
                this.ParamList = paramList;
                this.states = states;
                this.owner = owner;
                this.rank = rank;
                this.trel = trel;
                this.final = final;
            }
            public override Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>> Invoke(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> store)
            {
                // Same split as in StateExpansion. The first set goes on the Noop return label and
                // the second on the Set label.
                Tuple<FSharpSet<int>, FSharpSet<int>> tuple = IMJAModule.freshAndHeldRegs(this.Registers, store);
                FSharpSet<int> setRegisters = tuple.Item2;
                FSharpSet<int> noopRegisters = tuple.Item1;
                // The inner automaton is built per store under ParamList and Moves as given.
                Automaton inner = IMJAModule.fromCanon(this.Definitions, this.ParamList, this.Canonical, this.Moves, store);
                IMJAState midState = IMJAModule.newState();
                // Differs from StateExpansion only in the returned value, VReg(ValueReg) instead
                // of VStar. The rest of the assembly below matches it step for step, so any change
                // to the merge order belongs in both classes.
                IMJATransition retTransition = new IMJATransition(this.SourceState, IMJALabel.NewMoveL(MoveLabel.NewNoopL(noopRegisters, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(Move.NewRet(this.ReturnReg, this.MethodName, Val.NewVReg(this.ValueReg)), store))), midState);
                IMJATransition setTransition = new IMJATransition(midState, IMJALabel.NewSetL(setRegisters), inner.initialState);
                FSharpList<IMJAState> allStates = Operators.op_Append<IMJAState>(FSharpList<IMJAState>.Cons(midState, this.states), inner.states);
                FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> ranks = Map.union<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(this.rank.Add(midState, store), inner.ranks);
                // Assembles the same tuple shape as StateExpansion. Owners give midState to
                // Player.Second, the two new transitions go before the accumulated and inner ones,
                // and midState is not added to the final states.
                return new Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>(allStates, Map.union<IMJAState, Player>(this.owner.Add(midState, Player.Second), inner.owner), ranks, Operators.op_Append<IMJATransition>(FSharpList<IMJATransition>.Cons(retTransition, FSharpList<IMJATransition>.Cons(setTransition, FSharpList<IMJATransition>.Empty)), Operators.op_Append<IMJATransition>(this.trel, inner.transitions)), Operators.op_Append<IMJAState>(this.final, inner.finalStates));
            }
        }
        /// <summary>
        /// Curried front end for RegisterReturnExpansion. It takes the accumulator first and
        /// returns a closure waiting for the store.
        /// </summary>
        [Serializable]
        internal class PartialRegisterReturnExpansion : FSharpFunc<Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>>>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            public string MethodName;
            public Canon Canonical;
            public int ReturnReg;
            public IMJAState SourceState;
            public int ValueReg;
            public FSharpList<Move> Moves;
            public FSharpList<Tuple<string, TypeExpr>> ParamList;
            internal PartialRegisterReturnExpansion(FSharpMap<string, TableDefinition> d, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, string m, Canon c, int rj, IMJAState q1, int valueReg, FSharpList<Move> moves, FSharpList<Tuple<string, TypeExpr>> paramList)
            {
                this.Definitions = d;
                this.Registers = s;
                this.MethodName = m;
                this.Canonical = c;
                this.ReturnReg = rj;
                this.SourceState = q1;
                this.ValueReg = valueReg;
                this.Moves = moves;
                this.ParamList = paramList;
            }
            public override FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>> Invoke(Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>> tupledArg)
            {
                FSharpList<IMJAState> states = tupledArg.Item1;
                FSharpMap<IMJAState, Player> owner = tupledArg.Item2;
                FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rank = tupledArg.Item3;
                FSharpList<IMJATransition> trel = tupledArg.Item4;
                FSharpList<IMJAState> final = tupledArg.Item5;
                // Captures the accumulator parts unchanged. The actual expansion is deferred until
                // the returned closure is invoked with a store.
                return new RegisterReturnExpansion(this.Definitions, this.Registers, this.MethodName, this.Canonical, this.ReturnReg, this.SourceState, this.ValueReg, this.Moves, this.ParamList, states, owner, rank, trel, final);
            }
        }
        [Serializable]
        internal partial class RegisterExpander : FSharpFunc<int, Tuple<FSharpList<IMJAState>, FSharpMap<IMJAState, Player>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJATransition>, FSharpList<IMJAState>>>
        {
            /// <summary>
            /// Function from an int to the same five-part accumulator. Its captured fields repeat
            /// those of StateExpansion and add a Reachable set of ints.
            /// </summary>
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> NamedTypes;
            public FSharpList<Move> Moves;
            public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Registers;
            public string VarName;
            public string MethodName;
            public Canon CanonForm;
            public TypeExpr VarType;
            public int ReturnReg;
            public IMJAState SourceState;
            /// <summary>
            /// Set of register numbers captured next to the other expansion inputs.
            /// </summary>
            public FSharpSet<int> Reachable;
            /// <summary>
            /// The fields from States through FinalStates hold the accumulator in the same order as
            /// the five-part tuple the Invoke methods above return.
            /// </summary>
            public FSharpList<IMJAState> States;
            public FSharpMap<IMJAState, Player> Owners;
            public FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Ranks;
            public FSharpList<IMJATransition> Transitions;
            public FSharpList<IMJAState> FinalStates;
        }
    }
}
