/*
 * Wraps a curried F# function that takes an int, then two strings. Applying the int calls Outer
 * and wraps the partial result in a CurriedStringFunction.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class CurriedIntFunction : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Outer;

    internal CurriedIntFunction(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> outer)
    {
    this.Outer = outer;
    }

    /// <summary>
    /// Each call allocates a new wrapper around Outer's result, and nothing is cached between
    /// calls.
    /// </summary>
    public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int arg)
    {
    return new CurriedStringFunction(Outer.Invoke(arg));
    }
}
}
}
