/*
 * Defines a closed set of transition labels as a tagged union: one base type holds an integer tag,
 * and each labelled case is a nested subclass that fixes its tag and carries its own payload.
 * Payloads are integer sets (FSharpSet<int>), (IMJAState, set) pairs, or a lone IMJAState; the
 * eighth case, Eps, has no payload and is one shared base-class instance. Callers build labels
 * only through the static New* factories or Eps, and branch on Tag or the Is* properties.
 * Ordering, equality and hashing first compare tags, then hand same-tag payload work to
 * LabelComparers. ToString and nested debugger proxies give text and debugger views of each case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using App.Automata;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
  /// <summary>
  /// Base of every label case; it is abstract in practice, because its constructor is internal and
  /// the only direct instance is the Eps singleton.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class TLabel : IEquatable<TLabel>, IStructuralEquatable, IComparable<TLabel>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case discriminator fixed at construction: 0 Cut, 1 Noop, 2 Push, 3 Push1, 4 Pop, 5 Pop1, 6
    /// PopFre, 7 Eps. Every Is* property, comparison and the ToString switch reads this value, so a
    /// subclass must pass the matching number to base().
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside the assembly cannot make a label whose tag disagrees with its
    /// runtime type.
    /// </summary>
    [DebuggerNonUserCode]
    internal TLabel(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Builds the tag-0 case around a set of integers. The set is stored as given, with no check
    /// for null or emptiness.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static TLabel NewCut(FSharpSet<int> item)
    {
      return new TLabel.CutLabel(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCut
    {
      [DebuggerNonUserCode]
      get { return _tag == 0; }
    }

    /// <summary>
    /// Builds the tag-1 case; it has the same payload shape as Cut but a different tag, so a Cut
    /// and a Noop with equal sets never compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static TLabel NewNoop(FSharpSet<int> item)
    {
      return new TLabel.Noop(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNoop
    {
      [DebuggerNonUserCode]
      get { return _tag == 1; }
    }

    /// <summary>
    /// Builds the tag-2 case: item1 is the integer set printed after "nu", and item2 and item3 are
    /// two ordered (state, set) pairs. Swapping the pairs gives a different label.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static TLabel NewPush(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2, Tuple<IMJAState, FSharpSet<int>> item3)
    {
      return new TLabel.Push(item1, item2, item3);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPush
    {
      [DebuggerNonUserCode]
      get { return _tag == 2; }
    }

    /// <summary>
    /// Builds the tag-3 case, a Push that has one (state, set) pair instead of two.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static TLabel NewPush1(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2)
    {
      return new TLabel.Push1(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPush1
    {
      [DebuggerNonUserCode]
      get { return _tag == 3; }
    }

    /// <summary>
    /// Builds the tag-4 case, with the same three-part shape as Push. Only the tag, and so the
    /// printed keyword and the sort position, tells it apart from Push.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static TLabel NewPop(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2, Tuple<IMJAState, FSharpSet<int>> item3)
    {
      return new TLabel.Pop(item1, item2, item3);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPop
    {
      [DebuggerNonUserCode]
      get { return _tag == 4; }
    }

    /// <summary>
    /// Builds the tag-5 case, a Pop that has one (state, set) pair.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static TLabel NewPop1(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2)
    {
      return new TLabel.Pop1(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPop1
    {
      [DebuggerNonUserCode]
      get { return _tag == 5; }
    }

    /// <summary>
    /// Builds the tag-6 case, which carries only a state and no integer set.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static TLabel NewPopFre(IMJAState item)
    {
      return new TLabel.PopFre(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPopFre
    {
      [DebuggerNonUserCode]
      get { return _tag == 6; }
    }

    /// <summary>
    /// The single Eps instance. It is a plain TLabel with tag 7 and no subclass, so every Eps a
    /// caller receives is this same object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TLabel _unique_Eps = new TLabel(7);

    /// <summary>
    /// Returns the shared Eps instance instead of allocating. There is no NewEps factory, because
    /// the case has no payload.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TLabel Eps
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      get { return _unique_Eps; }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEps
    {
      [DebuggerNonUserCode]
      get { return _tag == 7; }
    }

    /// <summary>
    /// Exposes _tag for switching. Because CompareTo subtracts tags, this value also fixes the
    /// order between cases.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get { return _tag; }
    }

    /// <summary>
    /// Feeds the debugger display named in the DebuggerDisplay attributes on the base and case
    /// classes. It formats the whole label structurally with F#'s %A printer, which is independent
    /// of ToString.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TLabel, string>>(new PrintfFormat<FSharpFunc<TLabel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Orders labels by case first and by payload second. A null argument sorts before any label.
    /// </summary>
    public int CompareTo(TLabel obj)
    {
      if (this == null)
      {
        return (obj == null) ? 0 : -1;
      }
      else if (obj == null)
      {
        return 1;
      }
      else
      {
        int c = Tag;
        int c2 = obj.Tag;
        // Payload comparison is delegated only when both labels are the same case, so
        // LabelComparers always receives two instances of one subclass.
        if (c == c2)
        {
          return LabelComparers.CompareLabels(this, obj, null);
        }
        else
        {
          // Different cases order by tag difference. For example, Cut (0) against Pop (4) returns
          // 0 - 4 = -4, so every Cut sorts before every Pop, and Eps (7) sorts last.
          return c - c2;
        }
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException for a non-null argument that is not a TLabel; null
    /// passes through and sorts first.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((TLabel) obj);
    }

    /// <summary>
    /// Follows the same rules as CompareTo(TLabel), except that payload comparison uses the
    /// caller's IComparer through CompareLabelsWith. Structural comparison of containers holding
    /// labels goes through this overload.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      TLabel tLabel = (TLabel) obj;
      if (this == null)
      {
        return (tLabel == null) ? 0 : -1;
      }
      else if (tLabel == null)
      {
        return 1;
      }
      else
      {
        int c = Tag;
        int c2 = tLabel.Tag;
        if (c == c2)
        {
          return LabelComparers.CompareLabelsWith(comp, this, tLabel, null);
        }
        else
        {
          return c - c2;
        }
      }
    }

    /// <summary>
    /// The hash is computed entirely by LabelComparers.HashLabel with the supplied comparer, so it
    /// must stay in step with EqualLabelsWith for hashed collections to work.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return (this == null) ? 0 : LabelComparers.HashLabel(comp, this, null);
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so a plain hash matches a structural hash made with
    /// that same comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality. A non-TLabel or a label of another case is unequal at once, and only
    /// same-case pairs reach EqualLabelsWith with the caller's comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return obj == null;
      }
      var tLabel = obj as TLabel;
      if (tLabel != null)
      {
        if (Tag == tLabel.Tag)
        {
          return LabelComparers.EqualLabelsWith(this, tLabel, comp, null);
        }
        return false;
      }
      return false;
    }

    /// <summary>
    /// Renders a readable label. Each integer set is converted to a list with SetModule.ToList, in
    /// the set's ascending order, and is joined between "{ " and " }" with ", " separators. For the
    /// set {1, 2} a Cut renders from the elements 1 and 2 under that pattern.
    /// </summary>
    public override string ToString()
    {
      switch (_tag)
      {
        // Cut prints the word "Cut" before its set.
        case 0:
          {
            FSharpSet<int> names = ((TLabel.CutLabel)this).item;
            return "Cut " + List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names));
          }
        // Noop prints "nu" before its set instead of its case name.
        case 1:
          {
            FSharpSet<int> names = ((TLabel.Noop)this).item;
            return "nu " + List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names));
          }
        // Push unpacks the name set and both (state, set) pairs before formatting. firstState and
        // firstSet come from item2, and secondState and secondSet come from item3, which keeps the
        // printed order equal to the constructor order.
        case 2:
          {
            TLabel.Push push = (TLabel.Push)this;
            FSharpSet<int> secondSet = push.item3.Item2;
            FSharpSet<int> firstSet = push.item2.Item2;
            FSharpSet<int> names = push.item1;
            IMJAState secondState = push.item3.Item1;
            IMJAState firstState = push.item2.Item1;
            // Builds a curried formatter for "nu %s. Push (%O,%s) (%O,%s)". The %s slots take the
            // pre-rendered set strings and the %O slots take the states, which are printed with
            // their own ToString.
            FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> printer = 
              PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>>>(new LabelComparers.StringPassThrough(),
              new PrintfFormat<FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>>, Unit, string, string, Tuple<string, IMJAState, string, IMJAState, string>>("nu %s. Push (%O,%s) (%O,%s)"));
            // Supplies all five arguments in format order: names, first state, first set, second
            // state, second set. A mismatch between this order and the format's slot types would
            // not type-check.
            return FSharpFunc<string, IMJAState>.InvokeFast<string, IMJAState, string, string>(new LabelComparers.PushPrinter(printer), List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names)), firstState, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(firstSet)), secondState, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(secondSet)));
          }
        // Push1 uses the same layout as Push with a single (state, set) pair.
        case 3:
          {
            TLabel.Push1 push1 = (TLabel.Push1)this;
            FSharpSet<int> set = push1.item2.Item2;
            FSharpSet<int> names = push1.item1;
            IMJAState state = push1.item2.Item1;
            FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> printer = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>(new LabelComparers.StringReturn(), new PrintfFormat<FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, IMJAState, string>>("nu %s. Push (%O,%s)"));
            return FSharpFunc<string, IMJAState>.InvokeFast<string, string>(new LabelComparers.Push1Printer(printer), List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names)), state, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(set)));
          }
        // Pop mirrors the Push branch, and only the keyword in the format string changes.
        case 4:
          {
            TLabel.Pop pop = (TLabel.Pop)this;
            FSharpSet<int> secondSet = pop.item3.Item2;
            FSharpSet<int> firstSet = pop.item2.Item2;
            FSharpSet<int> names = pop.item1;
            IMJAState secondState = pop.item3.Item1;
            IMJAState firstState = pop.item2.Item1;
            FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>> printer = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>>>(new LabelComparers.StringNoOp(), new PrintfFormat<FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>>, Unit, string, string, Tuple<string, IMJAState, string, IMJAState, string>>("nu %s. Pop (%O,%s) (%O,%s)"));
            return FSharpFunc<string, IMJAState>.InvokeFast<string, IMJAState, string, string>(new LabelComparers.PopPrinter(printer), List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names)), firstState, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(firstSet)), secondState, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(secondSet)));
          }
        // Pop1 mirrors Push1, with the Pop keyword.
        case 5:
          {
            TLabel.Pop1 pop1 = (TLabel.Pop1)this;
            FSharpSet<int> set = pop1.item2.Item2;
            FSharpSet<int> names = pop1.item1;
            IMJAState state = pop1.item2.Item1;
            FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>> printer = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>>(new LabelComparers.StringKeep(), new PrintfFormat<FSharpFunc<string, FSharpFunc<IMJAState, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, IMJAState, string>>("nu %s. Pop (%O,%s)"));
            return FSharpFunc<string, IMJAState>.InvokeFast<string, string>(new LabelComparers.Pop1Printer(printer), List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(names)), state, List.toStringWithDelims<int>("{ ", ", ", " }", SetModule.ToList(set)));
          }
        // PopFre prints only its state, inside "Pop*(...)", because it has no integer set.
        case 6:
          {
            TLabel.PopFre popFre = (TLabel.PopFre)this;
            IMJAState state = popFre.item;
            return PrintfModule.PrintFormatToStringThen<string, FSharpFunc<IMJAState, string>>(new LabelComparers.StringUnchanged(), new PrintfFormat<FSharpFunc<IMJAState, string>, Unit, string, string, IMJAState>("Pop*(%O)")).Invoke(state);
          }
      }
      // Reached for tag 7, the Eps singleton, and for any tag the switch does not list.
      return "eps";
    }

    /// <summary>
    /// Typed equality. Null equals only null, different tags are unequal at once, and same-tag
    /// payloads are compared by LabelComparers.EqualLabels without a caller-supplied comparer.
    /// </summary>
    public bool Equals(TLabel obj)
    {
      if (this == null)
      {
        return obj == null;
      }
      else if (obj == null)
      {
        return false;
      }
      else
      {
        int c = Tag;
        int c2 = obj.Tag;
        if (c == c2)
        {
          return LabelComparers.EqualLabels(this, obj, null);
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Sealed, like GetHashCode, so no case subclass can change equality. Non-TLabel arguments,
    /// including null, are unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      TLabel tLabel = obj as TLabel;
      if (tLabel != null)
      {
        return Equals(tLabel);
      }
      return false;
    }

    /// <summary>
    /// Tag-0 case holding one integer set. Its field is hidden from the debugger, which shows
    /// CutProxy.Item instead.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (CutProxy))]
    [SpecialName]
    public class CutLabel : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item;

      [DebuggerNonUserCode]
      internal CutLabel(FSharpSet<int> item) : base(0)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public FSharpSet<int> Item
      {
        [DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Tag-1 case with the same single-set payload as Cut.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (NoopProxy))]
    [SpecialName]
    public class Noop : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item;

      [DebuggerNonUserCode]
      internal Noop(FSharpSet<int> item) : base(1)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public FSharpSet<int> Item
      {
        [DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Tag-2 case. The integer set is first, then two (state, set) pairs, and the pair tuples are
    /// stored as given.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (PushProxy))]
    [SpecialName]
    public class Push : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item3;

      [DebuggerNonUserCode]
      internal Push(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2, Tuple<IMJAState, FSharpSet<int>> item3) : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return item2; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      public Tuple<IMJAState, FSharpSet<int>> Item3
      {
        [DebuggerNonUserCode]
        get { return item3; }
      }
    }

    /// <summary>
    /// Tag-3 case, a Push with one (state, set) pair.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (SimplePushProxy))]
    [SpecialName]
    public class Push1 : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item2;

      [DebuggerNonUserCode]
      internal Push1(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2) : base(3)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return item2; }
      }
    }

    /// <summary>
    /// Tag-4 case, with the same fields as Push under a different tag.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (PopProxy))]
    [SpecialName]
    public class Pop : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item3;

      [DebuggerNonUserCode]
      internal Pop(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2, Tuple<IMJAState, FSharpSet<int>> item3) : base(4)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return item2; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
      public Tuple<IMJAState, FSharpSet<int>> Item3
      {
        [DebuggerNonUserCode]
        get { return item3; }
      }
    }

    /// <summary>
    /// Tag-5 case, a Pop with one (state, set) pair.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (SimplePopProxy))]
    [SpecialName]
    public class Pop1 : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<IMJAState, FSharpSet<int>> item2;

      [DebuggerNonUserCode]
      internal Pop1(FSharpSet<int> item1, Tuple<IMJAState, FSharpSet<int>> item2) : base(5)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return item2; }
      }
    }

    /// <summary>
    /// Tag-6 case holding a single state, with no integer set.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (FreePopProxy))]
    [SpecialName]
    public class PopFre : TLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IMJAState item;

      [DebuggerNonUserCode]
      internal PopFre(IMJAState item) : base(6)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      public IMJAState Item
      {
        [DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// This debugger view and each one below it wrap one case instance and re-expose its hidden
    /// internal fields as properties, so the debugger shows named items instead of raw fields.
    /// </summary>
    [SpecialName]
    internal class CutProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.CutLabel _obj;

      [DebuggerNonUserCode]
      public CutProxy(TLabel.CutLabel obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public FSharpSet<int> Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    [SpecialName]
    internal class NoopProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.Noop _obj;

      [DebuggerNonUserCode]
      public NoopProxy(TLabel.Noop obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public FSharpSet<int> Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    /// <summary>
    /// Debugger view of Push, exposing the name set and both pairs in constructor order.
    /// </summary>
    [SpecialName]
    internal class PushProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.Push _obj;

      [DebuggerNonUserCode]
      public PushProxy(TLabel.Push obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return _obj.item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return _obj.item2; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      public Tuple<IMJAState, FSharpSet<int>> Item3
      {
        [DebuggerNonUserCode]
        get { return _obj.item3; }
      }
    }

    /// <summary>
    /// Debugger view of Push1.
    /// </summary>
    [SpecialName]
    internal class SimplePushProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.Push1 _obj;

      [DebuggerNonUserCode]
      public SimplePushProxy(TLabel.Push1 obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return _obj.item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return _obj.item2; }
      }
    }

    /// <summary>
    /// Debugger view of Pop.
    /// </summary>
    [SpecialName]
    internal class PopProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.Pop _obj;

      [DebuggerNonUserCode]
      public PopProxy(TLabel.Pop obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return _obj.item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return _obj.item2; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
      public Tuple<IMJAState, FSharpSet<int>> Item3
      {
        [DebuggerNonUserCode]
        get { return _obj.item3; }
      }
    }

    /// <summary>
    /// Debugger view of Pop1.
    /// </summary>
    [SpecialName]
    internal class SimplePopProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.Pop1 _obj;

      [DebuggerNonUserCode]
      public SimplePopProxy(TLabel.Pop1 obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      public FSharpSet<int> Item1
      {
        [DebuggerNonUserCode]
        get { return _obj.item1; }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      public Tuple<IMJAState, FSharpSet<int>> Item2
      {
        [DebuggerNonUserCode]
        get { return _obj.item2; }
      }
    }

    /// <summary>
    /// Debugger view of PopFre, exposing its lone state.
    /// </summary>
    [SpecialName]
    internal class FreePopProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TLabel.PopFre _obj;

      [DebuggerNonUserCode]
      public FreePopProxy(TLabel.PopFre obj)
      {
        _obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      public IMJAState Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
  }
}
