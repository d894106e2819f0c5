/*
 * Models a two-case union of int pairs: an abstract base with nested subclasses Eq and NEq,
 * factories NewEq and NewNEq, and a Tag that is 1 for NEq and 0 for any other instance. Ordering
 * compares tags first, so an Eq sorts before an NEq, and hands same-case pairs to
 * FpdrsOrdering.RelationComparer. Equality and hashing use the tag and then the two ints directly.
 * The two debug-view classes and __DebugDisplay only shape how values appear in a debugger; the
 * comparison code does not call them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace RegSat
{
    /// <summary>
    /// LayoutKind.Auto lets the runtime choose the field layout; the SumType mapping makes F# treat
    /// this class as a union, and DebuggerDisplay builds its one-line summary from __DebugDisplay.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class RegRel : IEquatable<RegRel>, System.Collections.IStructuralEquatable, IComparable<RegRel>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The internal constructor keeps subclasses inside this assembly; other code gets values
        /// only through NewEq and NewNEq.
        /// </summary>
        [DebuggerNonUserCode]
        internal RegRel() { }

        /// <summary>
        /// Builds the Eq case with the ints in the order given; equality is order-sensitive, so
        /// NewEq(1, 2) does not equal NewEq(2, 1).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static RegRel NewEq(int item1, int item2)
        {
            return new RegRel.Eq(item1, item2);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEq
        {
            [DebuggerNonUserCode]
            get
            {
                return this is RegRel.Eq;
            }
        }

        /// <summary>
        /// Builds the NEq case; like NewEq, it neither checks nor reorders the two ints.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static RegRel NewNEq(int item1, int item2)
        {
            return new RegRel.NEq(item1, item2);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNEq
        {
            [DebuggerNonUserCode]
            get
            {
                return this is RegRel.NEq;
            }
        }

        /// <summary>
        /// Case index that every comparison, equality and hash method below relies on: 1 for NEq, 0
        /// for anything else. Only its difference and equality matter there; for example, Eq
        /// against NEq compares as 0 - 1 = -1.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this is RegRel.NEq ? 1 : 0;
            }
        }

        [DebuggerNonUserCode, CompilerGenerated]
        internal object __DebugDisplay()
        {
            // Formats the value with F#'s %A structured printer, using the flags given, so the
            // debugger summary shows the case and both items; it runs only when a debugger or
            // caller asks for it.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RegRel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Case 0: two readonly ints set once by the internal constructor and shown in the debugger
        /// through EqDebugView.
        /// </summary>
        [DebuggerTypeProxy(typeof(RegRel.EqDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Eq : RegRel
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            /// <summary>
            /// The (0, 0) mapping marks this as field 0 of union case 0 for F# reflection and
            /// pattern matching.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public int Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode]
            public int Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            /// <summary>
            /// Internal, so outside code reaches it only through RegRel.NewEq.
            /// </summary>
            [DebuggerNonUserCode]
            internal Eq(int item1, int item2)
                : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        /// <summary>
        /// Debugger proxy for Eq: it shows Item1 and Item2, hides the raw fields, and reads the
        /// wrapped object's fields each time a property is shown.
        /// </summary>
        [CompilerGenerated]
        internal class EqDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegRel.Eq _obj;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public int Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode]
            public int Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }

            [DebuggerNonUserCode]
            public EqDebugView(RegRel.Eq obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Case 1, with the same two-int layout as Eq; the debugger shows it through
        /// NotEqDebugView.
        /// </summary>
        [DebuggerTypeProxy(typeof(RegRel.NotEqDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class NEq : RegRel
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            /// <summary>
            /// The (1, 0) mapping marks this as field 0 of union case 1, which matches Tag's value
            /// of 1 for NEq.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public int Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public int Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            /// <summary>
            /// Internal, so outside code reaches it only through RegRel.NewNEq.
            /// </summary>
            [DebuggerNonUserCode]
            internal NEq(int item1, int item2)
                : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        /// <summary>
        /// Debugger proxy for NEq, mirroring EqDebugView field for field.
        /// </summary>
        [CompilerGenerated]
        internal class NotEqDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegRel.NEq _obj;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public int Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public int Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }

            [DebuggerNonUserCode]
            public NotEqDebugView(RegRel.NEq obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Orders by tag; for two values of the same case it defers wholly to
        /// FpdrsOrdering.RelationComparer.CompareRelations, with null as its third argument.
        /// Example: NewEq(5, 9) against NewNEq(1, 1) has tags 0 and 1, so the result is -1 and
        /// neither pair of ints is read.
        /// </summary>
        public int CompareTo(RegRel obj)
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
                // A null argument sorts before any value, giving 1.
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    int thisTag = this.Tag;
                    int otherTag = obj.Tag;
                    if (thisTag != otherTag)
                    {
                        // Tags are 0 or 1, so this difference is -1 or 1 and every Eq sorts ahead
                        // of every NEq.
                        return thisTag - otherTag;
                    }
                    else
                    {
                        // Both sides are the same case, so the pair ordering comes entirely from
                        // CompareRelations and is returned unchanged.
                        return FpdrsOrdering.RelationComparer.CompareRelations(this, obj, null);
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
            return CompareTo(((RegRel)(obj)));
        }

        /// <summary>
        /// Follows the same tag-first rule as CompareTo(RegRel), but same-case values go to
        /// CompareRelationPairs rather than CompareRelations, and comp is not forwarded: null is
        /// passed in its place.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Direct cast, so an argument of another type throws before either tag is read.
            RegRel other = (RegRel)obj;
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
                    int thisTag = this.Tag;
                    int otherTag = other.Tag;
                    if (thisTag != otherTag)
                    {
                        return thisTag - otherTag;
                    }
                    else
                    {
                        return FpdrsOrdering.RelationComparer.CompareRelationPairs(this, other, null);
                    }
                }
            }
        }

        /// <summary>
        /// Seeds the hash with the tag, then folds in item2 and then item1. Each step adds the
        /// constant C = -1640531527, the item, and the running value shifted left by 6 plus shifted
        /// right by 2; comp is not consulted. Example for NewEq(0, 0): the seed is 0, item2 gives
        /// C, and item1 gives C + (C &lt;&lt; 6) + (C &gt;&gt; 2), with overflow wrapping.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                int tag = this.Tag;
                int hash = 0;
                {
                    // Branches on runtime type; any instance that is not an Eq takes the NEq
                    // branch.
                    if (this is RegRel.Eq)
                    {
                        RegRel.Eq thisEq = (RegRel.Eq)this;
                        {
                            int item1 = thisEq.item1;
                            int item2 = thisEq.item2;
                            // Seeding with the tag starts NewEq(a, b) and NewNEq(a, b) from
                            // different values, so the same pair of ints is mixed from a different
                            // seed in each case.
                            hash = tag;
                            hash = (-1640531527 + (item2 + (((hash << 6) + (hash >> 2)))));
                            hash = (-1640531527 + (item1 + (((hash << 6) + (hash >> 2)))));
                            return hash;
                        }
                    }
                    else
                    {
                        RegRel.NEq thisNeq = (RegRel.NEq)this;
                        {
                            int item1 = thisNeq.item1;
                            int item2 = thisNeq.item2;
                            // Same two-step fold as the Eq branch, differing only in the seed tag
                            // of 1.
                            hash = tag;
                            hash = (-1640531527 + (item2 + (((hash << 6) + (hash >> 2)))));
                            hash = (-1640531527 + (item1 + (((hash << 6) + (hash >> 2)))));
                            return hash;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sealed, so Eq and NEq share this hash; it passes F#'s GenericEqualityComparer to the
        /// comparer overload, which does not use it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Tags must match before the items are looked at; item1 and then item2 are compared with
        /// ==, and comp is ignored since both items are ints. NewEq(1, 2) and NewNEq(1, 2) are
        /// unequal by tag alone.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return ((RegRel)obj == null);
            }
            else
            {
                // 'as' yields null for any other type, so such an argument is unequal rather than
                // an exception.
                RegRel objTyped = obj as RegRel;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    int tag1 = this.Tag;
                    int tag2 = objTyped.Tag;
                    if (tag1 != tag2)
                    {
                        return false;
                    }
                    else
                    {
                        {
                            // Equal tags are taken to mean the other side is the same case, so it
                            // is cast without a second type test.
                            if (this is RegRel.Eq)
                            {
                                RegRel.Eq thisEq = (RegRel.Eq)this;
                                {
                                    RegRel.Eq otherEq = (RegRel.Eq)objTyped;
                                    {
                                        int thisItem1 = thisEq.item1;
                                        int otherItem1 = otherEq.item1;
                                        {
                                            int thisItem2 = thisEq.item2;
                                            int otherItem2 = otherEq.item2;
                                            // item1 is tested first, and a mismatch returns false
                                            // without comparing item2.
                                            if ((!(thisItem1 == otherItem1)))
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                return (thisItem2 == otherItem2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // NEq branch: the same item1-then-item2 test as for Eq.
                                RegRel.NEq thisNeq = (RegRel.NEq)this;
                                {
                                    RegRel.NEq otherNeq = (RegRel.NEq)objTyped;
                                    {
                                        int thisItem1 = thisNeq.item1;
                                        int otherItem1 = otherNeq.item1;
                                        {
                                            int thisItem2 = thisNeq.item2;
                                            int otherItem2 = otherNeq.item2;
                                            if ((!(thisItem1 == otherItem1)))
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                return (thisItem2 == otherItem2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed equality with the same tag-then-items rule as the comparer overload;
        /// Equals(object) delegates here.
        /// </summary>
        public bool Equals(RegRel obj)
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
                    int tag1 = this.Tag;
                    int tag2 = obj.Tag;
                    if (tag1 != tag2)
                    {
                        return false;
                    }
                    else
                    {
                        {
                            if (this is RegRel.Eq)
                            {
                                RegRel.Eq thisEq = (RegRel.Eq)this;
                                {
                                    RegRel.Eq otherEq = (RegRel.Eq)obj;
                                    {
                                        int thisItem1 = thisEq.item1;
                                        int otherItem1 = otherEq.item1;
                                        {
                                            int thisItem2 = thisEq.item2;
                                            int otherItem2 = otherEq.item2;
                                            if ((!(thisItem1 == otherItem1)))
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                return (thisItem2 == otherItem2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                RegRel.NEq thisNeq = (RegRel.NEq)this;
                                {
                                    RegRel.NEq otherNeq = (RegRel.NEq)obj;
                                    {
                                        int thisItem1 = thisNeq.item1;
                                        int otherItem1 = otherNeq.item1;
                                        {
                                            int thisItem2 = thisNeq.item2;
                                            int otherItem2 = otherNeq.item2;
                                            if ((!(thisItem1 == otherItem1)))
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                return (thisItem2 == otherItem2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sealed like GetHashCode, so both cases keep one equality: identical references return
        /// true at once, a non-RegRel or null gives false, and anything else goes to
        /// Equals(RegRel).
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            else
            {
                RegRel objTyped = obj as RegRel;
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
