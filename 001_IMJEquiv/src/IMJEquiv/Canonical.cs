using App.Automata;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// Fresh names for canonical forms, and the fragments of the canonical loop that never ends
    /// (let m = new {_ : _VarInt} in let o = 1 in m._val := o; let n = while m (let p = skip in p)
    /// in n). The values are CanonTable's, which computes them once, in this order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Canonical
    {
        /// <summary>
        /// A new name "_x1", "_x2", ... from CanonTable.IdCounter; the underscore keeps it apart
        /// from program names.
        /// </summary>
        public static string newVar()
        {
            CanonTable.IdCounter.contents = CanonTable.IdCounter.contents + 1;
            return "_x" + CanonTable.IdCounter.contents;
        }

        internal static string FreshVarOne { get { return CanonTable.FreshVarOne; } }
        internal static string FreshVarTwo { get { return CanonTable.FreshVarTwo; } }
        internal static string FreshVarThree { get { return CanonTable.FreshVarThree; } }
        internal static string FreshVarFour { get { return CanonTable.FreshVarFour; } }
        internal static Canon SkipLet { get { return CanonTable.SkipLet; } }
        internal static Canon WhileLoopLet { get { return CanonTable.WhileLoopLet; } }
        internal static Canon AssignLet { get { return CanonTable.AssignLet; } }
        internal static Canon OneLet { get { return CanonTable.OneLet; } }
    }
}
