using Microsoft.FSharp.Core;
using RegSat;
namespace FpdrsOrdering
{
    /// <summary>
    /// Helpers behind the ordering, hashing and equality of StackOperation values; each method
    /// branches on Tag, and Tag 0 to 5 are LFresh, GFresh, Push, Pop, Erase and PopFresh, in that
    /// order.
    /// </summary>
    internal static class FpdrsOpHelpers
    {
        /// <summary>
        /// Precondition: both arguments carry the same Tag, because obj is cast to the case type
        /// chosen from this value's Tag; a caller must compare tags first, and a mismatch throws
        /// InvalidCastException. Returns -1, 0 or 1.
        /// </summary>
        internal static int CompareOps(StackOperation @this, StackOperation obj, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                // Single-field cases order by their integer argument alone, so LFresh 3 sorts
                // before LFresh 7.
                StackOperation.LFresh coreArg = (StackOperation.LFresh)@this, coreArg2 = (StackOperation.LFresh)obj;
                int thisItem = coreArg.item, otherItem = coreArg2.item;
                if (thisItem < otherItem)
                {
                    return -1;
                }
                else
                {
                    // Explicit comparisons instead of subtraction, so extreme values cannot
                    // overflow and flip the sign: int.MinValue against 1 still yields -1.
                    return thisItem > otherItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh coreArg3 = (StackOperation.GFresh)@this, coreArg4 = (StackOperation.GFresh)obj;
                int thisItem = coreArg3.item, otherItem = coreArg4.item;
                if (thisItem < otherItem)
                {
                    return -1;
                }
                else
                {
                    return thisItem > otherItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 2)
            {
                // Two-field cases are lexicographic, item1 first and item2 only as a tie-breaker:
                // Push(1, 9) sorts before Push(2, 0), and Push(2, 3) before Push(2, 5).
                StackOperation.Push coreArg8 = (StackOperation.Push)@this, coreArg9 = (StackOperation.Push)obj;
                int thisItem = coreArg8.item1, otherItem = coreArg9.item1;
                int compareObjReturnValue;
                if (thisItem < otherItem)
                {
                    compareObjReturnValue = -1;
                }
                else
                {
                    compareObjReturnValue = thisItem > otherItem ? 1 : 0;
                }
                int r = compareObjReturnValue;
                if (r < 0)
                {
                    return r;
                }
                else
                {
                    if (r > 0)
                    {
                        return r;
                    }
                    else
                    {
                        int thisItem2 = coreArg8.item2, otherItem2 = coreArg9.item2;
                        if (thisItem2 < otherItem2)
                        {
                            return -1;
                        }
                        else
                        {
                            return thisItem2 > otherItem2 ? 1 : 0;
                        }
                    }
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop coreArg10 = (StackOperation.Pop)@this, coreArg11 = (StackOperation.Pop)obj;
                int thisItem = coreArg10.item1, otherItem = coreArg11.item1;
                int compareObjReturnValue;
                if (thisItem < otherItem)
                {
                    compareObjReturnValue = -1;
                }
                else
                {
                    compareObjReturnValue = thisItem > otherItem ? 1 : 0;
                }
                int r = compareObjReturnValue;
                if (r < 0)
                {
                    return r;
                }
                else
                {
                    if (r > 0)
                    {
                        return r;
                    }
                    else
                    {
                        int thisItem2 = coreArg10.item2, otherItem2 = coreArg11.item2;
                        if (thisItem2 < otherItem2)
                        {
                            return -1;
                        }
                        else
                        {
                            return thisItem2 > otherItem2 ? 1 : 0;
                        }
                    }
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase coreArg14 = (StackOperation.Erase)@this, coreArg15 = (StackOperation.Erase)obj;
                int thisItem = coreArg14.item, otherItem = coreArg15.item;
                if (thisItem < otherItem)
                {
                    return -1;
                }
                else
                {
                    return thisItem > otherItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh coreArg16 = (StackOperation.PopFresh)@this, coreArg17 = (StackOperation.PopFresh)obj;
                int thisItem = coreArg16.item, otherItem = coreArg17.item;
                if (thisItem < otherItem)
                {
                    return -1;
                }
                else
                {
                    return thisItem > otherItem ? 1 : 0;
                }
            }
            else
            {
                // Any Tag outside 0 to 5 compares equal, consistent with EqualsOp returning true
                // and HashOp returning the constant 6.
                return 0;
            }
        }
        /// <summary>
        /// Gives the same result as CompareOps for the same pair and carries the same precondition
        /// that both tags match; keeping the two in step matters because sorting may use either.
        /// </summary>
        internal static int CompareOpsSwapped(StackOperation @this, StackOperation objCast, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh left = (StackOperation.LFresh)@this, right = (StackOperation.LFresh)objCast;
                int leftItem = left.item, rightItem = right.item;
                if (leftItem < rightItem)
                {
                    return -1;
                }
                else
                {
                    return leftItem > rightItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh left = (StackOperation.GFresh)@this, right = (StackOperation.GFresh)objCast;
                int leftItem = left.item, rightItem = right.item;
                if (leftItem < rightItem)
                {
                    return -1;
                }
                else
                {
                    return leftItem > rightItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push left = (StackOperation.Push)@this, right = (StackOperation.Push)objCast;
                int leftFirst = left.item1, rightFirst = right.item1;
                int firstResult;
                if (leftFirst < rightFirst)
                {
                    firstResult = -1;
                }
                else
                {
                    firstResult = leftFirst > rightFirst ? 1 : 0;
                }
                // Only a tie on item1 reaches item2, which keeps the order total for two-field
                // cases.
                if (firstResult != 0)
                {
                    return firstResult;
                }
                else
                {
                    int leftSecond = left.item2, rightSecond = right.item2;
                    if (leftSecond < rightSecond)
                    {
                        return -1;
                    }
                    else
                    {
                        return leftSecond > rightSecond ? 1 : 0;
                    }
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop left = (StackOperation.Pop)@this, right = (StackOperation.Pop)objCast;
                int leftFirst = left.item1, rightFirst = right.item1;
                int firstResult;
                if (leftFirst < rightFirst)
                {
                    firstResult = -1;
                }
                else
                {
                    firstResult = leftFirst > rightFirst ? 1 : 0;
                }
                if (firstResult != 0)
                {
                    return firstResult;
                }
                else
                {
                    int leftSecond = left.item2, rightSecond = right.item2;
                    if (leftSecond < rightSecond)
                    {
                        return -1;
                    }
                    else
                    {
                        return leftSecond > rightSecond ? 1 : 0;
                    }
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase left = (StackOperation.Erase)@this, right = (StackOperation.Erase)objCast;
                int leftItem = left.item, rightItem = right.item;
                if (leftItem < rightItem)
                {
                    return -1;
                }
                else
                {
                    return leftItem > rightItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh left = (StackOperation.PopFresh)@this, right = (StackOperation.PopFresh)objCast;
                int leftItem = left.item, rightItem = right.item;
                if (leftItem < rightItem)
                {
                    return -1;
                }
                else
                {
                    return leftItem > rightItem ? 1 : 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// The hash starts from the Tag, so equal arguments under different cases usually hash
        /// apart; LFresh 5 and Erase 5 start from 0 and 4. Equal values always hash equally, since
        /// only Tag and the fields used by EqualsOp feed in.
        /// </summary>
        internal static int HashOp(StackOperation @this, Unit unitVar)
        {
            // All arithmetic wraps silently in the default unchecked context, so large arguments
            // never throw here.
            int a = 0;
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh coreArg = (StackOperation.LFresh)@this;
                (a) = 0;
                (a) = -1640531527 + ((coreArg.item + ((a << 6) + (a >> 2))));
                return a;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh coreArg3 = (StackOperation.GFresh)@this;
                (a) = 1;
                (a) = -1640531527 + ((coreArg3.item + ((a << 6) + (a >> 2))));
                return a;
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push coreArg7 = (StackOperation.Push)@this;
                (a) = 2;
                (a) = -1640531527 + ((coreArg7.item2 + ((a << 6) + (a >> 2))));
                (a) = -1640531527 + ((coreArg7.item1 + ((a << 6) + (a >> 2))));
                return a;
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop coreArg9 = (StackOperation.Pop)@this;
                (a) = 3;
                (a) = -1640531527 + ((coreArg9.item2 + ((a << 6) + (a >> 2))));
                (a) = -1640531527 + ((coreArg9.item1 + ((a << 6) + (a >> 2))));
                return a;
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase coreArg11 = (StackOperation.Erase)@this;
                (a) = 4;
                (a) = -1640531527 + ((coreArg11.item + ((a << 6) + (a >> 2))));
                return a;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh coreArg13 = (StackOperation.PopFresh)@this;
                (a) = 5;
                (a) = -1640531527 + ((coreArg13.item + ((a << 6) + (a >> 2))));
                return a;
            }
            else
            {
                (a) = 6;
                return a;
            }
        }
        /// <summary>
        /// Same precondition as CompareOps: that must have the same Tag as this value or the cast
        /// throws. True exactly when CompareOps would return 0.
        /// </summary>
        internal static bool EqualsOp(StackOperation @this, StackOperation that, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh coreArg = (StackOperation.LFresh)@this, coreArg2 = (StackOperation.LFresh)that;
                return coreArg.item == coreArg2.item;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh coreArg3 = (StackOperation.GFresh)@this, coreArg4 = (StackOperation.GFresh)that;
                return coreArg3.item == coreArg4.item;
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push coreArg7 = (StackOperation.Push)@this, coreArg8 = (StackOperation.Push)that;
                // Both fields must match; the second is checked only when the first agrees.
                if (coreArg7.item1 == coreArg8.item1)
                {
                    return coreArg7.item2 == coreArg8.item2 ? true : false;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop coreArg9 = (StackOperation.Pop)@this, coreArg10 = (StackOperation.Pop)that;
                if (coreArg9.item1 == coreArg10.item1)
                {
                    return coreArg9.item2 == coreArg10.item2 ? true : false;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase coreArg11 = (StackOperation.Erase)@this, coreArg12 = (StackOperation.Erase)that;
                return coreArg11.item == coreArg12.item;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh coreArg13 = (StackOperation.PopFresh)@this, coreArg14 = (StackOperation.PopFresh)that;
                return coreArg13.item == coreArg14.item;
            }
            else
            {
                // Tags beyond 5 carry no fields here, so any two such values count as equal.
                return true;
            }
        }
        /// <summary>
        /// Same logic and same precondition as EqualsOp; the two must stay identical, or a value
        /// could equal another through one path and not the other.
        /// </summary>
        internal static bool EqualsOpObj(StackOperation @this, StackOperation obj, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh coreArg = (StackOperation.LFresh)@this, coreArg2 = (StackOperation.LFresh)obj;
                return coreArg.item == coreArg2.item;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh coreArg3 = (StackOperation.GFresh)@this, coreArg4 = (StackOperation.GFresh)obj;
                return coreArg3.item == coreArg4.item;
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push coreArg7 = (StackOperation.Push)@this, coreArg8 = (StackOperation.Push)obj;
                if (coreArg7.item1 == coreArg8.item1)
                {
                    return coreArg7.item2 == coreArg8.item2 ? true : false;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop coreArg9 = (StackOperation.Pop)@this, coreArg10 = (StackOperation.Pop)obj;
                if (coreArg9.item1 == coreArg10.item1)
                {
                    return coreArg9.item2 == coreArg10.item2 ? true : false;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase coreArg11 = (StackOperation.Erase)@this, coreArg12 = (StackOperation.Erase)obj;
                return coreArg11.item == coreArg12.item;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh coreArg13 = (StackOperation.PopFresh)@this, coreArg14 = (StackOperation.PopFresh)obj;
                return coreArg13.item == coreArg14.item;
            }
            else
            {
                return true;
            }
        }
    }
}
