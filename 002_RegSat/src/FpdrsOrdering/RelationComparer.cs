namespace FpdrsOrdering
{
    /// <summary>
    /// Orders relations by first register, then by second; both arguments must be the same case, or
    /// the cast throws.
    /// </summary>
    internal static class RelationComparer
    {
        internal static int CompareRelations(RegSat.RegRel thisRel, RegSat.RegRel objRel, Microsoft.FSharp.Core.Unit unitVar)
        {
            int a;

            // Only thisRel's case is checked; objRel is cast to that case without a test.
            if (thisRel is RegSat.RegRel.Eq)
            {
                var thisEq = (RegSat.RegRel.Eq)thisRel;

                var objEq = (RegSat.RegRel.Eq)objRel;

                int i = thisEq.item1;

                var i_1 = objEq.item1;

                int patternInputTemp;

                // Three-way compare written out, giving -1, 0 or 1; plain subtraction could
                // overflow.
                if (i < i_1)
                {
                    patternInputTemp = -1;
                }
                else
                {
                    patternInputTemp = i > i_1 ? 1 : 0;
                }

                a = patternInputTemp;

                if (a < 0)
                {
                    return a;
                }
                else if (a > 0)
                {
                    return a;
                }
                else
                {
                    int i1 = thisEq.item2;

                    var i1_1 = objEq.item2;

                    if (i1 < i1_1)
                    {
                        return -1;
                    }

                    return i1 > i1_1 ? 1 : 0;
                }
            }

            // Same two-key order as the Eq branch, applied to NEq relations.
            var thisNeq = (RegSat.RegRel.NEq)thisRel;

            var objNeq = (RegSat.RegRel.NEq)objRel;

            int i_2 = thisNeq.item1;

            var i1_1_1 = objNeq.item1;

            int patternInputTemp_1;

            if (i_2 < i1_1_1)
            {
                patternInputTemp_1 = -1;
            }
            else
            {
                patternInputTemp_1 = i_2 > i1_1_1 ? 1 : 0;
            }

            a = patternInputTemp_1;

            if (a < 0)
            {
                return a;
            }
            else if (a > 0)
            {
                return a;
            }
            else
            {
                int i1_2 = thisNeq.item2;

                var i1_1_2 = objNeq.item2;

                if (i1_2 < i1_1_2)
                {
                    return -1;
                }

                return i1_2 > i1_1_2 ? 1 : 0;
            }
        }

        /// <summary>
        /// Same body as CompareRelations, so both give the same order for any pair of relations.
        /// </summary>
        internal static int CompareRelationPairs(RegSat.RegRel thisRel, RegSat.RegRel objCast, Microsoft.FSharp.Core.Unit unitVar)
        {
            int a;

            if (thisRel is RegSat.RegRel.Eq)
            {
                var thisEq = (RegSat.RegRel.Eq)thisRel;

                // Casts without a type test; an Eq paired with an NEq throws InvalidCastException.
                var objEq = (RegSat.RegRel.Eq)objCast;

                int i = thisEq.item1;

                var i_1 = objEq.item1;

                int patternInputTemp;

                if (i < i_1)
                {
                    patternInputTemp = -1;
                }
                else
                {
                    patternInputTemp = i > i_1 ? 1 : 0;
                }

                a = patternInputTemp;

                if (a < 0)
                {
                    return a;
                }
                else if (a > 0)
                {
                    return a;
                }
                else
                {
                    int i1 = thisEq.item2;

                    var i1_1 = objEq.item2;

                    if (i1 < i1_1)
                    {
                        return -1;
                    }

                    return i1 > i1_1 ? 1 : 0;
                }
            }

            // Reached only when thisRel is not Eq, so it is treated as NEq.
            var thisNeq = (RegSat.RegRel.NEq)thisRel;

            var objNeq = (RegSat.RegRel.NEq)objCast;

            int i_2 = thisNeq.item1;

            var i1_1_1 = objNeq.item1;

            int patternInputTemp_1;

            if (i_2 < i1_1_1)
            {
                patternInputTemp_1 = -1;
            }
            else
            {
                patternInputTemp_1 = i_2 > i1_1_1 ? 1 : 0;
            }

            a = patternInputTemp_1;

            if (a < 0)
            {
                return a;
            }
            else if (a > 0)
            {
                return a;
            }
            else
            {
                int i1_2 = thisNeq.item2;

                var i1_1_2 = objNeq.item2;

                if (i1_2 < i1_1_2)
                {
                    return -1;
                }

                return i1_2 > i1_1_2 ? 1 : 0;
            }
        }
    }
}
