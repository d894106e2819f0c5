/*
 * Innermost layer of the int, string, Val chain. It holds a function from Val to string and
 * forwards each Invoke call to it, returning the string directly.
 */
using IMJEquiv;
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class ValToStringFunction : FSharpFunc<Val, string>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Val, string> Inner;

    internal ValToStringFunction(FSharpFunc<Val, string> inner)
    {
    this.Inner = inner;
    }

    public override string Invoke(Val arg)
    {
    return Inner.Invoke(arg);
    }
}
}
}
