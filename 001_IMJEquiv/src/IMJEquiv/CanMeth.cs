/*
 * Holds one method in canonical form: a name, a list of variable names and a Canon body, all
 * read-only after construction. Equality, ordering and hashing are structural over all three
 * fields, so two instances built from equal parts compare equal and hash alike. Ordering goes by
 * name first, then vars, then body. Text output goes through ToMethSpec, which turns the canonical
 * body back into a term.
 */
namespace IMJEquiv {
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class CanMeth : global::System.IEquatable<CanMeth>, global::System.Collections.IStructuralEquatable, global::System.IComparable<CanMeth>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string methodName;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Collections.FSharpList<string> vars;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::IMJEquiv.Canon bodyCanon;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Name { get {
      return this.methodName;
    }}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Collections.FSharpList<string> Vars { get {
      return this.vars;
    }}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::IMJEquiv.Canon Body { get {
      return this.bodyCanon;
    }}

    /// <summary>
    /// Stores the arguments as given, with no null or duplicate checks on name or vars.
    /// </summary>
    public CanMeth(string name, global::Microsoft.FSharp.Collections.FSharpList<string> vars, global::IMJEquiv.Canon body) {
      this.methodName = name;
      this.vars = vars;
      this.bodyCanon = body;
    }

    /// <summary>
    /// Only the first field that differs decides the result. For example, names "a" and "b" give a
    /// negative result from the ordinal comparison, and vars and bodies are never looked at.
    /// </summary>
    public int CompareTo(global::IMJEquiv.CanMeth obj) {
      if ((object)this != null) {
        if ((object)obj != null) {
          // This comparer is passed down so that the list elements and the body are ordered by the
          // same generic rules.
          global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          int num = string.CompareOrdinal(this.methodName, obj.methodName);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          int compare = this.vars.CompareTo((object) obj.vars, genericComparer);
          if (compare < 0)
            return compare;
          if (compare > 0)
            return compare;
          return this.bodyCanon.CompareTo((object) obj.bodyCanon, genericComparer);
        }
        else
          return 1;
      }
      else {
        // A null instance sorts before any non-null one, and two nulls compare as 0.
        if ((object)obj != null)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// A non-null argument that is not a CanMeth makes the cast throw InvalidCastException; null
    /// goes through and compares as smaller.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((global::IMJEquiv.CanMeth)obj);
    }

    /// <summary>
    /// Same order as the typed overload, but the caller's comparer is used for vars and body
    /// instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      global::IMJEquiv.CanMeth canMeth = (global::IMJEquiv.CanMeth)obj;
      if ((object)this != null) {
        if ((object)canMeth != null) {
          int num = string.CompareOrdinal(this.methodName, canMeth.methodName);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          int compare1 = this.vars.CompareTo((object) canMeth.vars, comp);
          if (compare1 < 0)
            return compare1;
          if (compare1 > 0)
            return compare1;
          return this.bodyCanon.CompareTo((object) canMeth.bodyCanon, comp);
        }
        else
          return 1;
      }
      else {
        if ((object)canMeth != null)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// Folds body, then vars, then name into one value, shifting the running value both ways and
    /// adding a fixed constant at each step. The body and vars hashes use comp, but the name uses
    /// its own GetHashCode, and a null name counts as 0.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if ((object) this != null) {
        int seed = 0;
        int withBody = -1640531527 + (this.bodyCanon.GetHashCode(comp) + ((seed << 6) + (seed >> 2)));
        int withVars = -1640531527 + (this.vars.GetHashCode(comp) + ((withBody << 6) + (withBody >> 2)));
        string name = this.methodName;
        int nameHash = (object) name == null ? 0 : name.GetHashCode();
        return -1640531527 + (nameHash + ((withVars << 6) + (withVars >> 2)));
      }
      else
        return 0;
    }

    /// <summary>
    /// Uses the generic equality comparer so that the hash matches the structural Equals below.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Names are compared by exact string equality, and vars and body through comp. An argument of
    /// another type gives false.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      if ((object)this != null) {
        global::IMJEquiv.CanMeth canMeth = obj as global::IMJEquiv.CanMeth;
        if ((object)canMeth != null) {
          if (string.Equals(this.methodName, canMeth.methodName) && this.vars.Equals((object) canMeth.vars, comp))
            return this.bodyCanon.Equals((object) canMeth.bodyCanon, comp);
          else
            return false;
        }
        else
          return false;
      }
      else
        return (object)obj == null;
    }

    public override string ToString() {
      // The text comes from the MethSpec form, so it shows the body as a term rather than as a
      // Canon.
      return IMJEquiv.CanMeth.ToMethSpec(this).ToString();
    }

    public static MethSpec ToMethSpec(CanMeth cm)
    {
      // Converts the body back with Canon.ToTerm, while name and vars are passed through
      // unchanged. A null cm throws NullReferenceException.
      return new MethSpec(cm.methodName, cm.vars, Canon.ToTerm(cm.bodyCanon));
    }

    public bool Equals(CanMeth obj) {
      if ((object)this != null) {
        if ((object)obj != null) {
          // The variable lists must match element by element, in the same order and with the same
          // length.
          if (string.Equals(this.methodName, obj.methodName) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<string>>(this.vars, obj.vars))
            return this.bodyCanon.Equals(obj.bodyCanon);
          else
            return false;
        }
        else
          return false;
      }
      else
        return (object)obj == null;
    }

    /// <summary>
    /// Anything that is not a CanMeth, null included, is unequal; otherwise the typed overload
    /// decides.
    /// </summary>
    public sealed override bool Equals(object obj) {
      global::IMJEquiv.CanMeth canMeth = obj as global::IMJEquiv.CanMeth;
      if ((object)canMeth != null)
        return this.Equals(canMeth);
      else
        return false;
    }
  }
}
