/*
 * Holds a shared id counter starting at zero and a generation number.
 */
using Microsoft.FSharp.Core;
using IMJEquiv;

namespace IMJEquiv
{
    static class TyCheck
    {
        internal static readonly FSharpRef<int> IdCounter = new FSharpRef<int>(0);
        internal static int Generation;
    }
}
