/*
 * Helpers over .NET HashSet and Dictionary, a continuation-passing builder, an indexed array fold
 * and a %A formatter, written as FSharpFunc subclasses instead of lambdas. Closure classes keep
 * their captured arguments in public fields and do their work in Invoke, which F# SeqModule,
 * ArrayModule and PrintfModule functions call. Set and map helpers write into a result collection
 * that every closure of one call shares.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static class HashSet
{
  /// <summary>
  /// Each inner set is a new object, and the outer set compares inner sets by reference, so equal
  /// unions stay separate: xss={{1}}, yss={{1},{1}} yields two {1} sets. An empty xss or yss gives
  /// an empty result.
  /// </summary>
  public static HashSet<HashSet<a>> product<a>(HashSet<HashSet<a>> xss, HashSet<HashSet<a>> yss)
  {
    var result = new HashSet<HashSet<a>>();
    foreach (var ys in yss)
      foreach (var xs in xss)
      {
        var xys = new HashSet<a>(xs);
        xys.UnionWith(ys);
        result.Add(xys);
      }
    return result;
  }

  /// <summary>
  /// Applies p to every pair with x outer and y inner; equal outputs merge under c's equality, so
  /// the result can hold fewer than |xs|·|ys| items.
  /// </summary>
  public static HashSet<c> productWith<a, b, c>(FSharpFunc<a, FSharpFunc<b, c>> p, HashSet<a> xs, HashSet<b> ys)
  {
    var result = new HashSet<c>();
    SeqModule.Iterate(new OuterPairStep<a, b, c>(p, ys, result), xs);
    return result;
  }

  /// <summary>
  /// One instance per outer element: Left stays fixed while ys is walked.
  /// </summary>
  internal class InnerPairStep<b, a, c> : FSharpFunc<b, Unit>
  {
    public FSharpFunc<a, FSharpFunc<b, c>> Mapper;
    public HashSet<c> result;
    public a Left;

    internal InnerPairStep(FSharpFunc<a, FSharpFunc<b, c>> mapper, HashSet<c> result, a left)
    {
      Mapper = mapper;
      this.result = result;
      Left = left;
    }

    public override Unit Invoke(b y)
    {
      result.Add(Mapper.Invoke(Left).Invoke(y));
      // F# represents the unit value as null.
      return null;
    }
  }

  internal class OuterPairStep<a, b, c> : FSharpFunc<a, Unit>
  {
    public FSharpFunc<a, FSharpFunc<b, c>> Mapper;
    public HashSet<b> Right;
    public HashSet<c> result;

    internal OuterPairStep(FSharpFunc<a, FSharpFunc<b, c>> mapper, HashSet<b> right, HashSet<c> result)
    {
      Mapper = mapper;
      Right = right;
      this.result = result;
    }

    public override Unit Invoke(a x)
    {
      // Each inner walk adds to the same result set that productWith returns.
      SeqModule.Iterate(new InnerPairStep<b, a, c>(Mapper, result, x), Right);
      return null;
    }
  }
}

public static class HashMap
{
  /// <summary>
  /// A null FSharpOption is F# None.
  /// </summary>
  public static FSharpOption<v> tryFind<k, v>(k x, Dictionary<k, v> m) =>
    m.TryGetValue(x, out v value) ?
    new FSharpOption<v>(value)
    :
    null
    ;

  /// <summary>
  /// A missing key gets d as is, without f: with f = n+1 and d = 1, the first call stores 1 and the
  /// second stores 2.
  /// </summary>
  public static void updateOrDefault<k, v>(k x, FSharpFunc<v, v> f, v d, Dictionary<k, v> m)
  {
    var mv = tryFind(x, m);
    if (mv != null)
    {
      m[x] = f.Invoke(mv.Value);
    }
    else
    {
      m[x] = d;
    }
  }

  public static Dictionary<k, w> MapValues<k, v, w>(FSharpFunc<k, FSharpFunc<v, w>> f, Dictionary<k, v> m)
  {
    // Pre-sized to m.Count; the new dictionary uses the default key comparer, not m's.
    var m1 = new Dictionary<k, w>(m.Count);
    foreach (var kv in m)
    {
      var key = kv.Key;
      var value = kv.Value;
      m1[key] = f.Invoke(key).Invoke(value);
    }
    return m1;
  }

  internal static bool ValueEqualsAt<v, a>(FSharpFunc<v, FSharpFunc<v, bool>> eq, a k1, v v1, Dictionary<a, v> m)
  {
    // A key missing from m counts as unequal.
    return m.TryGetValue(k1, out v value) ? eq.Invoke(v1).Invoke(value) : false;
  }

  /// <summary>
  /// First checks that every key of m2 is in m1, then that every m1 entry has an eq value under the
  /// same key in m2, so both maps have the same keys. eq gets m1's value first.
  /// </summary>
  public static bool eqAsMaps<v, k>(FSharpFunc<v, FSharpFunc<v, bool>> eq, Dictionary<k, v> m1, Dictionary<k, v> m2) =>
    SeqModule.ForAll(new KeyExistsCheck<v, k>(m1), m2) && SeqModule.ForAll(new ValueEqualCheck<v, k>(eq, m2), m1);

  internal class KeyExistsCheck<v, k> : FSharpFunc<KeyValuePair<k, v>, bool>
  {
    public Dictionary<k, v> Source;

    internal KeyExistsCheck(Dictionary<k, v> source)
    {
      Source = source;
    }

    public override bool Invoke(KeyValuePair<k, v> kv) => Source.ContainsKey(kv.Key);
  }

  internal class ValueEqualCheck<v, k> : FSharpFunc<KeyValuePair<k, v>, bool>
  {
    public FSharpFunc<v, FSharpFunc<v, bool>> Equality;
    public Dictionary<k, v> Target;

    internal ValueEqualCheck(FSharpFunc<v, FSharpFunc<v, bool>> equality, Dictionary<k, v> target)
    {
      Equality = equality;
      Target = target;
    }

    public override bool Invoke(KeyValuePair<k, v> kv) => ValueEqualsAt(Equality, kv.Key, kv.Value, Target);
  }
}

public static class Continuation
{

  /// <summary>
  /// mv gets a continuation that passes its value to f, and f's computation then finishes with k.
  /// </summary>
  public static r ChainCont<a, r, b>(FSharpFunc<FSharpFunc<a, r>, r> mv, FSharpFunc<a, FSharpFunc<FSharpFunc<b, r>, r>> f, FSharpFunc<b, r> k) =>
    mv.Invoke(new BindClosure<a, r, b>(f, k))
    ;

  /// <summary>
  /// Returns the single Cont created by ContinuationCache's static constructor.
  /// </summary>
  public static Cont Default => Internal.Holders.ContinuationCache.Instance;

  internal class BindClosure<a, r, b> : FSharpFunc<a, r>
  {
    public FSharpFunc<a, FSharpFunc<FSharpFunc<b, r>, r>> BodyFunc;
    public FSharpFunc<b, r> Next;

    internal BindClosure(FSharpFunc<a, FSharpFunc<FSharpFunc<b, r>, r>> bodyFunc, FSharpFunc<b, r> next)
    {
      BodyFunc = bodyFunc;
      Next = next;
    }

    public override r Invoke(a x) => BodyFunc.Invoke(x).Invoke(Next);
  }

  public class Cont
  {
    /// <summary>
    /// Runs nothing yet: the thunk waits for a final continuation and then behaves like ChainCont.
    /// </summary>
    public FSharpFunc<FSharpFunc<e, d>, d> Bind<c, d, e>(FSharpFunc<FSharpFunc<c, d>, d> mv, FSharpFunc<c, FSharpFunc<FSharpFunc<e, d>, d>> f) => new BindThunk<d, e, c>(mv, f);

    /// <summary>
    /// The thunk calls whatever continuation it receives with v.
    /// </summary>
    public FSharpFunc<FSharpFunc<a, b>, b> Return<a, b>(a v) => new ReturnThunk<a, b>(v);
  }

  internal class BindThunk<d, e, c> : FSharpFunc<FSharpFunc<e, d>, d>
  {
    public FSharpFunc<FSharpFunc<c, d>, d> Value;
    public FSharpFunc<c, FSharpFunc<FSharpFunc<e, d>, d>> Body;

    internal BindThunk(FSharpFunc<FSharpFunc<c, d>, d> value, FSharpFunc<c, FSharpFunc<FSharpFunc<e, d>, d>> body)
    {
      Value = value;
      Body = body;
    }

    public override d Invoke(FSharpFunc<e, d> k) => Value.Invoke(new BindClosure<c, d, e>(Body, k));
  }

  internal class ReturnThunk<a, b> : FSharpFunc<FSharpFunc<a, b>, b>
  {
    public a Value;

    internal ReturnThunk(a value)
    {
      Value = value;
    }

    public override b Invoke(FSharpFunc<a, b> k) => k.Invoke(Value);
  }
}

namespace Internal.Holders
  {
    internal static class ContinuationCache
    {
      internal static readonly Continuation.Cont Instance;

      static ContinuationCache()
      {
        Instance = new Continuation.Cont();
      }
    }
  }

public static class Array
{
  /// <summary>
  /// Threads (index, accumulator) from (0, seed) and calls f acc i x. With f = acc + i*x, seed 0
  /// and [5;7], the steps give 0+0*5=0 and then 0+1*7=7. An empty array returns seed.
  /// </summary>
  public static b foldi<b, a>(FSharpFunc<b, FSharpFunc<int, FSharpFunc<a, b>>> f, b seed, a[] c)
  {
    FSharpFunc<Tuple<int, b>, FSharpFunc<a, Tuple<int, b>>> folder = new FoldInit<b, a>(f);
    return ArrayModule.Fold(folder, new Tuple<int, b>(0, seed), c).Item2;
  }

  internal class FoldStep<b, a> : FSharpFunc<a, Tuple<int, b>>
  {
    public FSharpFunc<b, FSharpFunc<int, FSharpFunc<a, b>>> Folder;
    public int Index;
    public b Accumulator;

    internal FoldStep(FSharpFunc<b, FSharpFunc<int, FSharpFunc<a, b>>> folder, int index, b accumulator)
    {
      Folder = folder;
      Index = index;
      Accumulator = accumulator;
    }

    public override Tuple<int, b> Invoke(a x) =>
      new Tuple<int, b>(Index + 1, Folder.Invoke(Accumulator).Invoke(Index).Invoke(x));
  }

  internal class FoldInit<b, a> : FSharpFunc<Tuple<int, b>, FSharpFunc<a, Tuple<int, b>>>
  {
    public FSharpFunc<b, FSharpFunc<int, FSharpFunc<a, b>>> Folder;

    internal FoldInit(FSharpFunc<b, FSharpFunc<int, FSharpFunc<a, b>>> folder)
    {
      Folder = folder;
    }

    /// <summary>
    /// Called once per element; it unpacks the running pair so FoldStep can apply Folder.
    /// </summary>
    public override FSharpFunc<a, Tuple<int, b>> Invoke(Tuple<int, b> indexAndAccumulator)
    {
      var i = indexAndAccumulator.Item1;
      var acc = indexAndAccumulator.Item2;

      return new FoldStep<b, a>(Folder, i, acc);
    }
  }
}

[AutoOpen]
public static class Ubiquitous
{
  /// <summary>
  /// Formats x with %A; the identity continuation returns the formatted text unchanged.
  /// </summary>
  public static string toString<a>(a x) =>
    PrintfModule.PrintFormatToStringThen<string, FSharpFunc<a, string>>(
      new StringIdentity(),
      new PrintfFormat<FSharpFunc<a, string>, Unit, string, string, a>("%A")).Invoke(x);

  internal class StringIdentity : FSharpFunc<string, string>
  {
    internal StringIdentity()
    {
    }

    public override string Invoke(string t) => t;
  }
}
