/*
 * Xunit checks for the language model: canonical programs (Canon, CanLet) must print, turn into
 * equal terms, and compare by case first and then by fields. They also check that contexts split
 * into interface definitions and typings, and that values get support, renaming and type defaults.
 * Further checks cover how values and moves order and print, and how many maps the permutation and
 * surjection generators enumerate. Each test builds its inputs fresh through F# constructors, so
 * equality and hashing are checked across separately built but identical objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IMJEquiv;
using Microsoft.FSharp.Collections;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// Wraps a params array as an immutable F# list, the list type the F# constructors and modules
    /// take.
    /// </summary>
    static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);

    // let a = 1 in let b = a + a in let c = b > a in if c then let o = new {self : I; m} in o else null
    static Canon Sample(string thenVar = "o") =>
        Canon.NewLet("a", CanLet.NewNum(1), Canon.NewLet("b", CanLet.NewPlus("a", "a"), Canon.NewLet("c", CanLet.NewGre("b", "a"),
            Canon.NewIf("c", Canon.NewLet("o", CanLet.NewNewB("self", "I", L(new CanMeth("m", L("y"), Canon.NewVar("y")))), Canon.NewVar(thenVar)), Canon.NullR))));

    [Fact] // L1
    public void CanonicalFormsBecomeTermsAndPrint()
    {
        Canon c = Sample();
        // Binary bindings print in parentheses and a method prints as a lambda; the doubled
        // backslash is the C# escape for a single one.
        Assert.Equal("let a = 1 in let b = (a + a) in let c = (b > a) in if c then let o = new { self : I; m: \\y.y } in o else null", c.ToString());
        Assert.Equal(c.ToString(), Canon.ToTerm(c).ToString());
        // Two separately built samples must give equal terms with equal hashes, so terms use
        // structural equality and not reference identity.
        Assert.Equal(Canon.ToTerm(c), Canon.ToTerm(Sample()));
        Assert.Equal(Canon.ToTerm(c).GetHashCode(), Canon.ToTerm(Sample()).GetHashCode());
        Assert.NotEqual(Canon.ToTerm(c), Canon.ToTerm(Sample("a")));
        MethSpec ms = CanMeth.ToMethSpec(new CanMeth("m", L("y", "z"), Canon.NewVar("y")));
        Assert.Equal(new MethSpec("m", L("y", "z"), Term.NewBVar("y")), ms);
        Assert.Equal("m: \\y z.y", ms.ToString());
        // The Some("I") option adds the "(I)" cast prefix; the empty method list still leaves the
        // separator, hence the two spaces before the brace.
        Assert.Equal("(I) new { self : I;  }", Canon.NewNewR(Microsoft.FSharp.Core.FSharpOption<string>.Some("I"), "self", "I", FSharpList<CanMeth>.Empty).ToString());
    }

    /// <summary>
    /// Each row pairs a binding with the text that both the binding and its term must print.
    /// </summary>
    public static IEnumerable<object[]> LetCases() => new[]
    {
        new object[] { CanLet.NewNullL(TypeExpr.NewIface("I")), "null" },
        new object[] { CanLet.Skip, "skip" },
        new object[] { CanLet.NewMinus("a", "b"), "(a - b)" },
        new object[] { CanLet.NewEq("a", "b"), "(a = b)" },
        new object[] { CanLet.NewAssn("o", "f", "v"), "o.f := v" },
        new object[] { CanLet.NewCast("I", "x"), "(I) x" },
        new object[] { CanLet.NewCall("o", "m", L("a", "b")), "o.m(a, b)" },
        new object[] { CanLet.NewFld("o", "f"), "o.f" },
        new object[] { CanLet.NewWhile("m", Canon.NewVar("x")), "while m._val do x" },
    };

    [Theory, MemberData(nameof(LetCases))] // L1: each binding case turns into its term
    public void LetBindingsBecomeTerms(CanLet cl, string text)
    {
        Assert.Equal(text, CanLet.ToTerm(cl).ToString());
        Assert.Equal(text, cl.ToString());
    }

    [Fact] // L1: equal forms are equal; different forms order by case, then by fields
    public void CanonicalFormsCompareStructurally()
    {
        Assert.Equal(Sample(), Sample());
        Assert.Equal(0, Sample().CompareTo(Sample()));
        Assert.Equal(Sample().GetHashCode(), Sample().GetHashCode());
        Assert.NotEqual(Sample(), Sample("a"));
        // NullR sorts before Var and Var before Let whatever the names or content, so the case
        // decides before any field does.
        Assert.True(Canon.NullR.CompareTo(Canon.NewVar("a")) < 0);
        Assert.True(Canon.NewVar("z").CompareTo(Sample()) < 0);
        Assert.True(Canon.NewVar("a").CompareTo(Canon.NewVar("b")) < 0);
        // The forms differ only in the final variable, and "a" < "o" decides it.
        Assert.True(Sample("a").CompareTo(Sample("o")) < 0);
        Assert.True(Canon.NewLet("x", CanLet.NewNum(2), Canon.NullR).CompareTo(Canon.NewLet("x", CanLet.NewNum(1), Canon.NullR)) > 0);
        // The set drops the duplicate Sample(), leaving it and NullR.
        Assert.Equal(2, SetModule.OfSeq(new[] { Sample(), Sample(), Canon.NullR }).Count);
        // Swapping the branches of an If gives a different form, so branch order counts.
        Assert.False(Canon.NewIf("c", Canon.NullR, Canon.NewVar("x")).Equals(Canon.NewIf("c", Canon.NewVar("x"), Canon.NullR)));
    }

    [Fact] // the term rules canonical forms rest on: case order, then fields; structural equality
    public void TermsOrderByCaseThenFields()
    {
        Term p12 = Term.NewPlus(Term.NewNum(1), Term.NewNum(2));
        Assert.True(Term.NewBVar("z").CompareTo(Term.NewNum(0)) < 0);
        Assert.True(Term.Null.CompareTo(Term.Skip) < 0);
        Assert.True(p12.CompareTo(Term.NewPlus(Term.NewNum(1), Term.NewNum(3))) < 0);
        // Lists are compared element by element; Plus sorts before Minus, so the first elements
        // decide.
        Assert.True(L(p12).CompareTo(L(Term.NewMinus(Term.NewNum(1), Term.NewNum(2))), LanguagePrimitivesComparer) < 0);
        Assert.Equal("o.m(1, x)", Term.NewCall(Term.NewBVar("o"), "m", L(Term.NewNum(1), Term.NewBVar("x"))).ToString());
    }

    /// <summary>
    /// FSharpList.CompareTo with a second argument is the structural comparison, which needs a
    /// comparer; F#'s generic comparer supplies it.
    /// </summary>
    static readonly System.Collections.IComparer LanguagePrimitivesComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;

    [Fact] // L2
    public void ContextSplitsIntoInterfacesAndTypings()
    {
        TableDefinition a1 = TableDefinition.NewEqn(MapModule.OfList(L(Tuple.Create("f", IDefinition.NewIFld(TypeExpr.Int)))));
        TableDefinition a2 = TableDefinition.NewEqn(MapModule.OfList(L(Tuple.Create("m", IDefinition.NewIMth(FSharpList<TypeExpr>.Empty, TypeExpr.Void)))));
        var cxt = L(CxtItem.NewTyping("x", TypeExpr.Int), CxtItem.NewIFaceDef("A", a1), CxtItem.NewTyping("o", TypeExpr.NewIface("A")), CxtItem.NewIFaceDef("A", a2));
        // A second definition of "A" is dropped: one interface remains and it is the first, a1.
        // Typings keep their context order.
        var (ifaces, typings) = CxtModule.separate(cxt);
        Assert.Equal(1, ifaces.Count);
        Assert.Equal(a1, ifaces["A"]);
        Assert.Equal(new[] { "x: int", "o: A" }, typings.Select(t => t.Item1 + ": " + t.Item2));
        // Interface definitions sort before typings, then by name, then by their second field.
        var sorted = ListModule.Sort(L(CxtItem.NewTyping("b", TypeExpr.Int), CxtItem.NewTyping("a", TypeExpr.Void), CxtItem.NewIFaceDef("Z", a1)));
        // Tag 0 marks the interface definition and 1 the typings, so definitions sort first
        // whatever their names.
        Assert.Equal(new[] { 0, 1, 1 }, sorted.Select(i => i.Tag));
        Assert.Equal(CxtItem.NewTyping("a", TypeExpr.Void), sorted[1]);
        // With equal names the type decides, and void sorts before int.
        Assert.True(CxtItem.NewTyping("a", TypeExpr.Void).CompareTo(CxtItem.NewTyping("a", TypeExpr.Int)) < 0);
        Assert.Equal("void", TypeExpr.Void.ToString());
    }

    [Fact] // L3: values
    public void ValuesHaveSupportPermutationAndDefaults()
    {
        // Only a register value has a register in its support; a number has none.
        Assert.Equal(SetModule.Singleton(3), ValModule.Support(Val.NewVReg(3)));
        Assert.True(ValModule.Support(Val.NewVNum(3)).IsEmpty);
        var p = MapModule.OfList(L(Tuple.Create(3, 5)));
        // Permuting renames register 3 to 5 through the map and leaves numbers as they are. A
        // register missing from the map throws instead of being kept.
        Assert.Equal(Val.NewVReg(5), ValModule.permute(p, Val.NewVReg(3)));
        Assert.Equal(Val.NewVNum(3), ValModule.permute(p, Val.NewVNum(3)));
        Assert.Throws<KeyNotFoundException>(() => ValModule.permute(p, Val.NewVReg(4)));
        Assert.Equal(Val.NewVNum(0), ValModule.defaultOfTy(TypeExpr.Int));
        Assert.Equal(Val.VNul, ValModule.defaultOfTy(TypeExpr.NewIface("I")));
        Assert.Equal(Val.VStar, ValModule.defaultOfTy(TypeExpr.Void));
    }

    [Fact] // the value and move rules stores and labels rest on
    public void ValuesAndMovesOrderByCaseThenFields()
    {
        // Values order by case (number, star, null, register), then registers by index.
        Assert.Equal(new[] { Val.NewVNum(7), Val.VStar, Val.VNul, Val.NewVReg(1), Val.NewVReg(2) },
            new[] { Val.NewVReg(2), Val.VNul, Val.NewVReg(1), Val.VStar, Val.NewVNum(7) }.OrderBy(v => v));
        Assert.NotEqual(Val.NewVNum(1), Val.NewVReg(1));
        Move call = Move.NewCall(1, "m", L(Val.NewVNum(0), Val.VNul));
        // Moves order by case (value, call, return, dummy); the two returns order by their first
        // field, 0 before 1.
        Assert.Equal(new[] { Move.NewValM(Val.VStar), call, Move.NewRet(0, "n", Val.VStar), Move.NewRet(1, "m", Val.VStar), Move.Dummy },
            new[] { Move.Dummy, Move.NewRet(1, "m", Val.VStar), call, Move.NewRet(0, "n", Val.VStar), Move.NewValM(Val.VStar) }.OrderBy(m => m));
        Assert.Equal(call, Move.NewCall(1, "m", L(Val.NewVNum(0), Val.VNul)));
        Assert.Equal(call.GetHashCode(), Move.NewCall(1, "m", L(Val.NewVNum(0), Val.VNul)).GetHashCode());
        // A shorter argument list is enough to make calls unequal.
        Assert.NotEqual(call, Move.NewCall(1, "m", L(Val.NewVNum(0))));
        Assert.Equal("call 1.m(VNum 0, VNul)", call.ToString());
        Assert.Equal("ret 2.m(VReg 3)", Move.NewRet(2, "m", Val.NewVReg(3)).ToString());
    }

    [Fact] // L3: permutations
    public void PermutationsAndSurjections()
    {
        // Every map of 2 sources into 3 targets counts, not just injective ones: 3 × 3 = 9. With
        // no sources there is exactly one, the empty map.
        Assert.Equal(9, PermModule.perms(new List<int> { 1, 2 }, new List<int> { 5, 6, 7 }).Count);
        Assert.Single(PermModule.perms(new List<int>(), new List<int> { 5 }));
        Assert.Single(PermModule.perms_surj(new List<int>(), new List<int>()));
        // One source cannot cover two targets, so no surjection exists.
        Assert.Empty(PermModule.perms_surj(new List<int> { 1 }, new List<int> { 5, 6 }));
        Assert.Equal(new[] { 5 }, PermModule.perms_surj(new List<int> { 1 }, new List<int> { 5 }).Single().Values);
        // Two onto two leaves only the 2 bijections.
        Assert.Equal(2, PermModule.perms_surj(new List<int> { 1, 2 }, new List<int> { 5, 6 }).Count);
        // Three onto two gives 2^3 = 8 maps minus the 2 constant ones, 6 surjections. They are
        // counted as distinct key-sorted strings, and each one must hit both 5 and 6.
        var surj = PermModule.perms_surj(new List<int> { 1, 2, 3 }, new List<int> { 5, 6 });
        Assert.Equal(6, surj.Select(m => string.Join(",", m.OrderBy(kv => kv.Key))).Distinct().Count());
        Assert.All(surj, m => Assert.Equal(new[] { 5, 6 }, m.Values.Distinct().OrderBy(v => v)));
    }
}
