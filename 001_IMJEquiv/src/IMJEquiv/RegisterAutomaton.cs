using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
  /// <summary>
  /// A register pushdown automaton over span states, as Serialise.BuildFpdrs reads it: its
  /// labelled transitions, its number of registers (named 1..registerCount), its final states and
  /// its initial state. Declared in IMJEquiv, it is the RegisterAutomaton this namespace sees,
  /// ahead of RegSat's own.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class RegisterAutomaton
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<Tuple<SpanState, TLabel, SpanState>> transitionList;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int registerCount;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<SpanState> finalList;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal SpanState initialState;

    public RegisterAutomaton(FSharpList<Tuple<SpanState, TLabel, SpanState>> transitionList, int registerCount, FSharpList<SpanState> finalList, SpanState initialState)
    {
      this.transitionList = transitionList;
      this.registerCount = registerCount;
      this.finalList = finalList;
      this.initialState = initialState;
    }
  }
}
