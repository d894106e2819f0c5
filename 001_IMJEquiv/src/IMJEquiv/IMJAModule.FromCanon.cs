/*
 * Builds the IMJ automaton of a canonical program form by recursion on its shape, carrying the
 * environment g of names and types and the list mu holding each name's value move at the same
 * position, so every binding appends to both. A value gives a two-state automaton in which P plays
 * it, and a dereference with no object gives a stuck P state. Calls, loops and object creation are
 * assembled from sub-automata built per store, whose states, owners, ranks and transitions are
 * merged as Exploration tuples. Fresh Simple states come from one module counter, so sub-automata
 * can be appended without clashing states, and each new object is hidden again through hideObject
 * once its methods are linked in.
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
    using CallKey = Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>;
    using RetInfo = Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>;
    using Worklist = Tuple<FSharpList<IMJAState>, FSharpList<IMJATransition>, FSharpList<IMJATransition>>;

    public static partial class IMJAModule
    {
        /// <summary>
        /// A fresh Simple state; the module's counter never hands out a number twice.
        /// </summary>
        public static IMJAState newState()
        {
            // Incremented before use, so each state is one past the counter's previous value;
            // nothing here resets it, so numbers keep growing across every automaton built.
            stateCount.contents = stateCount.contents + 1;
            return IMJAState.NewSimple(stateCount.contents);
        }

        internal static FSharpSet<int> letterSupp(Move m, RegFile s)
        {
            // + on F# sets is union: the registers named by the move together with those of the
            // store.
            return MoveModule.supp(m) + StoreModule.supp(s);
        }

        /// <summary>
        /// For the store s before an O move and the store s2 it brings: the registers s2 adds
        /// (fresh names of the move) and the registers s2 holds (kept by the following SetL).
        /// </summary>
        internal static Tuple<FSharpSet<int>, FSharpSet<int>> freshAndHeldRegs<T>(FSharpMap<int, T> s, FSharpMap<int, T> s2)
        {
            // Example: s over {1, 2} and s2 over {1, 2, 3} give fresh {3} and held {1, 2, 3}; a
            // register that s2 drops adds nothing, since only additions count as fresh.
            return new Tuple<FSharpSet<int>, FSharpSet<int>>(Map.domain(s2) - Map.domain(s), Map.domain(s2));
        }

        /// <summary>
        /// A loop body run from store s, as a hidden automaton (nothing hidden at the start).
        /// </summary>
        internal static Automaton loopBodyAutomaton(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, Canon c, RegFile s)
        {
            // The empty hidden store means BuildQuotientAutomaton starts with nothing hidden;
            // prune is applied to its result, as in hideObject.
            return prune(BuildQuotientAutomaton(d, fromCanon(d, g, c, mu, s), MapModule.Empty<int, NState>()));
        }

        /// <summary>
        /// What follows a loop that ended in store s: c with x bound to the unit value.
        /// </summary>
        internal static Automaton afterLoopAutomaton(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, FSharpList<Move> mu, string x, Canon c, RegFile s)
        {
            // x gets type Void and the unit value, the result a finished loop gives its binding.
            return fromCanon(d, Append(g, new Tuple<string, TypeExpr>(x, TypeExpr.Void)), c, Append(mu, Move.NewValM(Val.VStar)), s);
        }

        /// <summary>
        /// True when r can be the hidden part of q's store: every entry of r is in q's store.
        /// </summary>
        internal static bool isOutStore(Automaton a, FSharpSet<int> domR, IMJAState q, RegFile r)
        {
            // Throws KeyNotFoundException when q has no store in a.ranks; an empty r passes, since
            // ForAll over an empty map is true.
            return MapModule.ForAll(new StoreEntryFilter(a.ranks[q]), r);
        }

        internal static FSharpOption<FSharpList<IMJATransition>> TryGetPlayerTransitions(Automaton a, IMJAState q)
        {
            // Starts FindPath at q with an empty path and an empty visited set, passing q also as
            // the last argument, and returns its option unchanged.
            return FindPath(a, q, FSharpList<IMJATransition>.Empty, SetModule.Empty<IMJAState>(), q);
        }

        internal static IMJATransition MakeSinkTransition(IMJAState sink, IMJAState q)
        {
            // The label is SetL with the empty register set, moving q to sink.
            return new IMJATransition(q, IMJALabel.NewSetL(SetModule.Empty<int>()), sink);
        }

        internal static FSharpList<T> Append<T>(FSharpList<T> xs, T x)
        {
            // Copies xs to put x last. Order matters: TyEnvModule.index finds a name's position in
            // g and that position is read from mu, so each append to g is matched by one to mu.
            return Operators.op_Append(xs, FSharpList<T>.Cons(x, FSharpList<T>.Empty));
        }

        internal static FSharpList<Automaton> automataOf(FSharpMap<RegFile, Automaton> m)
        {
            // MapModule.ToList yields entries in key order, so the automata come out sorted by
            // their store.
            return ListModule.Map(FuncConvert.FromFunc<Tuple<RegFile, Automaton>, Automaton>(kv => kv.Item2), MapModule.ToList(m));
        }

        internal static Automaton ofExploration(IMJAState q0, RegFile s, Exploration e)
        {
            // The initial ranks are s's registers as a sorted list; the Exploration holds states,
            // owners, ranks, transitions and finals in that order, while Automaton takes them in a
            // different one.
            return new Automaton(e.Item1, e.Item2, q0, e.Item4, SetModule.ToList(Map.domain(s)), e.Item5, e.Item3);
        }

        /// <summary>
        /// P plays the value v with store s and stops: q0 (P) to a final O state.
        /// </summary>
        internal static Automaton valueAutomaton(Val v, RegFile s)
        {
            // q0 belongs to Second (P) and qf to First (O); both keep store s, the move names no
            // fresh registers, and qf is the only final state.
            IMJAState q0 = newState();
            IMJAState qf = newState();
            IMJATransition t = new IMJATransition(q0, IMJALabel.NewMoveL(MoveLabel.NewNoopL(SetModule.Empty<int>(), new Tuple<Move, RegFile>(Move.NewValM(v), s))), qf);
            return ofExploration(q0, s, new Exploration(ListModule.OfSeq(new[] { q0, qf }), MapModule.Empty<IMJAState, Player>().Add(q0, Player.Second).Add(qf, Player.First), MapModule.Empty<IMJAState, RegFile>().Add(q0, s).Add(qf, s), FSharpList<IMJATransition>.Cons(t, FSharpList<IMJATransition>.Empty), FSharpList<IMJAState>.Cons(qf, FSharpList<IMJAState>.Empty)));
        }

        /// <summary>
        /// A run that goes wrong (null dereference): one P state with no move.
        /// </summary>
        internal static Automaton stuckAutomaton(RegFile s)
        {
            IMJAState q0 = newState();
            // No transitions and no final states, so no run through this automaton finishes.
            return ofExploration(q0, s, new Exploration(FSharpList<IMJAState>.Cons(q0, FSharpList<IMJAState>.Empty), MapModule.Empty<IMJAState, Player>().Add(q0, Player.Second), MapModule.Empty<IMJAState, RegFile>().Add(q0, s), FSharpList<IMJATransition>.Empty, FSharpList<IMJAState>.Empty));
        }

        /// <summary>
        /// True for a P value move, the move a body ends with. Other moves into final states (the
        /// returns into the O states of an object the body made) are not results.
        /// </summary>
        internal static bool isValueTrans(IMJATransition t)
        {
            IMJALabel.MoveL l = t.transitionLabel as IMJALabel.MoveL;
            return l != null && l.item is MoveLabel.NoopL && ((MoveLabel.NoopL)l.item).item2.Item1.Tag == 0;
        }

        internal static FSharpList<IMJATransition> nonValueTrans(FSharpList<IMJATransition> ts)
        {
            // Keeps the order of ts.
            return ListModule.Filter(FuncConvert.FromFunc<IMJATransition, bool>(t => !isValueTrans(t)), ts);
        }

        internal static int intOf(Val v)
        {
            // Throws InvalidCastException when the value is not a number, such as a register.
            return ((Val.VNum)v).item;
        }

        internal static RegFile objectStore(FSharpMap<string, TableDefinition> d, RegFile s, int rk, string i)
        {
            FSharpMap<string, Val> fields = MapModule.Empty<string, Val>();
            // Each field of interface i starts at the default value of its type.
            foreach (Tuple<string, TypeExpr> f in StoreModule.fieldsOfTy(d, i))
                fields = fields.Add(f.Item1, ValModule.defaultOfTy(f.Item2));
            // Add replaces any object already in register rk; the callers pick rk one past the
            // largest register in use.
            return s.Add(rk, new NState(i, fields));
        }

        /// <summary>
        /// The IMJ automaton of the canonical form c, run in the environment g (names and types)
        /// with values mu (one value move per name) from the store s.
        /// </summary>
        public static Automaton fromCanon(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, Canon c, FSharpList<Move> mu, RegFile s)
        {
            // Resolves a name against g and mu, the value sitting at the name's position.
            FSharpFunc<string, Val> lookup = new RegisterValueLookup(g, mu);
            // Tag 3 (LetCase) and any tag not listed go to fromLet, whose cast fails for anything
            // that is not a LetCase.
            switch (c.Tag)
            {
                case 0:
                    return valueAutomaton(Val.VNul, s);
                case 1:
                    return valueAutomaton(lookup.Invoke(((Canon.Var)c).item), s);
                case 2:
                    return fromNewR(d, g, (Canon.NewR)c, mu, s);
                case 4:
                    {
                        Canon.IfCase cond = (Canon.IfCase)c;
                        // Only the number 0 selects item3; any other value, non-numbers included,
                        // selects item2. Example: a name bound to 0 runs item3, one bound to 5
                        // runs item2. No state records the choice: the chosen branch's automaton
                        // is the result.
                        return fromCanon(d, g, lookup.Invoke(cond.item1).Equals(Val.NewVNum(0)) ? cond.item3 : cond.item2, mu, s);
                    }
                default:
                    return fromLet(d, g, (Canon.LetCase)c, mu, s, lookup);
            }
        }

        /// <summary>
        /// Works out the bound value v and its type ty, then builds the rest c with x: ty appended
        /// to g and ValM v to mu; calls, loops, object creation and dereferences with no object
        /// return their own automaton instead.
        /// </summary>
        internal static Automaton fromLet(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, Canon.LetCase let, FSharpList<Move> mu, RegFile s, FSharpFunc<string, Val> lookup)
        {
            string x = let.item1;
            CanLet cl = let.item2;
            Canon c = let.item3;
            Val v;
            TypeExpr ty;
            switch (cl.Tag)
            {
                case 0:
                    ty = ((CanLet.NullL)cl).item;
                    v = ValModule.defaultOfTy(ty);
                    break;
                case 1:
                    ty = TypeExpr.Int;
                    v = Val.NewVNum(((CanLet.Num)cl).item);
                    break;
                case 2:
                    ty = TypeExpr.Void;
                    v = Val.VStar;
                    break;
                case 3:
                    ty = TypeExpr.Int;
                    // Example: a bound to 7 and b to 3 give 4; both names must hold numbers or
                    // intOf throws.
                    v = Val.NewVNum(intOf(lookup.Invoke(((CanLet.Minus)cl).item1)) - intOf(lookup.Invoke(((CanLet.Minus)cl).item2)));
                    break;
                case 4:
                    ty = TypeExpr.Int;
                    v = Val.NewVNum(intOf(lookup.Invoke(((CanLet.Plus)cl).item1)) + intOf(lookup.Invoke(((CanLet.Plus)cl).item2)));
                    break;
                case 5:
                    ty = TypeExpr.Int;
                    // Val equality applies to any two values, registers included: 1 when equal, 0
                    // otherwise.
                    v = Val.NewVNum(lookup.Invoke(((CanLet.Equal)cl).item1).Equals(lookup.Invoke(((CanLet.Equal)cl).item2)) ? 1 : 0);
                    break;
                case 6:
                    ty = TypeExpr.Int;
                    // Strictly greater, so 3 > 3 gives 0.
                    v = Val.NewVNum(intOf(lookup.Invoke(((CanLet.Greater)cl).item1)) > intOf(lookup.Invoke(((CanLet.Greater)cl).item2)) ? 1 : 0);
                    break;
                case 7:
                    {
                        CanLet.Assn assn = (CanLet.Assn)cl;
                        // The target's value move is found by its position in g; dereference
                        // yields None when it names no object, and the run gets stuck there.
                        FSharpOption<int> r = dereference(mu[TyEnvModule.index(assn.item1, g)]);
                        if (r == null)
                            return stuckAutomaton(s);
                        NState obj = s[r.Value];
                        // Rebinding s makes the rest start from the updated store; the object's
                        // other fields and the other registers are untouched.
                        s = s.Add(r.Value, new NState(obj.Item1, obj.Item2.Add(assn.item2, lookup.Invoke(assn.item3))));
                        ty = TypeExpr.Void;
                        v = Val.VStar;
                        break;
                    }
                case 8:
                    ty = TypeExpr.NewIface(((CanLet.Cast)cl).item1);
                    // A cast changes only the type recorded in g; the value goes on unchanged.
                    v = lookup.Invoke(((CanLet.Cast)cl).item2);
                    break;
                case 9:
                    return fromCall(d, g, x, (CanLet.Call)cl, c, mu, s, lookup);
                case 10:
                    {
                        CanLet.Field fld = (CanLet.Field)cl;
                        FSharpOption<int> r = dereference(mu[TyEnvModule.index(fld.item1, g)]);
                        if (r == null)
                            return stuckAutomaton(s);
                        // Reads the field from the object's record in s; the lookup throws if the
                        // record has no such field.
                        v = s[r.Value].Item2[fld.item2];
                        // The type comes from the field of that name among the fields of the
                        // object's interface.
                        ty = ListModule.Find(FuncConvert.FromFunc<Tuple<string, TypeExpr>, bool>(f => string.Equals(f.Item1, fld.item2)), StoreModule.fieldsOfTy(d, StoreModule.tyOfReg(s, r.Value))).Item2;
                        break;
                    }
                case 11:
                    return fromWhile(d, g, x, (CanLet.While)cl, c, mu, s);
                default:
                    return fromNew(d, g, x, (CanLet.NewB)cl, c, mu, s);
            }
            // The cases that break out reach here; the rest runs from s, which Assn may have
            // changed.
            return fromCanon(d, Append(g, new Tuple<string, TypeExpr>(x, ty)), c, Append(mu, Move.NewValM(v)), s);
        }

        /// <summary>
        /// P calls method m of the object in y; O answers with every store over the known
        /// registers and every value of m's result type, each followed by the rest c.
        /// </summary>
        internal static Automaton fromCall(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, CanLet.Call call, Canon c, FSharpList<Move> mu, RegFile s, FSharpFunc<string, Val> lookup)
        {
            // The receiver is found positionally like any name; None means a call with no object,
            // and the run gets stuck.
            FSharpOption<int> receiver = dereference(mu[TyEnvModule.index(call.item1, g)]);
            if (receiver == null)
                return stuckAutomaton(s);
            int rj = receiver.Value;
            string m = call.item2;
            // Arguments are looked up in order through the same positional lookup.
            FSharpList<Val> vs = ListModule.Map(new RegisterValueLookup(g, mu), call.item3);
            // The result type comes from m's signature in the receiver's interface;
            // ListModule.Find throws KeyNotFoundException when m is absent.
            TypeExpr xty = ListModule.Find(FuncConvert.FromFunc<Tuple<string, FSharpList<TypeExpr>, TypeExpr>, bool>(t => string.Equals(t.Item1, m)), StoreModule.methodsOfTy(d, StoreModule.tyOfReg(s, rj))).Item3;
            IMJAState q0 = newState();
            IMJAState q1 = newState();
            // P's call names no fresh registers and carries the current store.
            IMJATransition callT = new IMJATransition(q0, IMJALabel.NewMoveL(MoveLabel.NewNoopL(SetModule.Empty<int>(), new Tuple<Move, RegFile>(Move.NewCall(rj, m, vs), s))), q1);
            // The exploration starts with q0 (P, Second) and q1 (O, First) at store s, the call as
            // the only transition, and no finals; finals come only from the continuations that O's
            // answers lead to.
            Exploration acc = new Exploration(ListModule.OfSeq(new[] { q0, q1 }), MapModule.Empty<IMJAState, Player>().Add(q0, Player.Second).Add(q1, Player.First), MapModule.Empty<IMJAState, RegFile>().Add(q0, s).Add(q1, s), FSharpList<IMJATransition>.Cons(callT, FSharpList<IMJATransition>.Empty), FSharpList<IMJAState>.Empty);
            FSharpSet<int> regs = Map.domain(s);
            // Each known register paired by RegisterTypeMapper with its type; the same set serves
            // as both arguments of stores.
            FSharpSet<Tuple<int, string>> ents = SetModule.Map(new RegisterTypeMapper(s), regs);
            // Void results fold PartialStateExpansion over the stores, Int results
            // ReachabilityCurry, and interface results expand register by register below; each
            // step extends acc.
            if (xty.IsVoid)
                acc = ListModule.Fold(new PartialStateExpansion(d, g, mu, s, x, m, c, xty, rj, q1), acc, StoreModule.stores(d, ents, ents));
            else if (xty.IsInt)
                acc = ListModule.Fold(new ReachabilityCurry(d, g, mu, s, x, m, c, xty, rj, q1), acc, StoreModule.stores(d, ents, ents));
            else
            {
                // Only a register whose type is a subtype of the result interface can be returned;
                // each expansion continues from the acc the previous one left. With no fitting
                // register the automaton stops after the call with no final state.
                foreach (int r in regs)
                    if (StoreModule.isSubTy(d, StoreModule.tyOfReg(s, r), ((TypeExpr.Iface)xty).item))
                        acc = new RegisterExpander(d, g, mu, s, x, m, c, xty, rj, q1, regs, acc.Item1, acc.Item2, acc.Item3, acc.Item4, acc.Item5).Invoke(r);
            }
            // q0 is initial, and the initial ranks are the registers of s.
            return ofExploration(q0, s, acc);
        }

        /// <summary>
        /// let x = while y do body in c: while the "_val" field of y's object is not 0 the body
        /// runs again from the store it ended in (trimmed to what the environment reaches); then c.
        /// </summary>
        internal static Automaton fromWhile(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, CanLet.While loop, Canon c, FSharpList<Move> mu, RegFile s)
        {
            // The loop variable must name an object holding the condition; otherwise the run is
            // stuck.
            FSharpOption<int> cell = dereference(mu[TyEnvModule.index(loop.item1, g)]);
            if (cell == null)
                return stuckAutomaton(s);
            int a = cell.Value;
            // A cell already at 0 skips the body: the result is the rest run from s.
            if (s[a].Item2["_val"].Equals(Val.NewVNum(0)))
                return afterLoopAutomaton(d, g, mu, x, c, s);
            // Every register the values in mu name; each end store is trimmed to it, so that end
            // stores which trim alike share one body automaton.
            FSharpSet<int> z0 = SetModule.UnionMany(ListModule.Map(FuncConvert.FromFunc<Move, FSharpSet<int>>(MoveModule.supp), mu));
            // c1s maps a start store to the body run from it, c2s an end store to what follows the
            // loop. The first body is keyed by s itself, untrimmed.
            FSharpMap<RegFile, Automaton> c1s = MapModule.Empty<RegFile, Automaton>().Add(s, loopBodyAutomaton(d, g, mu, loop.item2, s));
            FSharpMap<RegFile, Automaton> c2s = MapModule.Empty<RegFile, Automaton>();
            // A ref cell that AddPairTransition extends with the transitions linking body ends to
            // the next automaton.
            FSharpRef<FSharpList<IMJATransition>> newC1sTrans = new FSharpRef<FSharpList<IMJATransition>>(FSharpList<IMJATransition>.Empty);
            // A store is enqueued only when its body is first scheduled, so the loop ends once no
            // body end yields a store not seen before.
            Queue<RegFile> todo = new Queue<RegFile>();
            todo.Enqueue(s);
            while (todo.Count > 0)
            {
                // An enqueued store joins c1s at the end of the iteration that enqueued it, before
                // it is dequeued, so this lookup finds it.
                Automaton body = c1s[todo.Dequeue()];
                List<Tuple<IMJATransition, RegFile>> ends = new List<Tuple<IMJATransition, RegFile>>();
                FSharpSet<RegFile> new1 = SetModule.Empty<RegFile>(), new2 = SetModule.Empty<RegFile>();
                // Only value moves into Hiding states count as body ends; the other transitions
                // TransitionTargetFilter keeps are skipped.
                foreach (IMJATransition t in ListModule.Filter(new TransitionTargetFilter(body), body.transitions))
                {
                    if (!(t.transitionLabel is IMJALabel.MoveL) || !(((IMJALabel.MoveL)t.transitionLabel).item is MoveLabel.NoopL) || !(t.endState is IMJAState.Hiding) || !isValueTrans(t))
                        continue;
                    // The full end store joins the move's store with the hidden part kept in the
                    // Hiding target state.
                    RegFile end = Map.union(((MoveLabel.NoopL)((IMJALabel.MoveL)t.transitionLabel).item).item2.Item2, ((IMJAState.Hiding)t.endState).item2);
                    RegFile next = StoreModule.trim(end, z0);
                    ends.Add(new Tuple<IMJATransition, RegFile>(t, end));
                    // The condition is read from the untrimmed end store. Example: _val 0
                    // schedules the rest from next unless c2s has it already; _val 1 schedules
                    // another body from next unless one exists or is already queued.
                    if (end[a].Item2["_val"].Equals(Val.NewVNum(0)))
                        new2 = c2s.ContainsKey(next) ? new2 : new2.Add(next);
                    else if (!c1s.ContainsKey(next) && !new1.Contains(next))
                    {
                        new1 = new1.Add(next);
                        todo.Enqueue(next);
                    }
                }
                // Bodies and continuations are built only after the scan, so AddPairTransition
                // below sees an automaton for every end of this body.
                c1s = SetModule.Fold(new AutomatonCollector(d, g, mu, loop.item2), c1s, new1);
                c2s = SetModule.Fold(new AutomatonCollectorByName(d, g, mu, x, c), c2s, new2);
                foreach (Tuple<IMJATransition, RegFile> e in ends)
                {
                    MoveLabel.NoopL lbl = (MoveLabel.NoopL)((IMJALabel.MoveL)e.Item1.transitionLabel).item;
                    AddPairTransition(e.Item2, a, z0, c1s, c2s, newC1sTrans, e.Item1, lbl.item1, lbl.item2.Item2, e.Item1.startState, null);
                }
            }
            // Loop bodies keep their transitions but those into their final states, which the
            // pair transitions replace; what follows the loop keeps everything.
            Tuple<FSharpList<IMJAState>, FSharpList<IMJATransition>, FSharpList<IMJATransition>> bodies = ListModule.Fold(new PartitionCurry(), new Tuple<FSharpList<IMJAState>, FSharpList<IMJATransition>, FSharpList<IMJATransition>>(FSharpList<IMJAState>.Empty, FSharpList<IMJATransition>.Empty, FSharpList<IMJATransition>.Empty), automataOf(c1s));
            FSharpList<IMJAState> states = bodies.Item1;
            // Value moves into body finals are dropped; the pair transitions take their place.
            FSharpList<IMJATransition> trel = Operators.op_Append(Operators.op_Append(bodies.Item2, nonValueTrans(bodies.Item3)), newC1sTrans.contents);
            // Only the continuations add final states: a run can finish only after the loop has
            // ended.
            FSharpList<IMJAState> final = FSharpList<IMJAState>.Empty;
            foreach (Automaton after in automataOf(c2s))
            {
                states = Operators.op_Append(states, after.states);
                trel = Operators.op_Append(trel, after.transitions);
                final = Operators.op_Append(final, after.finalStates);
            }
            // Owners and ranks are merged over the bodies first, then over the continuations.
            OwnerMap owner = MapModule.Fold(new MergeOwnerMaps(), MapModule.Fold(new MergeOwners(), MapModule.Empty<IMJAState, Player>(), c1s), c2s);
            RankMap rank = MapModule.Fold(new MergeRankMaps(), MapModule.Fold(new MergeRanks(), MapModule.Empty<IMJAState, RegFile>(), c1s), c2s);
            // The run starts in the first body, the one keyed by s.
            return ofExploration(c1s[s].initialState, s, new Exploration(states, owner, rank, trel, final));
        }

        /// <summary>
        /// let x = new self:i { ms } in c: the object gets a fresh register, P's own calls of its
        /// methods in c run the method bodies in place, and the object stays hidden until a P
        /// move names it.
        /// </summary>
        internal static Automaton fromNew(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, CanLet.NewB nb, Canon c, FSharpList<Move> mu, RegFile s)
        {
            string self = nb.item1, i = nb.item2;
            FSharpList<CanMeth> ms = nb.item3;
            // One past the largest register, with 0 added so an empty store gives 1: registers {1,
            // 3} give 4.
            int rk = SetModule.MaxElement(Map.domain(s).Add(0)) + 1;
            // s is extended with the new object, every field at its default.
            RegFile s2 = objectStore(d, s, rk, i);
            FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths = StoreModule.methodsOfTy(d, i);
            // The rest runs with x bound to the new register, so P's uses of x show up as moves on
            // rk.
            Automaton a = fromCanon(d, Append(g, new Tuple<string, TypeExpr>(x, TypeExpr.NewIface(i))), c, Append(mu, Move.NewValM(Val.NewVReg(rk))), s2);
            // Built for every (arguments, store) over s2's registers before c's calls are looked
            // at.
            Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> cPhis = methodBodies(d, g, self, rk, i, mu, s2, tyMths, ms);
            // Files P's calls on rk with their matching O returns; Item2 is the transition list
            // the result starts from.
            Tuple<FSharpMap<CallKey, FSharpList<RetInfo>>, FSharpList<IMJATransition>> calls = partitionCallRets(rk, a.owner, a.transitions);
            FSharpList<IMJAState> states = a.states;
            OwnerMap owner = a.owner;
            RankMap rank = a.ranks;
            FSharpList<IMJATransition> trel = calls.Item2;
            foreach (KeyValuePair<CallKey, FSharpList<RetInfo>> call in calls.Item1)
            {
                CallKey k = call.Key;
                Automaton body;
                // A call whose arguments and store are not among the precomputed pairs gets its
                // body built here, for the method of that name.
                if (!cPhis.TryGetValue(new Tuple<string, FSharpList<Val>, RegFile>(k.Item4, k.Item5, k.Item6), out body))
                    body = AddInterfaceCall(d, g, self, rk, i, mu, tyMths, k.Item5, k.Item6, ListModule.Find(FuncConvert.FromFunc<CanMeth, bool>(mth => string.Equals(mth.methodName, k.Item4)), ms));
                states = Operators.op_Append(states, body.states);
                owner = Map.union(owner, body.owner);
                rank = Map.union(rank, body.ranks);
                // The call move is replaced by a SetL keeping the call store's registers into the
                // body's start; of the body's own transitions, those NonMatchingTransitionFilter
                // keeps stay, together with the non-value ones among those
                // FinalTransitionPredicate picks.
                trel = Operators.op_Append(FSharpList<IMJATransition>.Cons(new IMJATransition(k.Item1, IMJALabel.NewSetL(Map.domain(k.Item6)), body.initialState), trel), Operators.op_Append(ListModule.Filter(new NonMatchingTransitionFilter(body), body.transitions), nonValueTrans(ListModule.Filter(new FinalTransitionPredicate(body), body.transitions))));
                // The method's answer goes on where O's return with the same value and store went.
                foreach (IMJATransition t in ListModule.Filter(new FinalTransitionPredicate(body), body.transitions))
                {
                    if (!isValueTrans(t))
                        continue;
                    Tuple<Move, RegFile> letter = letterOfTLabel(((IMJALabel.MoveL)t.transitionLabel).item);
                    // A body result links to every recorded return with the same value and store;
                    // a result that no O return matches leads nowhere.
                    foreach (RetInfo ret in call.Value)
                        if (ret.Item2.Equals(MoveModule.toValue(letter.Item1)) && ret.Item3.Equals(letter.Item2))
                            trel = FSharpList<IMJATransition>.Cons(new IMJATransition(t.startState, IMJALabel.NewSetL(Map.domain(letter.Item2)), ret.Item4), trel);
                }
            }
            // The final states are a's; hideObject then hides rk as a's initial state holds it.
            return hideObject(d, new Automaton(states, owner, a.initialState, trel, a.initialRanks, a.finalStates, rank), rk);
        }

        /// <summary>
        /// new self:i { ms } as the result: P plays the object's fresh register and stops in an O
        /// state, one per store. From each O state O may call every method of the object with
        /// every arguments and store over the known registers; the method body runs, and its value
        /// goes back as P's return into the O state for the store the body ended in.
        /// </summary>
        internal static Automaton fromNewR(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, Canon.NewR nr, FSharpList<Move> mu, RegFile s)
        {
            string self = nr.item2, i = nr.item3;
            // Same register choice as in fromNew: registers {1, 3} give 4.
            int rk = SetModule.MaxElement(Map.domain(s).Add(0)) + 1;
            RegFile s2 = objectStore(d, s, rk, i);
            // P's first move plays the new register; its final O state is where O may start
            // calling methods.
            Automaton a = valueAutomaton(Val.NewVReg(rk), s2);
            Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> cPhis = methodBodies(d, g, self, rk, i, mu, s2, StoreModule.methodsOfTy(d, i), nr.item4);
            // Bodies keep their transitions but those into their final states, which P's returns replace.
            Worklist bodies = ListModule.Fold(new PartitionCurry(), new Worklist(a.states, a.transitions, FSharpList<IMJATransition>.Empty), ListModule.OfSeq(cPhis.Values));
            FSharpList<IMJAState> states = bodies.Item1;
            // Value moves into body finals are dropped; the P returns built below take their
            // place.
            FSharpList<IMJATransition> trel = Operators.op_Append(bodies.Item2, nonValueTrans(bodies.Item3));
            OwnerMap owner = a.owner;
            RankMap rank = a.ranks;
            // Owners and ranks of every body join those of a.
            foreach (Automaton body in cPhis.Values)
            {
                owner = Map.union(owner, body.owner);
                rank = Map.union(rank, body.ranks);
            }
            // One O state per store the object can be left in: s2 maps to a's final state, and
            // each body's end store gets a new O state when not yet present.
            Dictionary<RegFile, IMJAState> stateByStore = new Dictionary<RegFile, IMJAState>();
            stateByStore.Add(s2, a.finalStates.Head);
            // rank[q] is the store the body ended in; two bodies ending in the same store share
            // one O state.
            foreach (IMJAState q in ListModule.Fold(new CollectTargetStates(), SetModule.Empty<IMJAState>(), ListModule.Filter(FuncConvert.FromFunc<IMJATransition, bool>(isValueTrans), bodies.Item3)))
                if (!stateByStore.ContainsKey(rank[q]))
                {
                    IMJAState qo = newState();
                    stateByStore.Add(rank[q], qo);
                    states = FSharpList<IMJAState>.Cons(qo, states);
                    owner = owner.Add(qo, Player.First);
                    rank = rank.Add(qo, rank[q]);
                }
            // O's call goes, as O's returns do, through a P state that keeps the call's store.
            foreach (KeyValuePair<RegFile, IMJAState> o in stateByStore)
                foreach (KeyValuePair<Tuple<string, FSharpList<Val>, RegFile>, Automaton> call in cPhis)
                {
                    // Fresh names are the registers the call's store adds to the O state's store,
                    // held names all registers of the call's store. Example: O store over {1, 2},
                    // call store over {1, 2, 3} give {3} and {1, 2, 3}.
                    Tuple<FSharpSet<int>, FSharpSet<int>> regs = freshAndHeldRegs(o.Key, call.Key.Item3);
                    IMJAState mid = newState();
                    states = FSharpList<IMJAState>.Cons(mid, states);
                    owner = owner.Add(mid, Player.Second);
                    rank = rank.Add(mid, call.Key.Item3);
                    // From every O state, those reached by a return included, O may call each
                    // recorded (method, arguments, store); a SetL then enters that body's start.
                    trel = FSharpList<IMJATransition>.Cons(new IMJATransition(o.Value, IMJALabel.NewMoveL(MoveLabel.NewNoopL(regs.Item1, new Tuple<Move, RegFile>(Move.NewCall(rk, call.Key.Item1, call.Key.Item2), call.Key.Item3))), mid),
                        FSharpList<IMJATransition>.Cons(new IMJATransition(mid, IMJALabel.NewSetL(regs.Item2), call.Value.initialState), trel));
                }
            // Maps an end store to its O state.
            FSharpFunc<RegFile, IMJAState> oState = new StateLookup(stateByStore);
            foreach (KeyValuePair<Tuple<string, FSharpList<Val>, RegFile>, Automaton> call in cPhis)
                foreach (IMJATransition t in ListModule.Filter(new FinalTransitionPredicate(call.Value), call.Value.transitions))
                {
                    if (!isValueTrans(t))
                        continue;
                    MoveLabel.NoopL answer = (MoveLabel.NoopL)((IMJALabel.MoveL)t.transitionLabel).item;
                    // P's return of the body's result on rk for that method, keeping the body's
                    // fresh names and store.
                    Move ret = Move.NewRet(rk, call.Key.Item1, MoveModule.toValue(answer.item2.Item1));
                    // The target is the O state for the store the body's final state is ranked
                    // with, so O can call again from there.
                    trel = FSharpList<IMJATransition>.Cons(new IMJATransition(t.startState, IMJALabel.NewMoveL(MoveLabel.NewNoopL(answer.item1, new Tuple<Move, RegFile>(ret, answer.item2.Item2))), oState.Invoke(rank[t.endState])), trel);
                }
            // Every O state is final, so a run may stop after any completed call; the initial
            // ranks are s2's registers, the new object included.
            return hideObject(d, ofExploration(a.initialState, s2, new Exploration(states, owner, rank, trel, ListModule.OfSeq(stateByStore.Values))), rk);
        }

        /// <summary>
        /// The body automaton of each method of the object in rk, for every (arguments, store)
        /// over the registers of s2.
        /// </summary>
        internal static Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> methodBodies(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string self, int rk, string i, FSharpList<Move> mu, RegFile s2, FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths, FSharpList<CanMeth> ms)
        {
            Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton> cPhis = new Dictionary<Tuple<string, FSharpList<Val>, RegFile>, Automaton>();
            // Each register of s2 paired with its type; MethodHandler gets the set twice and fills
            // cPhis for every method in ms.
            FSharpSet<Tuple<int, string>> known = SetModule.Map(new RegisterTypeMapper(s2), Map.domain(s2));
            ListModule.Iterate(new MethodHandler(d, g, self, rk, i, mu, known, tyMths, known, cPhis), ms);
            return cPhis;
        }

        /// <summary>
        /// Hides the new object in register rk (as the initial state holds it) and keeps what is
        /// reachable.
        /// </summary>
        internal static Automaton hideObject(FSharpMap<string, TableDefinition> d, Automaton a, int rk)
        {
            // Only rk is hidden: the initial state's store restricted to {rk}; the lookup throws
            // if the initial state has no rank.
            RegFile r0 = Map.restrict(a.ranks[a.initialState], SetModule.Singleton(rk));
            // BuildQuotientAutomaton starts from this hidden part, and prune is applied to its
            // result.
            return prune(BuildQuotientAutomaton(d, a, r0));
        }
    }
}
