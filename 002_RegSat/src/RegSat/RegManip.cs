/*
 * Gives a record of three values (an array of optional ints, an array of int sets and one int set)
 * value-based equality, hashing and ordering, so instances built from equal contents act as the
 * same key in F# and .NET collections. Comparison and equality walk the fields in the order Eq,
 * NEq, GFre and stop at the first difference, while the hash folds them in reverse order. The
 * overloads that take a comparer pass it to the LanguagePrimitives helpers; the others use F#'s
 * default generic comparer or equality.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace RegSat
{
    #region RegisterManipulationPlusCompareEq
    /// <summary>
    /// The record mapping numbers the fields 0, 1 and 2 for F# code; all five interfaces must agree
    /// on the same three fields, since sorted and hashed collections call them.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class RegManip : global::System.IEquatable<RegManip>, global::System.Collections.IStructuralEquatable, global::System.IComparable<RegManip>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Backing store for Eq; a None element is null at run time and, under F# generic
        /// comparison, sorts before any Some value.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpOption<int>[] eqValues;

        /// <summary>
        /// Backing store for NEq; anyone holding the array can change it in place, although each F#
        /// set inside it is immutable.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Collections.FSharpSet<int>[] neqSets;

        /// <summary>
        /// Backing store for GFre; it decides ordering only after both arrays tie, and it is the
        /// first value mixed into the hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Collections.FSharpSet<int> gfreSet;

        /// <summary>
        /// Returns the stored array itself, not a copy, so writing into it changes this record's
        /// equality, hash and sort position, even while it sits in a set or dictionary.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Microsoft.FSharp.Core.FSharpOption<int>[] Eq
        {
            get
            {
                return this.eqValues;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::Microsoft.FSharp.Collections.FSharpSet<int>[] NEq
        {
            get
            {
                return this.neqSets;
            }
        }

        /// <summary>
        /// F# sets are immutable, so unlike the two arrays this value cannot be altered through the
        /// getter.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Microsoft.FSharp.Collections.FSharpSet<int> GFre
        {
            get
            {
                return this.gfreSet;
            }
        }

        /// <summary>
        /// Stores the three references exactly as given; nothing here ties the length of eq to the
        /// length of nEq.
        /// </summary>
        public RegManip(global::Microsoft.FSharp.Core.FSharpOption<int>[] eq, global::Microsoft.FSharp.Collections.FSharpSet<int>[] nEq, global::Microsoft.FSharp.Collections.FSharpSet<int> gFre)
            : base()
        {
            this.eqValues = eq;
            this.neqSets = nEq;
            this.gfreSet = gFre;
        }

        /// <summary>
        /// Orders by eqValues, then neqSets on a tie, then gfreSet, using F#'s default generic
        /// comparer. Example: if both Eq arrays compare equal and this NEq compares lower, that
        /// negative result is returned and GFre is never examined.
        /// </summary>
        public int CompareTo(RegManip obj)
        {
            if (this == null)
            {
                if (obj == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int eqCompare = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.eqValues, obj.eqValues);
                    if (eqCompare < 0)
                    {
                        return eqCompare;
                    }
                    else
                    {
                        if (eqCompare > 0)
                        {
                            return eqCompare;
                        }
                        else
                        {
                            // Reached only when Eq ties; the arrays are compared by contents, and
                            // the sets inside compare by their elements.
                            int neqCompare = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.neqSets, obj.neqSets);
                            if (neqCompare < 0)
                            {
                                return neqCompare;
                            }
                            else
                            {
                                if (neqCompare > 0)
                                {
                                    return neqCompare;
                                }
                                else
                                {
                                    // Both arrays tie, so GFre's result is returned unchanged; 0
                                    // here means all three fields compare equal.
                                    return LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.gfreSet, obj.gfreSet);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for an argument of another type, while null passes
        /// through and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((RegManip)obj);
        }

        /// <summary>
        /// Same field order and short-circuiting as CompareTo(RegManip), but every field comparison
        /// uses the supplied comp, so the caller decides how nested values order.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            RegManip other = (RegManip)obj;
            if (this == null)
            {
                if (other == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (other == null)
                {
                    return 1;
                }
                else
                {
                    int eqCompare = LanguagePrimitives.GenericComparisonWithComparer(comp, this.eqValues, other.eqValues);
                    if (eqCompare < 0)
                    {
                        return eqCompare;
                    }
                    else
                    {
                        if (eqCompare > 0)
                        {
                            return eqCompare;
                        }
                        else
                        {
                            int neqCompare = LanguagePrimitives.GenericComparisonWithComparer(comp, this.neqSets, other.neqSets);
                            if (neqCompare < 0)
                            {
                                return neqCompare;
                            }
                            else
                            {
                                if (neqCompare > 0)
                                {
                                    return neqCompare;
                                }
                                else
                                {
                                    return LanguagePrimitives.GenericComparisonWithComparer(comp, this.gfreSet, other.gfreSet);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds three field hashes into one int, starting from 0 and taking gfreSet, then neqSets,
        /// then eqValues. Each step adds the constant -1640531527, the field's hash under comp, and
        /// the running value shifted left by 6 plus shifted right by 2. Overflow wraps in C#'s
        /// default unchecked context.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                int hash = 0;
                // With hash still 0 both shift terms are 0, so after this line hash equals the
                // constant plus the GFre hash.
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.gfreSet) + (((hash << 6) + (hash >> 2)))));
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.neqSets) + (((hash << 6) + (hash >> 2)))));
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.eqValues) + (((hash << 6) + (hash >> 2)))));
                return hash;
            }
        }

        /// <summary>
        /// Passes F#'s GenericEqualityComparer, so the hash follows array and set contents rather
        /// than object identity, the same way Equals compares them.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Tests structural equality under comp in the order Eq, NEq, GFre; the first mismatch
        /// returns false and the remaining fields are not read.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return ((RegManip)obj == null);
            }
            else
            {
                RegManip objTyped = obj as RegManip;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    // Compares element by element, so records built from distinct but equal arrays
                    // are equal.
                    if (LanguagePrimitives.GenericEqualityWithComparer(comp, this.eqValues, objTyped.eqValues))
                    {
                        if (LanguagePrimitives.GenericEqualityWithComparer(comp, this.neqSets, objTyped.neqSets))
                        {
                            return LanguagePrimitives.GenericEqualityWithComparer(comp, this.gfreSet, objTyped.gfreSet);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public bool Equals(RegManip obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            else
            {
                if (obj == null)
                {
                    return false;
                }
                else
                {
                    if (LanguagePrimitives.GenericEqualityER(this.eqValues, obj.eqValues))
                    {
                        if (LanguagePrimitives.GenericEqualityER(this.neqSets, obj.neqSets))
                        {
                            return LanguagePrimitives.GenericEqualityER(this.gfreSet, obj.gfreSet);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Identical references return true before any field is read; a RegManip argument goes to
        /// Equals(RegManip), and any other argument, null included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            else
            {
                RegManip objTyped = obj as RegManip;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    return Equals(objTyped);
                }
            }
        }
    }
    #endregion
}
