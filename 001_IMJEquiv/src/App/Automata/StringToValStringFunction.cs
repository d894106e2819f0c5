/*
 * Middle layer of the int, string, Val chain. Applying a string to Middle gives a function from
 * Val to string, which is wrapped in a ValToStringFunction before it is returned.
 */
using IMJEquiv;
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class StringToValStringFunction : FSharpFunc<string, FSharpFunc<Val, string>>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<Val, string>> Middle;

    internal StringToValStringFunction(FSharpFunc<string, FSharpFunc<Val, string>> middle)
    {
    this.Middle = middle;
    }

    public override FSharpFunc<Val, string> Invoke(string arg)
    {
    return new ValToStringFunction(Middle.Invoke(arg));
    }
}
}
}
