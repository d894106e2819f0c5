/*
 * Holds process-wide interning tables, which TagModule and StateModule expose and update. Tags and
 * states each get a counter, a string-to-number dictionary and a number-to-string list. Both
 * counters start at 0.
 */
using System.Collections.Generic;

namespace FpdrsOrdering
{
    internal static class SharedTables
    {
        internal static readonly Microsoft.FSharp.Core.FSharpRef<int> TagCounter =
            new Microsoft.FSharp.Core.FSharpRef<int>(0);

        internal static readonly Dictionary<string, int> TagIndex =
            new Dictionary<string, int>();

        internal static readonly List<string> TagNames =
            new List<string>();

        internal static readonly Microsoft.FSharp.Core.FSharpRef<int> StateCounter =
            new Microsoft.FSharp.Core.FSharpRef<int>(0);

        internal static readonly Dictionary<string, int> StateIndex =
            new Dictionary<string, int>();

        internal static readonly List<string> StateNames =
            new List<string>();
    }
}
