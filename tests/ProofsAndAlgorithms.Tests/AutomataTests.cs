/*
 * Unit tests for the automaton types, their labels and the step that turns a register automaton
 * into a pushdown register system. The small helpers build F# lists, sets, states and transitions.
 * The tests compare printed forms, sort orders and equality against fixed expectations. The last
 * test checks the exact serialised transitions and then decides reachability on the result with
 * Sat.isReachable.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using IMJEquiv;
using RegSat;
using Xunit;
using Store = Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>;

public class AutomataTests
{
    static FSharpList<X> L<X>(params X[] xs) => ListModule.OfArray(xs);
    static FSharpSet<int> Set(params int[] xs) => SetModule.OfArray(xs);
    static IMJAState Q(int n) => IMJAState.NewSimple(n);
    /// <summary>
    /// A label's stack entry is a (state, name set) pair; C(3, 2) is state 3 holding name 2.
    /// </summary>
    static Tuple<IMJAState, FSharpSet<int>> C(int n, params int[] xs) => Tuple.Create(Q(n), Set(xs));
    static SpanState Sp(int n, Player p) => new SpanState(IMJ2AState.NewSim(Q(n), Q(n)), p);
    /// <summary>
    /// Tr always gives both ends owner First, so a transition from an O state is written out with
    /// Sp directly.
    /// </summary>
    static Tuple<SpanState, TLabel, SpanState> Tr(int a, TLabel l, int b) => Tuple.Create(Sp(a, Player.First), l, Sp(b, Player.First));
    static Trans<int, StackOperation> T(int s, StackOperation op, int e) => new Trans<int, StackOperation>(s, op, e);

    [Fact] // A4
    public void ProductTransitionsFromAState()
    {
        IMJ2AState sim = IMJ2AState.NewSim(Q(1), Q(2)), d1 = IMJ2AState.NewDiv1(Q(3)), d2 = IMJ2AState.NewDiv2(Q(4));
        var t1 = Tuple.Create(sim, IMJ2ALabel.NewSet1Id(Set(1)), d1);
        var t2 = Tuple.Create(d1, IMJ2ALabel.NewSet1(Set()), sim);
        var t3 = Tuple.Create(sim, IMJ2ALabel.NewPermId2(MapModule.OfArray(new[] { Tuple.Create(1, 1) })), d2);
        var a = new IMJ2A(L(t1, t2, t3));
        // The lookup matches states by value: a freshly built Sim(Q(1), Q(2)) finds t1 and t3, in
        // list order.
        Assert.Equal(L(t1, t3), IMJ2AModule.transFromState(a, IMJ2AState.NewSim(Q(1), Q(2))));
        Assert.Equal(L(t2), IMJ2AModule.transFromState(a, d1));
        Assert.Empty(IMJ2AModule.transFromState(a, d2));
        // A divergent state prints "_" for the side it lacks.
        Assert.Equal(new[] { "(1,2)", "(3,_)", "(_,4)" }, new[] { sim, d1, d2 }.Select(q => q.ToString()));
        // Sorting places Sim before Div1 and Div1 before Div2.
        Assert.Equal(L(sim, d1, d2), ListModule.Sort(L(d2, d1, sim)));
    }

    [Fact] // the automaton order reaches the final states, as equality does
    public void AutomataDifferingInFinalStatesAreOrderedApart()
    {
        // These automata differ only in their final states, so any ordering difference below can
        // come from Final alone.
        Automaton A(params IMJAState[] fin) => new Automaton(L(Q(1), Q(2)), MapModule.Empty<IMJAState, Player>(), Q(1),
            FSharpList<IMJATransition>.Empty, L(1), L(fin), MapModule.Empty<IMJAState, Store>());
        Assert.NotEqual(A(Q(1)), A(Q(2)));
        Assert.True(A(Q(1)).CompareTo(A(Q(2))) < 0 && A(Q(2)).CompareTo(A(Q(1))) > 0);
        Assert.Equal(0, A(Q(2)).CompareTo(A(Q(2))));
    }

    [Fact] // A5: TLabel printing, ordering and equality
    public void TransitionLabelsPrintAndOrder()
    {
        var labels = new[] { TLabel.NewCut(Set(2)), TLabel.NewNoop(Set(1, 2)), TLabel.NewPush(Set(1), C(3, 2), C(4)),
            TLabel.NewPush1(Set(), C(3, 1)), TLabel.NewPop(Set(1), C(3, 2), C(4)), TLabel.NewPop1(Set(), C(3, 1)), TLabel.NewPopFre(Q(5)), TLabel.Eps };
        // A push or pop label prints a "nu" prefix even when its name set is empty, and an empty
        // set prints with two spaces.
        Assert.Equal(new[] { "Cut { 2 }", "nu { 1, 2 }", "nu { 1 }. Push (3,{ 2 }) (4,{  })", "nu {  }. Push (3,{ 1 })",
            "nu { 1 }. Pop (3,{ 2 }) (4,{  })", "nu {  }. Pop (3,{ 1 })", "Pop*(5)", "eps" }, labels.Select(l => l.ToString()));
        // Sorting the reversed array restores the declared order, so the cases rank Cut, Noop,
        // Push, Push1, Pop, Pop1, PopFre, Eps.
        Assert.Equal(L(labels), ListModule.Sort(L(labels.Reverse().ToArray())));
        // within a case: the name set, then the first pair, then the second pair decide
        Assert.True(TLabel.NewPush1(Set(1), C(9)).CompareTo(TLabel.NewPush1(Set(2), C(1))) < 0);
        Assert.True(TLabel.NewPop(Set(1), C(3, 2), C(4)).CompareTo(TLabel.NewPop(Set(1), C(3, 2), C(5))) < 0);
        // The first pair decides before the second: C(3,{1}) is below C(3,{2}), although C(1) is
        // above C(0).
        Assert.True(TLabel.NewPush(Set(1), C(3, 1), C(1)).CompareTo(TLabel.NewPush(Set(1), C(3, 2), C(0))) < 0);
        Assert.True(TLabel.NewPopFre(Q(6)).CompareTo(TLabel.NewPopFre(Q(5))) > 0);
        var again = TLabel.NewPop(Set(1), C(3, 2), C(4));
        Assert.Equal(labels[4], again);
        Assert.Equal(labels[4].GetHashCode(), again.GetHashCode());
        Assert.NotEqual(labels[2], labels[4]);
        // The name set inside the second pair also takes part in equality.
        Assert.NotEqual(TLabel.NewPop(Set(1), C(3, 2), C(4)), TLabel.NewPop(Set(1), C(3, 2), C(4, 1)));
        // The eight labels, plus two duplicates, give eight set members.
        Assert.Equal(8, SetModule.OfSeq(labels.Concat(new[] { again, TLabel.NewCut(Set(2)) })).Count);
    }

    [Fact] // A5: serialise every label kind, then decide the system by saturation
    public void SerialisedSystemIsDecidedBySaturation()
    {
        var ra = new IMJEquiv.RegisterAutomaton(L(
            Tuple.Create(Sp(1, Player.Second), TLabel.NewNoop(Set(1)), Sp(2, Player.First)),  // GFresh: owner Second
            Tr(2, TLabel.NewNoop(Set(2)), 3),                                                    // LFresh
            Tr(3, TLabel.NewPush(Set(), C(20, 1), C(21, 2)), 4),
            Tr(4, TLabel.NewPop(Set(), C(20, 1), C(21, 2)), 5),
            Tr(5, TLabel.NewCut(Set(1)), 6),                                                     // erases register 2
            Tr(6, TLabel.NewPush1(Set(2), C(22, 1, 2)), 7),
            Tr(7, TLabel.NewPop1(Set(), C(22, 1, 2)), 8),
            Tr(8, TLabel.NewPopFre(Q(23)), 9),
            Tr(8, TLabel.Eps, 10)), 2, L(Sp(10, Player.First)), Sp(1, Player.Second));
        var r = Serialise.BuildFpdrs(ra);
        var p = r.Item1;
        // The result numbers 18 states, holds 17 transitions and starts at 1; r.Item3 lists the
        // final states.
        Assert.Equal((2, 18, 17, 1), (p.NumRegs, p.NumStates, p.NumTrans, r.Item2));
        Assert.Equal(L(18), r.Item3);
        // Each two-symbol push or pop splits into an eps step and one step per symbol through a
        // new state: 3 -eps-> 5 -Push(1,1)-> 6 -Push(2,2)-> 4. Symbols 1 to 4 come from pair
        // states 20 to 23. A Push1 over names {1,2} pushes symbol 3 once per register. Cut {1}
        // with two registers becomes Erase(2).
        var expected = new[] {
            T(1, StackOperation.NewGFresh(1), 2), T(2, StackOperation.NewLFresh(2), 3),
            T(3, StackOperation.Eps, 5), T(5, StackOperation.NewPush(1, 1), 6), T(6, StackOperation.NewPush(2, 2), 4),
            T(4, StackOperation.Eps, 8), T(8, StackOperation.NewPop(2, 2), 9), T(9, StackOperation.NewPop(1, 1), 7),
            T(7, StackOperation.NewErase(2), 10),
            T(10, StackOperation.NewLFresh(2), 12), T(12, StackOperation.NewPush(3, 1), 13), T(13, StackOperation.NewPush(3, 2), 11),
            T(11, StackOperation.Eps, 15), T(15, StackOperation.NewPop(3, 2), 16), T(16, StackOperation.NewPop(3, 1), 14),
            T(14, StackOperation.NewPopFresh(4), 17), T(14, StackOperation.Eps, 18) };
        Assert.Equal(SetModule.OfArray(expected), SetModule.OfSeq(p.Trans.Values.SelectMany(ts => ts)));
        // The final state 18 is reached from 14 by eps.
        Assert.True(Sat.isReachable(r.Item1, r.Item2, r.Item3));
        Assert.False(Sat.isReachable(p, 1, L(17)));   // a fresh pop needs a pushed symbol
    }
}
