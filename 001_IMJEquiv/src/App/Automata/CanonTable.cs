/*
 * Holds a fixed canonical program term built once when the type is first used, plus an ordering
 * over canonical terms and small function objects. The static constructor draws four fresh names
 * and then builds let-bindings from the inside out: a skip, a while loop on the first name, an
 * assignment of the third name into a field of the first, the literal 1, and finally the object
 * creation bound at the outermost level by ObjectLet. CompareCanon orders two terms of the same
 * case field by field. The nested FSharpFunc subclasses wrap constructors and converters as F#
 * function values.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;

namespace App.Automata
{
    internal static class CanonTable
    {
        /// <summary>
        /// Counter cell set to 0 by the static constructor; as an F# ref its contents can change
        /// even though the field itself is readonly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<int> IdCounter;

        /// <summary>
        /// Outermost term of the chain: its body continues through OneLet, AssignLet and
        /// WhileLoopLet and ends in the name bound by the loop.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IMJEquiv.Canon ObjectLet;

        /// <summary>
        /// The four FreshVar fields each take one Canonical.newVar result, filled in the order One
        /// to Four during type initialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string FreshVarOne;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string FreshVarTwo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string FreshVarThree;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string FreshVarFour;

        /// <summary>
        /// Innermost term, used as the body of the while loop in WhileLoopLet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IMJEquiv.Canon SkipLet;

        /// <summary>
        /// Continuation of AssignLet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IMJEquiv.Canon WhileLoopLet;

        /// <summary>
        /// Continuation of OneLet; its bound name comes from an extra newVar call made during
        /// construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IMJEquiv.Canon AssignLet;

        /// <summary>
        /// Continuation of ObjectLet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly IMJEquiv.Canon OneLet;

        /// <summary>
        /// Not assigned by the static constructor, so it holds the int default of 0 unless other
        /// code writes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int CounterValue;

        /// <summary>
        /// Orders two terms lexicographically over their fields, returning a negative, zero or
        /// positive int. Both arguments must share the same Tag, because each branch casts obj to
        /// self's case and a mismatch throws InvalidCastException.
        /// </summary>
        internal static int CompareCanon(IMJEquiv.Canon self, IMJEquiv.Canon obj, Unit unitVar)
        {
            switch (self.Tag)
            {
                case 3:
                {
                    IMJEquiv.Canon.LetCase leftLet = (IMJEquiv.Canon.LetCase)self;
                    IMJEquiv.Canon.LetCase rightLet = (IMJEquiv.Canon.LetCase)obj;
                    // Names compare by ordinal UTF-16 code units with no culture rules, so "B"
                    // sorts before "a".
                    int item1Order = string.CompareOrdinal(leftLet.item1, rightLet.item1);
                    // A field decides only when it differs; a tie falls through to the next field,
                    // so the first unequal field sets the result.
                    if (item1Order < 0)
                        return item1Order;
                    else
                    {
                        if (item1Order > 0)
                            return item1Order;
                        else
                        {
                            IComparer comparer = LanguagePrimitives.GenericComparer;
                            // The bound expressions use their own CompareTo with F#'s generic
                            // comparer.
                            int item2Order = leftLet.item2.CompareTo(rightLet.item2, comparer);
                            if (item2Order < 0)
                                return item2Order;
                            else
                            {
                                if (item2Order > 0)
                                    return item2Order;
                                else
                                {
                                    // Only when name and bound expression both tie do the
                                    // continuation terms decide.
                                    return leftLet.item3.CompareTo(rightLet.item3, LanguagePrimitives.GenericComparer);
                                }
                            }
                        }
                    }
                }
                case 1:
                {
                    IMJEquiv.Canon.Var leftVar = (IMJEquiv.Canon.Var)self;
                    IMJEquiv.Canon.Var rightVar = (IMJEquiv.Canon.Var)obj;
                    // Example: Var "x1" against Var "x2" differs first at '1' versus '2', so the
                    // result is negative.
                    return string.CompareOrdinal(leftVar.item, rightVar.item);
                }
                case 4:
                {
                    IMJEquiv.Canon.IfCase leftIf = (IMJEquiv.Canon.IfCase)self;
                    IMJEquiv.Canon.IfCase rightIf = (IMJEquiv.Canon.IfCase)obj;
                    // Same field order as the Let branch: name, then the two remaining parts.
                    int item1Order = string.CompareOrdinal(leftIf.item1, rightIf.item1);
                    if (item1Order < 0)
                        return item1Order;
                    else
                    {
                        if (item1Order > 0)
                            return item1Order;
                        else
                        {
                            IComparer comparer = LanguagePrimitives.GenericComparer;
                            int item2Order = leftIf.item2.CompareTo(rightIf.item2, comparer);
                            if (item2Order < 0)
                                return item2Order;
                            else
                            {
                                if (item2Order > 0)
                                    return item2Order;
                                else
                                {
                                    return leftIf.item3.CompareTo(rightIf.item3, LanguagePrimitives.GenericComparer);
                                }
                            }
                        }
                    }
                }
                case 2:
                {
                    IMJEquiv.Canon.NewR leftNew = (IMJEquiv.Canon.NewR)self;
                    IMJEquiv.Canon.NewR rightNew = (IMJEquiv.Canon.NewR)obj;
                    // The optional first field uses F# structural comparison, where None sorts
                    // before any Some and two Somes compare their strings.
                    int item1Order = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, leftNew.item1, rightNew.item1);
                    if (item1Order < 0)
                        return item1Order;
                    else
                    {
                        if (item1Order > 0)
                            return item1Order;
                        else
                        {
                            // The two string fields follow in ordinal order.
                            int item2Order = string.CompareOrdinal(leftNew.item2, rightNew.item2);
                            if (item2Order < 0)
                                return item2Order;
                            else
                            {
                                if (item2Order > 0)
                                    return item2Order;
                                else
                                {
                                    int item3Order = string.CompareOrdinal(leftNew.item3, rightNew.item3);
                                    if (item3Order < 0)
                                        return item3Order;
                                    else
                                    {
                                        if (item3Order > 0)
                                            return item3Order;
                                        else
                                        {
                                            IComparer comparer = LanguagePrimitives.GenericComparer;
                                            // Only when all three earlier fields tie does item4
                                            // decide.
                                            return leftNew.item4.CompareTo(rightNew.item4, comparer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Any other tag, including 0, compares as equal without casting, so those cases
                // cannot throw here.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Runs once before the class is first used. newVar is called four times in order, then
        /// each term is built before the one that takes it as its continuation, with parts read
        /// through IMJEquiv.Canonical.
        /// </summary>
        static CanonTable()
        {
            // The counter cell is created at zero before any newVar call.
            IdCounter = new FSharpRef<int>(0);
            FreshVarOne = IMJEquiv.Canonical.newVar();
            FreshVarTwo = IMJEquiv.Canonical.newVar();
            FreshVarThree = IMJEquiv.Canonical.newVar();
            FreshVarFour = IMJEquiv.Canonical.newVar();
            // Built first: binds the fourth name to skip and returns that same name.
            SkipLet = IMJEquiv.Canon.NewLet(IMJEquiv.Canonical.FreshVarFour, IMJEquiv.CanLet.Skip, IMJEquiv.Canon.NewVar(IMJEquiv.Canonical.FreshVarFour));
            // Binds a while loop over FreshVarOne and SkipLet, then returns the bound name.
            WhileLoopLet = IMJEquiv.Canon.NewLet(IMJEquiv.Canonical.FreshVarTwo, IMJEquiv.CanLet.NewWhile(IMJEquiv.Canonical.FreshVarOne, IMJEquiv.Canonical.SkipLet), IMJEquiv.Canon.NewVar(IMJEquiv.Canonical.FreshVarTwo));
            // Gets a fresh name that nothing else refers to; only the assignment's effect on the
            // "_val" field of FreshVarOne matters.
            AssignLet = IMJEquiv.Canon.NewLet(IMJEquiv.Canonical.newVar(), IMJEquiv.CanLet.NewAssn(IMJEquiv.Canonical.FreshVarOne, "_val", IMJEquiv.Canonical.FreshVarThree), IMJEquiv.Canonical.WhileLoopLet);
            // Binds FreshVarThree to the literal 1 before the AssignLet continuation.
            OneLet = IMJEquiv.Canon.NewLet(IMJEquiv.Canonical.FreshVarThree, IMJEquiv.CanLet.NewNum(1), IMJEquiv.Canonical.AssignLet);
            // Binds FreshVarOne to a new object with field name "_VarInt" and no methods, then
            // continues with OneLet.
            ObjectLet = IMJEquiv.Canon.NewLet(IMJEquiv.Canonical.FreshVarOne, IMJEquiv.CanLet.NewNewB(IMJEquiv.Canonical.newVar(), "_VarInt", FSharpList<IMJEquiv.CanMeth>.Empty), IMJEquiv.Canonical.OneLet);
        }

        /// <summary>
        /// Adapts CanMeth.ToMethSpec to an F# function value, for example for mapping over a method
        /// list.
        /// </summary>
        [Serializable]
        internal class MethSpecConverter : FSharpFunc<IMJEquiv.CanMeth, IMJEquiv.MethSpec>
        {
            internal MethSpecConverter()
            {
            }

            public override IMJEquiv.MethSpec Invoke(IMJEquiv.CanMeth meth)
            {
                return IMJEquiv.CanMeth.ToMethSpec(meth);
            }
        }

        /// <summary>
        /// Wraps Term.NewBVar as an F# function value: given "x" it returns a bound-variable term
        /// for "x".
        /// </summary>
        [Serializable]
        internal class BoundVarFactory : FSharpFunc<string, IMJEquiv.Term>
        {
            internal BoundVarFactory()
            {
            }

            public override IMJEquiv.Term Invoke(string name)
            {
                return IMJEquiv.Term.NewBVar(name);
            }
        }

        /// <summary>
        /// Performs the same conversion as MethSpecConverter, through a separate closure class.
        /// </summary>
        [Serializable]
        internal class MethSpecMapper : FSharpFunc<IMJEquiv.CanMeth, IMJEquiv.MethSpec>
        {
            internal MethSpecMapper()
            {
            }

            public override IMJEquiv.MethSpec Invoke(IMJEquiv.CanMeth meth)
            {
                return IMJEquiv.CanMeth.ToMethSpec(meth);
            }
        }
    }
}
