// The library's one short example: it does a caller's part (what a parser and type checker would
// hand in) and prints what the library computes from it.
using System;
using Microsoft.FSharp.Collections;
using IMJEquiv;
using RegSat;
using Store = Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>;

static class Program
{
    static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);

    static void Main()
    {
        // 1. An interface table, a context holding one object o : Counter in register 1, and
        //    three canonical forms.
        var counter = TableDefinition.NewEqn(MapModule.OfArray(new[] {
            Tuple.Create("get", IDefinition.NewIMth(L<TypeExpr>(), TypeExpr.Int)) }));
        var d = MapModule.OfArray(new[] { Tuple.Create("Counter", counter) });
        var g = L(Tuple.Create("o", TypeExpr.NewIface("Counter")));
        var mu = L(Move.NewValM(Val.NewVReg(1)));
        var s = MapModule.OfArray(new[] { Tuple.Create(1, Tuple.Create("Counter", MapModule.Empty<string, Val>())) });
        var forms = new[] {
            ("let x = 1 in x", Canon.NewLet("x", CanLet.NewNum(1), Canon.NewVar("x"))),
            ("let x = o.get() in x", Canon.NewLet("x", CanLet.NewCall("o", "get", L<string>()), Canon.NewVar("x"))),
            ("let x = o.get() in let y = 0 in let b = x > y in if b then x else y",
                Canon.NewLet("x", CanLet.NewCall("o", "get", L<string>()), Canon.NewLet("y", CanLet.NewNum(0),
                    Canon.NewLet("b", CanLet.NewGre("x", "y"), Canon.NewIf("b", Canon.NewVar("x"), Canon.NewVar("y")))))) };

        // 2. Each form becomes its IMJ automaton, pruned, printed as dot with its register count.
        foreach (var (text, c) in forms)
        {
            var a = IMJAModule.prune(IMJAModule.fromCanon(d, g, c, mu, s));
            Console.WriteLine($"// {text}: {IMJAModule.numRegs(a)} register(s)");
            Console.WriteLine(IMJAModule.toDot(a));
        }

        // 3. A register pushdown automaton over span states: a fresh name, pushed and popped again.
        SpanState Sp(int n, Player p) => new SpanState(IMJ2AState.NewSim(IMJAState.NewSimple(n), IMJAState.NewSimple(n)), p);
        var top = Tuple.Create(IMJAState.NewSimple(9), SetModule.OfArray(new[] { 1 }));
        var ra = new IMJEquiv.RegisterAutomaton(L(
            Tuple.Create(Sp(1, Player.Second), TLabel.NewNoop(SetModule.OfArray(new[] { 1 })), Sp(2, Player.First)),
            Tuple.Create(Sp(2, Player.First), TLabel.NewPush1(SetModule.Empty<int>(), top), Sp(3, Player.First)),
            Tuple.Create(Sp(3, Player.First), TLabel.NewPop1(SetModule.Empty<int>(), top), Sp(4, Player.First))),
            1, L(Sp(4, Player.First)), Sp(1, Player.Second));
        var system = Serialise.BuildFpdrs(ra);
        Console.WriteLine(FPDRSModule.toDot(system.Item1, system.Item3));
        Console.WriteLine($"final state reachable: {Sat.isReachable(system.Item1, system.Item2, system.Item3)}");
    }
}
