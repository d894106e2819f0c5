using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using IMJEquiv;
using Xunit;
using Store = Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>;

// State numbers come from a process-wide counter, so these tests look at moves, owners and
// shapes, never at the numbers themselves. maxint stays at its default 1.
public class IMJAModuleTests
{
    static FSharpList<X> L<X>(params X[] xs) => ListModule.OfArray(xs);
    static FSharpMap<K, V> M<K, V>(params (K, V)[] xs) => MapModule.OfArray(xs.Select(t => Tuple.Create(t.Item1, t.Item2)).ToArray());
    static readonly TypeExpr I = TypeExpr.NewIface("I");
    static readonly FSharpMap<string, TableDefinition> D = M(
        ("I", TableDefinition.NewEqn(M(("getV", IDefinition.NewIMth(L<TypeExpr>(), TypeExpr.Int)), ("doIt", IDefinition.NewIMth(L<TypeExpr>(), TypeExpr.Void)), ("me", IDefinition.NewIMth(L<TypeExpr>(), I))))),
        ("_VarInt", TableDefinition.NewEqn(M(("_val", IDefinition.NewIFld(TypeExpr.Int))))),
        ("J", TableDefinition.NewEqn(M(("get", IDefinition.NewIMth(L(TypeExpr.Int), TypeExpr.Int))))));
    static readonly Store E = MapModule.Empty<int, Tuple<string, FSharpMap<string, Val>>>();
    static readonly Store S1 = E.Add(1, Tuple.Create("I", MapModule.Empty<string, Val>()));
    // run c with no environment, or with the context's object o in register 1
    static Automaton Run(Canon c) => IMJAModule.fromCanon(D, L<Tuple<string, TypeExpr>>(), c, L<Move>(), E);
    static Automaton RunO(Canon c) => IMJAModule.fromCanon(D, L(Tuple.Create("o", I)), c, L(Move.NewValM(Val.NewVReg(1))), S1);
    static Canon Let(string x, CanLet l, Canon c) => Canon.NewLet(x, l, c);
    static Canon V(string x) => Canon.NewVar(x);
    static string[] Moves(Automaton a) => a.TransRel.Select(t => IMJAModule.letterOfTrans(t)?.Value.Item1.ToString() ?? "{" + string.Join(",", ((IMJALabel.SetL)t.Label).Item) + "}").ToArray();
    static string[] Values(Automaton a) => a.TransRel.Where(t => a.Final.Contains(t.End)).Select(t => IMJAModule.letterOfTrans(t).Value.Item1.ToString()).ToArray();

    static void WellFormed(Automaton a)
    {
        Assert.All(a.States, q => { Assert.True(a.Owner.ContainsKey(q)); Assert.True(a.Rank.ContainsKey(q)); });
        Assert.Contains(a.InitS, a.States);
        Assert.All(a.Final, q => Assert.Contains(q, a.States));
        Assert.Equal(Player.Second, a.Owner[a.InitS]);
    }

    [Fact] // A1: a variable bound by a let is played as P's final value
    public void IntegerLetBecomesOneFinalValueMove()
    {
        var a = Run(Let("x", CanLet.NewNum(1), V("x")));
        WellFormed(a);
        var t = Assert.Single(a.TransRel);
        Assert.Equal(L(t.End), a.Final);
        Assert.Equal(Player.First, a.Owner[t.End]);
        Assert.Equal(Tuple.Create(Move.NewValM(Val.NewVNum(1)), E), IMJAModule.letterOfTrans(t).Value);
        Assert.Empty(a.InitR);
        Assert.Equal(new[] { "VNul" }, Values(Run(Canon.NullR)));
    }

    [Theory] // arithmetic is exact, comparisons give 1 or 0, 0 takes the else branch
    [InlineData("plus", "VNum 2")]
    [InlineData("minus", "VNum 0")]
    [InlineData("greater", "VNum 1")]  // 1 > 0
    [InlineData("equal", "VNum 0")]
    [InlineData("ifzero", "VStar")]
    public void ArithmeticComparisonAndConditional(string op, string value)
    {
        CanLet l = op switch
        {
            "plus" => CanLet.NewPlus("a", "a"), "minus" => CanLet.NewMinus("a", "a"),
            "greater" => CanLet.NewGre("a", "b"), _ => CanLet.NewEq("a", "b")
        };
        Canon body = op == "ifzero" ? Canon.NewIf("b", V("a"), Let("u", CanLet.Skip, V("u"))) : Let("r", l, V("r"));
        Assert.Equal(new[] { value }, Values(Run(Let("a", CanLet.NewNum(1), Let("b", CanLet.NewNum(0), body)))));
    }

