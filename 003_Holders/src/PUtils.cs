using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static class Set
{
    public static FSharpSet<T> randkSubset<T>(int k, FSharpSet<T> s)
    {
        Random rnd = new Random();

        // When k is at least the set's size, the input set itself is returned and nothing is
        // shuffled.
        if (k >= s.Count())
        {
            return s;
        }

        T[] a = s.ToArray();
        int n = a.Count();
        // Walks j from n-1 down to 0, swapping a[j] with a slot chosen from the positions at or
        // below it, to put the array in random order before the first k elements are taken.
        for (int i = 1; i <= n; i++)
        {
            int j = n - i;
            int pick = rnd.Next(j + 1);
            T tmp = a[j];
            a[j] = a[pick];
            a[pick] = tmp;
        }
        // Adds elements while the counter is above zero. With k = 2 and a shuffled array [c, a,
        // b], the result is {c, a}; k at or below zero yields the empty set.
        return a.Aggregate(new Tuple<FSharpSet<T>, int>(SetModule.Empty<T>(), k), (acc, x) => acc.Item2 == 0 ? new Tuple<FSharpSet<T>, int>(acc.Item1, acc.Item2) : new Tuple<FSharpSet<T>, int>(acc.Item1.Add(x), acc.Item2 - 1)).Item1;
    }
    public static T randelement<T>(ISet<T> s)
    {
        var rnd = new Random();
        // On an empty set, Next(0) returns 0 and ElementAt(0) throws.
        return s.ElementAt(rnd.Next(s.Count));
    }

    /// <summary>
    /// Computes the Cartesian product of two sets.
    /// </summary>
    /// <param name="s1">first set</param>
    /// <param name="s2">second set</param>
    /// <typeparam name="TA">type of elements of the first set</typeparam>
    /// <typeparam name="TB">type of elements of the second set</typeparam>
    /// <returns>Cartesian product of input sets.</returns>
    public static FSharpSet<Tuple<TA, TB>> product<TA, TB>(FSharpSet<TA> s1, FSharpSet<TB> s2)
    {
        var tuples = new List<Tuple<TA, TB>>();
        foreach (var x in s1)
        {
            foreach (var y in s2)
            {
                tuples.Add(new Tuple<TA, TB>(x, y));
            }
        }
        return new FSharpSet<Tuple<TA, TB>>(tuples);
    }
}

public static class Seq
{
    public static bool contains<T>(T x, IEnumerable<T> ys)
    {
        return ys.Any(e => object.Equals(x, e));
    }

    /// <summary>
    /// IEnumerable comparison.
    /// </summary>
    /// <typeparam name="T">type of elements of enumerables</typeparam>
    /// <returns>negative value if 'a' is smaller than 'b';
    /// zero, if 'a' and 'b' are equal;
    /// positive value, if 'a' is greater than 'b'
    /// </returns>
    public static int CompareTo<T>(IEnumerable<T> a, IEnumerable<T> b)
    {
        using (var enumA = a.GetEnumerator())
        using (var enumB = b.GetEnumerator())
        {
            // Lexicographic order. At the first differing element, that comparison decides;
            // otherwise the shorter sequence is smaller. [1,2] against [1,2,3] gives -1, and two
            // empty sequences give 0.
            for (int x = 0;; x++)
            {
                var nextA = enumA.MoveNext();
                var nextB = enumB.MoveNext();
                if (!nextA && !nextB) break; 
                if (nextA && nextB)
                {
                    int order = Comparer<T>.Default.Compare(enumA.Current, enumB.Current);
                    if (order != 0) return order;
                }
                else
                {
                    return nextA ? 1 : -1;
                }
            }
        }
        return 0;
    }
}

public static class Option
{
    /// <summary>
    /// apply lifted to applicative
    /// </summary>
    public static FSharpOption<c> Apply2<a, b, c>(FSharpFunc<a, FSharpFunc<b, c>> f, FSharpOption<a> x, FSharpOption<b> y)
    {
        // The result is Some only when both x and y are Some; f is not invoked otherwise.
        return OptionModule.Bind(FuncConvert.FromFunc<a, FSharpOption<c>>(xValue => OptionModule.Bind(FuncConvert.FromFunc<b, FSharpOption<c>>(yValue => FSharpOption<c>.Some(f.Invoke(xValue).Invoke(yValue))), y)), x);
    }

    /// <summary>
    /// Computes an option-sequence.  Returns None if input sequence
    /// contains any None, otherwise Some list containing elements
    /// that are unpacked from the input options.
    /// </summary>
    /// <typeparam name="a">A generic type for list of options of type 'a'</typeparam>
    /// <param name="xs">The input list of options.</param>
    public static FSharpOption<FSharpList<a>> sequence<a>(FSharpList<FSharpOption<a>> xs)
    {
        Func<FSharpOption<FSharpList<a>>, FSharpOption<a>, FSharpOption<FSharpList<a>>> combine =
            (acc, xOpt) => Apply2(FuncConvert.FromFunc<a, FSharpList<a>, FSharpList<a>>((z, zs) => FSharpList<a>.Cons(z, zs)), xOpt, acc);

        // The fold starts from Some of the empty list, and once any element is None the
        // accumulator stays None. It runs from the last element, so consing keeps xs's order.
        return ListModule.Fold(FuncConvert.FromFunc(combine), FSharpOption<FSharpList<a>>.Some(FSharpList<a>.Empty), ListModule.Reverse(xs));
    }

