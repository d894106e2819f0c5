/*
 * Identity function over strings: Invoke hands back its argument unchanged, null included.
 */
using Microsoft.FSharp.Core;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class StringPassthrough : FSharpFunc<string, string>
{
    internal StringPassthrough()
    {
    }

    public override string Invoke(string x)
    {
    return x;
    }
}
}
}
