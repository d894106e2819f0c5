/*
 * Defines a two-case sum type over TypeExpr: a field case holding one TypeExpr, and a method case
 * holding a list of TypeExpr plus one more TypeExpr. Values are built only through NewIFld and
 * NewIMth, because the base constructor is internal. Tag is the integer behind every comparison,
 * hash and equality method here. Values of different cases never compare equal, and all field
 * values order before all method values. Within one case, comparison, equality and hashing are
 * structural over the payload, which lets these values act as keys in sorted and hashed
 * collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;

namespace IMJEquiv
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class IDefinition : IEquatable<IDefinition>, System.Collections.IStructuralEquatable, IComparable<IDefinition>, IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Only types in this assembly can derive from this class, so FieldDefinition and
    /// MethodDefinition are the expected subclasses and Tag can separate them with a single type
    /// test.
    /// </summary>
    [DebuggerNonUserCode]
    internal IDefinition() {}
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static IDefinition NewIFld(TypeExpr item) {
      return new IDefinition.FieldDefinition(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsField {
      [DebuggerNonUserCode]
      get { return this is IDefinition.FieldDefinition; }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static IDefinition NewIMth(FSharpList<TypeExpr> item1, TypeExpr item2) {
      return new IDefinition.MethodDefinition(item1, item2);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMethod {
      [DebuggerNonUserCode]
      get { return this is IDefinition.MethodDefinition; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        // Any instance that is not a MethodDefinition reports 0, so the two cases map to 0 and 1.
        return this is IDefinition.MethodDefinition ? 1 : 0;
      }
    }
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerNonUserCode]
    internal Object __DebugDisplay() {
      // The "%+0.8A" format prints the value structurally, so the debugger shows the case and its
      // payload instead of the type name.
      FSharpFunc<IDefinition, String> f = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IDefinition, String>>(new PrintfFormat<FSharpFunc<IDefinition,String>, Unit, String, String, String>("%+0.8A"));
      return f.Invoke(this);
    }
    /// <summary>
    /// Compares the case tags first, then the payloads. Each payload comparison runs with the
    /// shared generic comparer instead of a comparer supplied by the caller.
    /// </summary>
    public int CompareTo(IDefinition obj) {
      if (this == null) {
        return (obj == null) ? 0 : -1;
      } else if (obj == null) {
        return 1;
      } else {
        int cases1 = this.Tag;
        int cases2 = obj.Tag;
        if (cases1 == cases2) {
          if (this is IDefinition.FieldDefinition) {
            IDefinition.FieldDefinition o = (IDefinition.FieldDefinition) this;
            IDefinition.FieldDefinition o2 = (IDefinition.FieldDefinition) obj;
            System.Collections.IComparer c = LanguagePrimitives.GenericComparer;
            TypeExpr f = o.item;
            TypeExpr f2 = o2.item;
            {
              // A field's order is fully decided by its single TypeExpr.
              return f.CompareTo(f2, c);
            }
          } else {
            IDefinition.MethodDefinition method = (IDefinition.MethodDefinition) this;
            IDefinition.MethodDefinition otherMethod = (IDefinition.MethodDefinition) obj;
            System.Collections.IComparer c;
            int r;
            c = LanguagePrimitives.GenericComparer;
            {
              FSharpList<TypeExpr> f = method.item1;
              FSharpList<TypeExpr> f2 = otherMethod.item1;
              r = f.CompareTo(f2, c);
            }
            // The list decides first, in lexicographic order. The second item only breaks ties, so
            // ([a], z) sorts before ([b], a) whatever z and a are.
            if ((r < 0) || (r > 0)) {
              return r;
            } else {
              c = LanguagePrimitives.GenericComparer;
              TypeExpr f = method.item2;
              TypeExpr f2 = otherMethod.item2;
              {
                return f.CompareTo(f2, c);
              }
            }
          }
        } else {
          // With tags 0 and 1, a field compared with a method gives 0 - 1 = -1, so fields sort
          // first.
          return cases1 - cases2;
        }
      }
    }
    /// <summary>
    /// A non-null argument of another type throws InvalidCastException at the cast. A null argument
    /// casts to null, and the typed overload then returns 1.
    /// </summary>
    public int CompareTo(Object obj) {
      return this.CompareTo((IDefinition) obj);
    }
    /// <summary>
    /// Same ordering as the typed overload, except that the caller's comparer is passed down into
    /// the list and TypeExpr comparisons, so custom element ordering reaches nested values.
    /// </summary>
    public int CompareTo(Object obj, System.Collections.IComparer comp) {
      IDefinition tmp = (IDefinition) obj;
      if (this == null) {
        return (tmp == null) ? 0 : -1;
      } else if (tmp == null) {
        return 1;
      } else {
        int cases1 = this.Tag;
        int cases2 = tmp.Tag;
        if (cases1 == cases2) {
          if (this is IDefinition.FieldDefinition) {
            IDefinition.FieldDefinition o = (IDefinition.FieldDefinition) this;
            IDefinition.FieldDefinition o2 = (IDefinition.FieldDefinition) tmp;
            { 
              TypeExpr f = o.item;
              TypeExpr f2 = o2.item;
              {
                return f.CompareTo(f2, comp);
              }
            }
          } else {
            IDefinition.MethodDefinition method = (IDefinition.MethodDefinition) this;
            IDefinition.MethodDefinition otherMethod = (IDefinition.MethodDefinition) tmp;
            int r;
            {
              FSharpList<TypeExpr> f = method.item1;
              FSharpList<TypeExpr> f2 = otherMethod.item1;
              r = f.CompareTo(f2, comp);
            }
            if ((r < 0) || (r > 0)) {
              return r;
            } else {
              TypeExpr f = method.item2;
              TypeExpr f2 = otherMethod.item2;
              {
                return f.CompareTo(f2, comp);
              }
            }
          }
        } else {
          return cases1 - cases2;
        }
      }
    }
    /// <summary>
    /// Each case starts from its tag as the seed and folds each payload hash in with the same step:
    /// add the payload hash, the seed shifted left by 6, the seed shifted right by 2, and a fixed
    /// constant.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this == null) {
        return 0;
      } else {
        int tag = this.Tag;
        switch (tag) {
          case 0: {
            IDefinition.FieldDefinition o = (IDefinition.FieldDefinition) this;
            int hash;
            hash = 0;
            // With a seed of 0 both shifts give 0, so a field's hash is just its TypeExpr's hash
            // plus the constant, wrapping on overflow.
            hash = 0 + (((o.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))) + (unchecked((int) 0x9e3779b9)))); 
            return hash;
          }
          default: {
            IDefinition.MethodDefinition o = (IDefinition.MethodDefinition) this;
            int hash;
            hash = 1;
            // The return type is folded in before the parameter list. With a seed of 1, (1 << 6) +
            // (1 >> 2) = 64, so after this step hash is the return type's hash + 64 + the constant,
            // wrapping on overflow.
            hash = 0 + (((o.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2))) + (unchecked((int) 0x9e3779b9)))); 
            // The list's hash is mixed in last, using the intermediate hash as the new seed.
            // Swapping the list and the second item would therefore usually change the result.
            hash = 0 + (((o.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2))) + (unchecked((int) 0x9e3779b9)))); 
            return hash;
          }
        }
      }
    }
    /// <summary>
    /// Uses the generic equality comparer, so the hash stays consistent with Equals(Object) for
    /// structurally equal values.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equality with a caller-supplied comparer. That comparer is passed down to the payload
    /// comparisons, so it must agree with the one used for GetHashCode(IEqualityComparer).
    /// </summary>
    public bool Equals(Object obj, System.Collections.IEqualityComparer comp) {
      if (this == null) {
        return (obj == null);
      } else {
        // An object of any other type, or null, gives null here and so compares unequal.
        IDefinition tmp = obj as IDefinition;
        if (tmp == null) {
          return false;
        } else {
          int tag2 = tmp.Tag;
          {
            int tag1 = this.Tag;
            switch (tag1) {
              case 0: {
                switch (tag2) {
                  case 0: {
                    IDefinition.FieldDefinition o = (IDefinition.FieldDefinition) this;
                    IDefinition.FieldDefinition obj2 = (IDefinition.FieldDefinition) tmp;
                    TypeExpr f = o.item;
                    TypeExpr f2 = obj2.item;
                    {
                      return f.Equals(f2, comp);
                    }
                  }
                  default:
                    // A field never equals a method, whatever the payloads hold.
                    return false;
                }
              }
              default: {
                switch (tag2) {
                  case 1: {
                    IDefinition.MethodDefinition o = (IDefinition.MethodDefinition) this;
                    IDefinition.MethodDefinition obj2 = (IDefinition.MethodDefinition) tmp;
                    {
                      FSharpList<TypeExpr> f = o.item1;
                      FSharpList<TypeExpr> f2 = obj2.item1;
                      // The second item is only compared when the lists are equal.
                      if (f.Equals(f2, comp)) {
                        {
                          TypeExpr f3 = o.item2;
                          TypeExpr f4 = obj2.item2;
                          return f3.Equals(f4, comp);
                        }
                      } else {
                        return false;
                      }
                    }
                  }
                  default:
                    return false;
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Typed equality used by Equals(Object). It takes the same path as the comparer overload but
    /// uses each payload's own Equals and F# generic equality on the list.
    /// </summary>
    public bool Equals(IDefinition obj) {
      if (this == null) {
        return obj == null;
      } else if (obj == null) {
        return false;
      } else {
        int tag2 = obj.Tag;
        {
          int tag1 = this.Tag;
          switch (tag1) {
            case 0: {
              switch (tag2) {
                case 0: {
                  IDefinition.FieldDefinition o = (IDefinition.FieldDefinition) this;
                  IDefinition.FieldDefinition obj2 = (IDefinition.FieldDefinition) obj;
                  return o.item.Equals(obj2.item);
                }
                default:
                  return false;
              }
            }
            default: {
              switch (tag2) {
                case 1: {
                  IDefinition.MethodDefinition o = (IDefinition.MethodDefinition) this;
                  IDefinition.MethodDefinition obj2 = (IDefinition.MethodDefinition) obj;
                  // The lists are compared element by element with F# generic equality, so two
                  // lists of different lengths are unequal.
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<TypeExpr>>(o.item1, obj2.item1)) {
                    return o.item2.Equals(obj2.item2);
                  } else {
                    return false;
                  }
                }
                default:
                  return false;
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Sealed so that subclasses cannot change equality away from the structural rule that
    /// GetHashCode relies on.
    /// </summary>
    public sealed override bool Equals(Object obj) {
      IDefinition tmp = obj as IDefinition;
      if (tmp != null) {
        return this.Equals(tmp);
      } else {
        return false;
      }
    }
    /// <summary>
    /// Field case. Its single payload is reachable through Item, and the debugger shows it through
    /// FieldDebugProxy.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy((typeof(FieldDebugProxy)))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FieldDefinition : IDefinition {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TypeExpr item;
      [DebuggerNonUserCode]
      internal FieldDefinition(TypeExpr item) : base() {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public TypeExpr Item {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    /// <summary>
    /// Method case with two readonly payloads. Item1 is the list, and Item2 is the TypeExpr
    /// compared and hashed after or before it, as described in the methods above.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy((typeof(MethodDebugProxy)))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class MethodDefinition : IDefinition {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<TypeExpr> item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TypeExpr item2;
      [DebuggerNonUserCode]
      internal MethodDefinition(FSharpList<TypeExpr> item1, TypeExpr item2) : base() {
        this.item1 = item1;
        this.item2 = item2;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpList<TypeExpr> Item1 {
        [DebuggerNonUserCode]
        get { return this.item1; }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public TypeExpr Item2 {
        [DebuggerNonUserCode]
        get { return this.item2; }
      }
    }
    /// <summary>
    /// Debugger view for a field value. It reads the hidden item field directly, so it exposes the
    /// same payload as Item without going through the formatting in __DebugDisplay.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FieldDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal  IDefinition.FieldDefinition _obj;
      [DebuggerNonUserCode]
      public FieldDebugProxy(IDefinition.FieldDefinition obj) {
        this._obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public TypeExpr Item {
        [DebuggerNonUserCode]
        get { return this._obj.item; }
      }
    }
    /// <summary>
    /// Debugger view for a method value. It exposes item1 and item2 as Item1 and Item2, matching
    /// the public properties of MethodDefinition.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class MethodDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal  IDefinition.MethodDefinition _obj;
      [DebuggerNonUserCode]
      public MethodDebugProxy(IDefinition.MethodDefinition obj) {
        this._obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpList<TypeExpr> Item1 {
        [DebuggerNonUserCode]
        get { return this._obj.item1; }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public TypeExpr Item2 {
        [DebuggerNonUserCode]
        get { return this._obj.item2; }
      }
    }
  }
}
