/*
 * Holds the closures that IMJAModule's construction hands to F# folds, maps and iterations, each
 * keeping its context in public fields set once by its constructor. Three of them fold over
 * (state, hidden store) pairs and give each hidden copy of a state its owner, its store and its
 * finality. Others turn O's answers to a P call into automata, passing one Exploration tuple
 * (states, owners, ranks, transitions, finals) from step to step. Several share state with their
 * caller by reference: PhiRecorder fills the cPhis dictionary in place, ReturnMatcher and
 * CallRetPartitioner remove what they file from the Pending set, and FieldAdder numbers fields
 * through a shared counter cell whose keys RegisterPopper later reads back as "0" to Count-1.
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
    using Frontier = Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>;
    using CallKey = Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>;
    using RetInfo = Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>;
    using MthSig = Tuple<string, FSharpList<TypeExpr>, TypeExpr>;

    public static partial class IMJAModule
    {
        /// <summary>
        /// One frontier store's pass, started from the running (transitions, reached, new) triple.
        /// </summary>
        [Serializable]
        internal class FrontierStep : FSharpFunc<Frontier, FSharpFunc<RegFile, Frontier>>
        {
            public Automaton Automaton;
            /// <summary>
            /// The stores already reached, handed unchanged to every SplitState this step makes.
            /// </summary>
            public FSharpSet<RegFile> ReachedSets;

            internal FrontierStep(Automaton a, FSharpSet<RegFile> rs)
            {
                this.Automaton = a;
                this.ReachedSets = rs;
            }

            /// <summary>
            /// Curried in two steps: this call only captures the three parts of acc, and the
            /// SplitState it returns is the function that takes the next store and yields the new
            /// frontier; acc itself is not changed.
            /// </summary>
            public override FSharpFunc<RegFile, Frontier> Invoke(Frontier acc)
            {
                return new SplitState(this.Automaton, this.ReachedSets, acc.Item1, acc.Item2, acc.Item3);
            }
        }

        /// <summary>
        /// The hidden copy of a state belongs to the state's player.
        /// </summary>
        [Serializable]
        internal class OwnerMapper : OptimizedClosures.FSharpFunc<OwnerMap, Tuple<IMJAState, RegFile>, OwnerMap>
        {
            public Automaton Automaton;

            internal OwnerMapper(Automaton a)
            {
                this.Automaton = a;
            }

            public override OwnerMap Invoke(OwnerMap acc, Tuple<IMJAState, RegFile> qr)
            {
                // The indexer throws KeyNotFoundException when q has no owner, so every q passed
                // in must be a state of Automaton; Add replaces any entry already made for the
                // same hidden copy.
                return acc.Add(IMJAState.NewHiding(qr.Item1, qr.Item2), this.Automaton.owner[qr.Item1]);
            }
        }

        /// <summary>
        /// The hidden copy of a state keeps the part of the state's store that is not hidden.
        /// </summary>
        [Serializable]
        internal class HidingStateFilter : OptimizedClosures.FSharpFunc<RankMap, Tuple<IMJAState, RegFile>, RankMap>
        {
            public Automaton Automaton;

            internal HidingStateFilter(Automaton a)
            {
                this.Automaton = a;
            }

            public override RankMap Invoke(RankMap acc, Tuple<IMJAState, RegFile> qr)
            {
                // Throws KeyNotFoundException when q has no entry in ranks; a repeated (q, r) pair
                // overwrites the same key rather than adding a second one.
                return acc.Add(IMJAState.NewHiding(qr.Item1, qr.Item2), Map.difference(this.Automaton.ranks[qr.Item1], qr.Item2));
            }
        }

        /// <summary>
        /// The hidden copies of final states are final.
        /// </summary>
        [Serializable]
        internal class StateCollector : OptimizedClosures.FSharpFunc<FSharpList<IMJAState>, Tuple<IMJAState, RegFile>, FSharpList<IMJAState>>
        {
            public Automaton Automaton;

            internal StateCollector(Automaton a)
            {
                this.Automaton = a;
            }

            public override FSharpList<IMJAState> Invoke(FSharpList<IMJAState> acc, Tuple<IMJAState, RegFile> qr)
            {
                // List.contains scans finalStates linearly; each new state is consed on, so hidden
                // copies come out in reverse of the fold's order, ahead of what acc held.
                return List.contains(qr.Item1, this.Automaton.finalStates) ? FSharpList<IMJAState>.Cons(IMJAState.NewHiding(qr.Item1, qr.Item2), acc) : acc;
            }
        }

        /// <summary>
        /// Records the automaton of the method's body for one (arguments, store) pair.
        /// </summary>
        [Serializable]
        internal class PhiRecorder : FSharpFunc<Tuple<FSharpList<Val>, RegFile>, Unit>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public string VarName;
            public int Rank;
            /// <summary>
            /// VarName and MethodName hold the constructor's x and i and go to AddInterfaceCall in
            /// those positions; only Method.methodName keys cPhis.
            /// </summary>
            public string MethodName;
            public FSharpList<Move> Moves;
            public FSharpList<MthSig> tyMths;
            public Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> cPhis;
            public CanMeth Method;

            internal PhiRecorder(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, int rk, string i, FSharpList<Move> mu, FSharpList<MthSig> tyMths, Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> cPhis, CanMeth mth)
            {
                this.Definitions = d;
                this.Parameters = g;
                this.VarName = x;
                this.Rank = rk;
                this.MethodName = i;
                this.Moves = mu;
                this.tyMths = tyMths;
                this.cPhis = cPhis;
                this.Method = mth;
            }

            public override Unit Invoke(Tuple<FSharpList<Val>, RegFile> call)
            {
                // The key is the method's own name with the arguments and the store, the triple
                // fromNew looks bodies up by; assignment through the indexer replaces a body
                // already recorded under the same key instead of throwing as Add would.
                this.cPhis[new Tuple<string, FSharpList<Val>, RegFile>(this.Method.methodName, call.Item1, call.Item2)] = IMJAModule.AddInterfaceCall(this.Definitions, this.Parameters, this.VarName, this.Rank, this.MethodName, this.Moves, this.tyMths, call.Item1, call.Item2, this.Method);
                // F# represents unit as null, so this is the unit result of one iteration step.
                return null;
            }
        }

        [Serializable]
        internal class MethodFinder : FSharpFunc<MthSig, bool>
        {
            public CanMeth Method;

            internal MethodFinder(CanMeth mth)
            {
                this.Method = mth;
            }

            public override bool Invoke(MthSig t)
            {
                // Ordinal match on the name alone; parameter and result types are not compared, so
                // the first signature with that name is the one a search finds.
                return string.Equals(t.Item1, this.Method.methodName);
            }
        }

        /// <summary>
        /// Adds a parameter type as field "0", "1", ... of the argument table, in order.
        /// </summary>
        [Serializable]
        internal class FieldAdder : OptimizedClosures.FSharpFunc<FSharpMap<string, IDefinition>, TypeExpr, FSharpMap<string, IDefinition>>
        {
            /// <summary>
            /// Counter cell shared with the code that made this closure; it ends one past the last
            /// key used, so a second fold over the same cell continues the numbering instead of
            /// restarting it.
            /// </summary>
            public FSharpRef<int> Node;

            internal FieldAdder(FSharpRef<int> node)
            {
                this.Node = node;
            }

            public override FSharpMap<string, IDefinition> Invoke(FSharpMap<string, IDefinition> acc, TypeExpr ty)
            {
                // Reading before incrementing makes keys start at the cell's current value: from
                // 0, the types [Int; Void] give {"0": IFld Int, "1": IFld Void} and leave the cell
                // at 2.
                string key = this.Node.contents.ToString();
                this.Node.contents = this.Node.contents + 1;
                return acc.Add(key, IDefinition.NewIFld(ty));
            }
        }

        /// <summary>
        /// Takes the arguments out of the argument entry -1, in parameter order, and drops it.
        /// </summary>
        [Serializable]
        internal class RegisterPopper : FSharpFunc<RegFile, Tuple<FSharpList<Val>, RegFile>>
        {
            internal RegisterPopper()
            {
            }

            public override Tuple<FSharpList<Val>, RegFile> Invoke(RegFile st)
            {
                // Entry -1 holds the arguments as a record whose fields are named by position; the
                // indexer throws when the store has no such entry.
                FSharpMap<string, Val> fields = st[-1].Item2;
                List<Val> args = new List<Val>();
                // Reads keys "0" to Count-1 in that order, so the fields must be numbered densely
                // from 0: fields {"0": 5, "1": r2} give [5; r2], while fields {"0", "2"} make the
                // lookup of "1" throw.
                for (int k = 0; k < fields.Count; k++)
                    args.Add(fields[k.ToString()]);
                // Remove builds a new map without -1, so the rest of the store goes on free of the
                // argument entry while st itself is unchanged.
                return new Tuple<FSharpList<Val>, RegFile>(ListModule.OfSeq(args), st.Remove(-1));
            }
        }

        [Serializable]
        internal class ValueMoveWrapper : FSharpFunc<Val, Move>
        {
            internal ValueMoveWrapper()
            {
            }

            public override Move Invoke(Val v)
            {
                // Lifts one value into a value move, the form the move list mu keeps values in.
                return Move.NewValM(v);
            }
        }

        [Serializable]
        internal class NameTypePairFactory : OptimizedClosures.FSharpFunc<string, TypeExpr, Tuple<string, TypeExpr>>
        {
            internal NameTypePairFactory()
            {
            }

            public override Tuple<string, TypeExpr> Invoke(string n, TypeExpr ty)
            {
                // One environment entry, name first and type second, the shape of the entries in
                // g.
                return new Tuple<string, TypeExpr>(n, ty);
            }
        }

        /// <summary>
        /// Collects the returns that answer a call and takes them out of the pending set.
        /// </summary>
        [Serializable]
        internal class ReturnMatcher : OptimizedClosures.FSharpFunc<FSharpList<RetInfo>, IMJATransition, FSharpList<RetInfo>>
        {
            /// <summary>
            /// Shared with the caller and changed here; removing from it does not disturb the fold,
            /// which walks a separate list.
            /// </summary>
            public HashSet<IMJATransition> Pending;
            public IMJAState State;
            public int Register;
            public string MethodName;

            internal ReturnMatcher(HashSet<IMJATransition> hs, IMJAState a, int ri, string mth)
            {
                this.Pending = hs;
                this.State = a;
                this.Register = ri;
                this.MethodName = mth;
            }

            public override FSharpList<RetInfo> Invoke(FSharpList<RetInfo> acc, IMJATransition tr)
            {
                // TryMatchReturn decides whether tr answers the call made from State on Register
                // to MethodName; a null result is F#'s None.
                FSharpOption<RetInfo> found = IMJAModule.TryMatchReturn(this.State, this.Register, this.MethodName, tr);
                if (found == null)
                    return acc;
                // Only matched transitions leave Pending, so what stays there afterwards is what
                // no call claimed; matches come out in reverse of the list's order.
                this.Pending.Remove(tr);
                return FSharpList<RetInfo>.Cons(found.Value, acc);
            }
        }

        /// <summary>
        /// Files each P call of a method of the object in register rk under its returns, and
        /// takes it out of the pending set.
        /// </summary>
        [Serializable]
        internal class CallRetPartitioner : OptimizedClosures.FSharpFunc<FSharpMap<CallKey, FSharpList<RetInfo>>, IMJATransition, FSharpMap<CallKey, FSharpList<RetInfo>>>
        {
            public int Register;
            public OwnerMap Owner;
            /// <summary>
            /// The complete transition list, searched for the returns of each call; Pending is the
            /// shared set that each filed call leaves.
            /// </summary>
            public FSharpList<IMJATransition> Transitions;
            public HashSet<IMJATransition> Pending;

            internal CallRetPartitioner(int rk, OwnerMap owner, FSharpList<IMJATransition> trs, HashSet<IMJATransition> hs)
            {
                this.Register = rk;
                this.Owner = owner;
                this.Transitions = trs;
                this.Pending = hs;
            }

            public override FSharpMap<CallKey, FSharpList<RetInfo>> Invoke(FSharpMap<CallKey, FSharpList<RetInfo>> acc, IMJATransition t)
            {
                // Only Noop move labels can be calls; every other label passes through with acc
                // unchanged.
                if (!(t.transitionLabel is IMJALabel.MoveL) || !(((IMJALabel.MoveL)t.transitionLabel).item is MoveLabel.NoopL))
                    return acc;
                MoveLabel.NoopL noop = (MoveLabel.NoopL)((IMJALabel.MoveL)t.transitionLabel).item;
                // Calls on other registers and calls made from a state not owned by Second (P) are
                // left alone; the owner lookup throws if the start state has no owner.
                if (!(noop.item2.Item1 is Move.Call) || ((Move.Call)noop.item2.Item1).item1 != this.Register || !this.Owner[t.startState].Equals(Player.Second))
                    return acc;
                Move.Call call = (Move.Call)noop.item2.Item1;
                // Returns are searched from the call's end state, for the same register and
                // method.
                FSharpList<RetInfo> rets = IMJAModule.CollectMatchingReturns(this.Transitions, this.Pending, t.endState, call.item1, call.item2);
                this.Pending.Remove(t);
                // The key records the call whole: source state, fresh names, register, method,
                // arguments, store and target, in the Item1 to Item7 order fromNew reads; a second
                // call with an equal key replaces the returns of the first.
                return acc.Add(new CallKey(t.startState, noop.item1, call.item1, call.item2, call.item3, noop.item2.Item2, t.endState), rets);
            }
        }

        /// <summary>
        /// O's return of the int n from the call in SourceState, then the rest with n bound.
        /// </summary>
        [Serializable]
        internal class NumberExpanderFactory : OptimizedClosures.FSharpFunc<Exploration, int, Exploration>
        {
            public FSharpMap<string, TableDefinition> Definitions;
            public FSharpList<Tuple<string, TypeExpr>> Parameters;
            public FSharpList<Move> Moves;
            public string VarName;
            public string MethodName;
            public Canon Canonical;
            public TypeExpr VarType;
            /// <summary>
            /// ReturnReg is the register of the called object, named in O's return move; Store is
            /// the store that return brings and the continuation starts from.
            /// </summary>
            public int ReturnReg;
            public IMJAState SourceState;
            public RegFile Store;
            public FSharpSet<int> SetRegisters;
            public FSharpSet<int> NoopRegisters;

            internal NumberExpanderFactory(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, string x, string m, Canon c, TypeExpr ty, int rj, IMJAState q1, RegFile store, FSharpSet<int> setRegs, FSharpSet<int> noopRegs)
            {
                this.Definitions = d;
                this.Parameters = g;
                this.Moves = mu;
                this.VarName = x;
                this.MethodName = m;
                this.Canonical = c;
                this.VarType = ty;
                this.ReturnReg = rj;
                this.SourceState = q1;
                this.Store = store;
                this.SetRegisters = setRegs;
                this.NoopRegisters = noopRegs;
            }

            public override Exploration Invoke(Exploration acc, int n)
            {
                // The rest is built with x of VarType bound to n, appended to both the environment
                // and the moves so that each name and its value share a position, starting from
                // the returned store.
                Automaton inner = IMJAModule.fromCanon(this.Definitions, IMJAModule.Append(this.Parameters, new Tuple<string, TypeExpr>(this.VarName, this.VarType)), this.Canonical, IMJAModule.Append(this.Moves, Move.NewValM(Val.NewVNum(n))), this.Store);
                // A P state between O's return and the rest, ranked with Store so the SetL that
                // follows can keep SetRegisters of it.
                IMJAState midState = IMJAModule.newState();
                // O's return names NoopRegisters as fresh and carries Store.
                IMJATransition retTransition = new IMJATransition(this.SourceState, IMJALabel.NewMoveL(MoveLabel.NewNoopL(this.NoopRegisters, new Tuple<Move, RegFile>(Move.NewRet(this.ReturnReg, this.MethodName, Val.NewVNum(n)), this.Store))), midState);
                IMJATransition setTransition = new IMJATransition(midState, IMJALabel.NewSetL(this.SetRegisters), inner.initialState);
                // The middle state goes before acc's states and the inner automaton's after them;
                // the two new transitions come first; the inner finals join acc's, since each
                // returned number gives its own way to finish. Example: folding over 0 and 1 adds
                // two middle states, four transitions and two copies of the rest.
                return new Exploration(Operators.op_Append(FSharpList<IMJAState>.Cons(midState, acc.Item1), inner.states), Map.union(acc.Item2.Add(midState, Player.Second), inner.owner), Map.union(acc.Item3.Add(midState, this.Store), inner.ranks), Operators.op_Append(FSharpList<IMJATransition>.Cons(retTransition, FSharpList<IMJATransition>.Cons(setTransition, FSharpList<IMJATransition>.Empty)), Operators.op_Append(acc.Item4, inner.transitions)), Operators.op_Append(acc.Item5, inner.finalStates));
            }
        }

        [Serializable]
        internal partial class ReachableStateFolder : FSharpFunc<RegFile, Exploration>
        {
            public FSharpMap<string, TableDefinition> Tables;
            public FSharpList<Tuple<string, TypeExpr>> NamedTypes;
            public FSharpList<Move> Moves;
            public RegFile Registers;
            public string Label;
            public string Method;
            public Canon CanonForm;
            public TypeExpr ResultType;
            public int RegisterCount;
            public IMJAState StartState;
            public FSharpList<IMJAState> states;
            public OwnerMap owner;
            public RankMap rank;
            public FSharpList<IMJATransition> trel;
            public FSharpList<IMJAState> final;

            /// <summary>
            /// Keeps the call's context together with the five parts of a running Exploration, to
            /// be extended for each store it is applied to.
            /// </summary>
            internal ReachableStateFolder(FSharpMap<string, TableDefinition> tables, FSharpList<Tuple<string, TypeExpr>> namedTypes, FSharpList<Move> moves, RegFile registers, string label, string method, Canon canonForm, TypeExpr resultType, int registerCount, IMJAState startState, FSharpList<IMJAState> states, OwnerMap owner, RankMap rank, FSharpList<IMJATransition> trel, FSharpList<IMJAState> final)
            {
                Tables = tables;
                NamedTypes = namedTypes;
                Moves = moves;
                Registers = registers;
                Label = label;
                Method = method;
                CanonForm = canonForm;
                ResultType = resultType;
                RegisterCount = registerCount;
                StartState = startState;
                this.states = states;
                this.owner = owner;
                this.rank = rank;
                this.trel = trel;
                this.final = final;
            }
        }

        /// <summary>
        /// O's return of the object in register r, tried with every store O may bring.
        /// </summary>
        internal partial class RegisterExpander
        {
            internal RegisterExpander(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, RegFile s, string x, string m, Canon c, TypeExpr xty, int rj, IMJAState q1, FSharpSet<int> reachable, FSharpList<IMJAState> states, OwnerMap owners, RankMap ranks, FSharpList<IMJATransition> transitions, FSharpList<IMJAState> finalStates)
            {
                this.Definitions = d;
                this.NamedTypes = g;
                this.Moves = mu;
                this.Registers = s;
                this.VarName = x;
                this.MethodName = m;
                this.CanonForm = c;
                this.VarType = xty;
                this.ReturnReg = rj;
                this.SourceState = q1;
                this.Reachable = reachable;
                this.States = states;
                this.Owners = owners;
                this.Ranks = ranks;
                this.Transitions = transitions;
                this.FinalStates = finalStates;
            }

            public override Exploration Invoke(int r)
            {
                // Pairs each register in Reachable with what RegisterTypeMapper2 gives for it over
                // Registers; the same set is passed as both arguments of stores.
                FSharpSet<Tuple<int, string>> ents = SetModule.Map(new RegisterTypeMapper2(this.Registers), this.Reachable);
                // Each store extends the Exploration built so far, starting from the parts given
                // to the constructor; the moves get VReg r and the environment x: VarType,
                // appended in step. fromCall calls this once per register whose type fits, handing
                // the result on to the next register.
                return ListModule.Fold(new PartialRegisterReturnExpansion(this.Definitions, this.Registers, this.MethodName, this.CanonForm, this.ReturnReg, this.SourceState, r, IMJAModule.Append(this.Moves, Move.NewValM(Val.NewVReg(r))), IMJAModule.Append(this.NamedTypes, new Tuple<string, TypeExpr>(this.VarName, this.VarType))), new Exploration(this.States, this.Owners, this.Ranks, this.Transitions, this.FinalStates), StoreModule.stores(this.Definitions, ents, ents));
            }
        }
    }
}
