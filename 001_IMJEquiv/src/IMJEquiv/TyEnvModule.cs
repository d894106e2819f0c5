using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TyEnvModule
    {
        /// <summary>
        /// Zero-based position of z in g. The environment grows by appending, so the last entry
        /// named z is the one in scope; a name not in g throws.
        /// </summary>
        public static int index(string z, FSharpList<Tuple<string, TypeExpr>> g)
        {
            int i = 0, found = -1;
            foreach (Tuple<string, TypeExpr> entry in g)
            {
                if (string.Equals(entry.Item1, z))
                    found = i;
                i++;
            }
            if (found < 0)
                throw new Exception("Unbound variable " + z);
            return found;
        }
    }
}
