/*
 * Middle layer of the int, string, string chain. Applying a string to Middle gives a
 * string-to-string function, which is wrapped in a ComposedStringFunction that forwards the last
 * call.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class CurriedStringFunction : FSharpFunc<string, FSharpFunc<string, string>>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, string>> Middle;

    internal CurriedStringFunction(FSharpFunc<string, FSharpFunc<string, string>> middle)
    {
    this.Middle = middle;
    }

    public override FSharpFunc<string, string> Invoke(string arg)
    {
    return new ComposedStringFunction(Middle.Invoke(arg));
    }
}
}
}
