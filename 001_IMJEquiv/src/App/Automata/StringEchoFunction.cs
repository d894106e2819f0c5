/*
 * Identity function over strings: Invoke returns its argument unchanged, including null.
 */
using Microsoft.FSharp.Core;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class StringEchoFunction : FSharpFunc<string, string>
{
    internal StringEchoFunction()
    {
    }

    public override string Invoke(string x)
    {
    return x;
    }
}
}
}
