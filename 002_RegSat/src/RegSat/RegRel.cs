using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace RegSat
{
    /// <summary>
    /// A closed union with exactly two cases, Eq and NEq, each relating two register indices. Tag
    /// is 0 for Eq and 1 for NEq, and that tag decides ordering between the cases.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class RegRel : IEquatable<RegRel>, System.Collections.IStructuralEquatable, IComparable<RegRel>, IComparable, System.Collections.IStructuralComparable
    {
        [DebuggerNonUserCode]
        internal RegRel() { }

        /// <summary>
        /// The register indices are stored as given. Nothing orders them, so Eq(1,2) and Eq(2,1)
        /// are different values under Equals and hashing.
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
        /// Anything that is not NEq reports tag 0. This holds because the internal constructor
        /// means only Eq and NEq can derive from this type inside this assembly.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                RegRel _unionEqualityPattern__;
                return (_unionEqualityPattern__ = (RegRel)this) is RegRel.NEq ? 1 : 0;
            }
        }

        [DebuggerNonUserCode, CompilerGenerated]
        internal object __DebugDisplay()
        {
            // Renders the value with the F# %A structural formatter for the debugger display. It
            // is not meant for program output.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RegRel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Asserts that two registers hold equal values. Item1 and Item2 are register indices and
        /// are not checked against any range.
        /// </summary>
        [DebuggerTypeProxy(typeof(RegRel.EqDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Eq : RegRel
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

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

            [DebuggerNonUserCode]
            internal Eq(int item1, int item2)
                : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        /// <summary>
        /// A debugger proxy that shows only the two items of an Eq. It plays no part in equality or
        /// ordering.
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
        /// Asserts that two registers hold different values. The fields and their layout match Eq,
        /// so the tag is the only thing that tells the cases apart.
        /// </summary>
        [DebuggerTypeProxy(typeof(RegRel.NotEqDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class NEq : RegRel
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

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

            [DebuggerNonUserCode]
            internal NEq(int item1, int item2)
                : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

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
        /// Cases are ordered by tag first, so every Eq sorts before every NEq. Within a case the
        /// order comes from an external relation comparer.
        /// </summary>
        public int CompareTo(RegRel obj)
        {
            if (((object)(this)) == ((object)(null)))
            {
                if (((object)(obj)) == ((object)(null)))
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
                if (((object)(obj)) == ((object)(null)))
                {
                    return 1;
                }
                else
                {
                    int tagc = (int)(((RegRel)(((object)(this)))).Tag);
                    int tagc2 = (int)(((RegRel)(((object)(obj)))).Tag);
                    if (tagc != tagc2)
                    {
                        // Tags are only 0 or 1, so the difference is always -1 or 1 and the
                        // subtraction cannot overflow.
                        return tagc - tagc2;
                    }
                    else
                    {
                        // When the tags match, the comparison is handed to
                        // RelationComparer.CompareRelations with a null comparer argument.
                        return FpdrsOrdering.RelationComparer.CompareRelations(this, obj, null);
                    }
                }
            }
        }

        public int CompareTo(object obj)
        {
            return CompareTo(((RegRel)(obj)));
        }

        /// <summary>
        /// The tag rule matches the typed CompareTo, but the same-tag case calls
        /// CompareRelationPairs and never uses comp.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast throws for a non-null object of another type, so mixed-type comparison is
            // not supported.
            RegRel obj_Typed = ((RegRel)(obj));
            if (((object)(this)) == ((object)(null)))
            {
                if (((object)(((RegRel)(obj)))) == ((object)(null)))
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
                if (((object)(((RegRel)(obj)))) == ((object)(null)))
                {
                    return 1;
                }
                else
                {
                    int tagc = (int)(((RegRel)(((object)(this)))).Tag);
                    int tagc2 = (int)(((RegRel)(((object)(((RegRel)(obj)))))).Tag);
                    if (tagc != tagc2)
                    {
                        return tagc - tagc2;
                    }
                    else
                    {
                        return FpdrsOrdering.RelationComparer.CompareRelationPairs(this, obj_Typed, null);
                    }
                }
            }
        }

        /// <summary>
        /// The hash seeds with the tag, then folds in Item2 and then Item1, so Eq(a,b) and NEq(a,b)
        /// hash differently. For example, Eq(0,0) seeds 0 and each step adds -1640531527 plus the
        /// shifts.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (((object)(this)) == ((object)(null)))
            {
                return 0;
            }
            else
            {
                int tag1 = (int)(((RegRel)(((object)(this)))).Tag);
                int res1 = 0;
                {
                    RegRel _unionPatternMatch_Val_;
                    if ((_unionPatternMatch_Val_ = (RegRel)this) is RegRel.Eq)
                    {
                        RegRel.Eq _unionPatternMatch_Case_Val_ = ((RegRel.Eq)(_unionPatternMatch_Val_));
                        {
                            int item1 = _unionPatternMatch_Case_Val_.item1;
                            int item2 = _unionPatternMatch_Case_Val_.item2;
                            // Seeding with the tag is the only thing that separates the two cases,
                            // since both have the same item layout.
                            res1 = tag1;
                            res1 = (-1640531527 + (item2 + (((res1 << 6) + (res1 >> 2)))));
                            res1 = (-1640531527 + (item1 + (((res1 << 6) + (res1 >> 2)))));
                            return res1;
                        }
                    }
                    else
                    {
                        RegRel.NEq _unionPatternMatch_Case_Val_ = ((RegRel.NEq)(_unionPatternMatch_Val_));
                        {
                            int item1 = _unionPatternMatch_Case_Val_.item1;
                            int item2 = _unionPatternMatch_Case_Val_.item2;
                            res1 = tag1;
                            res1 = (-1640531527 + (item2 + (((res1 << 6) + (res1 >> 2)))));
                            res1 = (-1640531527 + (item1 + (((res1 << 6) + (res1 >> 2)))));
                            return res1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is sealed so the subclasses Eq and NEq cannot change hashing and break its
        /// agreement with Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Unequal tags return false before any cast. Matching tags make the later cast to the same
        /// case type safe.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (((object)(this)) == ((object)(null)))
            {
                return (((object)(((RegRel)(obj)))) == ((object)(null)));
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
                    int tag1 = (int)(((RegRel)(((object)(this)))).Tag);
                    int tag2 = (int)(((RegRel)(((object)(((RegRel)(objTyped)))))).Tag);
                    if (tag1 != tag2)
                    {
                        return false;
                    }
                    else
                    {
                        {
                            RegRel _unionPatternMatch_Val_;
                            if ((_unionPatternMatch_Val_ = (RegRel)this) is RegRel.Eq)
                            {
                                RegRel.Eq _unionPatternMatch_Case_Val_ = ((RegRel.Eq)(_unionPatternMatch_Val_));
                                {
                                    RegRel.Eq _unionPatternMatch_Case_Val_Inner = ((RegRel.Eq)(((object)(objTyped))));
                                    {
                                        int thisItem1 = _unionPatternMatch_Case_Val_.item1;
                                        int otherItem1 = _unionPatternMatch_Case_Val_Inner.item1;
                                        {
                                            int thisItem2 = _unionPatternMatch_Case_Val_.item2;
                                            int otherItem2 = _unionPatternMatch_Case_Val_Inner.item2;
                                            // Items are compared positionally, so a relation and
                                            // its swapped form are unequal even though they state
                                            // the same fact.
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
                                RegRel.NEq _unionPatternMatch_Case_Val_ = ((RegRel.NEq)(_unionPatternMatch_Val_));
                                {
                                    RegRel.NEq _unionPatternMatch_Case_Val_Inner = ((RegRel.NEq)(objTyped));
                                    {
                                        int thisItem1 = _unionPatternMatch_Case_Val_.item1;
                                        int otherItem1 = _unionPatternMatch_Case_Val_Inner.item1;
                                        {
                                            int thisItem2 = _unionPatternMatch_Case_Val_.item2;
                                            int otherItem2 = _unionPatternMatch_Case_Val_Inner.item2;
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
        /// Same tag-then-items rule as the comparer overload, using plain integer equality.
        /// </summary>
        public bool Equals(RegRel obj)
        {
            if (((object)(this)) == ((object)(null)))
            {
                return (((object)(obj)) == ((object)(null)));
            }
            else
            {
                if (((object)(obj)) == ((object)(null)))
                {
                    return false;
                }
                else
                {
                    int tag1 = (int)(((RegRel)(((object)(this)))).Tag);
                    int tag2 = (int)(((RegRel)(((object)(((RegRel)(obj)))))).Tag);
                    if (tag1 != tag2)
                    {
                        return false;
                    }
                    else
                    {
                        {
                            RegRel _unionPatternMatch_Val_;
                            if ((_unionPatternMatch_Val_ = (RegRel)this) is RegRel.Eq)
                            {
                                RegRel.Eq _unionPatternMatch_Case_Val_ = ((RegRel.Eq)(_unionPatternMatch_Val_));
                                {
                                    RegRel.Eq _unionPatternMatch_Case_Val_Inner = ((RegRel.Eq)(obj));
                                    {
                                        int thisItem1 = _unionPatternMatch_Case_Val_.item1;
                                        int otherItem1 = _unionPatternMatch_Case_Val_Inner.item1;
                                        {
                                            int thisItem2 = _unionPatternMatch_Case_Val_.item2;
                                            int otherItem2 = _unionPatternMatch_Case_Val_Inner.item2;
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
                                RegRel.NEq _unionPatternMatch_Case_Val_ = ((RegRel.NEq)(_unionPatternMatch_Val_));
                                {
                                    RegRel.NEq _unionPatternMatch_Case_Val_Inner = ((RegRel.NEq)(obj));
                                    {
                                        int thisItem1 = _unionPatternMatch_Case_Val_.item1;
                                        int otherItem1 = _unionPatternMatch_Case_Val_Inner.item1;
                                        {
                                            int thisItem2 = _unionPatternMatch_Case_Val_.item2;
                                            int otherItem2 = _unionPatternMatch_Case_Val_Inner.item2;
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
        /// Also sealed, so both cases share one notion of equality with GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (((object)(this)) == ((object)(obj)))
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
