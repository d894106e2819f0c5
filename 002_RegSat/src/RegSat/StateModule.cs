/*
 * Interns state names as consecutive integers from 0 in the shared state tables, so that
 * stateLkup[j] holds the name given number j.
 */
using System.Collections.Generic;

namespace RegSat
{
    using FpdrsOrdering;

    public static class StateModule
    {
        internal static Microsoft.FSharp.Core.FSharpRef<int> stateNum
        {
            get { return SharedTables.StateCounter; }
        }

        internal static Dictionary<string, int> stateHash
        {
            get { return SharedTables.StateIndex; }
        }

        public static List<string> stateLkup
        {
            get { return SharedTables.StateNames; }
        }

        /// <summary>
        /// A new name takes the current counter value and is recorded in both tables before the
        /// counter increments. So "a", "b", "a" yield 0, 1, 0.
        /// </summary>
        public static int ofString(string s)
        {
            var op = HashMap.tryFind(s, stateHash);

            if (op == null)
            {
                int j = stateNum.contents;
                stateHash[s] = j;
                stateLkup.Add(s);

                stateNum.contents = stateNum.contents + 1;
                return j;
            }

            return op.Value;
        }
    }
}
