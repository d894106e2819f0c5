/*
 * Defines the operation labels carried on the transitions of a register-based pushdown system, and
 * the record that holds such a system's transition table and size counts. StackOperation is a
 * tagged union with seven cases and fixed integer tags 0 through 6. Six of those cases are nested
 * subclasses holding one or two integers, and the seventh, Eps, is one shared instance. Ordering,
 * hashing and equality of operations first look at the tag and hand same-tag pairs to
 * FpdrsOpHelpers. PushdownRegSystem maps integer keys to F# lists of Trans values labelled with
 * StackOperation, next to register, state and transition counts, and its equality and hash combine
 * all four fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FpdrsOrdering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace RegSat
{
  /// <summary>
  /// Base of the union: every instance is one of the nested case classes or the shared Eps
  /// instance, and the case is read from Tag rather than from a type test.
  /// </summary>
  [StructLayoutAttribute(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class StackOperation : IEquatable<StackOperation>, System.Collections.IStructuralEquatable, IComparable<StackOperation>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Case number fixed at construction: 0 LFresh, 1 GFresh, 2 Push, 3 Pop, 4 Erase, 5 PopFresh, 6
    /// Eps. Comparisons rely on this numbering, so reordering the cases changes how operations
    /// sort.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The only instance with tag 6, so every Eps value is this same object.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal static readonly StackOperation EpsInstance = new StackOperation(6);

    /// <summary>
    /// Internal, so code outside the assembly gets values only through the New factory methods or
    /// the Eps property. Each case class passes its own tag constant up through this constructor.
    /// </summary>
    [DebuggerNonUserCode]
    internal StackOperation(int tag)
    {
      this._tag = tag;
    }

    /// <summary>
    /// Wraps one integer in the tag-0 case; the other single-integer factories below follow the
    /// same pattern with their own tags.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static StackOperation NewLFresh(int item)
    {
      return new LFresh(item);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsLFresh
    {
      get
      {
        return this.Tag == 0;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static StackOperation NewGFresh(int item)
    {
      return new GFresh(item);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsGFresh
    {
      get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Keeps the two integers in order as Item1 and Item2; Pop is built the same way with tag 3, so
    /// Push(1, 2) and Pop(1, 2) differ only by tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static StackOperation NewPush(int item1, int item2)
    {
      return new Push(item1, item2);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsPush
    {
      get
      {
        return this.Tag == 2;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static StackOperation NewPop(int item1, int item2)
    {
      return new Pop(item1, item2);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsPop
    {
      get
      {
        return this.Tag == 3;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static StackOperation NewErase(int item)
    {
      return new Erase(item);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsErase
    {
      get
      {
        return this.Tag == 4;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static StackOperation NewPopFresh(int item)
    {
      return new PopFresh(item);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsPopFresh
    {
      get
      {
        return this.Tag == 5;
      }
    }

    /// <summary>
    /// Returns the shared tag-6 instance instead of allocating, which is why Eps has no New
    /// factory.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public static StackOperation Eps
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      get
      {
        return StackOperation.EpsInstance;
      }
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsEps
    {
      get
      {
        return this.Tag == 6;
      }
    }

    /// <summary>
    /// Read by all Is* properties; each simply compares it with the case's constant.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// Text shown by the debugger, produced by formatting this value with the "%+0.8A"
    /// structured-print format.
    /// </summary>
    [SpecialName, DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<StackOperation, string>>(new PrintfFormat<FSharpFunc<StackOperation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Orders null before any instance and otherwise orders by tag first. For example LFresh (tag
    /// 0) against Pop (tag 3) returns 0 - 3 = -3, and the payload integers are never looked at.
    /// Only when tags match does the helper compare payloads.
    /// </summary>
    public int CompareTo(StackOperation obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this._tag;
          int otherTag = obj._tag;
          if (thisTag == otherTag)
            return FpdrsOpHelpers.CompareOps(this, obj, null);
          // Tags lie in 0..6, so the difference lies in -6..6 and cannot overflow.
          return thisTag - otherTag;
        }
        // A non-null value sorts after null.
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an argument that is not a StackOperation. A null
    /// argument passes the cast and falls into the null branch above.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((StackOperation)obj);
    }

    /// <summary>
    /// Same tag-first ordering as the typed overload, but same-tag pairs go to the structural
    /// helper. The comparer argument is not passed on, since the helper receives null.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      StackOperation other = (StackOperation)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisTag = this._tag;
          int otherTag = other._tag;
          if (thisTag == otherTag)
            return FpdrsOpHelpers.CompareOpsStructural(this, other, null);
          return thisTag - otherTag;
        }
        return 1;
      }
      if (other != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The comparer argument is ignored; the hash comes from the helper called with null.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
        return FpdrsOpHelpers.HashOp(this, null);
      return 0;
    }

    /// <summary>
    /// Routes through the comparer overload, so both hash paths give the same value for the same
    /// operation.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false at once for a non-StackOperation argument or a differing tag. Same-tag pairs
    /// are settled by EqualsOp, which is a different helper from the one the typed overload uses.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        StackOperation other = obj as StackOperation;
        if (other != null && this._tag == other._tag)
          return FpdrsOpHelpers.EqualsOp(this, other, null);
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Same tag check as above, but same-tag pairs go to EqualsOpObj.
    /// </summary>
    public bool Equals(StackOperation obj)
    {
      if (this != null)
      {
        if (obj != null && this._tag == obj._tag)
          return FpdrsOpHelpers.EqualsOpObj(this, obj, null);
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Any non-StackOperation argument, null included, gives false; otherwise equality defers to
    /// the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      StackOperation other = obj as StackOperation;
      if (other != null)
        return this.Equals(other);
      else
        return false;
    }

    /// <summary>
    /// Tag-0 case holding one integer. GFresh, Erase and PopFresh have the same shape with tags 1,
    /// 4 and 5.
    /// </summary>
    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.LFreshDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class LFresh : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item;

      /// <summary>
      /// Fixes the tag through the base constructor, so a case class can never carry another case's
      /// tag.
      /// </summary>
      [DebuggerNonUserCode]
      internal LFresh(int item)
        : base(0)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.GFreshDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class GFresh : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item;

      [DebuggerNonUserCode]
      internal GFresh(int item)
        : base(1)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Tag-2 case holding two integers, kept in argument order. Pop has the same shape with tag 3.
    /// </summary>
    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.PushDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Push : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item1;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item2;

      [DebuggerNonUserCode]
      internal Push(int item1, int item2)
        : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
      public int Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
      public int Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item2;
        }
      }
    }

    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.PopDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Pop : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item1;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item2;

      [DebuggerNonUserCode]
      internal Pop(int item1, int item2)
        : base(3)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
      public int Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
      public int Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item2;
        }
      }
    }

    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.EraseDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Erase : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item;

      [DebuggerNonUserCode]
      internal Erase(int item)
        : base(4)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    [SpecialName, DebuggerTypeProxy(typeof(StackOperation.PopFreshDebugView)), DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class PopFresh : StackOperation
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly int item;

      [DebuggerNonUserCode]
      internal PopFresh(int item)
        : base(5)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy exposing the case's integer as Item in place of the hidden field. The other
    /// DebugView classes do the same for their cases, with Item1 and Item2 for the two-integer
    /// cases.
    /// </summary>
    [SpecialName]
    internal class LFreshDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.LFresh _obj;

      [DebuggerNonUserCode]
      public LFreshDebugView(StackOperation.LFresh obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    [SpecialName]
    internal class GFreshDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.GFresh _obj;

      [DebuggerNonUserCode]
      public GFreshDebugView(StackOperation.GFresh obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    [SpecialName]
    internal class PushDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.Push _obj;

      [DebuggerNonUserCode]
      public PushDebugView(StackOperation.Push obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
      public int Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
      public int Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item2;
        }
      }
    }

    [SpecialName]
    internal class PopDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.Pop _obj;

      [DebuggerNonUserCode]
      public PopDebugView(StackOperation.Pop obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
      public int Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
      public int Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item2;
        }
      }
    }

    [SpecialName]
    internal class EraseDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.Erase _obj;

      [DebuggerNonUserCode]
      public EraseDebugView(StackOperation.Erase obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    [SpecialName]
    internal class PopFreshDebugView
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal StackOperation.PopFresh _obj;

      [DebuggerNonUserCode]
      public PopFreshDebugView(StackOperation.PopFresh obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0), DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
  }

  /// <summary>
  /// Immutable from outside: the fields have no setters and are set only in the constructor, though
  /// the dictionary they point to can still be changed through Trans.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class PushdownRegSystem : IEquatable<PushdownRegSystem>, System.Collections.IStructuralEquatable
  {
    /// <summary>
    /// The constructor stores the caller's dictionary reference, so later changes made through
    /// either reference are seen by both.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal Dictionary<int, FSharpList<Trans<int, StackOperation>>> transitions;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal int regCount;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal int stateCount;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal int transCount;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Dictionary<int, FSharpList<Trans<int, StackOperation>>> Trans
    {
      get
      {
        return this.transitions;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int NumRegs
    {
      get
      {
        return this.regCount;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int NumStates
    {
      get
      {
        return this.stateCount;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int NumTrans
    {
      get
      {
        return this.transCount;
      }
    }

    /// <summary>
    /// Stores the four values as given; nothing checks that the counts agree with the contents of
    /// trans.
    /// </summary>
    public PushdownRegSystem(Dictionary<int, FSharpList<Trans<int, StackOperation>>> trans, int numRegs, int numStates, int numTrans)
    {
      this.transitions = trans;
      this.regCount = numRegs;
      this.stateCount = numStates;
      this.transCount = numTrans;
    }

    /// <summary>
    /// Folds the fields into one hash in a fixed order: transCount, stateCount, regCount, then the
    /// dictionary. Each step computes hash = -1640531527 + (field + (hash &lt;&lt; 6) + (hash
    /// &gt;&gt; 2)). Arithmetic wraps in the default unchecked context, and &gt;&gt; is an
    /// arithmetic shift.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // Starting from 0 the shifts add nothing, so with transCount = 5 this gives -1640531527 +
        // 5 = -1640531522.
        hash = -1640531527 + (this.transCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.stateCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.regCount + ((hash << 6) + (hash >> 2)));
        // Dictionary does not override GetHashCode, so this part hashes the dictionary instance
        // itself rather than its entries.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<int, FSharpList<Trans<int, StackOperation>>>>(comp, this.transitions) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the dictionaries first, then the three counts, and stops at the first mismatch. A
    /// non-PushdownRegSystem argument gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        PushdownRegSystem other = obj as PushdownRegSystem;
        // Dictionary does not override Equals, so two systems built from separate dictionaries
        // with the same entries compare unequal here.
        if (other != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Dictionary<int, FSharpList<Trans<int, StackOperation>>>>(comp, this.transitions, other.transitions) && this.regCount == other.regCount && this.stateCount == other.stateCount)
          return this.transCount == other.transCount;
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Same field order as the comparer overload, but it uses ER-mode generic equality on the
    /// dictionary instead of a comparer.
    /// </summary>
    public bool Equals(PushdownRegSystem obj)
    {
      if (this != null)
      {
        if (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<int, FSharpList<Trans<int, StackOperation>>>>(this.transitions, obj.transitions) && this.regCount == obj.regCount && this.stateCount == obj.stateCount)
          return this.transCount == obj.transCount;
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Null or a different type gives false; otherwise equality defers to the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      PushdownRegSystem other = obj as PushdownRegSystem;
      if (other != null)
        return this.Equals(other);
      else
        return false;
    }
  }
}
