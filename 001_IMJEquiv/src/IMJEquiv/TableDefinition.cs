/*
 * Defines a closed, two-case value for table definitions: an Equation case holds a map from string
 * keys to IDefinition values, and an Extended case holds a string plus such a map. Code outside
 * this assembly gets instances only from NewEqn and NewExt because the constructors are internal,
 * and reads the case through Tag, IsEquation, IsExtended or a type test. Equality, hashing and
 * ordering are structural: they check the case first, then the string (Extended only) with ordinal
 * semantics, then the maps through F# generic comparison. The nested proxy classes and
 * __DebugDisplay only shape how values look in a debugger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
  /// <summary>
  /// Abstract with an internal constructor, so code outside this assembly cannot add cases beyond
  /// the two nested subclasses.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class TableDefinition : IEquatable<TableDefinition>, IStructuralEquatable, IComparable<TableDefinition>, IComparable, IStructuralComparable
  {
    [DebuggerNonUserCode]
    internal TableDefinition() { }

    /// <summary>
    /// Wraps the map in the Equation case; the map reference is stored as given and a null is not
    /// rejected here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static TableDefinition NewEqn(FSharpMap<string,IDefinition> item) { return new Equation(item); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsEquation { [DebuggerNonUserCode] get {return this is Equation;} }

    /// <summary>
    /// Builds the Extended case; item1 is the string that equality, hashing and ordering examine
    /// before the map.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static TableDefinition NewExt(string item1,FSharpMap<string,IDefinition> item2) { return new Extended(item1,item2); }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsExtended { [DebuggerNonUserCode] get {return this is Extended;} }

    /// <summary>
    /// Case numbered 0 by Tag; holds only the map.
    /// </summary>
    [SpecialName]
    [DebuggerTypeProxy(typeof(TableDefinition.EquationDebugProxy))]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Equation : TableDefinition
    {
      /// <summary>
      /// Readonly and set once in the constructor, so a case value keeps the same map for its whole
      /// life.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpMap<string,IDefinition> item;
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public FSharpMap<string,IDefinition> Item { [DebuggerNonUserCode] get {return this.item;} }

      [DebuggerNonUserCode]
      internal Equation(FSharpMap<string,IDefinition> item)
      {
        this.item = item;
      }
    }

    /// <summary>
    /// Case numbered 1 by Tag; its string is compared and hashed alongside the map.
    /// </summary>
    [SpecialName]
    [DebuggerTypeProxy(typeof(TableDefinition.ExtendedDebugProxy))]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Extended : TableDefinition
    {
      /// <summary>
      /// Readonly like item2; both are assigned only by the constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpMap<string,IDefinition> item2;
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public string Item1 { [DebuggerNonUserCode] get {return this.item1;} }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public FSharpMap<string,IDefinition> Item2 { [DebuggerNonUserCode] get {return this.item2;} }

      [DebuggerNonUserCode]
      internal Extended(string item1,FSharpMap<string,IDefinition> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// Debugger proxy that shows the Equation's map as Item instead of the hidden field.
    /// </summary>
    [SpecialName]
    internal class EquationDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TableDefinition.Equation _obj;

      [DebuggerNonUserCode]
      public EquationDebugProxy(TableDefinition.Equation obj) { _obj = obj; }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public FSharpMap<string, IDefinition> Item { [DebuggerNonUserCode] get {return this._obj.item;} }
    }

    /// <summary>
    /// Debugger proxy that shows the Extended string and map as Item1 and Item2.
    /// </summary>
    [SpecialName]
    internal class ExtendedDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TableDefinition.Extended _obj;

      [DebuggerNonUserCode]
      public ExtendedDebugProxy(TableDefinition.Extended obj) { _obj = obj; }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public string Item1 { [DebuggerNonUserCode] get {return this._obj.item1;} }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public FSharpMap<string, IDefinition> Item2 { [DebuggerNonUserCode] get {return this._obj.item2;} }
    }

    /// <summary>
    /// 0 for Equation and 1 for Extended; the comparison, equality and hash methods below derive
    /// the same numbers with their own type tests, so changing the numbering means changing them as
    /// well.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag { [DebuggerNonUserCode] get { return (this is Extended ? 1 : 0); } }

    /// <summary>
    /// Renders the value with F# structured %A printf formatting for the DebuggerDisplay attributes
    /// above.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableDefinition, string>>(new PrintfFormat<FSharpFunc<TableDefinition, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }
    /// <summary>
    /// Orders by case first, then contents: for two Extended values the ordinal string comparison
    /// decides unless the strings are equal, and only then are the maps compared with the generic
    /// comparer. Example: Ext("a", m1) against Ext("b", m0) returns a negative number whatever the
    /// maps hold.
    /// </summary>
    public int CompareTo(TableDefinition obj)
    {
      if(this != null)
      {
        if(obj != null)
        {
          int num = (this is Extended ? 1 : 0);
          int num2 = (obj is Extended ? 1 : 0);
          if(num == num2)
          {
            if(this is Equation)
            {
              TableDefinition.Equation eqn = (TableDefinition.Equation) this;
              TableDefinition.Equation eqn2 = (TableDefinition.Equation) obj;
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, IDefinition>>(LanguagePrimitives.GenericComparer, eqn.item, eqn2.item);
            }
            TableDefinition.Extended ext = (TableDefinition.Extended) this;
            TableDefinition.Extended ext2 = (TableDefinition.Extended) obj;
            int num3 = string.CompareOrdinal(ext.item1, ext2.item1);
            if(num3 != 0)
              return num3;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, IDefinition>>(LanguagePrimitives.GenericComparer, ext.item2, ext2.item2);
          }
          // The cases differ, so this is 0 - 1 = -1 when this is an Equation and 1 - 0 = 1 when it
          // is Extended, which puts every Equation before every Extended.
          return num - num2;
        }
        // A null argument sorts before any value.
        return 1;
      }
      if(obj != null)
      {
        return -1;
      }
      return 0;
    }
    /// <summary>
    /// Casts without a type check, so an argument of another type throws InvalidCastException; null
    /// passes through and compares as smaller.
    /// </summary>
    public int CompareTo(object obj) {return CompareTo((TableDefinition) obj);}

    /// <summary>
    /// Same order as CompareTo(TableDefinition), but the maps are compared with the supplied
    /// comparer; the string part stays ordinal whatever comp is.
    /// </summary>
    public int CompareTo(object obj,IComparer comp)
    {
      var other = (TableDefinition) obj;
      if(this != null)
      {
        if(other != null)
        {
          int num = (this is Extended ? 1 : 0);
          int num2 = (other is Extended ? 1 : 0);
          if(num == num2)
          {
            if(this is Equation)
            {
              TableDefinition.Equation eqn = (TableDefinition.Equation) this;
              TableDefinition.Equation eqn2 = (TableDefinition.Equation) other;
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, eqn.item, eqn2.item);
            }
            TableDefinition.Extended ext = (TableDefinition.Extended) this;
            TableDefinition.Extended ext2 = (TableDefinition.Extended) other;
            int num3 = string.CompareOrdinal(ext.item1, ext2.item1);
            if(num3 != 0)
              return num3;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, ext.item2, ext2.item2);
          }
          return num - num2;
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
    /// Starts from the case number and, for each field, adds the constant, the field's hash and a
    /// shifted copy of the running value, so equal maps in different cases start from different
    /// seeds.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if(this != null)
      {
        int num2 = 0;
        if(this is Equation)
        {
          TableDefinition.Equation eqn = (TableDefinition.Equation) this;
          num2 = 0;
          // With seed 0 the shift term is (0 << 6) + (0 >> 2) = 0, so the result is the constant
          // plus the map's hash.
          num2 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, eqn.item) + ((num2 << 6) + (num2 >> 2)));
        }
        else
        {
          TableDefinition.Extended ext = (TableDefinition.Extended) this;
          // Seed 1 gives (1 << 6) + (1 >> 2) = 64 + 0 = 64 added in the first mixing step.
          num2 = 1;
          num2 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, ext.item2) + ((num2 << 6) + (num2 >> 2)));
          string name = ext.item1;
          // A null string contributes 0; the string's own GetHashCode is used, not comp, so a
          // custom comparer does not change this part.
          int num = (name != null) ? name.GetHashCode() : 0;
          num2 = -1640531527 + (num + ((num2 << 6) + (num2 >> 2)));
        }
        return num2;
      }
      return 0;
    }
    /// <summary>
    /// Hashes maps structurally through F#'s generic equality comparer, matching the structural
    /// Equals methods below.
    /// </summary>
    public sealed override int GetHashCode() {return GetHashCode(LanguagePrimitives.GenericEqualityComparer);}

    /// <summary>
    /// Equality under the supplied comparer: different cases are never equal, Extended strings must
    /// match under ordinal string.Equals before the maps are compared, and an obj that is null or
    /// not a TableDefinition gives false.
    /// </summary>
    public bool Equals(object obj,IEqualityComparer comp)
    {
      TableDefinition other;
      if(this != null)
      {
        other = obj as TableDefinition;
        if(other != null)
        {
          int num = (this is Extended ? 1 : 0);
          int num2 = (other is Extended ? 1 : 0);
          TableDefinition.Equation eqn;
          TableDefinition.Extended ext;
          if(num == num2)
          {
            if(this is Equation)
            {
              eqn = (TableDefinition.Equation) this;
              TableDefinition.Equation otherEqn = (TableDefinition.Equation) other;
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, eqn.item, otherEqn.item);
            }
            ext = (TableDefinition.Extended) this;
            TableDefinition.Extended otherExt = (TableDefinition.Extended) other;
            if(string.Equals(ext.item1, otherExt.item1))
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, IDefinition>>(comp, ext.item2, otherExt.item2);
            return false;
          }
          else
          {
            return false;
          }
        }
        return false;
      }
      return !(obj != null);
    }
    /// <summary>
    /// Same case and string rules as the comparer overload, but the maps are compared with F#'s
    /// equivalence-relation generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(TableDefinition obj)
    {
      if(this != null)
      {
        if(obj != null)
        {
          TableDefinition other = obj;
          int num = (this is Extended ? 1 : 0);
          int num2 = (other is Extended ? 1 : 0);
          TableDefinition.Equation eqn;
          TableDefinition.Extended ext;
          if(num == num2)
          {
            if(this is Equation)
            {
              eqn = (TableDefinition.Equation) this;
              TableDefinition.Equation otherEqn = (TableDefinition.Equation) other;
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<string, IDefinition>>(eqn.item, otherEqn.item);
            }
            ext = (TableDefinition.Extended) this;
            TableDefinition.Extended otherExt = (TableDefinition.Extended) other;
            if(string.Equals(ext.item1, otherExt.item1))
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<string, IDefinition>>(ext.item2, otherExt.item2);
            return false;
          }
          else
          {
            return false;
          }
        }
        return false;
      }
      return !(obj != null);
    }
    /// <summary>
    /// Delegates to the typed Equals after an as-cast; null or an object of another type gives
    /// false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      TableDefinition other;
      other = obj as TableDefinition;
      if(other != null)
      {
        return Equals(other);
      }
      return false;
    }
  }
}