    [Fact] // A1: P calls the context's object; O answers with every value of the result type
    public void CallsOnContextObjectsEnumerateReturns()
    {
        var ints = RunO(Let("x", CanLet.NewCall("o", "getV", L<string>()), V("x")));
        WellFormed(ints);
        Assert.Equal(new[] { "call 1.getV()", "ret 1.getV(VNum 0)", "ret 1.getV(VNum 1)" }, Moves(ints).Where(m => m.Contains("getV")).OrderBy(m => m));
        Assert.Equal(new[] { "VNum 0", "VNum 1" }, Values(ints).OrderBy(v => v));
        var call = ints.TransRel.Single(t => IMJAModule.letterOfTrans(t)?.Value.Item1.ToString() == "call 1.getV()");
        Assert.Equal(new[] { Player.Second, Player.First }, new[] { ints.Owner[call.Start], ints.Owner[call.End] });
        // each return goes through its own P state, which keeps the store's registers
        var rets = ints.TransRel.Where(t => t.Start.Equals(call.End)).ToArray();
        Assert.Equal(2, rets.Select(t => t.End).Distinct().Count());
        Assert.All(rets, r => Assert.Equal(new[] { "{1}" }, Moves(ints).Where((m, k) => ints.TransRel[k].Start.Equals(r.End))));
        Assert.Equal(new[] { "VStar" }, Values(RunO(Let("x", CanLet.NewCall("o", "doIt", L<string>()), V("x")))));
        Assert.Equal(new[] { "VReg 1" }, Values(RunO(Let("x", CanLet.NewCall("o", "me", L<string>()), V("x")))));
    }

    [Fact] // A1: P's own object runs its method in place and is hidden until P plays it
    public void NewObjectMethodCallRunsInPlace()
    {
        var get = L(new CanMeth("get", L("a"), V("a")));
        var a = Run(Let("n", CanLet.NewNum(1), Let("j", CanLet.NewNewB("self", "J", get), Let("r", CanLet.NewCall("j", "get", L("n")), V("r")))));
        WellFormed(a);
        Assert.Equal(new[] { "VNum 1" }, Values(a));
        Assert.DoesNotContain(Moves(a), m => m.Contains("get"));
        Assert.All(a.Rank.Values, st => Assert.Empty(st));   // register 1 stays hidden
    }

    [Fact] // A1: a returned new object: O calls its method, P returns the body's value
    public void ReturnedNewObjectAnswersContextCalls()
    {
        var returned = Run(Canon.NewNewR(null, "self", "J", L(new CanMeth("get", L("a"), V("a")))));
        WellFormed(returned);
        var t = returned.TransRel.Single(t => t.Start.Equals(returned.InitS));
        var noop = (MoveLabel.NoopL)((IMJALabel.MoveL)t.Label).Item;
        Assert.Equal(SetModule.Singleton(1), noop.Item1);       // playing it makes the name fresh
        Assert.Equal("J", noop.Item2.Item2[1].Item1);
        var moves = Moves(returned);   // O calls get with each argument, the body runs, P returns its value
        Assert.Equal(new[] { "VReg 1", "call 1.get(VNum 0)", "call 1.get(VNum 1)", "ret 1.get(VNum 0)", "ret 1.get(VNum 1)", "{1}", "{1}" }, moves.OrderBy(m => m, StringComparer.Ordinal));
        Assert.All(returned.TransRel.Where((c, k) => moves[k].StartsWith("call")), c => Assert.Equal(Player.First, returned.Owner[c.Start]));
        Assert.Equal(new[] { "VReg 1", "ret 1.get(VNum 0)", "ret 1.get(VNum 1)" }, Values(returned).OrderBy(m => m, StringComparer.Ordinal));
        var zero = Run(Canon.NewNewR(null, "self", "J", L(new CanMeth("get", L("a"), Let("k", CanLet.NewNum(0), V("k"))))));
        Assert.Equal(new[] { "VReg 1", "ret 1.get(VNum 0)", "ret 1.get(VNum 0)" }, Values(zero).OrderBy(m => m, StringComparer.Ordinal));
        // a method that returns a new object of its own: only value moves are the body's results
        var inner = Canon.NewNewR(null, "s2", "I", L(new CanMeth("getV", L<string>(), Let("k", CanLet.NewNum(0), V("k")))));
        var nested = Run(Canon.NewNewR(null, "self", "I", L(new CanMeth("me", L<string>(), inner))));
        WellFormed(nested);
        Assert.Contains("ret 1.me(VReg 2)", Moves(nested));
    }

    [Fact] // A1: the loop body runs while the cell's _val is not 0, then the rest follows
    public void WhileLoopRunsBodyThenContinuation()
    {
        var body = Let("z", CanLet.NewNum(0), Let("u", CanLet.NewAssn("m", "_val", "z"), Let("w", CanLet.NewCall("o", "doIt", L<string>()), V("w"))));
        Canon Loop(int start) => Let("m", CanLet.NewNewB("c", "_VarInt", L<CanMeth>()), Let("k", CanLet.NewNum(start),
            Let("u0", CanLet.NewAssn("m", "_val", "k"), Let("lp", CanLet.NewWhile("m", body), V("lp")))));
        var once = IMJAModule.prune(RunO(Loop(1)));
        WellFormed(once);
        // the cell (register 2) is hidden: P keeps register 1 only, O's answers leave the cell alone
        Assert.Equal(new[] { "VStar", "call 1.doIt()", "ret 1.doIt(VStar)", "{1}", "{1}" }, Moves(once).OrderBy(m => m, StringComparer.Ordinal));
        Assert.Equal(new[] { "VStar" }, Moves(RunO(Loop(0))));
    }

