/*
 * Wraps a curried F# function of an int, a string and a Val that yields a string. Applying the int
 * calls Outer and wraps the result in a StringToValStringFunction, which wraps the next step in
 * turn.
 */
using IMJEquiv;
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class IntToStringToValFunction : FSharpFunc<int, FSharpFunc<string, FSharpFunc<Val, string>>>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, FSharpFunc<Val, string>>> Outer;

    internal IntToStringToValFunction(FSharpFunc<int, FSharpFunc<string, FSharpFunc<Val, string>>> outer)
    {
    this.Outer = outer;
    }

    public override FSharpFunc<string, FSharpFunc<Val, string>> Invoke(int arg)
    {
    return new StringToValStringFunction(Outer.Invoke(arg));
    }
}
}
}
