/*
 * Builds a quotient automaton by exploring register maps reachable from a starting map and pairing
 * each state of a source automaton with each reached map. The file also pulls return transitions
 * out of transition lists, turns a move into an optional register, and builds the automaton for an
 * interface method call. ExploreFrontier repeatedly folds FrontierStep over the current frontier
 * until no new maps are produced. BuildQuotientAutomaton then folds OwnerMapper, HidingStateFilter
 * and StateCollector over every (state, map) pair to get owners, return associations and collected
 * states. The call helpers find the method's signature in tyMths by matching on mth before
 * building anything.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
  public static partial class IMJAModule
  {
    /// <summary>
    /// Works to a fixed point: each pass folds FrontierStep over the frontier, starting from the
    /// current transitions and reached maps and an empty next frontier, and the loop stops only
    /// when a pass yields an empty frontier. The returned third item is therefore always empty.
    /// </summary>
    internal static Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> ExploreFrontier(Automaton a, FSharpSet<IMJATransition> ts, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rs, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> frontier){
      while (true) {
        if (SetModule.IsEmpty<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(frontier)) {
          return new Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(ts, rs, frontier);
        };
        // The step is built from rs as it stood at the start of this pass, not as it grows during
        // the fold.
        FSharpFunc<Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>>> func = new FrontierStep(a, rs);
        // The fold's state threads (transitions, reached maps, next frontier), so what one
        // frontier map adds is already in the accumulator when the next map is folded.
        Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> tuple = SetModule.Fold<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>>(func, new Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(ts, rs, SetModule.Empty<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>()), frontier);
        frontier = tuple.Item3;
        rs = tuple.Item2;
        ts = tuple.Item1;
      }
    }
    
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static Automaton BuildQuotientAutomaton(FSharpMap<string, TableDefinition> d, Automaton a, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> r0){
      // The initial state of the result wraps a's a.initialState together with r0.
      IMJAState b = IMJAState.NewHiding(a.initialState, r0);
      // r0 seeds both the reached set and the frontier, so exploration starts from it and it is
      // always among the reached maps.
      Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> tuple = IMJAModule.ExploreFrontier(a, SetModule.Empty<IMJATransition>(), SetModule.Singleton<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(r0), SetModule.Singleton<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(r0));
      FSharpSet<IMJATransition> item = tuple.Item1;
      FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2 = tuple.Item2;
      // Every state of a is paired with every reached map. For example, 3 states and 2 reached
      // maps give 6 pairs for the folds below.
      FSharpSet<Tuple<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> s = Set.product<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(new FSharpSet<IMJAState>(Enumerable.AsEnumerable<IMJAState>(a.states)), item2);
      FSharpMap<IMJAState, Player> owner = SetModule.Fold<Tuple<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpMap<IMJAState, Player>>(new OwnerMapper(a), MapModule.Empty<IMJAState, Player>(), s);
      FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> retAssoc = SetModule.Fold<Tuple<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(new HidingStateFilter(a), MapModule.Empty<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(), s);
      FSharpList<IMJAState> aex = SetModule.Fold<Tuple<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>, FSharpList<IMJAState>>(new StateCollector(a), FSharpList<IMJAState>.Empty, s);
      // The result's state list is the key set of owner, so only pairs that OwnerMapper adds
      // become states.
      FSharpList<IMJAState> domainList = Map.domainList<IMJAState, Player>(owner);
      // Registers present in r0 are removed from a.initialRanks. For example, a.initialRanks {0,1,2} with r0 over
      // {1} leaves {0,2}.
      return new Automaton(domainList, owner, b, SetModule.ToList<IMJATransition>(item), SetModule.ToList<int>(new FSharpSet<int>(Enumerable.AsEnumerable<int>(a.initialRanks)) - Map.domain<int, Tuple<string, FSharpMap<string, Val>>>(r0)), aex, retAssoc);
    }
    
    /// <summary>
    /// Yields a result only for a MoveL label holding a NoopL whose move is a return on register ri
    /// for method mth, leaving state a. The result holds the NoopL's int set, the returned value,
    /// the NoopL's register map and the target state. Any other transition yields null, which is
    /// F#'s None.
    /// </summary>
    internal static FSharpOption<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>> TryMatchReturn(IMJAState a, int ri, string mth, IMJATransition tr){
      IMJALabel aea = tr.transitionLabel;
      if (aea is IMJALabel.MoveL) {
        MoveLabel item = ((IMJALabel.MoveL)aea).item;
        if (item is MoveLabel.NoopL) {
          MoveLabel.NoopL noop = (MoveLabel.NoopL)item;
          // The cast on the next line relies on tag 2 being the RetMove case.
          if (noop.item2.Item1.Tag == 2) {
            Move.RetMove ret = (Move.RetMove)noop.item2.Item1;
            // States are compared with F#'s generic structural equality.
            if (ret.item1 == ri && string.Equals(ret.item2, mth) && tr.startState.Equals(a, LanguagePrimitives.GenericEqualityComparer)) {
              return FSharpOption<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>.Some(new Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>(noop.item1, ret.item3, noop.item2.Item2, tr.endState));
            };
          };
        };
      };
      return null;
    }
    
    /// <summary>
    /// Folds ReturnMatcher over trs from an empty list, passing it the shared set hs and the target
    /// a, ri and mth.
    /// </summary>
    internal static FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>> CollectMatchingReturns(FSharpList<IMJATransition> trs, System.Collections.Generic.HashSet<IMJATransition> hs, IMJAState a, int ri, string mth){
      return ListModule.Fold<IMJATransition, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>(new ReturnMatcher(hs, a, ri, mth), FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>.Empty, trs);
    }
    
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    internal static Tuple<FSharpMap<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>, FSharpList<IMJATransition>> partitionCallRets(int rk, FSharpMap<IMJAState, Player> owner, FSharpList<IMJATransition> trs){
      // The set drops duplicate transitions in trs. CallRetPartitioner is given it, so it is
      // shared state for the fold below.
      System.Collections.Generic.HashSet<IMJATransition> hs = new System.Collections.Generic.HashSet<IMJATransition>(trs);
      FSharpFunc<FSharpMap<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>, FSharpFunc<IMJATransition, FSharpMap<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>>> func = new CallRetPartitioner(rk, owner, trs, hs);
      // The second item is read from hs only after the fold over trs has run, so it shows hs as
      // the partitioner left it. Its order follows the HashSet's enumeration, not the order of
      // trs.
      return new Tuple<FSharpMap<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>, FSharpList<IMJATransition>>(ListModule.Fold<IMJATransition, FSharpMap<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>>(func, MapModule.Empty<Tuple<IMJAState, FSharpSet<int>, int, string, FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>, FSharpList<Tuple<FSharpSet<int>, Val, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, IMJAState>>>(), trs), SeqModule.ToList<IMJATransition>(hs));
    }
    
    /// <summary>
    /// Only a ValM move whose value has tag 3 (a VReg) gives Some register, and tag 2 gives None.
    /// Every other move or value throws.
    /// </summary>
    internal static FSharpOption<int> dereference(Move m){
      if (0 == m.Tag) {
        Val item = ((Move.ValM)m).item;
        switch (item.Tag)
        {
          case 2:
            return null;
          case 3:
            {
              int item2 = ((Val.VReg)item).item;
              return FSharpOption<int>.Some(item2);
            }
        }
      };
      throw new Exception("Expected assignment variable to be a register or null.");
    }
    
    internal static FSharpList<Tuple<FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> ExpandCallStores(FSharpMap<string, TableDefinition> d, FSharpSet<Tuple<int, string>> a, FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths, FSharpSet<Tuple<int, string>> unionOfStores, CanMeth mth){
      // One mutable counter is passed to FieldAdder for the whole fold over the parameter types.
      FSharpRef<int> node = new FSharpRef<int>(0);
      // ListModule.Find throws KeyNotFoundException when no entry in tyMths matches mth.
      Tuple<string, FSharpList<TypeExpr>, TypeExpr> tuple = ListModule.Find<Tuple<string, FSharpList<TypeExpr>, TypeExpr>>(new MethodFinder(mth), tyMths);
      // Folds the method's parameter types into one field map, starting from an empty map.
      FSharpMap<string, IDefinition> item = ListModule.Fold<TypeExpr, FSharpMap<string, IDefinition>>(new FieldAdder(node), MapModule.Empty<string, IDefinition>(), tuple.Item2);
      TableDefinition iTblDfn = TableDefinition.NewEqn(item);
      // The parameter fields become a table named "__fake" added to d. The pair (-1, "__fake")
      // added to a below makes stores enumerate that table too.
      FSharpMap<string, TableDefinition> d2 = d.Add("__fake", iTblDfn);
      // RegisterPopper turns each store from StoreModule.stores into a pair of a value list and
      // the remaining register map.
      return ListModule.Map<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, Tuple<FSharpList<Val>, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(new RegisterPopper(), StoreModule.stores(d2, unionOfStores, SetModule.Add<Tuple<int, string>>(new Tuple<int, string>(-1, "__fake"), a)));
    }
    
    /// <summary>
    /// Relies on the same signature lookup as ExpandCallStores, so it throws when no entry in
    /// tyMths matches mth.
    /// </summary>
    internal static Automaton AddInterfaceCall(FSharpMap<string, TableDefinition> d, FSharpList<Tuple<string, TypeExpr>> g, string x, int rk, string i, FSharpList<Move> mu, FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> tyMths, FSharpList<Val> l, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> st, CanMeth mth){
      Tuple<string, FSharpList<TypeExpr>, TypeExpr> tuple = ListModule.Find<Tuple<string, FSharpList<TypeExpr>, TypeExpr>>(new MethodFinder(mth), tyMths);
      FSharpList<TypeExpr> item2 = tuple.Item2;
      // The move sequence is mu, then register rk as a value move, then each argument in l wrapped
      // as a move. For example, mu [m1] with rk 4 and two arguments gives [m1; VReg 4; a1; a2].
      FSharpList<Move> alpha = Microsoft.FSharp.Core.Operators.op_Append<Move>(mu, FSharpList<Move>.Cons(Move.NewValM(Val.NewVReg(rk)), ListModule.Map<Val, Move>(new ValueMoveWrapper(), l)));
      // The context is g extended with x of interface type i, followed by the method's type
      // variables paired with its parameter types. Map2 throws if mth.vars and those types
      // differ in length.
      return IMJAModule.fromCanon(d, Microsoft.FSharp.Core.Operators.op_Append<Tuple<string, TypeExpr>>(g, FSharpList<Tuple<string, TypeExpr>>.Cons(new Tuple<string, TypeExpr>(x, TypeExpr.NewIface(i)), ListModule.Map2<string, TypeExpr, Tuple<string, TypeExpr>>(new NameTypePairFactory(), mth.vars, item2))), mth.bodyCanon, alpha, st);
    }
  }
}
