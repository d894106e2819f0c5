using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
  /// <summary>
  /// The product of two IMJ automata, as far as its readers use it: its transition list, each
  /// entry a (source, label, target) triple over product states.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class IMJ2A
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<Tuple<IMJ2AState, IMJ2ALabel, IMJ2AState>> transitions;

    public IMJ2A(FSharpList<Tuple<IMJ2AState, IMJ2ALabel, IMJ2AState>> transRel)
    {
      this.transitions = transRel;
    }
  }
}
