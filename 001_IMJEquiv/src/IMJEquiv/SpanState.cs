using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
  /// <summary>
  /// A control state of the register pushdown automaton that runs two IMJ automata side by side:
  /// the product state it stands for and the player who owns it. Equality and hashing cover both
  /// fields, so separately built equal states are one key in a dictionary.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class SpanState : IEquatable<SpanState>, IStructuralEquatable
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal IMJ2AState state;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Player owner;

    public SpanState(IMJ2AState state, Player owner)
    {
      this.state = state;
      this.owner = owner;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      hash = -1640531527 + (this.owner.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.state.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      SpanState s = obj as SpanState;
      return s != null && this.state.Equals(s.state, comp) && this.owner.Equals(s.owner, comp);
    }

    public bool Equals(SpanState obj)
    {
      return obj != null && this.state.Equals(obj.state) && this.owner.Equals(obj.owner);
    }

    public sealed override bool Equals(object obj)
    {
      return this.Equals(obj as SpanState);
    }
  }
}