    [Fact] // null receivers and fields go wrong: no move, nothing final
    public void NullDereferenceIsStuck()
    {
        var a = Run(Let("n", CanLet.NewNullL(TypeExpr.NewIface("_VarInt")), Let("f", CanLet.NewFld("n", "_val"), V("f"))));
        Assert.Empty(a.TransRel);
        Assert.Empty(a.Final);
        var fixedUp = IMJAModule.fixup(a);   // the stuck P state gets a noop loop
        Assert.Equal("Dummy", Assert.Single(Moves(fixedUp)));
    }

    [Fact] // A2: prune, fixup, numRegs, alphaEq, letterOfTrans, toDot on automata from fromCanon
    public void AutomatonOperations()
    {
        var a = RunO(Let("x", CanLet.NewCall("o", "getV", L<string>()), V("x")));
        var extra = IMJAModule.newState();
        var bigger = new Automaton(FSharpList<IMJAState>.Cons(extra, a.States), a.Owner.Add(extra, Player.Second), a.InitS, a.TransRel, a.InitR, a.Final, a.Rank.Add(extra, E));
        Assert.Equal(a.States.OrderBy(q => q), IMJAModule.prune(bigger).States.OrderBy(q => q));
        Assert.Equal(1, IMJAModule.numRegs(a));
        // a silent cycle of a P state goes to the sink; P states without moves get a noop
        var q = IMJAModule.newState();
        var loop = new IMJATransition(q, IMJALabel.NewSetL(SetModule.Empty<int>()), q);
        var f = IMJAModule.fixup(new Automaton(L(q, extra), M((q, Player.Second), (extra, Player.Second)), q, L(loop), L<int>(), L<IMJAState>(), M((q, E), (extra, E))));
        var sink = f.States.Head;
        Assert.Equal(Player.First, f.Owner[sink]);
        Assert.Equal(new[] { (extra, extra), (q, sink) }, f.TransRel.Select(t => (t.Start, t.End)));
        Assert.Null(IMJAModule.letterOfTrans(f.TransRel[1]));
        // letters match up to a renaming of the registers outside the fixed set
        IMJALabel Ret(int r, int v) => IMJALabel.NewMoveL(MoveLabel.NewNoopL(SetModule.Empty<int>(), Tuple.Create(Move.NewRet(r, "me", Val.NewVReg(v)), E.Add(r, Tuple.Create("I", MapModule.Empty<string, Val>())).Add(v, Tuple.Create("I", MapModule.Empty<string, Val>())))));
        Assert.True(IMJAModule.alphaEq(SetModule.Empty<int>(), Ret(1, 2), Ret(3, 4)));
        Assert.False(IMJAModule.alphaEq(SetModule.Singleton(1), Ret(1, 2), Ret(3, 4)));
        Assert.False(IMJAModule.alphaEq(SetModule.Empty<int>(), Ret(1, 2), Ret(3, 3)));
        Assert.False(IMJAModule.alphaEq(SetModule.Empty<int>(), Ret(1, 2), IMJALabel.NewSetL(SetModule.Empty<int>())));
        var dot = IMJAModule.toDot(a);
        Assert.StartsWith("digraph automaton {", dot);
        Assert.Contains("[label=\"nu {}. call 1.getV()[s1]\"]", dot);
        Assert.Equal(2, dot.Split("doublecircle").Length - 1);
    }

    [Fact] // A3: hiding
    public void HidingMovesRegistersOutOfLabels()
    {
        var a = RunO(Let("x", CanLet.NewCall("o", "doIt", L<string>()), V("x")));
        var same = IMJAModule.prune(IMJAModule.BuildQuotientAutomaton(D, a, E));
        Assert.Equal(Moves(a).OrderBy(m => m), Moves(same).OrderBy(m => m));
        Assert.All(same.States, q => Assert.Equal(E, ((IMJAState.Hiding)q).Item2));
        Assert.Equal(L(1), same.InitR);
        // hiding o: labels lose it and InitR too; P's call names it, so it comes out as fresh
        var h = IMJAModule.prune(IMJAModule.BuildQuotientAutomaton(D, a, S1));
        Assert.Empty(h.InitR);
        var call = (MoveLabel.NoopL)((IMJALabel.MoveL)h.TransRel.Single(t => IMJAModule.letterOfTrans(t)?.Value.Item1.ToString() == "call 1.doIt()").Label).Item;
        Assert.Equal(SetModule.Singleton(1), call.Item1);
        var v = IMJAModule.prune(IMJAModule.BuildQuotientAutomaton(D, RunO(Let("x", CanLet.NewNum(1), V("x"))), S1));
        var t1 = Assert.Single(v.TransRel);
        Assert.Equal(Tuple.Create(Move.NewValM(Val.NewVNum(1)), E), IMJAModule.letterOfTrans(t1).Value);
        Assert.Equal(S1, ((IMJAState.Hiding)t1.End).Item2);
    }
}
