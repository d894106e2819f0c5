/*
 * Translates a RegisterAutomaton into a PushdownRegSystem whose control states and stack symbols
 * are plain integers. BuildFpdrs walks the automaton's transition list and expands each labelled
 * transition into a chain of single-operation transitions, through pathList or directly. SpanState
 * numbers and IMJAState numbers are handed out lazily by the two Number helpers, each with its own
 * counter and table. These counters are also shared with the intermediate states that BuildFpdrs
 * and pathList create, so every number allocated for one state kind is distinct.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using RegSat;

namespace IMJEquiv {

public static partial class Serialise {
  /// <summary>
  /// Memoised numbering: a state's first lookup bumps the shared counter and records it, so numbers
  /// start at 1 and a repeated state gets its earlier number back. A null option from tryFind is
  /// F#'s None.
  /// </summary>
  internal static int NumberSpanState(FSharpRef<int> sNum, Dictionary<SpanState, int> sTbl, SpanState q) {
    FSharpOption<int> v = HashMap.tryFind(q, sTbl);
    if (v == null) {
      sNum.contents += 1;
      sTbl[q] = sNum.contents;
      return sNum.contents;
    }
    return v.Value;
  }
  /// <summary>
  /// Same scheme as NumberSpanState but for stack symbols, with a separate counter, so IMJAState
  /// numbers also start at 1 independently of span state numbers.
  /// </summary>
  internal static int NumberImjaState(FSharpRef<int> tNum, Dictionary<IMJAState, int> tTbl, IMJAState q) {
    FSharpOption<int> v = HashMap.tryFind(q, tTbl);
    if (v == null) {
      tNum.contents += 1;
      tTbl[q] = tNum.contents;
      return tNum.contents;
    }
    return v.Value;
  }
  public static Tuple<PushdownRegSystem,int,FSharpList<int>> BuildFpdrs(RegisterAutomaton p) {
    FSharpRef<int> sNum = new FSharpRef<int>(0);
    var sTbl = new Dictionary<SpanState, int>();
    // Wraps the numbering as an F# function for ListModule.Map over the final states further down.
    FSharpFunc<SpanState,int> sNumFunc = FSharpFunc<SpanState,int>.FromConverter(q => NumberSpanState(sNum,sTbl,q));
    FSharpRef<int> tNum = new FSharpRef<int>(0);
    var tTbl = new Dictionary<IMJAState, int>();

    // Lazy iterator: no state is numbered until SeqModule.ToList forces it, so the order of
    // numbering follows the transition list order.
    IEnumerable<Trans<int,StackOperation>> enumTrans() {
      foreach (Tuple<SpanState,TLabel,SpanState> transition in p.transitionList) {
        TLabel tl = transition.Item2;
        SpanState q2 = transition.Item3;
        SpanState q1 = transition.Item1;
        // Source and target are numbered before any intermediate state of this transition is
        // allocated.
        int s1 = NumberSpanState(sNum,sTbl,q1);
        int s2 = NumberSpanState(sNum,sTbl,q2);
        switch (tl) {
          case TLabel.CutLabel cut: {
            var xs = cut.Item;
            // Erases every register not kept by the cut, e.g. registerCount 3 with xs {2} erases
            // registers 1 and 3, in the set's ascending order.
            var erasees = new FSharpSet<int>(Operators.OperatorIntrinsics.RangeInt32(1,1,p.registerCount))-xs;
            foreach (var t in pathList(sNum,s1,FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewErase),SetModule.ToList(erasees),s2))
              yield return t;
            break;
          }
          case TLabel.Noop noop: {
            var xs = noop.Item;
            // The owner decides the kind of freshness: Player.Second gives global fresh
            // operations, any other owner gives local ones.
            var fre = q1.owner.Equals(Player.Second) ? FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewGFresh) : FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewLFresh);
            foreach (var t in pathList(sNum,s1,fre,SetModule.ToList(xs),s2))
              yield return t;
            break;
          }
          case TLabel.Push push: {
            var xs = push.Item1;
            var ys1 = push.Item2.Item2;
            var ys2 = push.Item3.Item2;
            var c1 = push.Item2.Item1;
            var c2 = push.Item3.Item1;
            var fre = q1.owner.Equals(Player.Second) ? FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewGFresh) : FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewLFresh);
            // Intermediate states come straight from the shared counter and are never put in sTbl,
            // so they cannot clash with a numbered SpanState.
            var mid1 = ++sNum.contents;
            var mid2 = ++sNum.contents;
            var t1 = NumberImjaState(tNum,tTbl,c1);
            var t2 = NumberImjaState(tNum,tTbl,c2);
            // The chain runs s1, then fresh registers xs, then mid1, push c1 with ys1, then mid2,
            // push c2 with ys2, and ends at s2.
            var freTrans = pathList(sNum,s1,fre,SetModule.ToList(xs),mid1);
            var pushTrans1 = pathList(sNum,mid1,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPush(t1,i)),SetModule.ToList(ys1),mid2);
            var pushTrans2 = pathList(sNum,mid2,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPush(t2,i)),SetModule.ToList(ys2),s2);
            foreach (var t in ListModule.Append(freTrans,ListModule.Append(pushTrans1,pushTrans2)))
              yield return t;
            break;
          }
          // Single-symbol variant of Push: fresh registers, one intermediate state, then one push
          // chain.
          case TLabel.Push1 push1: {
            var xs = push1.Item1;
            var ys = push1.Item2.Item2;
            var c = push1.Item2.Item1;
            var fre = q1.owner.Equals(Player.Second) ? FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewGFresh) : FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewLFresh);
            var mid = ++sNum.contents;
            var t = NumberImjaState(tNum,tTbl,c);
            var freTrans = pathList(sNum,s1,fre,SetModule.ToList(xs),mid);
            var pushTrans = pathList(sNum,mid,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPush(t,i)),SetModule.ToList(ys),s2);
            foreach (var v in ListModule.Append(freTrans,pushTrans))
              yield return v;
            break;
          }
          case TLabel.Pop pop: {
            var xs = pop.Item1;
            var ys1 = pop.Item2.Item2;
            var ys2 = pop.Item3.Item2;
            var c1 = pop.Item2.Item1;
            var c2 = pop.Item3.Item1;
            var fre = q1.owner.Equals(Player.Second) ? FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewGFresh) : FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewLFresh);
            var mid1 = ++sNum.contents;
            var mid2 = ++sNum.contents;
            var t1 = NumberImjaState(tNum,tTbl,c1);
            var t2 = NumberImjaState(tNum,tTbl,c2);
            var freTrans = pathList(sNum,s1,fre,SetModule.ToList(xs),mid1);
            // Pops mirror the push order: c2 is popped before c1 and each register list is
            // reversed, undoing the pushes in last-in-first-out order.
            var popTrans1 = pathList(sNum,mid1,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPop(t2,i)),ListModule.Reverse(SetModule.ToList(ys2)),mid2);
            var popTrans2 = pathList(sNum,mid2,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPop(t1,i)),ListModule.Reverse(SetModule.ToList(ys1)),s2);
            foreach (var t in ListModule.Append(freTrans,ListModule.Append(popTrans1,popTrans2)))
              yield return t;
            break;
          }
          case TLabel.Pop1 pop1: {
            var xs = pop1.Item1;
            var ys = pop1.Item2.Item2;
            var c = pop1.Item2.Item1;
            var fre = q1.owner.Equals(Player.Second) ? FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewGFresh) : FSharpFunc<int,StackOperation>.FromConverter(StackOperation.NewLFresh);
            var mid = ++sNum.contents;
            var t1 = NumberImjaState(tNum,tTbl,c);
            var freTrans = pathList(sNum,s1,fre,SetModule.ToList(xs),mid);
            var popTrans = pathList(sNum,mid,FSharpFunc<int,StackOperation>.FromConverter(i=>StackOperation.NewPop(t1,i)),ListModule.Reverse(SetModule.ToList(ys)),s2);
            foreach (var t in ListModule.Append(freTrans,popTrans))
              yield return t;
            break;
          }
          // Becomes one direct PopFresh transition, with no intermediate states.
          case TLabel.PopFre popFre:
          {
            var c = popFre.Item;
            var t = NumberImjaState(tNum,tTbl,c);
            yield return new Trans<int,StackOperation>(s1,StackOperation.NewPopFresh(t),s2);
            break;
          }
          default:
            // Any other label becomes a single epsilon transition between the two numbered states.
            yield return new Trans<int,StackOperation>(s1,StackOperation.Eps,s2);
            break;
        }
      }
    }

    // Forcing the iterator here numbers all transition states first. Final and initial states that
    // appear in no transition are numbered only afterwards, and get larger numbers.
    var result = FPDRSModule.ofTransitions(p.registerCount, SeqModule.ToList(enumTrans()));
    var finals = ListModule.Map(sNumFunc,p.finalList);
    // Returns the system, the initial state's number and the numbers of the final states.
    return new Tuple<PushdownRegSystem,int,FSharpList<int>>(result,NumberSpanState(sNum,sTbl,p.initialState),finals);
  }
}
} // namespace IMJEquiv