    /// <summary>
    /// Computes an option-sequence.  Contains all Some's in the input sequence.
    /// </summary>
    public static FSharpList<a> collect<a>(IEnumerable<FSharpOption<a>> xs)
    {
        Func<FSharpList<a>, FSharpOption<a>, FSharpList<a>> combine =
            (ys, optx) =>
                optx == null ? ys : FSharpList<a>.Cons(optx.Value, ys);
        return ListModule.Reverse(SeqModule.Fold(FuncConvert.FromFunc(combine), FSharpList<a>.Empty, xs));
    }
}

public static class Map
{
    public static FSharpMap<A, B> union<A, B>(FSharpMap<A, B> m, FSharpMap<A, B> n)
    {
        // Folds n's entries into m. Map.Add replaces an existing key, so on a shared key the value
        // from n wins.
        return MapModule.Fold(FuncConvert.FromFunc<FSharpMap<A, B>, A, B, FSharpMap<A, B>>((acc, k, v) => acc.Add(k, v)), m, n);
    }

    /// <summary>
    /// Takes a map of (a --> b) and creates a map of (b --> a).
    /// </summary>
    public static FSharpMap<b, a> inverse<a, b>(FSharpMap<a, b> m)
    {
        // Entries are visited in ascending key order. When several keys share a value, the
        // greatest of those keys is what the inverse maps it to.
        return MapModule.Fold(FuncConvert.FromFunc<FSharpMap<b, a>, a, b, FSharpMap<b, a>>((acc, k, v) => acc.Add(v, k)), MapModule.Empty<b, a>(), m);
    }

    public static FSharpList<a> domainList<a, b>(FSharpMap<a, b> m)
    {
        // Consing while keys are visited in ascending order leaves the list in descending key
        // order.
        return MapModule.Fold<a, b, FSharpList<a>>(FuncConvert.FromFunc<FSharpList<a>, a, b, FSharpList<a>>((acc, k, v) => FSharpList<a>.Cons(k, acc)), FSharpList<a>.Empty, m);
    }

    public static FSharpSet<a> domain<a, b>(FSharpMap<a, b> m)
    {
        return MapModule.Fold(FuncConvert.FromFunc<FSharpSet<a>, a, b, FSharpSet<a>>((acc, k, v) => acc.Add(k)), SetModule.Empty<a>(), m);
    }

    public static FSharpSet<b> codomain<a, b>(FSharpMap<a, b> m)
    {
        return MapModule.Fold(FuncConvert.FromFunc<FSharpSet<b>, a, b, FSharpSet<b>>((acc, k, v) => acc.Add(v)), SetModule.Empty<b>(), m);
    }

    public static FSharpMap<a, b> init<a, b>(FSharpList<a> xs, b e)
    {
        // A key that repeats in xs collapses to a single entry, and every key maps to e.
        return ListModule.Fold(FuncConvert.FromFunc<FSharpMap<a, b>, a, FSharpMap<a, b>>((m, y) => m.Add(y, e)), MapModule.Empty<a, b>(), xs);
    }

    public static FSharpMap<a, b> restrict<a, b>(FSharpMap<a, b> m, FSharpSet<a> x)
    {
        return MapModule.Filter(FuncConvert.FromFunc<a, b, bool>((k, v) => x.Contains(k)), m);
    }

    public static bool isSubset<a, b>(FSharpMap<a, b> m, FSharpMap<a, b> n)
    {
        return MapModule.Fold(FuncConvert.FromFunc<bool, a, b, bool>(
            (c, k, v) =>
            {
                var y = MapModule.TryFind(k, n);
                // True only if every key of m is present in n with an equal value. An empty m
                // gives true.
                return y != null && c && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(v, y.Value);
            }), true, m);
    }

    public static FSharpMap<a, b> difference<a, b>(FSharpMap<a, b> m, FSharpMap<a, b> n)
    {
        return MapModule.Filter(
            FuncConvert.FromFunc<a, b, bool>((k, v) =>
            {
                var y = MapModule.TryFind(k, n);
                // Keeps the entries of m whose key is missing from n or whose value differs from
                // n's.
                return y == null || !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(y.Value, v);
            }),
            m);
    }

    public static FSharpMap<c, b> mapDom<a, b, c>(FSharpMap<a, b> m, FSharpFunc<a, c> f)
    {
        return MapModule.Fold(FuncConvert.FromFunc((FSharpMap<c, b> d, a k, b v) =>
        {
            var key = f.Invoke(k);
            // If f maps several keys to the same key, the value from the greatest original key is
            // kept.
            return d.Add(key, v);
        }) , MapModule.Empty<c, b>(), m);
    }

    public class MapComprehension
    {
        public FSharpMap<k, v> For<k, v>(IEnumerable<Tuple<k, v>> s, FSharpFunc<Tuple<k, v>, FSharpMap<k, v>> f)
        {
            // Unions each tuple's resulting map into the accumulator, so on duplicate keys the map
            // from a later tuple wins.
            return SeqModule.Fold(FuncConvert.FromFunc<FSharpMap<k, v>, Tuple<k, v>, FSharpMap<k, v>>((acc, t) => union(acc, f.Invoke(t))), MapModule.Empty<k, v>(), s);
        }
    }
    public static MapComprehension mapComp { get; } = new MapComprehension();
}
