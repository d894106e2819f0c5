/*
 * Interns tag names as consecutive integers from 0, with tagLkup[j] holding the name for number j.
 * Tags use their own counter, so a string's tag number and state number are assigned
 * independently.
 */
using System.Collections.Generic;

namespace RegSat
{
    using FpdrsOrdering;

    public static class TagModule
    {
        internal static Microsoft.FSharp.Core.FSharpRef<int> tagNum
        {
            get { return SharedTables.TagCounter; }
        }

        internal static Dictionary<string, int> tagHash
        {
            get { return SharedTables.TagIndex; }
        }

        public static List<string> tagLkup
        {
            get { return SharedTables.TagNames; }
        }

        /// <summary>
        /// A repeated name returns its first number without touching the counter.
        /// </summary>
        public static int ofString(string s)
        {
            var op = HashMap.tryFind(s, tagHash);

            if (op == null)
            {
                int j = tagNum.contents;
                tagHash[s] = j;
                tagLkup.Add(s);

                tagNum.contents = tagNum.contents + 1;
                return j;
            }

            return op.Value;
        }
    }
}
