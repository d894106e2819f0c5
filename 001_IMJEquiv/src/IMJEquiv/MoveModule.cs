using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class MoveModule
    {
        /// <summary>
        /// The registers a move names: the value's register, the caller register of a call or
        /// return with the registers among its values, and nothing for Dummy.
        /// </summary>
        public static FSharpSet<int> supp(Move m)
        {
            if (m is Move.ValM)
                return ValModule.Support(((Move.ValM)m).item);
            if (m is Move.Call)
            {
                Move.Call call = (Move.Call)m;
                return SetModule.UnionMany(ListModule.Map(FuncConvert.FromFunc<Val, FSharpSet<int>>(ValModule.Support), call.item3)).Add(call.item1);
            }
            if (m is Move.RetMove)
            {
                Move.RetMove ret = (Move.RetMove)m;
                return ValModule.Support(ret.item3).Add(ret.item1);
            }
            return SetModule.Empty<int>();
        }

        /// <summary>
        /// The value of an environment entry; entries are always value moves.
        /// </summary>
        public static Val toValue(Move m)
        {
            if (m is Move.ValM)
                return ((Move.ValM)m).item;
            throw new Exception("Expected a value move.");
        }
    }
}
