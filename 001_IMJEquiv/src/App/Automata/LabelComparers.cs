using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using IMJEquiv;

namespace App.Automata {
  /// <summary>
  /// Ordering, equality and hashing of TLabel fields, and the function objects TLabel.ToString
  /// prints through: the TLabel counterpart of StateComparers. The comparison and equality
  /// functions are only called with two labels of the same case; fields are taken in declaration
  /// order (the name set, then the first and the second (state, set) pair), and Eps has none.
  /// </summary>
  internal static class LabelComparers {
    /// <summary>
    /// The name set: the only field of Cut and Noop, item1 of the push and pop cases.
    /// </summary>
    static FSharpSet<int> Names(TLabel l) {
      switch (l.Tag) {
        case 0: return ((TLabel.CutLabel)l).item;
        case 1: return ((TLabel.Noop)l).item;
        case 2: return ((TLabel.Push)l).item1;
        case 3: return ((TLabel.Push1)l).item1;
        case 4: return ((TLabel.Pop)l).item1;
        default: return ((TLabel.Pop1)l).item1;
      }
    }

    /// <summary>
    /// item2 of Push, Push1, Pop and Pop1.
    /// </summary>
    static Tuple<IMJAState, FSharpSet<int>> FirstPair(TLabel l) {
      switch (l.Tag) {
        case 2: return ((TLabel.Push)l).item2;
        case 3: return ((TLabel.Push1)l).item2;
        case 4: return ((TLabel.Pop)l).item2;
        default: return ((TLabel.Pop1)l).item2;
      }
    }

    /// <summary>
    /// item3 of Push and Pop, the two-sided cases.
    /// </summary>
    static Tuple<IMJAState, FSharpSet<int>> SecondPair(TLabel l) {
      return l.Tag == 2 ? ((TLabel.Push)l).item3 : ((TLabel.Pop)l).item3;
    }

    static bool HasPair(TLabel l) { return l.Tag >= 2 && l.Tag <= 5; }

    static bool HasTwoPairs(TLabel l) { return l.Tag == 2 || l.Tag == 4; }

    internal static int CompareLabels(TLabel @this, TLabel obj, Unit unitVar) {
      return CompareLabelsWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    internal static int CompareLabelsWith(System.Collections.IComparer comp, TLabel @this, TLabel obj, Unit unitVar) {
      if (@this.Tag == 7) {
        return 0;
      }
      if (@this.Tag == 6) {
        return ((TLabel.PopFre)@this).item.CompareTo(((TLabel.PopFre)obj).item, comp);
      }
      int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, Names(@this), Names(obj));
      if (result != 0 || !HasPair(@this)) {
        return result;
      }
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, FirstPair(@this), FirstPair(obj));
      if (result != 0 || !HasTwoPairs(@this)) {
        return result;
      }
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, SecondPair(@this), SecondPair(obj));
    }

    /// <summary>
    /// Seeds the hash with the tag and mixes the fields in from last to first, as StateComparers
    /// does; labels equal under comp hash alike.
    /// </summary>
    internal static int HashLabel(System.Collections.IEqualityComparer comp, TLabel @this, Unit unitVar) {
      int hash = @this.Tag;
      if (@this.Tag == 7) {
        return hash;
      }
      if (@this.Tag == 6) {
        return unchecked(-1640531527 + (((TLabel.PopFre)@this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
      }
      if (HasTwoPairs(@this)) {
        hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, SecondPair(@this)) + ((hash << 6) + (hash >> 2))));
      }
      if (HasPair(@this)) {
        hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, FirstPair(@this)) + ((hash << 6) + (hash >> 2))));
      }
      return unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, Names(@this)) + ((hash << 6) + (hash >> 2))));
    }

    internal static bool EqualLabelsWith(TLabel @this, TLabel that, System.Collections.IEqualityComparer comp, Unit unitVar) {
      if (@this.Tag == 7) {
        return true;
      }
      if (@this.Tag == 6) {
        return ((TLabel.PopFre)@this).item.Equals(((TLabel.PopFre)that).item, comp);
      }
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, Names(@this), Names(that))
        && (!HasPair(@this) || LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, FirstPair(@this), FirstPair(that)))
        && (!HasTwoPairs(@this) || LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(comp, SecondPair(@this), SecondPair(that)));
    }

    /// <summary>
    /// Equality without a comparer: the sets and pairs use the F# ER equality intrinsic.
    /// </summary>
    internal static bool EqualLabels(TLabel @this, TLabel obj, Unit unitVar) {
      if (@this.Tag == 7) {
        return true;
      }
      if (@this.Tag == 6) {
        return ((TLabel.PopFre)@this).item.Equals(((TLabel.PopFre)obj).item);
      }
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(Names(@this), Names(obj))
        && (!HasPair(@this) || LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(FirstPair(@this), FirstPair(obj)))
        && (!HasTwoPairs(@this) || LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<IMJAState, FSharpSet<int>>>(SecondPair(@this), SecondPair(obj)));
    }

    /// <summary>
    /// The continuation of the Push format: returns the printed text unchanged.
    /// </summary>
    [Serializable]
    internal class StringPassThrough : FSharpFunc<string, string> {
      internal StringPassThrough() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Wraps the curried Push printer and forwards each call to it.
    /// </summary>
    [Serializable]
    internal class PushPrinter : FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> {
      public FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> Printer;
      internal PushPrinter(FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> printer) {
        this.Printer = printer;
      }
      public override FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>> Invoke(string x) {
        return Printer.Invoke(x);
      }
    }

    [Serializable]
    internal class StringReturn : FSharpFunc<string, string> {
      internal StringReturn() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Wraps the curried Push1 printer and forwards each call to it.
    /// </summary>
    [Serializable]
    internal class Push1Printer : FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> {
      public FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> Printer;
      internal Push1Printer(FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> printer) {
        this.Printer = printer;
      }
      public override FSharpFunc<IMJAState, FSharpFunc<string, string>> Invoke(string x) {
        return Printer.Invoke(x);
      }
    }

    [Serializable]
    internal class StringNoOp : FSharpFunc<string, string> {
      internal StringNoOp() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Wraps the curried Pop printer and forwards each call to it.
    /// </summary>
    [Serializable]
    internal class PopPrinter : FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> {
      public FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> Printer;
      internal PopPrinter(FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> printer) {
        this.Printer = printer;
      }
      public override FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>> Invoke(string x) {
        return Printer.Invoke(x);
      }
    }

    [Serializable]
    internal class StringKeep : FSharpFunc<string, string> {
      internal StringKeep() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Wraps the curried Pop1 printer and forwards each call to it.
    /// </summary>
    [Serializable]
    internal class Pop1Printer : FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> {
      public FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> Printer;
      internal Pop1Printer(FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> printer) {
        this.Printer = printer;
      }
      public override FSharpFunc<IMJAState, FSharpFunc<string, string>> Invoke(string x) {
        return Printer.Invoke(x);
      }
    }

    [Serializable]
    internal class StringUnchanged : FSharpFunc<string, string> {
      internal StringUnchanged() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }
  }
}
