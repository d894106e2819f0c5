/*
 * Identity function over strings: Invoke returns the same reference it receives, null included.
 */
using Microsoft.FSharp.Core;

namespace App.Automata
{
internal static partial class MoveComparers
{
[System.Serializable]
internal class StringIdentity : FSharpFunc<string, string>
{
    internal StringIdentity()
    {
    }

    public override string Invoke(string x)
    {
    return x;
    }
}
}
}
