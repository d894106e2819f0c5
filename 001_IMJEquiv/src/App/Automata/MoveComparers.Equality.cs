/*
 * Decides whether two Move values are equal, first by tag and then field by field. A null second
 * move or differing tags give false. ValM compares its one item, while Call and RetMove compare
 * item1 with ==, then item2 with ordinal string equality, then item3.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace App.Automata
{
internal static partial class MoveComparers
{
internal static bool MovesEqual(IMJEquiv.Move @this, IMJEquiv.Move obj, Microsoft.FSharp.Core.Unit unitVar)
{
    // Only obj is checked: @this is dereferenced right away, so callers must pass a non-null move.
    if (obj == null)
    {
        return false;
    }
    if (@this._tag != obj._tag)
    {
        return false;
    }
    switch (@this.Tag)
    {
        case 0:
        {
            IMJEquiv.Move.ValM thisValue = (IMJEquiv.Move.ValM)@this;
            IMJEquiv.Move.ValM objValue = (IMJEquiv.Move.ValM)obj;
            return thisValue.item.Equals(objValue.item);
        }
        case 1:
        {
            IMJEquiv.Move.Call thisCall = (IMJEquiv.Move.Call)@this;
            IMJEquiv.Move.Call objCall = (IMJEquiv.Move.Call)obj;
            if (thisCall.item1 == objCall.item1 && string.Equals(thisCall.item2, objCall.item2))
            {
                // item3 of a Call is an F# list of Val, compared with F# structural equality
                // element by element.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<IMJEquiv.Val>>(thisCall.item3, objCall.item3);
            }
            return false;
        }
        case 2:
        {
            IMJEquiv.Move.RetMove thisRet = (IMJEquiv.Move.RetMove)@this;
            IMJEquiv.Move.RetMove objRet = (IMJEquiv.Move.RetMove)obj;
            if (thisRet.item1 == objRet.item1 && string.Equals(thisRet.item2, objRet.item2))
            {
                return thisRet.item3.Equals(objRet.item3);
            }
            return false;
        }
        // Tags with no fields have nothing left to compare once the tags match, so they count as
        // equal.
        default:
        {
            return true;
        }
    }
}
}
}
