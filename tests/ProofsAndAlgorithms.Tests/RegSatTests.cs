/*
 * Xunit checks for the register pushdown model. Transition lists become systems whose counts and
 * Graphviz dot text are checked, and a register automaton is built and printed with a legend of
 * its register manipulations. Further checks cover the register manipulation constructors, the
 * consistency checks and composition. Saturation must decide reachability, including cases where
 * transition order forces a rescan, and name tables must return stable ids.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using RegSat;
using Xunit;

public class RegSatTests
{
    /// <summary>
    /// Shorthands for transitions, F# lists, options and sets, so expected values can be written
    /// inline.
    /// </summary>
    static Trans<int, StackOperation> T(int s, StackOperation op, int e) => new Trans<int, StackOperation>(s, op, e);
    static FSharpList<X> L<X>(params X[] xs) => ListModule.OfArray(xs);
    static FSharpOption<int> S(int i) => FSharpOption<int>.Some(i);
    static FSharpSet<int> Set(params int[] xs) => SetModule.OfArray(xs);

    [Fact] // R1
    public void PushdownSystemPrintsAsDot()
    {
        // The first argument is the register count; states 0 to 5 give 6 states for the 7
        // transitions.
        var p = FPDRSModule.ofTransitions(2, L(T(0, StackOperation.NewLFresh(1), 1), T(0, StackOperation.NewGFresh(2), 1),
            T(1, StackOperation.NewPush(3, 1), 2), T(2, StackOperation.NewPop(3, 1), 3), T(2, StackOperation.NewErase(0), 3),
            T(3, StackOperation.NewPopFresh(3), 4), T(4, StackOperation.Eps, 5)));
        Assert.Equal((2, 6, 7), (p.NumRegs, p.NumStates, p.NumTrans));
        // State 5 is final and drawn as a double circle. Fresh operations print with one or two
        // stars and a fresh pop with "*". Edges from one source do not print in input order:
        // GFresh comes before LFresh, erase before pop.
        Assert.Equal("digraph auto {\n5 [shape=doublecircle]\n0 -> 1 [label=\"2**\"]\n0 -> 1 [label=\"1*\"]\n1 -> 2 [label=\"push(3,1)\"]\n"
            + "2 -> 3 [label=\"erase(0)\"]\n2 -> 3 [label=\"pop(3,1)\"]\n3 -> 4 [label=\"pop(3,*)\"]\n4 -> 5 [label=\"eps\"]\n}",
            FPDRSModule.toDot(p, L(5)));
    }

    [Fact] // R2
    public void RegisterAutomatonCountsAndPrintsWithLegend()
    {
        var lf = RegisterOperation.NewRegMan(RegManipModule.locallyFresh(2, 1));
        // The duplicated lf transition counts once, so 3 transitions remain.
        var a = RAModule.ofTransitions(2, L(new Trans<int, RegisterOperation>(0, lf, 1), new Trans<int, RegisterOperation>(0, lf, 1),
            new Trans<int, RegisterOperation>(1, RegisterOperation.NewRead(4, 2), 2), new Trans<int, RegisterOperation>(1, RegisterOperation.NewReadFresh(4), 2)));
        Assert.Equal(3, RAModule.numTrans(a));
        var dot = RAModule.toDot(a);
        // The manipulation prints as label R1 with its relations in the legend table, and a fresh
        // read prints as "(4,*)".
        foreach (var line in new[] { "0[label=\"0\"]", "0 -> 1 [label=\"R1\"];", "1 -> 2 [label=\"(4,2)\"];", "1 -> 2 [label=\"(4,*)\"];",
                                     "<TR><TD>R1</TD><TD>{ 2=2', 1!=1', 2!=1' }</TD></TR>" })
            Assert.Contains(line, dot);
        // Both manipulated edges carry the same manipulation, so the legend has no second entry.
        Assert.DoesNotContain("R2", dot);
    }

    [Fact] // R3
    public void RegisterManipulationAlgebra()
    {
        // Arrays have three slots (0 to 2) for 2 registers. Entry 1 ends as 0, the later Eq(1,0),
        // and NEq(2,1) puts 1 in slot 2's set.
        var none = RegManipModule.ofRegRels(2, new RegRel[0]);
        var rr = RegManipModule.ofRegRels(2, new[] { RegRel.NewEq(1, 2), RegRel.NewNEq(2, 1), RegRel.NewEq(1, 0) });
        Assert.Equal(new RegManip(new[] { null, S(0), null }, new[] { Set(), Set(), Set(1) }, Set()), rr);
        var id = RegManipModule.Identity(2);
        var lf = RegManipModule.locallyFresh(2, 1);
        var gf = RegManipModule.globallyFresh(2, 1);
        // Locally fresh 1 drops register 1's equality, keeps the others on themselves, and marks
        // every slot unequal to 1.
        Assert.Equal(new RegManip(new[] { S(0), null, S(2) }, new[] { Set(1), Set(1), Set(1) }, Set()), lf);
        // Globally fresh is the same but also lists 1 in the third component; erase gives exactly
        // that value.
        Assert.Equal(new RegManip(lf.Eq, lf.NEq, Set(1)), gf);
        Assert.Equal(gf, RegManipModule.erase(2, 1));
        // The identity fits 1 = 1 but not 1 = 2.
        Assert.True(RegManipModule.consWithEq(1, 1, id));
        Assert.False(RegManipModule.consWithEq(1, 2, id));
        Assert.True(RegManipModule.consWithEq(1, 2, none));   // no value: j must be no register's value
        Assert.False(RegManipModule.consWithEq(1, 2, lf));    // ... and 2 is still held
        Assert.False(RegManipModule.consWithEq(1, 1, lf));    // recorded unequal
        // Register 1 counts as locally fresh only where every slot is recorded unequal to it.
        Assert.True(RegManipModule.consWithLFre(1, lf));
        Assert.False(RegManipModule.consWithLFre(1, id));
        // Asserting 1 = 2 on the empty manipulation sets slot 1 to 2 and nothing else.
        Assert.Equal(new RegManip(new[] { null, S(2), null }, none.NEq, Set()), RegManipModule.assertEq(1, 2, none));
        Assert.Equal(new RegManip(id.Eq, new[] { Set(1), Set(1), Set(1) }, Set()), RegManipModule.assertLFre(1, id));
        // Composing with the identity first leaves lf unchanged.
        Assert.Equal(lf, RegManipModule.compose(id, lf));
        var swap = RegManipModule.ofRegRels(2, new[] { RegRel.NewEq(0, 0), RegRel.NewEq(1, 2), RegRel.NewEq(2, 1) });
        // After the swap the fresh register of gf appears as 2 in every unequal set and in the
        // third component.
        Assert.Equal(new RegManip(new[] { S(0), null, S(1) }, new[] { Set(2), Set(2), Set(2) }, Set(2)), RegManipModule.compose(gf, swap));
    }

    [Theory] // R4: 0 -push(7,1)-> 1 -mid-> 2 -pop-> 3, final 3
    [InlineData(false, 7, 1, 0, true)]    // matching pop
    [InlineData(false, 8, 1, 0, false)]   // other stack symbol
    [InlineData(false, 7, 2, 0, false)]   // other register
    [InlineData(true, 7, -1, 0, true)]    // fresh read once the pushed register is made fresh
    [InlineData(false, 7, -1, 0, false)]  // fresh read while the pushed register still holds its value
    [InlineData(false, 8, 1, 3, true)]    // initial state final
    [InlineData(false, 8, 1, 2, false)]   // a pop with an empty stack
    public void SaturationDecidesReachability(bool fresh, int sym, int reg, int init, bool expected)
    {
        // The middle step makes register 1 fresh only when fresh is set, and a negative reg
        // selects a fresh pop of sym.
        var p = FPDRSModule.ofTransitions(2, L(T(0, StackOperation.NewPush(7, 1), 1), T(1, fresh ? StackOperation.NewLFresh(1) : StackOperation.Eps, 2),
            T(2, reg < 0 ? StackOperation.NewPopFresh(sym) : StackOperation.NewPop(sym, reg), 3)));
        Assert.Equal(expected, Sat.isReachable(p, init, L(3)));
    }

    [Fact] // R4: the matching read of push state 1 is linked to 1 only after 1 was scanned
    public void SaturationRescansPushStates()
    {
        // Listing these transitions backwards means push state 1 is scanned before its matching
        // pop at 2 becomes reachable through 1's eps step.
        var p = FPDRSModule.ofTransitions(2, L(T(2, StackOperation.NewPop(7, 1), 3), T(1, StackOperation.NewPop(8, 1), 3),
            T(1, StackOperation.Eps, 2), T(0, StackOperation.NewPush(7, 1), 1)));
        Assert.True(Sat.isReachable(p, 0, L(3)));
        // push 7 at 3 is matched only in a rescan that adds a summary from the existing state 2,
        // which push state 1, scanned before it, needs for its read of 5 at 8
        p = FPDRSModule.ofTransitions(2, L(T(8, StackOperation.NewPop(5, 1), 9), T(2, StackOperation.NewPop(9, 1), 8), T(1, StackOperation.Eps, 2),
            T(0, StackOperation.NewPush(5, 1), 1), T(2, StackOperation.NewPush(7, 1), 3), T(3, StackOperation.NewPop(8, 1), 1), T(3, StackOperation.Eps, 4),
            T(4, StackOperation.NewPop(7, 1), 5), T(5, StackOperation.Eps, 6), T(6, StackOperation.Eps, 7), T(7, StackOperation.Eps, 8)));
        // The path goes 0 push 5, 1 eps, 2 push 7, 3 eps, 4 pop 7, then eps to 8 and pop 5 to 9.
        Assert.True(Sat.isReachable(p, 0, L(9)));
    }

    [Fact] // R5
    public void NameTablesGiveStableIds()
    {
        // A new string gets the next free id and a repeated one returns its old id. The lookup
        // tables map ids back to strings.
        int a = StateModule.ofString("regsat-a"), b = StateModule.ofString("regsat-b"), t = TagModule.ofString("regsat-a");
        Assert.Equal((a, a + 1), (StateModule.ofString("regsat-a"), b));
        Assert.Equal("regsat-b", StateModule.stateLkup[b]);
        Assert.Equal(t, TagModule.ofString("regsat-a"));
        Assert.Equal("regsat-a", TagModule.tagLkup[t]);
    }
}
