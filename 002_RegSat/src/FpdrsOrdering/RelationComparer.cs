/*
 * Orders two register relations lexicographically: both must be the same case, Eq or NEq, and they
 * are compared by first index, then by second index, giving -1, 0 or 1. Both methods hold
 * identical logic, each branching once on the case of thisRel and casting objRel to match it.
 */
namespace FpdrsOrdering
{
    internal static class RelationComparer
    {
        /// <summary>
        /// Both arguments must be non-null and of the same case, because objRel is cast to
        /// thisRel's case and a mismatch throws InvalidCastException. For example, Eq(2,5) against
        /// Eq(2,7) ties on 2 and then returns -1 because 5 &lt; 7.
        /// </summary>
        internal static int CompareRelations(RegSat.RegRel thisRel, RegSat.RegRel objRel, Microsoft.FSharp.Core.Unit unitVar)
        {
            int firstCompare;

            // A relation that is not Eq falls through to the NEq branch, where any other case
            // would fail the cast.
            if (thisRel is RegSat.RegRel.Eq)
            {
                var thisEq = (RegSat.RegRel.Eq)thisRel;

                var objEq = (RegSat.RegRel.Eq)objRel;

                int thisEqFirst = thisEq.item1;

                var objEqFirst = objEq.item1;

                if (thisEqFirst < objEqFirst)
                {
                    firstCompare = -1;
                }
                else
                {
                    firstCompare = thisEqFirst > objEqFirst ? 1 : 0;
                }

                // The second index is read only when the first indices tie, which is what makes
                // the order lexicographic.
                if (firstCompare < 0)
                {
                    return firstCompare;
                }
                else if (firstCompare > 0)
                {
                    return firstCompare;
                }
                else
                {
                    int thisEqSecond = thisEq.item2;

                    var objEqSecond = objEq.item2;

                    if (thisEqSecond < objEqSecond)
                    {
                        return -1;
                    }

                    return thisEqSecond > objEqSecond ? 1 : 0;
                }
            }

            // Reached only when thisRel is not Eq; the same first-then-second comparison is
            // applied to the NEq fields.
            var thisNeq = (RegSat.RegRel.NEq)thisRel;

            var objNeq = (RegSat.RegRel.NEq)objRel;

            int thisNeqFirst = thisNeq.item1;

            var objNeqFirst = objNeq.item1;

            if (thisNeqFirst < objNeqFirst)
            {
                firstCompare = -1;
            }
            else
            {
                firstCompare = thisNeqFirst > objNeqFirst ? 1 : 0;
            }

            if (firstCompare < 0)
            {
                return firstCompare;
            }
            else if (firstCompare > 0)
            {
                return firstCompare;
            }
            else
            {
                int thisNeqSecond = thisNeq.item2;

                var objNeqSecond = objNeq.item2;

                if (thisNeqSecond < objNeqSecond)
                {
                    return -1;
                }

                return thisNeqSecond > objNeqSecond ? 1 : 0;
            }
        }

        /// <summary>
        /// Applies exactly the same ordering as CompareRelations, with the same same-case
        /// precondition and the same -1, 0 or 1 results. For example, NEq(3,1) against NEq(1,4)
        /// returns 1 from the first indices alone.
        /// </summary>
        internal static int CompareRelationPairs(RegSat.RegRel thisRel, RegSat.RegRel objRel, Microsoft.FSharp.Core.Unit unitVar)
        {
            int firstCompare;

            if (thisRel is RegSat.RegRel.Eq)
            {
                var thisEq = (RegSat.RegRel.Eq)thisRel;

                var objEq = (RegSat.RegRel.Eq)objRel;

                int thisEqFirst = thisEq.item1;

                var objEqFirst = objEq.item1;

                if (thisEqFirst < objEqFirst)
                {
                    firstCompare = -1;
                }
                else
                {
                    firstCompare = thisEqFirst > objEqFirst ? 1 : 0;
                }

                if (firstCompare < 0)
                {
                    return firstCompare;
                }
                else if (firstCompare > 0)
                {
                    return firstCompare;
                }
                else
                {
                    int thisEqSecond = thisEq.item2;

                    var objEqSecond = objEq.item2;

                    if (thisEqSecond < objEqSecond)
                    {
                        return -1;
                    }

                    return thisEqSecond > objEqSecond ? 1 : 0;
                }
            }

            // As in CompareRelations, a thisRel that is not Eq lands here, and objRel must then
            // also be NEq.
            var thisNeq = (RegSat.RegRel.NEq)thisRel;

            var objNeq = (RegSat.RegRel.NEq)objRel;

            int thisNeqFirst = thisNeq.item1;

            var objNeqFirst = objNeq.item1;

            if (thisNeqFirst < objNeqFirst)
            {
                firstCompare = -1;
            }
            else
            {
                firstCompare = thisNeqFirst > objNeqFirst ? 1 : 0;
            }

            if (firstCompare < 0)
            {
                return firstCompare;
            }
            else if (firstCompare > 0)
            {
                return firstCompare;
            }
            else
            {
                int thisNeqSecond = thisNeq.item2;

                var objNeqSecond = objNeq.item2;

                if (thisNeqSecond < objNeqSecond)
                {
                    return -1;
                }

                return thisNeqSecond > objNeqSecond ? 1 : 0;
            }
        }
    }
}
