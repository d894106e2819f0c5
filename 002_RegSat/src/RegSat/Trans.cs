/*
 * Gives a generic three-field record, a Start and End of type a with an Op of type b, value-based
 * ordering, equality and hashing so it can serve as a key in F# and .NET collections. Ordering and
 * equality visit Start, Op and End in that order and stop at the first difference, going through
 * F# LanguagePrimitives so each field follows its own type's structural rules. Hashing folds the
 * same fields in reverse order. Overloads that take a comparer pass it to every field; the others
 * use F#'s default generic comparer or equality.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace RegSat
{
    /// <summary>
    /// The F# record mapping numbers the fields Start, Op and End as 0, 1 and 2; the class is
    /// sealed, so no subtype can change how these methods compare.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Trans<a, b> : IEquatable<Trans<a, b>>, System.Collections.IStructuralEquatable, IComparable<Trans<a, b>>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Compared first in ordering and equality, hashed last.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal a startState;

        /// <summary>
        /// The only field of type b; it decides only when the start values tie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal b operation;

        /// <summary>
        /// Compared last but folded into the hash first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal a endState;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public a Start
        {
            get
            {
                return startState;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public b Op
        {
            get
            {
                return operation;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public a End
        {
            get
            {
                return endState;
            }
        }

        /// <summary>
        /// Stores the three values as given, with no checks; null fields are left to the F# generic
        /// helpers wherever they are compared or hashed.
        /// </summary>
        public Trans(a start, b op, a end)
        {
            this.startState = start;
            this.operation = op;
            this.endState = end;
        }

        /// <summary>
        /// Orders by start, then op, then end, using the default F# generic comparer. Example with
        /// int values: Trans(1, op, 9) against Trans(2, op, 0) is negative from the start field
        /// alone, even though 9 &gt; 0.
        /// </summary>
        public int CompareTo(Trans<a, b> obj)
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
                // A null argument sorts before every record, giving 1.
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int startCompare = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.startState, obj.startState);
                    if (startCompare < 0)
                    {
                        return startCompare;
                    }
                    else
                    {
                        if (startCompare > 0)
                        {
                            return startCompare;
                        }
                        else
                        {
                            // Reached only when the start values tie.
                            int opCompare = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.operation, obj.operation);
                            if (opCompare < 0)
                            {
                                return opCompare;
                            }
                            else
                            {
                                if (opCompare > 0)
                                {
                                    return opCompare;
                                }
                                else
                                {
                                    // End decides only when start and op both tie, and its result,
                                    // 0 included, is returned as is.
                                    int endCompare = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, this.endState, obj.endState);
                                    return endCompare;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for an argument of another type; null passes
        /// through and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Trans<a, b>)obj);
        }

        /// <summary>
        /// Same order and short-circuiting as CompareTo(Trans), but each field comparison uses the
        /// supplied comp, so nested structural values follow the caller's comparer.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            Trans<a, b> other = (Trans<a, b>)obj;
            // The comparison and both null checks use the cast value in other,
            // so a foreign type throws before any field is read.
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
                    int startCompare = LanguagePrimitives.GenericComparisonWithComparer(comp, this.startState, other.startState);
                    if (startCompare < 0)
                    {
                        return startCompare;
                    }
                    else
                    {
                        if (startCompare > 0)
                        {
                            return startCompare;
                        }
                        else
                        {
                            int opCompare = LanguagePrimitives.GenericComparisonWithComparer(comp, this.operation, other.operation);
                            if (opCompare < 0)
                            {
                                return opCompare;
                            }
                            else
                            {
                                if (opCompare > 0)
                                {
                                    return opCompare;
                                }
                                else
                                {
                                    int endCompare = LanguagePrimitives.GenericComparisonWithComparer(comp, this.endState, other.endState);
                                    return endCompare;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts from 0 and folds endState, operation, then startState. Each step adds the
        /// constant -1640531527, the field's hash under comp, and the running value shifted left by
        /// 6 plus shifted right by 2; overflow wraps. With hash still 0, the first step leaves just
        /// the constant plus the end hash.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                int hash = 0;
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.endState) + (((hash << 6) + (hash >> 2)))));
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.operation) + (((hash << 6) + (hash >> 2)))));
                // Start is mixed in last and so is shifted least.
                hash = (-1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, this.startState) + (((hash << 6) + (hash >> 2)))));
                return hash;
            }
        }

        /// <summary>
        /// Passes the default F# equality comparer, so the hash follows field contents, the same
        /// way Equals compares them.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Start, op and end are tested under comp in that order; the first mismatch returns false
        /// and later fields are not read.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return ((Trans<a, b>)obj == null);
            }
            else
            {
                // 'as' yields null for any other type, so such an argument is unequal rather than
                // an exception.
                Trans<a, b> objTyped = obj as Trans<a, b>;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    if (LanguagePrimitives.GenericEqualityWithComparer(comp, this.startState, objTyped.startState))
                    {
                        if (LanguagePrimitives.GenericEqualityWithComparer(comp, this.operation, objTyped.operation))
                        {
                            return LanguagePrimitives.GenericEqualityWithComparer(comp, this.endState, objTyped.endState);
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
        /// Typed equality through GenericEqualityER with the same field order; Equals(object)
        /// delegates here.
        /// </summary>
        public bool Equals(Trans<a, b> obj)
        {
            if (this == null)
            {
                return (obj == null);
            }
            else
            {
                // A null argument is never equal to a live record.
                if (obj == null)
                {
                    return false;
                }
                else
                {
                    if (LanguagePrimitives.GenericEqualityER(this.startState, obj.startState))
                    {
                        if (LanguagePrimitives.GenericEqualityER(this.operation, obj.operation))
                        {
                            return LanguagePrimitives.GenericEqualityER(this.endState, obj.endState);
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
        /// Identical references return true before any field is read; a Trans&lt;a, b&gt; argument
        /// goes to Equals(Trans&lt;a, b&gt;), and any other argument, null included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            else
            {
                Trans<a, b> objTyped = obj as Trans<a, b>;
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
}
