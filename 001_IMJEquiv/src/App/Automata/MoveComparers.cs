/*
 * Supplies ordering, hashing and comparer-based equality for Move values. CompareMoves and
 * CompareMovesWith order two moves of the same case field by field: item1, then item2 ordinally,
 * then item3, stopping at the first nonzero result. They differ only in whether nested values use
 * F#'s generic comparer or one supplied by the caller. GetMoveHashCode seeds with the case tag and
 * folds in the same fields MovesEqualWith compares. The comparison and equality methods cast obj
 * to @this's case without checking its tag, so both moves must be the same case.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace App.Automata
{
internal static partial class MoveComparers
{
/// <summary>
/// Example: Call(1, "a", xs) against Call(2, "a", ys) gives 1.CompareTo(2), which is negative, so
/// the result is negative and neither the names nor the lists are read.
/// </summary>
internal static int CompareMoves(IMJEquiv.Move @this, IMJEquiv.Move obj, Microsoft.FSharp.Core.Unit unitVar)
{
    // F#'s structural comparer, handed to the nested Val and list comparisons.
    IComparer comparer = LanguagePrimitives.GenericComparer;
    switch (@this.Tag)
    {
        case 0:
        {
            IMJEquiv.Move.ValM thisValue = (IMJEquiv.Move.ValM)@this;
            IMJEquiv.Move.ValM objValue = (IMJEquiv.Move.ValM)obj;
            return thisValue.item.CompareTo(objValue.item, comparer);
        }
        case 1:
        {
            IMJEquiv.Move.Call thisCall = (IMJEquiv.Move.Call)@this;
            IMJEquiv.Move.Call objCall = (IMJEquiv.Move.Call)obj;
            int result = thisCall.item1.CompareTo(objCall.item1);
            if (result != 0)
            {
                return result;
            }
            // CompareOrdinal compares UTF-16 code units without regard to culture, and a null name
            // sorts before any non-null one.
            result = string.CompareOrdinal(thisCall.item2, objCall.item2);
            if (result != 0)
            {
                return result;
            }
            // The list is compared only when item1 and the name both tie.
            return thisCall.item3.CompareTo(objCall.item3, comparer);
        }
        case 2:
        {
            IMJEquiv.Move.RetMove thisRet = (IMJEquiv.Move.RetMove)@this;
            IMJEquiv.Move.RetMove objRet = (IMJEquiv.Move.RetMove)obj;
            int result = thisRet.item1.CompareTo(objRet.item1);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(thisRet.item2, objRet.item2);
            if (result != 0)
            {
                return result;
            }
            return thisRet.item3.CompareTo(objRet.item3, comparer);
        }
        // Cases without fields always compare as equal, so any tag outside 0 to 2 gives 0.
        default:
        {
            return 0;
        }
    }
}

/// <summary>
/// Same ordering as CompareMoves, but comp is passed down to the Val and list comparisons, so the
/// caller decides how those nested fields are ordered.
/// </summary>
internal static int CompareMovesWith(IComparer comp, IMJEquiv.Move @this, IMJEquiv.Move obj, Microsoft.FSharp.Core.Unit unitVar)
{
    switch (@this.Tag)
    {
        case 0:
        {
            IMJEquiv.Move.ValM thisValue = (IMJEquiv.Move.ValM)@this;
            IMJEquiv.Move.ValM objValue = (IMJEquiv.Move.ValM)obj;
            // Like case 0 of CompareMoves, except that the comparer comes from the caller.
            return thisValue.item.CompareTo(objValue.item, comp);
        }
        case 1:
        {
            IMJEquiv.Move.Call thisCall = (IMJEquiv.Move.Call)@this;
            IMJEquiv.Move.Call objCall = (IMJEquiv.Move.Call)obj;
            int result = thisCall.item1.CompareTo(objCall.item1);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(thisCall.item2, objCall.item2);
            if (result != 0)
            {
                return result;
            }
            return thisCall.item3.CompareTo(objCall.item3, comp);
        }
        case 2:
        {
            IMJEquiv.Move.RetMove thisRet = (IMJEquiv.Move.RetMove)@this;
            IMJEquiv.Move.RetMove objRet = (IMJEquiv.Move.RetMove)obj;
            int result = thisRet.item1.CompareTo(objRet.item1);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(thisRet.item2, objRet.item2);
            if (result != 0)
            {
                return result;
            }
            return thisRet.item3.CompareTo(objRet.item3, comp);
        }
        default:
        {
            return 0;
        }
    }
}

/// <summary>
/// Hashes a move from its tag and fields, passing comp to the nested Val and list hashes. Seeding
/// with the tag means a Call and a RetMove with identical fields already differ after the first
/// step.
/// </summary>
internal static int GetMoveHashCode(IEqualityComparer comp, IMJEquiv.Move @this, Microsoft.FSharp.Core.Unit unitVar)
{
    int hash = 0;
    switch (@this.Tag)
    {
        case 1:
        {
            IMJEquiv.Move.Call call = (IMJEquiv.Move.Call)@this;
            // Seed 1: the first step adds (1 << 6) + (1 >> 2) = 64 + 0 = 64 to item3's hash and
            // the constant.
            hash = 1;
            // Each step folds in one field as hash = 0x9E3779B9 + (field + (hash << 6) + (hash >> 2)).
            // The constant is -1640531527 read as a signed int. The sum may overflow and wrap, since
            // C# is unchecked by default. The fields go in from last to first: item3, then the
            // name, then item1.
            hash = -1640531527 + (call.item3.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string name = call.item2;
            // A null name hashes as 0. This agrees with string.Equals, which treats two nulls as
            // equal.
            int nameHash = name != null ? name.GetHashCode() : 0;
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (call.item1 + ((hash << 6) + (hash >> 2)));
            break;
        }
        case 2:
        {
            IMJEquiv.Move.RetMove ret = (IMJEquiv.Move.RetMove)@this;
            // Seed 2: the first step adds (2 << 6) + (2 >> 2) = 128 + 0 = 128, so it starts apart
            // from a Call with the same fields.
            hash = 2;
            hash = -1640531527 + (ret.item3.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string name = ret.item2;
            int nameHash = name != null ? name.GetHashCode() : 0;
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (ret.item1 + ((hash << 6) + (hash >> 2)));
            break;
        }
        // Case 3 carries no fields, so its hash is just its tag.
        case 3:
        {
            hash = 3;
            break;
        }
        // ValM, tag 0, arrives here. Its seed is 0, so the first step adds only the constant to
        // item's hash.
        default:
        {
            IMJEquiv.Move.ValM value = (IMJEquiv.Move.ValM)@this;
            hash = 0;
            hash = -1640531527 + (value.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            break;
        }
    }
    return hash;
}

/// <summary>
/// Checks equality with a comparer supplied by the caller for nested fields. Unlike MovesEqual it
/// checks neither for null nor for matching tags, so callers must make sure both moves are non-null
/// and of the same case.
/// </summary>
internal static bool MovesEqualWith(IMJEquiv.Move @this, IMJEquiv.Move that, IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
{
    switch (@this.Tag)
    {
        case 0:
        {
            IMJEquiv.Move.ValM thisValue = (IMJEquiv.Move.ValM)@this;
            IMJEquiv.Move.ValM thatValue = (IMJEquiv.Move.ValM)that;
            return thisValue.item.Equals(thatValue.item, comp);
        }
        case 1:
        {
            IMJEquiv.Move.Call thisCall = (IMJEquiv.Move.Call)@this;
            IMJEquiv.Move.Call thatCall = (IMJEquiv.Move.Call)that;
            if (thisCall.item1 == thatCall.item1 && string.Equals(thisCall.item2, thatCall.item2))
            {
                return thisCall.item3.Equals(thatCall.item3, comp);
            }
            return false;
        }
        case 2:
        {
            IMJEquiv.Move.RetMove thisRet = (IMJEquiv.Move.RetMove)@this;
            IMJEquiv.Move.RetMove thatRet = (IMJEquiv.Move.RetMove)that;
            if (thisRet.item1 == thatRet.item1 && string.Equals(thisRet.item2, thatRet.item2))
            {
                return thisRet.item3.Equals(thatRet.item3, comp);
            }
            return false;
        }
        // Cases without fields are equal once both moves share the case.
        default:
        {
            return true;
        }
    }
}
}
}
