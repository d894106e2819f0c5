/*
 * Tests for helper modules over F# lists, sets, maps and options, and over .NET hash sets and
 * dictionaries, plus a continuation builder and an indexed fold. Each assertion runs one helper on
 * small literal inputs and checks a fixed result. Only randkSubset involves randomness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

public class HoldersTests
{
    static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);
    static FSharpMap<int, string> M(params (int, string)[] kvs) => MapModule.OfSeq(kvs.Select(kv => Tuple.Create(kv.Item1, kv.Item2)));
    /// <summary>
    /// F turns a two-argument delegate into the curried F# function shape that the helpers take.
    /// </summary>
    static FSharpFunc<A, FSharpFunc<B, C>> F<A, B, C>(Func<A, B, C> f) => FuncConvert.FromFunc(f);

    [Fact]
    public void ListHelpers()
    {
        Assert.Equal("[1; 2; 3]", List.toStringWithDelims("[", "; ", "]", L(1, 2, 3)));
        // An empty list prints as its delimiters alone.
        Assert.Equal("<>", List.toStringWithDelims("<", ",", ">", L<int>()));
        Assert.True(List.contains(2, L(1, 2)));
        Assert.False(List.contains(3, L(1, 2)));
        Assert.True(List.allDifferent(L(1, 2, 3)));
        Assert.False(List.allDifferent(L(1, 2, 1)));
        // Every occurrence is removed: [2; 1; 2; 3] without 2 gives [1; 3].
        Assert.Equal(L(1, 3), List.remove(2, L(2, 1, 2, 3)));
        // Pairs come out in reverse on both sides: the 2s before the 1s, and "b" before "a" within
        // each.
        Assert.Equal(L(Tuple.Create(2, "b"), Tuple.Create(2, "a"), Tuple.Create(1, "b"), Tuple.Create(1, "a")), List.product(L(1, 2), L("a", "b")));
        // With 10x + y over [1; 2] and [3], the result is [23; 13], again in reverse order.
        Assert.Equal(L(23, 13), List.productWith(F<int, int, int>((x, y) => 10 * x + y), L(1, 2), L(3)));
        Assert.Empty(List.product(L<int>(), L(1)));
        // One element is picked from each inner list; with no inner lists the result is a single
        // empty list.
        Assert.Equal(L(L(1, 3), L(2, 3)), List.productL(L(L(1, 2), L(3))));
        Assert.Equal(L(L<int>()), List.productL(L<FSharpList<int>>()));
        // Indexes are unsigned and latest first: 5 sits at 0 and 2, giving [2u; 0u].
        Assert.Equal(L(2u, 0u), List.findAllIndexes(5, L(5, 1, 5)));
        Assert.Equal(L(L(1, 3), L(2, 4)), List.transpose(L(L(1, 2), L(3, 4))));
        Assert.Empty(List.transpose(L<FSharpList<int>>()));
    }

    [Fact]
    public void SetSeqAndOptionHelpers()
    {
        var s = SetModule.OfSeq(new[] { 1, 2, 3, 4 });
        var k2 = Set.randkSubset(2, s);
        Assert.Equal(2, k2.Count);
        Assert.True(k2.IsSubsetOf(s));
        // Asking for more elements than the set holds returns the same set instance.
        Assert.Same(s, Set.randkSubset(9, s));
        Assert.Empty(Set.randkSubset(0, s));
        var pair = SetModule.OfSeq(new[] { 1, 2 });   // each element can be the one drawn
        // One hundred single draws from {1, 2} are expected to hit both elements.
        Assert.Equal(2, Enumerable.Range(0, 100).Select(_ => Set.randkSubset(1, pair).MinimumElement).Distinct().Count());
        Assert.Contains(Set.randelement(new HashSet<int> { 7, 8 }), new[] { 7, 8 });
        Assert.Equal(4, Set.product(SetModule.OfSeq(new[] { 1, 2 }), SetModule.OfSeq(new[] { "a", "b" })).Count);
        Assert.True(Seq.contains("x", new[] { "y", "x" }));
        // The comparison is lexicographic: a proper prefix is smaller, and the first differing
        // element decides whatever the lengths.
        Assert.Equal(-1, Seq.CompareTo(new[] { 1, 2 }, new[] { 1, 2, 3 }));
        Assert.Equal(1, Seq.CompareTo(new[] { 1, 3 }, new[] { 1, 2, 3 }));
        Assert.Equal(0, Seq.CompareTo(new int[0], new int[0]));
        var add = F<int, int, int>((x, y) => x + y);
        Assert.Equal(5, Option.Apply2(add, FSharpOption<int>.Some(2), FSharpOption<int>.Some(3)).Value);
        // None is null in C#, so one missing argument gives null.
        Assert.Null(Option.Apply2(add, FSharpOption<int>.Some(2), FSharpOption<int>.None));
        Assert.Equal(new[] { 1, 2 }, Option.sequence(L(FSharpOption<int>.Some(1), FSharpOption<int>.Some(2))).Value);
        // sequence is all or nothing, while collect keeps the Some values in order.
        Assert.Null(Option.sequence(L(FSharpOption<int>.Some(1), FSharpOption<int>.None)));
        Assert.Equal(L(1, 3), Option.collect(new[] { FSharpOption<int>.Some(1), FSharpOption<int>.None, FSharpOption<int>.Some(3) }));
    }

    [Fact]
    public void MapHelpers()
    {
        var m = M((1, "a"), (2, "b"));
        var n = M((2, "c"), (3, "a"));
        // On the shared key 2, the right map's value "c" wins.
        Assert.Equal(M((1, "a"), (2, "c"), (3, "a")), Map.union(m, n));
        Assert.Equal(3, Map.inverse(n)["a"]);
        // Keys come out in reverse order.
        Assert.Equal(L(2, 1), Map.domainList(m));
        Assert.Equal(SetModule.OfSeq(new[] { 1, 2 }), Map.domain(m));
        Assert.Equal(SetModule.OfSeq(new[] { "a", "b" }), Map.codomain(m));
        // The duplicate key 1 collapses to one entry.
        Assert.Equal(M((1, "z"), (4, "z")), Map.init(L(1, 4, 1), "z"));
        Assert.Equal(M((2, "b")), Map.restrict(m, SetModule.OfSeq(new[] { 2, 3 })));
        Assert.True(Map.isSubset(M((1, "a")), m));
        // The key must be present with an equal value: (2, "c") is not in m.
        Assert.False(Map.isSubset(M((2, "c")), m));
        Assert.True(Map.isSubset(M(), m));
        // Only entries equal in both maps are dropped; key 2 stays because "x" differs from "b".
        Assert.Equal(M((2, "b")), Map.difference(m, M((1, "a"), (2, "x"))));
        // All keys map to 0, and the value from key 2 is the one kept.
        Assert.Equal(M((0, "b")), Map.mapDom(m, FuncConvert.FromFunc<int, int>(k => 0)));
        var comp = Map.mapComp.For(new[] { Tuple.Create(1, "a"), Tuple.Create(1, "b") },
            FuncConvert.FromFunc<Tuple<int, string>, FSharpMap<int, string>>(t => MapModule.OfSeq(new[] { t })));
        // Each element becomes a one-entry map and the maps are merged; the later (1, "b") wins.
        Assert.Equal(M((1, "b")), comp);
    }

    [Fact]
    public void HashHelpersContinuationFoldiAndToString()
    {
        var xss = new HashSet<HashSet<int>> { new HashSet<int> { 1 }, new HashSet<int> { 2 } };
        var yss = new HashSet<HashSet<int>> { new HashSet<int> { 3 } };
        // Each pair of inner sets is unioned: {1} with {3}, and {2} with {3}.
        var prod = HashSet.product(xss, yss);
        Assert.Equal(2, prod.Count);
        Assert.Contains(prod, s => s.SetEquals(new[] { 1, 3 }));
        Assert.Empty(HashSet.product(xss, new HashSet<HashSet<int>>()));
        // (1 + 1) % 2 = 0 and (2 + 1) % 2 = 1, giving {0, 1}.
        Assert.Equal(new HashSet<int> { 0, 1 }, HashSet.productWith(F<int, int, int>((x, y) => (x + y) % 2), new HashSet<int> { 1, 2 }, new HashSet<int> { 1 }));

        var d = new Dictionary<string, int> { ["a"] = 1 };
        Assert.Equal(1, HashMap.tryFind("a", d).Value);
        Assert.Null(HashMap.tryFind("b", d));
        var inc = FuncConvert.FromFunc<int, int>(v => v + 1);
        // A present key has the function applied (1 becomes 2); a missing key gets the default 10
        // as is.
        HashMap.updateOrDefault("a", inc, 10, d);
        HashMap.updateOrDefault("b", inc, 10, d);
        Assert.Equal(2, d["a"]);
        Assert.Equal(10, d["b"]);
        // The mapping function receives both key and value, so "a" and 2 give "a2".
        var mapped = HashMap.MapValues(F<string, int, string>((k, v) => k + v), d);
        Assert.Equal("a2", mapped["a"]);
        var eq = F<int, int, bool>((x, y) => x == y);
        Assert.True(HashMap.eqAsMaps(eq, d, new Dictionary<string, int> { ["b"] = 10, ["a"] = 2 }));
        // A missing key or a differing value makes the maps unequal.
        Assert.False(HashMap.eqAsMaps(eq, d, new Dictionary<string, int> { ["a"] = 2 }));
        Assert.False(HashMap.eqAsMaps(eq, d, new Dictionary<string, int> { ["a"] = 2, ["b"] = 9 }));

        var cont = Continuation.Default;
        var mv = cont.Return<int, int>(20);
        var bound = cont.Bind<int, int, int>(mv, FuncConvert.FromFunc<int, FSharpFunc<FSharpFunc<int, int>, int>>(x => cont.Return<int, int>(x + 1)));
        // 20 is bound, then 1 is added, and the final continuation doubles it: (20 + 1) * 2 = 42.
        Assert.Equal(42, bound.Invoke(FuncConvert.FromFunc<int, int>(x => 2 * x)));

        var f = FuncConvert.FromFunc<string, FSharpFunc<int, FSharpFunc<char, string>>>(acc => FuncConvert.FromFunc<int, FSharpFunc<char, string>>(i => FuncConvert.FromFunc<char, string>(c => acc + i + c)));
        // The fold passes accumulator, index and element: ">" then "0a" then "1b".
        Assert.Equal(">0a1b", Array.foldi(f, ">", new[] { 'a', 'b' }));
        Assert.Equal("[1; 2]", Ubiquitous.toString(L(1, 2)));
    }
}
