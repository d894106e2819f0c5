/*
 * Defines a small type language with three kinds (void, int and a named interface) and an
 * exception that carries a text payload. TypeExpr is an abstract base with three nested case
 * classes. Void and int are single shared instances held in static fields, while each interface
 * value is built through NewIface and holds its name. Equality, ordering and hashing all rank the
 * kind first by a tag (void 0, int 1, interface 2) and look at the name only when both sides are
 * interfaces. So two separate Iface objects with the same name are equal, compare as 0 and hash
 * alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
  /// <summary>
  /// Exception whose equality and hashing follow its single string payload rather than object
  /// identity, so two TypeError instances with the same text are equal.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Exception)]
  public class TypeError : Exception, IStructuralEquatable
  {
    /// <summary>
    /// Payload text exposed as Data0; it stays null when the parameterless or serialization
    /// constructor is used, since neither assigns it.
    /// </summary>
    internal string payload;

    public TypeError(string data0)
    {
      payload = data0;
    }

    public TypeError()
    {
    }

    protected TypeError(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Data0
    {
      get
      {
        return payload;
      }
    }

    /// <summary>
    /// With hash starting at 0, the shift terms add nothing, so the hash is -1640531527 plus the
    /// payload's hash. A null payload, as the parameterless constructor leaves it, hashes to
    /// -1640531527. The comparer argument is never used.
    /// </summary>
    public virtual int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        string data = Data0;
        int dataHash;
        if (data != null)
          dataHash = data.GetHashCode();
        else
          dataHash = 0;
        hash = -1640531527 + (dataHash + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      else
        return 0;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Only another TypeError can be equal, and then only when the payloads match under ordinal
    /// string equality. A non-exception argument gives false, and the comparer argument is ignored.
    /// </summary>
    public virtual bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        Exception a = obj as Exception;
        if (a != null)
        {
          if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<TypeError>(a))
            return false;
          return string.Equals(Data0, ((TypeError) a).Data0);
        }
        else
          return false;
      }
      else
        return !(obj != null);
    }

    /// <summary>
    /// Compares payloads only; the message, inner exception and stack trace held by the base
    /// Exception play no part in the result.
    /// </summary>
    public bool Equals(Exception obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<TypeError>(obj))
            return false;
          return string.Equals(Data0, ((TypeError) obj).Data0);
        }
        else
          return false;
      }
      else
        return !(obj != null);
    }

    /// <summary>
    /// Routes through Equals(Exception), so null or any object that is not an Exception gives
    /// false.
    /// </summary>
    public override bool Equals(object obj)
    {
      Exception other = obj as Exception;
      if (other != null)
        return Equals(other);
      else
        return false;
    }
  }

  /// <summary>
  /// Closed set of type kinds: the constructor is internal, and the three nested classes _Void,
  /// IntType and Iface are the cases that the Tag and comparison members recognise.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class TypeExpr : 
      IComparable<TypeExpr>, 
      IEquatable<TypeExpr>, 
      IStructuralComparable, 
      IStructuralEquatable,
      System.IComparable
  {
    [DebuggerNonUserCode]
    internal TypeExpr() { }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TypeExpr Void
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return TypeExpr._unique_Void;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVoid
    {
      [DebuggerNonUserCode]
      get
      {
        return this is TypeExpr._Void;
      }
    }


    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TypeExpr Int
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        return TypeExpr._unique_Int;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInt
    {
      [DebuggerNonUserCode]
      get
      {
        return this is TypeExpr.IntType;
      }
    }

    /// <summary>
    /// Allocates a fresh object on every call and stores the name as given, null included; equality
    /// with other interfaces relies on the name, not on identity.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static TypeExpr NewIface(string item)
    {
      return new TypeExpr.Iface(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIface
    {
      [DebuggerNonUserCode]
      get
      {
        return this is TypeExpr.Iface;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        TypeExpr unionType = this;
        int num;
        if (unionType is TypeExpr.Iface)
          num = 2;
        else if (unionType is TypeExpr.IntType)
          num = 1;
        else
          num = 0;
        return num;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Formats this value with the F# %A structured printer, and the DebuggerDisplay attributes
      // on the type and its cases show that text in the debugger.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TypeExpr, string>>(new PrintfFormat<FSharpFunc<TypeExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag first, so void sorts before int and int before any interface. For example, Int
    /// against NewIface("A") returns 1 - 2 = -1. Only when both sides are interfaces are the names
    /// compared, and a null argument sorts below any value.
    /// </summary>
    public int CompareTo(TypeExpr obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a;
          TypeExpr unionType1 = this;
          int num1;
          if (unionType1 is TypeExpr.Iface)
            num1 = 2;
          else if (unionType1 is TypeExpr.IntType)
            num1 = 1;
          else
            num1 = 0;
          a = num1;
          TypeExpr unionType2 = obj;
          int num2;
          if (unionType2 is TypeExpr.Iface)
            num2 = 2;
          else if (unionType2 is TypeExpr.IntType)
            num2 = 1;
          else
            num2 = 0;
          int b = num2;
          if (a == b)
          {
            if (this is TypeExpr.Iface)
            {
              TypeExpr.Iface iface = (TypeExpr.Iface) this;
              TypeExpr.Iface otherIface = (TypeExpr.Iface) obj;
              // Ordinal comparison works on character codes, so an interface named "B" sorts
              // before one named "a", because uppercase letters have lower code points.
              return string.CompareOrdinal(iface.item, otherIface.item);
            }
            return 0;
          }
          return a - b;
        }
        return 1;
      }
      else if (obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Casts directly to TypeExpr, so passing an object of another type throws InvalidCastException
    /// rather than returning a result.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((TypeExpr) obj);
    }

    /// <summary>
    /// Gives the same ordering as CompareTo(TypeExpr); the comparer is never consulted, so
    /// interface names are always compared ordinally.
    /// </summary>
    public virtual int CompareTo(object obj, IComparer comp)
    {
      TypeExpr objTyped = (TypeExpr) obj;
      if (this != null)
      {
        if (objTyped != null)
        {
          int a;
          TypeExpr unionType1 = this;
          int num1;
          if (unionType1 is TypeExpr.Iface)
            num1 = 2;
          else if (unionType1 is TypeExpr.IntType)
            num1 = 1;
          else
            num1 = 0;
          a = num1;
          TypeExpr unionType2 = objTyped;
          int num2;
          if (unionType2 is TypeExpr.Iface)
            num2 = 2;
          else if (unionType2 is TypeExpr.IntType)
            num2 = 1;
          else
            num2 = 0;
          int b = num2;
          if (a == b)
          {
            if (this is TypeExpr.Iface)
            {
              TypeExpr.Iface iface = (TypeExpr.Iface) this;
              TypeExpr.Iface otherIface = (TypeExpr.Iface) objTyped;
              return string.CompareOrdinal(iface.item, otherIface.item);
            }
            return 0;
          }
          return a - b;
        }
        return 1;
      }
      else if (objTyped != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Void hashes to 0 and Int to 1. An interface mixes the seed 2 with its name hash: (2 &lt;&lt;
    /// 6) + (2 &gt;&gt; 2) = 128, so the result is -1640531527 + nameHash + 128. Values that Equals
    /// treats as equal therefore get equal hashes.
    /// </summary>
    public virtual int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int a = 0;
        TypeExpr unionType = this;
        if (unionType is TypeExpr.IntType)
        {
          a = 1;
          return a;
        }
        if (unionType is TypeExpr.Iface)
        {
          TypeExpr.Iface iface = (TypeExpr.Iface) this;
          a = 2;
          int num1 = -1640531527;
          string str = iface.item;
          int num2;
          if (str != null)
            num2 = str.GetHashCode();
          else
            num2 = 0;
          a = num1 + (num2 + ((a << 6) + (a >> 2)));
          return a;
        }
        a = 0;
        return a;
      }
      else
        return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal when the tags match and, for two interfaces, the names match under ordinal string
    /// equality; null or a non-TypeExpr argument gives false.
    /// </summary>
    public virtual bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        TypeExpr a = obj as TypeExpr;
        if (a != null)
        {
          int a1;
          TypeExpr unionType1 = this;
          int num1;
          if (unionType1 is TypeExpr.Iface)
            num1 = 2;
          else if (unionType1 is TypeExpr.IntType)
            num1 = 1;
          else
            num1 = 0;
          a1 = num1;
          TypeExpr unionType2 = a;
          int num2;
          if (unionType2 is TypeExpr.Iface)
            num2 = 2;
          else if (unionType2 is TypeExpr.IntType)
            num2 = 1;
          else
            num2 = 0;
          int num3 = num2;
          if (a1 == num3)
          {
            if (this is TypeExpr.Iface)
            {
              TypeExpr.Iface iface = (TypeExpr.Iface) this;
              TypeExpr.Iface otherIface = (TypeExpr.Iface) a;
              return string.Equals(iface.item, otherIface.item);
            }
            return true;
          }
          return false;
        }
        else
          return false;
      }
      else
        return !(obj != null);
    }

    /// <summary>
    /// Void has no test of its own and reaches the final return, mirroring the fallback to tag 0.
    /// </summary>
    public override string ToString()
    {
      TypeExpr unionType = this;
      if (unionType is TypeExpr.IntType)
        return "int";
      if (unionType is TypeExpr.Iface)
        return ((TypeExpr.Iface) this).item;
      return "void";
    }

    /// <summary>
    /// Typed equality that Equals(object) delegates to; it follows the same tag-then-name rule as
    /// the structural overload.
    /// </summary>
    public bool Equals(TypeExpr obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a;
          TypeExpr unionType1 = this;
          int num1;
          if (unionType1 is TypeExpr.Iface)
            num1 = 2;
          else if (unionType1 is TypeExpr.IntType)
            num1 = 1;
          else
            num1 = 0;
          a = num1;
          TypeExpr unionType2 = obj;
          int num2;
          if (unionType2 is TypeExpr.Iface)
            num2 = 2;
          else if (unionType2 is TypeExpr.IntType)
            num2 = 1;
          else
            num2 = 0;
          int num3 = num2;
          if (a == num3)
          {
            if (this is TypeExpr.Iface)
            {
              TypeExpr.Iface iface = (TypeExpr.Iface) this;
              TypeExpr.Iface otherIface = (TypeExpr.Iface) obj;
              return string.Equals(iface.item, otherIface.item);
            }
            return true;
          }
          return false;
        }
        else
          return false;
      }
      else
        return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      TypeExpr unionType = obj as TypeExpr;
      if (unionType != null)
        return this.Equals(unionType);
      else
        return false;
    }

    /// <summary>
    /// Created once when TypeExpr is first initialised; the Void and Int properties hand these out,
    /// and no public member shown creates other instances of these cases.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TypeExpr _unique_Void = new TypeExpr._Void();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TypeExpr _unique_Int = new TypeExpr.IntType();

    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (VoidTypeDebugView))]
    internal class _Void : TypeExpr
    {
      [DebuggerNonUserCode]
      internal _Void()
      {
      }
    }

    [SpecialName]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (IntTypeDebugView))]
    internal class IntType : TypeExpr
    {
      [DebuggerNonUserCode]
      internal IntType()
      {
      }
    }

    /// <summary>
    /// Public so that callers can read Item after checking IsIface; its constructor is internal, so
    /// outside code builds instances through NewIface.
    /// </summary>
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (InterfaceTypeDebugView))]
    [Serializable]
    public class Iface : TypeExpr
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DebuggerNonUserCode]
      internal Iface(string item)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger type proxy for void; it only holds the case object, so the debugger shows no
    /// members for it.
    /// </summary>
    [SpecialName]
    internal class VoidTypeDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypeExpr._Void _obj;

      [DebuggerNonUserCode]
      public VoidTypeDebugView(TypeExpr._Void obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger type proxy for int; like the void proxy, it exposes no members.
    /// </summary>
    [SpecialName]
    internal class IntTypeDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypeExpr.IntType _obj;

      [DebuggerNonUserCode]
      public IntTypeDebugView(TypeExpr.IntType obj)
      {
        this._obj = obj;
      }
    }

    [SpecialName]
    internal class InterfaceTypeDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypeExpr.Iface _obj;

      [DebuggerNonUserCode]
      public InterfaceTypeDebugView(TypeExpr.Iface obj)
      {
        this._obj = obj;
      }

      /// <summary>
      /// Exposes the interface name through the proxy, because the item field itself is hidden from
      /// the debugger.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
  }
}
