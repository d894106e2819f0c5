/*
 * Wraps another F# function from string to string and forwards each Invoke call to Inner,
 * returning its result as is.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class ComposedStringFunction : FSharpFunc<string, string>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, string> Inner;

    internal ComposedStringFunction(FSharpFunc<string, string> inner)
    {
    this.Inner = inner;
    }

    public override string Invoke(string arg)
    {
    return Inner.Invoke(arg);
    }
}
}
}
