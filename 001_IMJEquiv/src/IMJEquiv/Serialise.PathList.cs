using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using RegSat;

namespace IMJEquiv {
public static partial class Serialise {
  /// <summary>
  /// The path from s1 to s2 that performs op x for each register x of xs, in list order. The states
  /// between two steps take fresh ids from sNum, so n registers need n-1 new ids; an empty list
  /// still links s1 to s2 by one Eps step.
  /// </summary>
  internal static FSharpList<Trans<int,StackOperation>> pathList(FSharpRef<int> sNum, int s1, FSharpFunc<int,StackOperation> op, FSharpList<int> xs, int s2) {
    if (xs.IsEmpty)
      return FSharpList<Trans<int,StackOperation>>.Cons(new Trans<int,StackOperation>(s1,StackOperation.Eps,s2), FSharpList<Trans<int,StackOperation>>.Empty);
    if (xs.Tail.IsEmpty)
      return FSharpList<Trans<int,StackOperation>>.Cons(new Trans<int,StackOperation>(s1,op.Invoke(xs.Head),s2), FSharpList<Trans<int,StackOperation>>.Empty);
    int m = ++sNum.contents;
    return FSharpList<Trans<int,StackOperation>>.Cons(new Trans<int,StackOperation>(s1,op.Invoke(xs.Head),m), pathList(sNum,m,op,xs.Tail,s2));
  }
}
} // namespace IMJEquiv
