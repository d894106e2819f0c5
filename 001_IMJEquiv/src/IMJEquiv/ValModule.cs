/*
 * Provides operations on runtime values. Only register values have a nonempty support, permute
 * renames register indices through a map, and defaultOfTy picks each type's default value. The
 * maxint setting lives in Limits, so every caller shares it.
 */
using App.Automata;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class ValModule
    {
        /// <summary>
        /// Reads and writes Limits.MaxIntValue directly, so every reader sees a change at once.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static int maxint
        {
            get
            {
                return Limits.MaxIntValue;
            }
            set
            {
                Limits.MaxIntValue = value;
            }
        }

        /// <summary>
        /// A register value yields its index as a one-element set; all other cases yield the empty
        /// set.
        /// </summary>
        public static FSharpSet<int> Support(Val v)
        {
            if (v.Tag == 3)
                return SetModule.Singleton<int>(((Val.VReg)v).item);
            else
                return SetModule.Empty<int>();
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static Val permute(FSharpMap<int, int> p, Val v)
        {
            if (v.Tag == 3)
                return Val.NewVReg(p[((Val.VReg)v).item]);
            else
                return v;
        }

        /// <summary>
        /// IntType defaults to VNum 0, Iface to VNul, and every other type to VStar.
        /// </summary>
        public static Val defaultOfTy(TypeExpr ty)
        {
            if (ty is TypeExpr.IntType)
                return Val.NewVNum(0);
            else if (ty is TypeExpr.Iface)
                return Val.VNul;
            else
                return Val.VStar;
        }
    }
}
