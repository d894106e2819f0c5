using System;
using System.Collections.Generic;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace RegSat
{
    public static partial class Sat
    {
        /// <summary>
        /// The reads reachable from q through register manipulations: each is (target of the read,
        /// manipulation composed along the way, the read).
        /// </summary>
        internal static FSharpList<Tuple<int, RegManip, RegisterOperation>> reachReads(RegisterAutomaton a, int q)
        {
            var start = new Tuple<int, RegManip>(q, RegManipModule.Identity(a.RegisterCount));
            var reached = new HashSet<Tuple<int, RegManip>> { start };
            var terminals = new FSharpRef<FSharpList<Tuple<int, RegManip, RegisterOperation>>>(FSharpList<Tuple<int, RegManip, RegisterOperation>>.Empty);
            ExpandFrontier(a, reached, terminals, FSharpList<Tuple<int, RegManip>>.Cons(start, FSharpList<Tuple<int, RegManip>>.Empty));
            return terminals.contents;
        }

        /// <summary>
        /// Whether p, started in init with an empty stack, reaches one of finals with an empty stack:
        /// saturates a register automaton backwards from finals, then asks whether init reaches a
        /// final state in it through register manipulations.
        /// </summary>
        public static bool isReachable(PushdownRegSystem p, int init, FSharpList<int> finals)
        {
            var a = new RegisterAutomaton(new HashSet<int>(finals), new Dictionary<int, HashSet<Trans<int, RegisterOperation>>>(), p.regCount);
            SaturatePushdown(p, a, new HashSet<int>(), false, finals);
            return RAModule.reachable(a, FSharpList<int>.Cons(init, FSharpList<int>.Empty), finals);
        }
    }
}
