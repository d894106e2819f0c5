/*
 * Holds the shared, mutable integer bound, which starts at 1 and is read and written through
 * ValModule.maxint.
 */
using System.Diagnostics;

namespace App.Automata
{
    internal static class Limits
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int MaxIntValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ReservedLimit;

        static Limits()
        {
            MaxIntValue = 1;
        }
    }
}
