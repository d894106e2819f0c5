/*
 * Supplies ordering, hashing and equality for the six cases of `StackOperation`, told apart by
 * `Tag` values 0 to 5. Every method reads the case from `@this` alone, casts both operands to that
 * case, and works field by field on its int items. Single-item cases compare one `item`. The
 * two-item cases (`Push` and `Pop`) compare `item1` first and then `item2`. The two comparers
 * return the same results for all inputs, as do the two equality methods, and equal operations
 * always get equal hashes.
 */
using Microsoft.FSharp.Core;
using RegSat;
namespace FpdrsOrdering
{
    /// <summary>
    /// Holds no state, so its methods may be called in any order and from any thread.
    /// </summary>
    internal static class FpdrsOpHelpers
    {
        internal static int CompareOps(StackOperation @this, StackOperation obj, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                // Tag 0 is `LFresh`, and each branch below casts both sides to the case type named
                // by its tag.
                StackOperation.LFresh left = (StackOperation.LFresh)@this, right = (StackOperation.LFresh)obj;
                int thisItem = left.item, otherItem = right.item;
                // Uses explicit less-than and greater-than tests rather than subtraction, so
                // extreme values such as `int.MinValue` against 1 still give the right sign.
                if (thisItem < otherItem)
                {
                    return -1;
                }
                else
                {
                    return thisItem > otherItem ? 1 : 0;
                }
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh left = (StackOperation.GFresh)@this, right = (StackOperation.GFresh)obj;
                int thisItem = left.item, otherItem = right.item;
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
                // For the two-item cases, `item1` is the major key. For example, Push(1,9) sorts
                // before Push(2,0) even though 9 is greater than 0.
                StackOperation.Push left = (StackOperation.Push)@this, right = (StackOperation.Push)obj;
                int thisItem = left.item1, otherItem = right.item1;
                int r;
                if (thisItem < otherItem)
                {
                    r = -1;
                }
                else
                {
                    r = thisItem > otherItem ? 1 : 0;
                }
                // Any nonzero result from `item1` decides the order, and `item2` is read only when
                // the first items tie.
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
                        // Tie-break on the second item. Push(3,4) against Push(3,7) reaches this
                        // point with r = 0 and returns -1.
                        int thisItem2 = left.item2, otherItem2 = right.item2;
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
                // Pop follows exactly the same two-key order as `Push`, with `item1` first and
                // `item2` second.
                StackOperation.Pop left = (StackOperation.Pop)@this, right = (StackOperation.Pop)obj;
                int thisItem = left.item1, otherItem = right.item1;
                int r;
                if (thisItem < otherItem)
                {
                    r = -1;
                }
                else
                {
                    r = thisItem > otherItem ? 1 : 0;
                }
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
                        int thisItem2 = left.item2, otherItem2 = right.item2;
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
                // `Erase` and `PopFresh` each hold a single int and order the same way as the
                // fresh cases.
                StackOperation.Erase left = (StackOperation.Erase)@this, right = (StackOperation.Erase)obj;
                int thisItem = left.item, otherItem = right.item;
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
                StackOperation.PopFresh left = (StackOperation.PopFresh)@this, right = (StackOperation.PopFresh)obj;
                int thisItem = left.item, otherItem = right.item;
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
                // A tag outside 0 to 5 reaches this point and counts as equal, with no fields
                // read.
                return 0;
            }
        }
        /// <summary>
        /// Gives the same answer as `CompareOps` for every case and carries the same precondition
        /// that both operands share a case. It differs only in the name of its second parameter and
        /// its local names.
        /// </summary>
        internal static int CompareOpsStructural(StackOperation @this, StackOperation other, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh left = (StackOperation.LFresh)@this, right = (StackOperation.LFresh)other;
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
                StackOperation.GFresh left = (StackOperation.GFresh)@this, right = (StackOperation.GFresh)other;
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
                StackOperation.Push left = (StackOperation.Push)@this, right = (StackOperation.Push)other;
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
                // Returns at once on any nonzero `item1` result. This matches the separate
                // below-zero and above-zero tests in `CompareOps`.
                if (firstResult != 0)
                {
                    return firstResult;
                }
                else
                {
                    // The second items decide only when the first items are equal, giving a
                    // lexicographic order on (`item1`, `item2`).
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
                StackOperation.Pop left = (StackOperation.Pop)@this, right = (StackOperation.Pop)other;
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
                StackOperation.Erase left = (StackOperation.Erase)@this, right = (StackOperation.Erase)other;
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
                StackOperation.PopFresh left = (StackOperation.PopFresh)@this, right = (StackOperation.PopFresh)other;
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
                // The same fallback as in `CompareOps`: unknown tags compare as equal.
                return 0;
            }
        }
        /// <summary>
        /// Seeds the hash with the tag, so identical items in different cases usually hash apart.
        /// It then folds each item in as the constant plus the item plus (hash shifted left 6 plus
        /// hash shifted right 2). Only the tag and the items feed in, so operations that `EqualsOp`
        /// finds equal always share a hash.
        /// </summary>
        internal static int HashOp(StackOperation @this, Unit unitVar)
        {
            int hash = 0;
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh op = (StackOperation.LFresh)@this;
                hash = 0;
                // Worked example: LFresh with item 5 starts from hash 0, so both shifts give 0 and
                // the result is -1640531527 + 5 = -1640531522.
                hash = -1640531527 + ((op.item + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh op = (StackOperation.GFresh)@this;
                // With seed 1, the left shift adds 64 and the right shift adds 0. GFresh with item
                // 5 therefore hashes to -1640531527 + 5 + 64 = -1640531458, unlike the LFresh
                // example.
                hash = 1;
                hash = -1640531527 + ((op.item + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push op = (StackOperation.Push)@this;
                hash = 2;
                // Folds `item2` in first. Push(3,4) gives -1640531527 + 4 + 128 = -1640531395
                // here, because 2 shifted left by 6 is 128.
                hash = -1640531527 + ((op.item2 + ((hash << 6) + (hash >> 2))));
                // Then folds in `item1` on top of that negative value. The right shift is
                // arithmetic, so it keeps the sign, and in the default unchecked context the sum
                // wraps instead of throwing. The mixing depends on order, so Push(3,4) and
                // Push(4,3) generally hash differently.
                hash = -1640531527 + ((op.item1 + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop op = (StackOperation.Pop)@this;
                hash = 3;
                // Pop uses the same two-step fold as `Push`, but seed 3 keeps the results apart
                // from `Push` with the same items.
                hash = -1640531527 + ((op.item2 + ((hash << 6) + (hash >> 2))));
                hash = -1640531527 + ((op.item1 + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase op = (StackOperation.Erase)@this;
                hash = 4;
                hash = -1640531527 + ((op.item + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh op = (StackOperation.PopFresh)@this;
                hash = 5;
                hash = -1640531527 + ((op.item + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            else
            {
                // Tags outside 0 to 5 all share the fixed hash 6. This agrees with the equality
                // methods, which treat such operations as equal.
                hash = 6;
                return hash;
            }
        }
        internal static bool EqualsOp(StackOperation @this, StackOperation that, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh left = (StackOperation.LFresh)@this, right = (StackOperation.LFresh)that;
                return left.item == right.item;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh left = (StackOperation.GFresh)@this, right = (StackOperation.GFresh)that;
                return left.item == right.item;
            }
            else if ((@this).Tag == 2)
            {
                StackOperation.Push left = (StackOperation.Push)@this, right = (StackOperation.Push)that;
                // Both items must match. The `item2` test runs only when the first items already
                // agree.
                if (left.item1 == right.item1)
                {
                    return left.item2 == right.item2;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop left = (StackOperation.Pop)@this, right = (StackOperation.Pop)that;
                if (left.item1 == right.item1)
                {
                    return left.item2 == right.item2;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase left = (StackOperation.Erase)@this, right = (StackOperation.Erase)that;
                return left.item == right.item;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh left = (StackOperation.PopFresh)@this, right = (StackOperation.PopFresh)that;
                return left.item == right.item;
            }
            else
            {
                // Unknown tags count as equal, which matches the 0 from both comparers and the
                // shared hash of 6.
                return true;
            }
        }
        /// <summary>
        /// Gives the same answer as `EqualsOp` in every case, under the same rule that both
        /// arguments share a case. Its `obj` parameter is typed as `StackOperation`, so no type
        /// test is made before the cast.
        /// </summary>
        internal static bool EqualsOpObj(StackOperation @this, StackOperation obj, Unit unitVar)
        {
            if ((@this).Tag == 0)
            {
                StackOperation.LFresh left = (StackOperation.LFresh)@this, right = (StackOperation.LFresh)obj;
                return left.item == right.item;
            }
            else if ((@this).Tag == 1)
            {
                StackOperation.GFresh left = (StackOperation.GFresh)@this, right = (StackOperation.GFresh)obj;
                return left.item == right.item;
            }
            else if ((@this).Tag == 2)
            {
                // Like `EqualsOp`, it short-circuits to false on a differing `item1` before
                // reading `item2`.
                StackOperation.Push left = (StackOperation.Push)@this, right = (StackOperation.Push)obj;
                if (left.item1 == right.item1)
                {
                    return left.item2 == right.item2;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 3)
            {
                StackOperation.Pop left = (StackOperation.Pop)@this, right = (StackOperation.Pop)obj;
                if (left.item1 == right.item1)
                {
                    return left.item2 == right.item2;
                }
                else
                {
                    return false;
                }
            }
            else if ((@this).Tag == 4)
            {
                StackOperation.Erase left = (StackOperation.Erase)@this, right = (StackOperation.Erase)obj;
                return left.item == right.item;
            }
            else if ((@this).Tag == 5)
            {
                StackOperation.PopFresh left = (StackOperation.PopFresh)@this, right = (StackOperation.PopFresh)obj;
                return left.item == right.item;
            }
            else
            {
                // Unknown tags count as equal here too, so the two equality methods never
                // disagree.
                return true;
            }
        }
    }
}
