/*
 * Models a labelled value that is one of three cases, PushL, PopL or NoopL. Each case holds an int
 * set and a pair of a Move with an int-keyed map of (string, string-to-Val map) pairs; PushL and
 * PopL also hold an IMJAState and one or two more int sets. Values are made through the static
 * New* factories, which call the internal case constructors, and are read back through each case's
 * Item properties. Equality, ordering and hashing are structural: each first tells cases apart by
 * the numbers PushL 0, PopL 1 and NoopL 2. Comparison and equality then walk the fields from item1
 * upward, while hashing folds them from the last field back, and nested debug views show each
 * case's fields in a debugger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
  /// <summary>
  /// Abstract base of the three cases. The case is found by type tests, not by a stored tag, and
  /// every type test here treats an instance that is neither NoopL nor PopL as PushL. All case
  /// fields are readonly, so a value cannot change after construction.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class MoveLabel : global::System.IEquatable<MoveLabel>, global::System.Collections.IStructuralEquatable, global::System.IComparable<MoveLabel>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The constructor is internal, so code outside this assembly cannot derive new cases and must
    /// create values through NewPushL, NewPopL and NewNoopL.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal MoveLabel()
    {

    }

    /// <summary>
    /// Supplies the text for the DebuggerDisplay attributes on the base and case classes; nothing
    /// in equality, ordering or hashing calls it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay()
    {
      // PrintFormatToString turns the format into a function from MoveLabel to string, and Invoke
      // applies it to this instance to get the display string.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MoveLabel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Factory for the PushL case; the four arguments are stored as given, with no null or range
    /// checks.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static MoveLabel NewPushL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2, IMJAState item3, FSharpSet<int> item4)
    {
      return new MoveLabel.PushL(item1, item2, item3, item4);
    }

    /// <summary>
    /// A pure type test, true only when the runtime type is PushL. Tag instead reports PushL for
    /// anything that is neither PopL nor NoopL.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPushL
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this is MoveLabel.PushL; }
    }
    /// <summary>
    /// Factory for PopL, which carries one more int set than PushL; that fifth field counts only in
    /// PopL's equality, ordering and hash.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static MoveLabel NewPopL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2, IMJAState item3, FSharpSet<int> item4, FSharpSet<int> item5)
    {
      return new MoveLabel.PopL(item1, item2, item3, item4, item5);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPopL
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this is MoveLabel.PopL; }
    }
    /// <summary>
    /// Factory for NoopL, which takes only the set and the Move/map pair, so a NoopL never carries
    /// an IMJAState or the extra sets.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    public static MoveLabel NewNoopL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2)
    {
      return new MoveLabel.NoopL(item1, item2);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNoopL
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this is MoveLabel.NoopL; }
    }

    /// <summary>
    /// Case numbers that match the literals 0, 1 and 2 written directly into CompareTo, Equals and
    /// GetHashCode. Those methods do not read these constants, so renumbering a case means editing
    /// every one of those literals as well.
    /// </summary>
    public static class Tags
    {
      public const int PushL = 0;
      public const int PopL = 1;
      public const int NoopL = 2;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Tests NoopL first, then PopL, and falls back to PushL, the same order the comparison,
        // equality and hash methods use to derive their case numbers.
        return this is MoveLabel.NoopL ? Tags.NoopL : (this is MoveLabel.PopL ? Tags.PopL : Tags.PushL);
      }
    }

    /// <summary>
    /// Orders by case number first, then by fields, using LanguagePrimitives.GenericComparer for
    /// every field rather than a caller-supplied comparer. For example, PushL against NoopL returns
    /// 0 - 2 = -2, so every PushL sorts before every PopL, which sorts before every NoopL, whatever
    /// their fields hold.
    /// </summary>
    public int CompareTo(MoveLabel obj)
    {
      // A null argument returns 1, placing this value after it.
      if (this == null)
        return obj == null ? 0 : -1;
      else if (obj == null)
        return 1;
      else
      {
        // This case-number derivation repeats the Tag logic inline for both operands.
        int num1;
        if (this is MoveLabel.NoopL)
          num1 = 2;
        else if (this is MoveLabel.PopL)
          num1 = 1;
        else
          num1 = 0;
        int num2;
        if (obj is MoveLabel.NoopL)
          num2 = 2;
        else if (obj is MoveLabel.PopL)
          num2 = 1;
        else
          num2 = 0;
        // For different cases the result is the difference of case numbers, so it lies between -2
        // and 2 and is never 0.
        if (num1 != num2)
          return num1 - num2;
        // PopL fields are compared in the order item1, item2's Move, item2's map, item3, item4,
        // item5, and the first nonzero result is returned unchanged.
        if (this is MoveLabel.PopL)
        {
          MoveLabel.PopL popL1 = (MoveLabel.PopL)this;
          MoveLabel.PopL popL2 = (MoveLabel.PopL)obj;
          // Both nonzero branches return the same value, so the sign and size come straight from
          // the set comparison; only a tie falls through to the next field.
          int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, popL1.item1, popL2.item1);
          if (num7 < 0)
            return num7;
          if (num7 > 0)
            return num7;
          IComparer comparer1 = LanguagePrimitives.GenericComparer;
          // The pair is unpacked so the Move can be compared through its own CompareTo with the
          // comparer, instead of comparing the tuple as one value.
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = popL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = popL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          // The map is compared only when the two Moves tie.
          int num8 = move1.CompareTo(move2, comparer1);
          int num9 = num8 == 0 ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comparer1, fsharpMap1, fsharpMap2) : num8;
          if (num9 < 0)
            return num9;
          if (num9 > 0)
            return num9;
          // IMJAState is compared with the generic comparer, so its own structural ordering
          // decides ties at this point.
          int num10 = popL1.item3.CompareTo(popL2.item3, LanguagePrimitives.GenericComparer);
          if (num10 < 0)
            return num10;
          if (num10 > 0)
            return num10;
          // item4 and then item5 decide the order only when item1, the Move, the map and item3 all
          // tie; a full tie returns 0 from the last comparison.
          int num11 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, popL1.item4, popL2.item4);
          if (num11 < 0)
            return num11;
          if (num11 > 0)
            return num11;
          else
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, popL1.item5, popL2.item5);
        }
        else if (this is MoveLabel.NoopL)
        {
          // NoopL has just two fields, so after item1 ties the Move/map result is returned
          // directly; equal Moves and equal maps give 0.
          MoveLabel.NoopL noopL1 = (MoveLabel.NoopL)this;
          MoveLabel.NoopL noopL2 = (MoveLabel.NoopL)obj;
          int num12 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, noopL1.item1, noopL2.item1);
          if (num12 < 0)
            return num12;
          if (num12 > 0)
            return num12;
          IComparer comparer1 = LanguagePrimitives.GenericComparer;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = noopL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = noopL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          int num13 = move1.CompareTo(move2, comparer1);
          return num13 != 0 ? num13 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comparer1, fsharpMap1, fsharpMap2);
        }
        else
        {
          // PushL follows the PopL order without item5, so item4 is the final tiebreaker.
          MoveLabel.PushL pushL1 = (MoveLabel.PushL)this;
          MoveLabel.PushL pushL2 = (MoveLabel.PushL)obj;
          int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, pushL1.item1, pushL2.item1);
          if (num3 < 0)
            return num3;
          if (num3 > 0)
            return num3;
          IComparer comparer1 = LanguagePrimitives.GenericComparer;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = pushL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = pushL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          int num4 = move1.CompareTo(move2, comparer1);
          int num5 = num4 == 0 ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comparer1, fsharpMap1, fsharpMap2) : num4;
          if (num5 < 0)
            return num5;
          if (num5 > 0)
            return num5;
          // item3 is compared by IMJAState's own CompareTo with the generic comparer, and only a 0
          // here lets item4 decide.
          int num6 = pushL1.item3.CompareTo(pushL2.item3, LanguagePrimitives.GenericComparer);
          if (num6 < 0)
            return num6;
          if (num6 > 0)
            return num6;
          else
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, pushL1.item4, pushL2.item4);
        }
      }
    }

    /// <summary>
    /// Uses a C# cast, so an argument that is not a MoveLabel throws InvalidCastException, while
    /// null casts to a null MoveLabel and the typed overload then returns 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((MoveLabel)obj);
    }

    /// <summary>
    /// Same algorithm as CompareTo(MoveLabel), but comp is passed into every field comparison,
    /// including Move.CompareTo and IMJAState.CompareTo, so the caller's comparer governs the
    /// nested ordering as well.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // A cast rather than as: a non-MoveLabel argument throws here instead of yielding a result.
      MoveLabel other = (MoveLabel)obj;
      if (this == null)
        return other == null ? 0 : -1;
      else if (other == null)
        return 1;
      else
      {
        int num1;
        if (this is MoveLabel.NoopL)
          num1 = 2;
        else if (this is MoveLabel.PopL)
          num1 = 1;
        else
          num1 = 0;
        int num2;
        if (other is MoveLabel.NoopL)
          num2 = 2;
        else if (other is MoveLabel.PopL)
          num2 = 1;
        else
          num2 = 0;
        // Different cases order by case number alone, exactly as in the typed overload.
        if (num1 != num2)
          return num1 - num2;
        if (this is MoveLabel.PopL)
        {
          MoveLabel.PopL popL1 = (MoveLabel.PopL)this;
          MoveLabel.PopL popL2 = (MoveLabel.PopL)other;
          // From here on comp replaces GenericComparer, so a custom comparer can change how the
          // int sets rank.
          int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item1, popL2.item1);
          if (num7 < 0)
            return num7;
          if (num7 > 0)
            return num7;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = popL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = popL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          // The map is consulted only when the two Moves compare equal under comp.
          int num8 = move1.CompareTo(move2, comp);
          int num9 = num8 == 0 ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, fsharpMap1, fsharpMap2) : num8;
          if (num9 < 0)
            return num9;
          if (num9 > 0)
            return num9;
          // IMJAState receives the same comp, so its nested fields follow the caller's comparer
          // too.
          int num10 = popL1.item3.CompareTo(popL2.item3, comp);
          if (num10 < 0)
            return num10;
          if (num10 > 0)
            return num10;
          int num11 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item4, popL2.item4);
          if (num11 < 0)
            return num11;
          if (num11 > 0)
            return num11;
          else
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item5, popL2.item5);
        }
        else if (this is MoveLabel.NoopL)
        {
          // NoopL returns after its Move/map comparison, with no further fields to check.
          MoveLabel.NoopL noopL1 = (MoveLabel.NoopL)this;
          MoveLabel.NoopL noopL2 = (MoveLabel.NoopL)other;
          int num12 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, noopL1.item1, noopL2.item1);
          if (num12 < 0)
            return num12;
          if (num12 > 0)
            return num12;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = noopL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = noopL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          int num13 = move1.CompareTo(move2, comp);
          return num13 != 0 ? num13 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, fsharpMap1, fsharpMap2);
        }
        else
        {
          MoveLabel.PushL pushL1 = (MoveLabel.PushL)this;
          MoveLabel.PushL pushL2 = (MoveLabel.PushL)other;
          // PushL uses the same field order as its typed overload, now under comp.
          int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, pushL1.item1, pushL2.item1);
          if (num3 < 0)
            return num3;
          if (num3 > 0)
            return num3;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = pushL1.item2;
          Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = pushL2.item2;
          Move move1 = tuple1.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap1 = tuple1.Item2;
          Move move2 = tuple2.Item1;
          FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> fsharpMap2 = tuple2.Item2;
          int num4 = move1.CompareTo(move2, comp);
          int num5 = num4 == 0 ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, fsharpMap1, fsharpMap2) : num4;
          if (num5 < 0)
            return num5;
          if (num5 > 0)
            return num5;
          // item4 is compared only when every earlier PushL field ties under comp.
          int num6 = pushL1.item3.CompareTo(pushL2.item3, comp);
          if (num6 < 0)
            return num6;
          if (num6 > 0)
            return num6;
          else
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, pushL1.item4, pushL2.item4);
        }
      }
    }

    /// <summary>
    /// Seeds num with the case number (PushL 0, PopL 1, NoopL 2), then folds the fields from the
    /// last one back to item1. Each step sets num to -1640531527 + (fieldHash + (num &lt;&lt; 6) +
    /// (num &gt;&gt; 2)). For a NoopL, the seed 2 gives (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 =
    /// 128, so num becomes -1640531527 + pairHash + 128 before item1 is folded in the same way.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      // A null receiver hashes to 0.
      if (this == null)
        return 0;
      int num;
      if (this is MoveLabel.PopL)
      {
        MoveLabel.PopL popL = (MoveLabel.PopL)this;
        num = 1;
        // In the default unchecked context the additions and shifts wrap on overflow, and num >> 2
        // is an arithmetic shift that keeps a negative num negative.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, popL.item5) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, popL.item4) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (popL.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple = popL.item2;
        // The pair's hash is (moveHash << 5) + moveHash, which is 33 times moveHash, XORed with
        // the map hash. For example, moveHash 2 and mapHash 5 give 66 ^ 5 = 71.
        int moveHash = tuple.Item1.GetHashCode(comp);
        num = -1640531527 + (((moveHash << 5) + moveHash ^ LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple.Item2)) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, popL.item1) + ((num << 6) + (num >> 2)));
      }
      else if (this is MoveLabel.NoopL)
      {
        // NoopL folds only the pair and item1, so two NoopL values with equal fields hash equally
        // whatever else is around them.
        MoveLabel.NoopL noopL = (MoveLabel.NoopL)this;
        num = 2;
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple = noopL.item2;
        int moveHash = tuple.Item1.GetHashCode(comp);
        num = -1640531527 + (((moveHash << 5) + moveHash ^ LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple.Item2)) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, noopL.item1) + ((num << 6) + (num >> 2)));
      }
      else
      {
        // PushL starts from 0 and folds item4, item3, the pair, then item1, in that order.
        MoveLabel.PushL pushL = (MoveLabel.PushL)this;
        num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, pushL.item4) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (pushL.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple = pushL.item2;
        int moveHash = tuple.Item1.GetHashCode(comp);
        num = -1640531527 + (((moveHash << 5) + moveHash ^ LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple.Item2)) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, pushL.item1) + ((num << 6) + (num >> 2)));
      }
      return num;
    }

    /// <summary>
    /// Hashes with the library's GenericEqualityComparer, so it gives the same result as
    /// GetHashCode(comp) does for that comparer. The method is sealed, so the cases cannot replace
    /// it.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Uses as, so null or a non-MoveLabel argument returns false instead of throwing as
    /// CompareTo(object, IComparer) would. Fields are then checked in declaration order, and the
    /// first mismatch stops the check.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      MoveLabel other = obj as MoveLabel;
      if (other == null)
        return false;
      int num1;
      if (this is MoveLabel.NoopL)
        num1 = 2;
      else if (this is MoveLabel.PopL)
        num1 = 1;
      else
        num1 = 0;
      int num2;
      if (other is MoveLabel.NoopL)
        num2 = 2;
      else if (other is MoveLabel.PopL)
        num2 = 1;
      else
        num2 = 0;
      // Different cases are never equal, even a PushL and a NoopL whose item1 and item2 match.
      if (num1 != num2)
        return false;
      if (this is MoveLabel.PopL)
      {
        MoveLabel.PopL popL1 = (MoveLabel.PopL)this;
        MoveLabel.PopL popL2 = (MoveLabel.PopL)other;
        // item1 is checked first; unequal sets return false before the Move or the map is touched.
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item1, popL2.item1))
          return false;
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple3 = popL1.item2;
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple4 = popL2.item2;
        // The pair is split so the Move uses its own Equals with comp; the map is checked only
        // when the Moves are equal.
        if (!tuple3.Item1.Equals(tuple4.Item1, comp) || !LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple3.Item2, tuple4.Item2))
          return false;
        // The && chain stops at the first unequal field, so item4 and item5 are checked only after
        // item3 matches.
        return popL1.item3.Equals(popL2.item3, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item4, popL2.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, popL1.item5, popL2.item5);
      }
      if (this is MoveLabel.NoopL)
      {
        MoveLabel.NoopL noopL1 = (MoveLabel.NoopL)this;
        MoveLabel.NoopL noopL2 = (MoveLabel.NoopL)other;
        // NoopL equality needs only item1 and the Move/map pair to match.
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, noopL1.item1, noopL2.item1))
          return false;
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple5 = noopL1.item2;
        Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple6 = noopL2.item2;
        return tuple5.Item1.Equals(tuple6.Item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple5.Item2, tuple6.Item2);
      }
      // Reaching here means both values were classed as PushL by the case numbers above.
      MoveLabel.PushL pushL1 = (MoveLabel.PushL)this;
      MoveLabel.PushL pushL2 = (MoveLabel.PushL)other;
      if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, pushL1.item1, pushL2.item1))
        return false;
      Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple1 = pushL1.item2;
      Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> tuple2 = pushL2.item2;
      if (!tuple1.Item1.Equals(tuple2.Item1, comp) || !LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, tuple1.Item2, tuple2.Item2))
        return false;
      // PushL equality ends with item3 and item4; there is no fifth field to check.
      return pushL1.item3.Equals(pushL2.item3, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, pushL1.item4, pushL2.item4);
    }

    /// <summary>
    /// Typed equality uses GenericEqualityERIntrinsic, the equivalence-relation form of generic
    /// equality, and compares item2 as one tuple rather than splitting off the Move. IMJAState is
    /// compared with its parameterless Equals.
    /// </summary>
    public bool Equals(MoveLabel obj)
    {
      if (this == null)
        return obj == null;
      else if (obj == null)
        return false;
      else
      {
        int num1;
        if (this is MoveLabel.NoopL)
          num1 = 2;
        else if (this is MoveLabel.PopL)
          num1 = 1;
        else
          num1 = 0;
        int num2;
        if (obj is MoveLabel.NoopL)
          num2 = 2;
        else if (obj is MoveLabel.PopL)
          num2 = 1;
        else
          num2 = 0;
        // A case-number mismatch returns false before any field is read.
        if (num1 != num2)
          return false;
        if (this is MoveLabel.PopL)
        {
          MoveLabel.PopL popL1 = (MoveLabel.PopL)this;
          MoveLabel.PopL popL2 = (MoveLabel.PopL)obj;
          // Fields are checked left to right with short-circuit &&, item1 first and item5 last.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(popL1.item1, popL2.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(popL1.item2, popL2.item2) && popL1.item3.Equals(popL2.item3) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(popL1.item4, popL2.item4) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(popL1.item5, popL2.item5);
        }
        if (this is MoveLabel.NoopL)
        {
          MoveLabel.NoopL noopL1 = (MoveLabel.NoopL)this;
          MoveLabel.NoopL noopL2 = (MoveLabel.NoopL)obj;
          // For NoopL, item1 and the whole Move/map tuple must both match.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(noopL1.item1, noopL2.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(noopL1.item2, noopL2.item2);
        }
        MoveLabel.PushL pushL1 = (MoveLabel.PushL)this;
        MoveLabel.PushL pushL2 = (MoveLabel.PushL)obj;
        // PushL requires item1, the tuple, item3 and item4 to match, in that order.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(pushL1.item1, pushL2.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(pushL1.item2, pushL2.item2) && pushL1.item3.Equals(pushL2.item3) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(pushL1.item4, pushL2.item4);
      }
    }

    /// <summary>
    /// Non-MoveLabel arguments and null give false. Matching ones go to the typed Equals, so this
    /// path uses equivalence-relation equality, not a caller's comparer.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      MoveLabel other = obj as MoveLabel;
      if (other != null)
        return this.Equals(other);
      else
        return false;
    }

    /// <summary>
    /// Case 0: four readonly fields, each set once by the internal constructor. Each field is read
    /// through the Item property carrying the same position in its CompilationMapping attribute.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(MoveLabel.PushLDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PushL : MoveLabel
    {
      /// <summary>
      /// DebuggerBrowsable Never hides the raw fields, so a debugger shows them through
      /// PushLDebugView instead.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IMJAState item3;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item4;

      /// <summary>
      /// Stores the arguments without checks; callers outside the assembly reach it only through
      /// NewPushL.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PushL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2, IMJAState item3, FSharpSet<int> item4)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }

      /// <summary>
      /// The CompilationMapping numbers mark case 0, field 0, tying this property to the first
      /// PushL field for F# code that reads the union.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item1; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item2; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
      public IMJAState Item3
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item3; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 3)]
      public FSharpSet<int> Item4
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item4; }
      }
    }
    /// <summary>
    /// Case 1: the PushL fields plus a fifth int set, all readonly and set once by the internal
    /// constructor.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(MoveLabel.PopLDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PopL : MoveLabel
    {
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IMJAState item3;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item4;
      /// <summary>
      /// item5 exists only on PopL; equality, comparison and hashing each handle it in their PopL
      /// branch only.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item5;

      /// <summary>
      /// Stores all five arguments without checks; callers outside the assembly reach it only
      /// through NewPopL.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PopL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2, IMJAState item3, FSharpSet<int> item4, FSharpSet<int> item5)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
        this.item5 = item5;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item1; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item2; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
      public IMJAState Item3
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item3; }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 3)]
      public FSharpSet<int> Item4
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item4; }
      }
      /// <summary>
      /// Case 1, field 4: the extra set that sets PopL apart from PushL.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 4)]
      public FSharpSet<int> Item5
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item5; }
      }
    }
    /// <summary>
    /// Case 2: only the int set and the Move/map pair, both readonly.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(MoveLabel.NoopLDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class NoopL : MoveLabel
    {
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2;

      /// <summary>
      /// Stores both arguments without checks; callers outside the assembly reach it only through
      /// NewNoopL.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NoopL(FSharpSet<int> item1, Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item1; }
      }
      /// <summary>
      /// Case 2, field 1: the Move/map pair, which NoopL shares in shape with the other two cases.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this.item2; }
      }
    }

    /// <summary>
    /// Debugger proxy named by the DebuggerTypeProxy attribute on PushL. The debugger builds it
    /// from a PushL and shows these Item properties in place of the hidden fields.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class PushLDebugView
    {
      /// <summary>
      /// Holds the inspected PushL; every property reads that PushL's internal fields directly.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MoveLabel.PushL _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public PushLDebugView(MoveLabel.PushL obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item1; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item2; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public IMJAState Item3
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item3; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 3)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item4
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item4; }
      }
    }

    /// <summary>
    /// Debugger proxy for PopL, which adds Item5 to the four properties the PushL proxy shows.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class PopLDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MoveLabel.PopL _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public PopLDebugView(MoveLabel.PopL obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item1; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item2; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public IMJAState Item3
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item3; }
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 3)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item4
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item4; }
      }
      /// <summary>
      /// Shows PopL's fifth set, a field the other two proxies do not have.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 4)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item5
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item5; }
      }
    }

    /// <summary>
    /// Debugger proxy for NoopL, exposing only its two fields.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class NoopLDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MoveLabel.NoopL _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public NoopLDebugView(MoveLabel.NoopL obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public FSharpSet<int> Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item1; }
      }
      /// <summary>
      /// Shows the Move/map pair as one tuple, just as the case's Item2 property returns it.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get { return this._obj.item2; }
      }
    }
  }
}
