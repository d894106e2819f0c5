/*
 * Defines an immutable two-case state value: a Simple state wraps an int, and a Hiding state wraps
 * an inner state plus a map from int keys to a pair of a string and a string-to-Val map, so Hiding
 * states can nest to any depth. Values are built through NewSimple and NewHiding. Equality,
 * hashing and ordering are all structural. The case is compared first, with Simple ordered before
 * Hiding, and then the payload. Hiding payloads recurse into the inner state and hand the maps to
 * F# generic comparison, equality and hashing. This lets states act as keys in sorted or hashed
 * collections and be told apart purely by value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;


namespace IMJEquiv
{
  /// <summary>
  /// Abstract root of the two cases; any instance that is not Hiding is treated as Simple by Tag,
  /// the comparisons, hashing and ToString, which cast straight to Simple.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class IMJAState : IEquatable<IMJAState>, IStructuralEquatable, IComparable<IMJAState>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Internal, so code outside this assembly cannot add a third subclass that the Simple/Hiding
    /// casts below would reject.
    /// </summary>
    [DebuggerNonUserCode]
    internal IMJAState()
    {
    }

    /// <summary>
    /// Wraps the int unchanged; equal ints give equal, equally hashed and equally ordered states.
    /// </summary>
    public static IMJAState NewSimple(int item)
    {
      return new IMJAState.Simple(item);
    }

    /// <summary>
    /// The inner state is stored without a null check; comparison, equality and hashing call
    /// methods on it, so it must be a real state.
    /// </summary>
    public static IMJAState NewHiding(IMJAState item1, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item2)
    {
      return new IMJAState.Hiding(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSimple
    {
      [DebuggerNonUserCode]
      get
      {
        return this is IMJAState.Simple;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsHiding
    {
      [DebuggerNonUserCode]
      get
      {
        return this is IMJAState.Hiding;
      }
    }

    /// <summary>
    /// 0 for Simple and 1 for Hiding, the same numbers CompareTo and Equals derive inline to rank
    /// and match cases.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int result;
        if (this is IMJAState.Hiding)
        {
          result = 1;
        }
        else
        {
          result = 0;
        }
        return result;
      }
    }

    /// <summary>
    /// Feeds the debugger display with the F# structured "%+0.8A" rendering of the whole value,
    /// nested states included.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IMJAState, string>>(new PrintfFormat<FSharpFunc<IMJAState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Ordering used through IComparable&lt;IMJAState&gt;: cases first, then payload, with a null
    /// ranked below any state.
    /// </summary>
    public int CompareTo(IMJAState obj)
    {
      int num;
      if (this != null)
      {
        if (obj != null)
        {
          int num2;
          if (this is IMJAState.Hiding)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          num = num2;
          int num3;
          if (obj is IMJAState.Hiding)
          {
            num3 = 1;
          }
          else
          {
            num3 = 0;
          }
          int tag = num3;
          int num4;
          // Only states of the same case compare payloads; mixed cases are settled by the tag
          // difference below.
          if (num == tag)
          {
            if (this is IMJAState.Simple)
            {
              IMJAState.Simple simple = (IMJAState.Simple)this;
              IMJAState.Simple simple2 = (IMJAState.Simple)obj;
              int item = simple.item;
              int item2 = simple2.item;
              // Simple states order by their int, giving -1, 0 or 1 rather than a subtraction that
              // could overflow.
              if (item < item2)
              {
                return -1;
              }
              if (item > item2)
              {
                return 1;
              }
              return 0;
            }
            else
            {
              IMJAState.Hiding hiding = (IMJAState.Hiding)this;
              IMJAState.Hiding hiding2 = (IMJAState.Hiding)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              IMJAState item3 = hiding.item1;
              IMJAState item4 = hiding2.item1;
              // The inner states are ranked through the IComparer overload with F#'s generic
              // comparer, and the maps are consulted only when the inner states tie.
              int num5 = item3.CompareTo(item4, genericComparer);
              if (num5 < 0)
              {
                return num5;
              }
              if (num5 > 0)
              {
                return num5;
              }
              FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item5 = hiding.item2;
              FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item6 = hiding2.item2;
              // F# map comparison walks both maps in key order, comparing keys and then the
              // (string, map) values.
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(LanguagePrimitives.GenericComparer, item5, item6);
            }
          }
          else
          {
            // Tags differ here, so this is ±1; Simple (0) against Hiding (1) gives 0 - 1 = -1,
            // putting every Simple before every Hiding.
            num4 = num - tag;
          }
          return num4;
        }
        // A non-null state compared with null ranks higher.
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      // The explicit cast throws InvalidCastException for a non-null object that is not an
      // IMJAState; a null argument becomes a null state and yields 1.
      return this.CompareTo((IMJAState)obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo, but the caller's comparer is passed down into the
    /// inner state and the maps instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      IMJAState other = (IMJAState)obj;
      int num;
      if (this != null)
      {
        if (other != null)
        {
          int num2;
          if (this is IMJAState.Hiding)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          num = num2;
          int num3;
          if (other is IMJAState.Hiding)
          {
            num3 = 1;
          }
          else
          {
            num3 = 0;
          }
          int tag = num3;
          int num4;
          if (num == tag)
          {
            if (this is IMJAState.Simple)
            {
              IMJAState.Simple simple = (IMJAState.Simple)this;
              IMJAState.Simple simple2 = (IMJAState.Simple)other;
              int item = simple.item;
              int item2 = simple2.item;
              if (item < item2)
              {
                return -1;
              }
              if (item > item2)
              {
                return 1;
              }
              return 0;
            }
            else
            {
              IMJAState.Hiding hiding = (IMJAState.Hiding)this;
              IMJAState.Hiding hiding2 = (IMJAState.Hiding)other;
              IMJAState item3 = hiding.item1;
              IMJAState item4 = hiding2.item1;
              // The comparer flows into the recursive call, so nested Hiding layers all use the
              // same comparer.
              int num5 = item3.CompareTo(item4, comp);
              if (num5 < 0)
              {
                return num5;
              }
              if (num5 > 0)
              {
                return num5;
              }
              FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item5 = hiding.item2;
              FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item6 = hiding2.item2;
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, item5, item6);
            }
          }
          else
          {
            num4 = num - tag;
          }
          return num4;
        }
        return 1;
      }
      if (other != null)
      {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Mixes the case number and the payload hashes with shifts and a fixed constant, so states
    /// that Equals treats as equal hash alike under the same comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num;
      if (this != null)
      {
        int num2 = 0;
        if (this is IMJAState.Simple)
        {
          IMJAState.Simple simple = (IMJAState.Simple)this;
          num2 = 0;
          int item = simple.item;
          // With num2 = 0 the shifts vanish and the hash is the constant plus the int; for item 5
          // that is -1640531527 + 5 = -1640531522.
          int num3 = ((num2 << 6) + (num2 >> 2) + -1640531527 + item);
          num = num3;
        }
        else
        {
          IMJAState.Hiding hiding = (IMJAState.Hiding)this;
          num2 = 1;
          IMJAState item2 = hiding.item1;
          // For Hiding, num2 = 1 gives (1 << 6) + (1 >> 2) = 64 + 0, plus the constant, before the
          // map hash is added.
          int num4 = (num2 << 6) + (num2 >> 2) + -1640531527;
          int gIntrinsic = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, hiding.item2);
          num2 = num4 + gIntrinsic;
          int num5 = item2.GetHashCode(comp);
          // The running value is mixed once more before the inner state's hash is added, so
          // swapping the map and inner contributions gives a different result.
          int num6 = (num2 << 6) + (num2 >> 2) + -1640531527;
          num = num6 + num5;
        }
      }
      else
      {
        num = 0;
      }
      return num;
    }

    /// <summary>
    /// Sealed, so every subclass hashes through the structural path with F#'s generic equality
    /// comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality with a caller-supplied comparer; `as` turns any non-IMJAState argument,
    /// including null, into a plain false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      bool result;
      if (this != null)
      {
        IMJAState other = obj as IMJAState;
        if (other != null)
        {
          int num;
          if (this is IMJAState.Hiding)
          {
            num = 1;
          }
          else
          {
            num = 0;
          }
          int tag = num;
          int num2;
          if (other is IMJAState.Hiding)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          int tag2 = num2;
          bool flag;
          if (tag == tag2)
          {
            if (this is IMJAState.Simple)
            {
              IMJAState.Simple simple = (IMJAState.Simple)this;
              IMJAState.Simple simple2 = (IMJAState.Simple)other;
              flag = (simple.item == simple2.item);
            }
            else
            {
              IMJAState.Hiding hiding = (IMJAState.Hiding)this;
              IMJAState.Hiding hiding2 = (IMJAState.Hiding)other;
              IMJAState item = hiding.item1;
              IMJAState item2 = hiding2.item1;
              // The inner states must match before the maps are checked; both checks use the
              // supplied comparer, recursing through nested Hiding layers.
              if (item.Equals(item2, comp))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(comp, hiding.item2, hiding2.item2);
              }
              flag = false;
            }
          }
          else
          {
            flag = false;
          }
          result = flag;
        }
        else
        {
          result = false;
        }
      }
      else
      {
        result = (obj == null);
      }
      return result;
    }

    /// <summary>
    /// Simple states print as their bare int; Hiding states print as "(inner,table)", where the
    /// inner part recurses through ToString.
    /// </summary>
    public override string ToString()
    {
      if (this is IMJAState.Hiding)
      {
        IMJAState.Hiding hiding = (IMJAState.Hiding)this;
        FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> table = hiding.item2;
        IMJAState inner = hiding.item1;
        // Builds a curried printf-style "(%O,%O)" formatter whose finishing function is the
        // identity-string helper, so the formatted text comes back as is.
        FSharpFunc<IMJAState, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, string>> format = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<IMJAState, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, string>>>(new App.Automata.StateComparer.IdentityStringFunc(), new PrintfFormat<FSharpFunc<IMJAState, FSharpFunc<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, string>>, Unit, string, string, Tuple<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>("(%O,%O)"));
        // The formatter is wrapped and invoked with the inner state and table as its two
        // arguments.
        return FSharpFunc<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>.InvokeFast<string>(new App.Automata.StateComparer.StateFormatterFactory(format), inner, table);
      }
      IMJAState.Simple simple = (IMJAState.Simple)this;
      return simple.item.ToString();
    }

    /// <summary>
    /// Typed equality behind IEquatable&lt;IMJAState&gt;; a null argument is unequal to any state.
    /// </summary>
    public bool Equals(IMJAState obj)
    {
      bool result;
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          if (this is IMJAState.Hiding)
          {
            num = 1;
          }
          else
          {
            num = 0;
          }
          int tag = num;
          int num2;
          if (obj is IMJAState.Hiding)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          int tag2 = num2;
          bool flag;
          if (tag == tag2)
          {
            if (this is IMJAState.Simple)
            {
              IMJAState.Simple simple = (IMJAState.Simple)this;
              IMJAState.Simple simple2 = (IMJAState.Simple)obj;
              flag = (simple.item == simple2.item);
            }
            else
            {
              IMJAState.Hiding hiding = (IMJAState.Hiding)this;
              IMJAState.Hiding hiding2 = (IMJAState.Hiding)obj;
              // The inner comparison recurses through this same typed Equals, so nested layers are
              // matched without a comparer.
              if (hiding.item1.Equals(hiding2.item1))
              {
                // The maps are compared with F#'s generic structural equality, which matches keys
                // and then the string and nested map of each entry.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(hiding.item2, hiding2.item2);
              }
              flag = false;
            }
          }
          else
          {
            flag = false;
          }
          result = flag;
        }
        else
        {
          result = false;
        }
      }
      else
      {
        result = (obj == null);
      }
      return result;
    }

    /// <summary>
    /// Sealed, and routes any IMJAState to the typed Equals; other types and null give false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      IMJAState other = obj as IMJAState;
      bool result;
      if (other != null)
      {
        result = this.Equals(other);
      }
      else
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// The int-only case; its payload is readonly and read through Item.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(IMJAState.SimpleDebugView))]
    public class Simple : IMJAState
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item;

      [DebuggerNonUserCode]
      internal Simple(int item)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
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
    /// The nesting case, pairing an inner state with a table; both fields are readonly once built.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(IMJAState.HidingDebugView))]
    public class Hiding : IMJAState
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IMJAState item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item2;

      [DebuggerNonUserCode]
      internal Hiding(IMJAState item1, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [DebuggerNonUserCode]
      public IMJAState Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item1;
        }
      }

      [DebuggerNonUserCode]
      public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy that shows a Simple state as its single Item.
    /// </summary>
    [SpecialName]
    internal class SimpleDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IMJAState.Simple _obj;

      [DebuggerNonUserCode]
      public SimpleDebugView(IMJAState.Simple obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy that shows a Hiding state's inner state and table as Item1 and Item2.
    /// </summary>
    [SpecialName]
    internal class HidingDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IMJAState.Hiding _obj;

      [DebuggerNonUserCode]
      public HidingDebugView(IMJAState.Hiding obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      public IMJAState Item1
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item1;
        }
      }

      [DebuggerNonUserCode]
      public FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> Item2
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item2;
        }
      }
    }
  }
}
