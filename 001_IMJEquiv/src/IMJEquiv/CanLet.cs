/*
 * Holds one binding form out of thirteen as an F# union value, for conversion into a Term. The
 * base class keeps an integer tag. There is one nested subclass per case with fields, and a single
 * shared instance for Skip. Values are built through the New* factories or the Skip property and
 * tested with Tag or the Is* properties. Equality, hashing and ordering are structural: they
 * switch on the tag, then look at fields in declaration order. Strings compare ordinally, and
 * nested TypeExpr, Canon and list values use their own structural members. ToTerm maps each case
 * to a Term, and ToString prints that Term, while the nested debug-view classes expose each case's
 * hidden fields to the debugger.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Text;
using App.Automata;

namespace IMJEquiv
{
    /// <summary>
    /// The SumType mapping lets FSharp.Core reflection and printing treat this class as a union
    /// with cases numbered 0 to 12. The five equality and comparison interfaces let values serve as
    /// keys in hashed or sorted collections by content rather than by reference. DebuggerDisplay
    /// sends the debugger's one-line view through __DebugDisplay.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class CanLet : System.IEquatable<CanLet>, System.Collections.IStructuralEquatable, System.IComparable<CanLet>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// This is the case number, fixed by the constructor. Every switch in equality, comparison,
        /// hashing and ToTerm dispatches on it and then casts this to the subclass for that number.
        /// The subclass and the tag must therefore always agree, or the cast throws
        /// InvalidCastException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Skip carries no data, so one instance with tag 2 is created once and handed out by the
        /// Skip property. It is a plain CanLet, not a subclass, which is why no switch casts
        /// anything for tag 2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CanLet _unique_Skip = new CanLet(2);
        /// <summary>
        /// The constructor only records the tag. Each case subclass passes its own fixed number
        /// through base(n). Because the constructor is internal, code outside the assembly can
        /// obtain values only through the factories and Skip.
        /// </summary>
        [DebuggerNonUserCode]
        internal CanLet(int _tag)
        {
            this._tag = _tag;
        }
        /// <summary>
        /// Builds the NullL case (tag 0) around the given TypeExpr. The TypeExpr takes part in
        /// equality, hashing and ordering. ToTerm does not use it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static CanLet NewNullL(TypeExpr item)
        {
            return (CanLet)new CanLet.NullL(item);
        }
        /// <summary>
        /// Every Is* property works the same way: it compares Tag with the case's fixed number,
        /// here 0. Testing the tag avoids a type check and matches how the switches below pick a
        /// case.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNullL
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 0;
            }
        }
        /// <summary>
        /// Builds the Num case (tag 1). Any int is stored as given, including zero and negative
        /// values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static CanLet NewNum(int item)
        {
            return (CanLet)new CanLet.Num(item);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNum
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 1;
            }
        }
        /// <summary>
        /// Returns the same shared tag-2 instance on every call, so two Skip values are also
        /// reference-equal. Equals and CompareTo do not rely on that: they answer true and 0 for
        /// any two tag-2 values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static CanLet Skip
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return CanLet._unique_Skip;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSkip
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 2;
            }
        }
        /// <summary>
        /// Builds the Minus case (tag 3) from two names kept in the given order. Equality, ordering
        /// and ToTerm all treat them by position, so Minus("a","b") and Minus("b","a") are
        /// different values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static CanLet NewMinus(string item1, string item2)
        {
            return (CanLet)new CanLet.Minus(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsMinus
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 3;
            }
        }
        /// <summary>
        /// Builds the Plus case (tag 4). The operand order is not normalised, so Plus("x","y") and
        /// Plus("y","x") are unequal and hash differently even though they name the same pair.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static CanLet NewPlus(string item1, string item2)
        {
            return (CanLet)new CanLet.Plus(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPlus
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 4;
            }
        }
        /// <summary>
        /// The factory is NewEq, but the value it creates is the nested class Equal, tested with
        /// IsEqual. A rename has to follow all three names. The tag is 5.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static CanLet NewEq(string item1, string item2)
        {
            return (CanLet)new CanLet.Equal(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEqual
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 5;
            }
        }
        /// <summary>
        /// NewGre builds the nested class Greater with tag 6. Its two strings keep their order, and
        /// ToTerm wraps both as bound-variable terms.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static CanLet NewGre(string item1, string item2)
        {
            return (CanLet)new CanLet.Greater(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGreater
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 6;
            }
        }
        /// <summary>
        /// Builds the Assn case (tag 7) from three strings. Equality and ordering check them in the
        /// order item1, item2, item3.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static CanLet NewAssn(string item1, string item2, string item3)
        {
            return (CanLet)new CanLet.Assn(item1, item2, item3);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAssn
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 7;
            }
        }
        /// <summary>
        /// Builds the Cast case (tag 8). ToTerm passes item1 through as a string and wraps only
        /// item2 as a bound-variable term.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static CanLet NewCast(string item1, string item2)
        {
            return (CanLet)new CanLet.Cast(item1, item2);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsCast
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 8;
            }
        }
        /// <summary>
        /// Builds the Call case (tag 9). The argument-name list is kept as given. An empty list is
        /// allowed and turns into an empty term list in ToTerm.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        public static CanLet NewCall(string item1, string item2, FSharpList<string> item3)
        {
            return (CanLet)new CanLet.Call(item1, item2, item3);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsCall
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 9;
            }
        }
        /// <summary>
        /// NewFld builds the nested class Field (tag 10), tested with IsField. Both strings go into
        /// Term.NewVFld unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        public static CanLet NewFld(string item1, string item2)
        {
            return (CanLet)new CanLet.Field(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsField
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 10;
            }
        }
        /// <summary>
        /// Builds the While case (tag 11) from a name and a Canon body. The body takes part in
        /// equality, hashing and ordering through Canon's own structural members, so those
        /// operations walk the whole nested body.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        public static CanLet NewWhile(string item1, Canon item2)
        {
            return (CanLet)new CanLet.While(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWhile
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 11;
            }
        }
        /// <summary>
        /// Builds the NewB case (tag 12) from two strings and a CanMeth list. The list is compared
        /// and hashed element by element through CanMeth's own structural members.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        public static CanLet NewNewB(string item1, string item2, FSharpList<CanMeth> item3)
        {
            return (CanLet)new CanLet.NewB(item1, item2, item3);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNewB
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 12;
            }
        }
        /// <summary>
        /// Tag is the public read-only view of _tag. Its values 0 to 12 match the UnionCase numbers
        /// on the factories and the Skip getter, which is how F# reflection links a value to its
        /// case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag;
            }
        }
        /// <summary>
        /// Formats the value with F# %A structured printing. DebuggerDisplay on the base class and
        /// on every case class calls it, so the debugger shows the union form rather than the Term
        /// text that ToString gives.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CanLet, string>>(new PrintfFormat<FSharpFunc<CanLet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Orders values first by tag and then by fields from left to right. The first field that
        /// differs decides the result. Nested TypeExpr, Canon and list fields are compared through
        /// the F# generic comparer. For example, Num(3) against Num(7) gives -1, and Num(3) against
        /// any Minus gives 1 - 3 = -2.
        /// </summary>
        public virtual int CompareTo(CanLet obj)
        {
            if (this != null)
            {
                // A null argument sorts below every value, so any instance compared with null
                // returns 1.
                if (obj != null)
                {
                    int num = this._tag;
                    int other = obj._tag;
                    // Only equal tags lead to a field comparison. Otherwise the difference of the
                    // tags is returned: for example Skip (2) against Call (9) gives -7. Callers
                    // should read only the sign. Tags in 0 to 12 cannot overflow this subtraction.
                    if (num == other)
                    {
                        switch (this.Tag)
                        {
                            case 0:
                                CanLet.NullL nullL1 = (CanLet.NullL)this;
                                CanLet.NullL nullL2 = (CanLet.NullL)obj;
                                // TypeExpr is compared through its comparer-taking CompareTo, with
                                // the F# generic comparer supplied here.
                                return nullL1.item.CompareTo((object)nullL2.item, LanguagePrimitives.GenericComparer);
                            case 1:
                                CanLet.Num num1 = (CanLet.Num)this;
                                CanLet.Num num2 = (CanLet.Num)obj;
                                // The ints are compared explicitly instead of subtracted.
                                // Subtracting would wrap for extreme values: int.MinValue minus
                                // int.MaxValue wraps to 1. The explicit checks give -1 for that
                                // pair as they should.
                                if (num1.item < num2.item)
                                    return -1;
                                return num1.item > num2.item ? 1 : 0;
                            // Skip has no fields, so any two Skip values rank as equal.
                            case 2:
                                return 0;
                            case 3:
                                CanLet.Minus minus1 = (CanLet.Minus)this;
                                CanLet.Minus minus2 = (CanLet.Minus)obj;
                                // string.CompareOrdinal compares UTF-16 code units without culture
                                // rules, and a null string ranks below any non-null string. A
                                // nonzero result is returned as it stands, so only its sign
                                // matters. For example, Minus("a","z") against Minus("b","a") is
                                // negative because the first names already differ.
                                int num3 = string.CompareOrdinal(minus1.item1, minus2.item1);
                                if (num3 < 0)
                                    return num3;
                                if (num3 > 0)
                                    return num3;
                                return string.CompareOrdinal(minus1.item2, minus2.item2);
                            case 4:
                                CanLet.Plus plus1 = (CanLet.Plus)this;
                                CanLet.Plus plus2 = (CanLet.Plus)obj;
                                int num4 = string.CompareOrdinal(plus1.item1, plus2.item1);
                                if (num4 < 0)
                                    return num4;
                                if (num4 > 0)
                                    return num4;
                                return string.CompareOrdinal(plus1.item2, plus2.item2);
                            case 5:
                                CanLet.Equal eq1 = (CanLet.Equal)this;
                                CanLet.Equal eq2 = (CanLet.Equal)obj;
                                int num5 = string.CompareOrdinal(eq1.item1, eq2.item1);
                                if (num5 < 0)
                                    return num5;
                                if (num5 > 0)
                                    return num5;
                                return string.CompareOrdinal(eq1.item2, eq2.item2);
                            case 6:
                                CanLet.Greater gre1 = (CanLet.Greater)this;
                                CanLet.Greater gre2 = (CanLet.Greater)obj;
                                int num6 = string.CompareOrdinal(gre1.item1, gre2.item1);
                                if (num6 < 0)
                                    return num6;
                                if (num6 > 0)
                                    return num6;
                                return string.CompareOrdinal(gre1.item2, gre2.item2);
                            case 7:
                                CanLet.Assn assn1 = (CanLet.Assn)this;
                                CanLet.Assn assn2 = (CanLet.Assn)obj;
                                // Assn uses a three-key comparison: item2 is looked at only when
                                // item1 ties, and item3 only when both tie.
                                int num7 = string.CompareOrdinal(assn1.item1, assn2.item1);
                                if (num7 < 0)
                                    return num7;
                                if (num7 > 0)
                                    return num7;
                                int num8 = string.CompareOrdinal(assn1.item2, assn2.item2);
                                if (num8 < 0)
                                    return num8;
                                if (num8 > 0)
                                    return num8;
                                return string.CompareOrdinal(assn1.item3, assn2.item3);
                            case 8:
                                CanLet.Cast cast1 = (CanLet.Cast)this;
                                CanLet.Cast cast2 = (CanLet.Cast)obj;
                                int num9 = string.CompareOrdinal(cast1.item1, cast2.item1);
                                if (num9 < 0)
                                    return num9;
                                if (num9 > 0)
                                    return num9;
                                return string.CompareOrdinal(cast1.item2, cast2.item2);
                            case 9:
                                CanLet.Call call1 = (CanLet.Call)this;
                                CanLet.Call call2 = (CanLet.Call)obj;
                                int num10 = string.CompareOrdinal(call1.item1, call2.item1);
                                if (num10 < 0)
                                    return num10;
                                if (num10 > 0)
                                    return num10;
                                int num11 = string.CompareOrdinal(call1.item2, call2.item2);
                                if (num11 < 0)
                                    return num11;
                                if (num11 > 0)
                                    return num11;
                                // When both names tie, the argument lists are compared with F#
                                // structural list ordering, element by element with ordinal
                                // strings. When one list is a prefix of the other, the shorter one
                                // ranks lower.
                                return call1.item3.CompareTo((object)call2.item3, LanguagePrimitives.GenericComparer);
                            case 10:
                                CanLet.Field fld1 = (CanLet.Field)this;
                                CanLet.Field fld2 = (CanLet.Field)obj;
                                int num12 = string.CompareOrdinal(fld1.item1, fld2.item1);
                                if (num12 < 0)
                                    return num12;
                                if (num12 > 0)
                                    return num12;
                                return string.CompareOrdinal(fld1.item2, fld2.item2);
                            case 11:
                                CanLet.While while1 = (CanLet.While)this;
                                CanLet.While while2 = (CanLet.While)obj;
                                int num13 = string.CompareOrdinal(while1.item1, while2.item1);
                                if (num13 < 0)
                                    return num13;
                                if (num13 > 0)
                                    return num13;
                                // When the names tie, the loop bodies decide. Canon's
                                // comparer-taking CompareTo may recurse into further While cases
                                // inside the body.
                                return while1.item2.CompareTo((object)while2.item2, LanguagePrimitives.GenericComparer);
                            case 12:
                                CanLet.NewB newB1 = (CanLet.NewB)this;
                                CanLet.NewB newB2 = (CanLet.NewB)obj;
                                int num14 = string.CompareOrdinal(newB1.item1, newB2.item1);
                                if (num14 < 0)
                                    return num14;
                                if (num14 > 0)
                                    return num14;
                                int num15 = string.CompareOrdinal(newB1.item2, newB2.item2);
                                if (num15 < 0)
                                    return num15;
                                if (num15 > 0)
                                    return num15;
                                // The CanMeth lists are compared last, only after both strings
                                // tie, using structural list ordering with the generic comparer.
                                return newB1.item3.CompareTo((object)newB2.item3, LanguagePrimitives.GenericComparer);
                            // This is reached only for a tag outside 0 to 12. Two such values with
                            // the same tag compare as equal.
                            default:
                                return 0;
                        }
                    }
                    else
                        return num - other;
                }
                else
                    return 1;
            }
            else
            {
                if (obj != null)
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// The argument is cast directly, so passing an object that is not a CanLet throws
        /// InvalidCastException rather than returning a value. A null argument casts to a null
        /// CanLet and therefore compares as 1.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            return this.CompareTo((CanLet)obj);
        }

        /// <summary>
        /// This gives the same ordering as CompareTo(CanLet), except that the caller's comparer is
        /// passed down into the NullL, Call, While and NewB nested values. Ints and strings are
        /// still compared numerically and ordinally whatever comparer is given. A new case has to
        /// be added to both methods in the same way.
        /// </summary>
        public virtual int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // As in CompareTo(object), a non-CanLet argument makes this cast throw
            // InvalidCastException.
            CanLet canLet = (CanLet)obj;
            if (this != null)
            {
                if (canLet != null)
                {
                    int num = this._tag;
                    int other = canLet._tag;
                    if (num == other)
                    {
                        switch (this.Tag)
                        {
                            case 0:
                                CanLet.NullL nullL1 = (CanLet.NullL)this;
                                CanLet.NullL nullL2 = (CanLet.NullL)canLet;
                                // The caller's comparer, not the generic one, decides how the
                                // TypeExpr values rank.
                                return nullL1.item.CompareTo((object)nullL2.item, comp);
                            case 1:
                                CanLet.Num num1 = (CanLet.Num)this;
                                CanLet.Num num2 = (CanLet.Num)canLet;
                                if (num1.item < num2.item)
                                    return -1;
                                return num1.item > num2.item ? 1 : 0;
                            case 2:
                                return 0;
                            case 3:
                                CanLet.Minus minus1 = (CanLet.Minus)this;
                                CanLet.Minus minus2 = (CanLet.Minus)canLet;
                                int num3 = string.CompareOrdinal(minus1.item1, minus2.item1);
                                if (num3 < 0)
                                    return num3;
                                if (num3 > 0)
                                    return num3;
                                return string.CompareOrdinal(minus1.item2, minus2.item2);
                            case 4:
                                CanLet.Plus plus1 = (CanLet.Plus)this;
                                CanLet.Plus plus2 = (CanLet.Plus)canLet;
                                int num4 = string.CompareOrdinal(plus1.item1, plus2.item1);
                                if (num4 < 0)
                                    return num4;
                                if (num4 > 0)
                                    return num4;
                                return string.CompareOrdinal(plus1.item2, plus2.item2);
                            case 5:
                                CanLet.Equal eq1 = (CanLet.Equal)this;
                                CanLet.Equal eq2 = (CanLet.Equal)canLet;
                                int num5 = string.CompareOrdinal(eq1.item1, eq2.item1);
                                if (num5 < 0)
                                    return num5;
                                if (num5 > 0)
                                    return num5;
                                return string.CompareOrdinal(eq1.item2, eq2.item2);
                            case 6:
                                CanLet.Greater gre1 = (CanLet.Greater)this;
                                CanLet.Greater gre2 = (CanLet.Greater)canLet;
                                int num6 = string.CompareOrdinal(gre1.item1, gre2.item1);
                                if (num6 < 0)
                                    return num6;
                                if (num6 > 0)
                                    return num6;
                                return string.CompareOrdinal(gre1.item2, gre2.item2);
                            case 7:
                                CanLet.Assn assn1 = (CanLet.Assn)this;
                                CanLet.Assn assn2 = (CanLet.Assn)canLet;
                                int num7 = string.CompareOrdinal(assn1.item1, assn2.item1);
                                if (num7 < 0)
                                    return num7;
                                if (num7 > 0)
                                    return num7;
                                int num8 = string.CompareOrdinal(assn1.item2, assn2.item2);
                                if (num8 < 0)
                                    return num8;
                                if (num8 > 0)
                                    return num8;
                                return string.CompareOrdinal(assn1.item3, assn2.item3);
                            case 8:
                                CanLet.Cast cast1 = (CanLet.Cast)this;
                                CanLet.Cast cast2 = (CanLet.Cast)canLet;
                                int num9 = string.CompareOrdinal(cast1.item1, cast2.item1);
                                if (num9 < 0)
                                    return num9;
                                if (num9 > 0)
                                    return num9;
                                return string.CompareOrdinal(cast1.item2, cast2.item2);
                            case 9:
                                CanLet.Call call1 = (CanLet.Call)this;
                                CanLet.Call call2 = (CanLet.Call)canLet;
                                int num10 = string.CompareOrdinal(call1.item1, call2.item1);
                                if (num10 < 0)
                                    return num10;
                                if (num10 > 0)
                                    return num10;
                                int num11 = string.CompareOrdinal(call1.item2, call2.item2);
                                if (num11 < 0)
                                    return num11;
                                if (num11 > 0)
                                    return num11;
                                // The caller's comparer decides the list ordering, which matters
                                // only if it treats strings differently from the default.
                                return call1.item3.CompareTo((object)call2.item3, comp);
                            case 10:
                                CanLet.Field fld1 = (CanLet.Field)this;
                                CanLet.Field fld2 = (CanLet.Field)canLet;
                                int num12 = string.CompareOrdinal(fld1.item1, fld2.item1);
                                if (num12 < 0)
                                    return num12;
                                if (num12 > 0)
                                    return num12;
                                return string.CompareOrdinal(fld1.item2, fld2.item2);
                            case 11:
                                CanLet.While while1 = (CanLet.While)this;
                                CanLet.While while2 = (CanLet.While)canLet;
                                int num13 = string.CompareOrdinal(while1.item1, while2.item1);
                                if (num13 < 0)
                                    return num13;
                                if (num13 > 0)
                                    return num13;
                                return while1.item2.CompareTo((object)while2.item2, comp);
                            case 12:
                                CanLet.NewB newB1 = (CanLet.NewB)this;
                                CanLet.NewB newB2 = (CanLet.NewB)canLet;
                                int num14 = string.CompareOrdinal(newB1.item1, newB2.item1);
                                if (num14 < 0)
                                    return num14;
                                if (num14 > 0)
                                    return num14;
                                int num15 = string.CompareOrdinal(newB1.item2, newB2.item2);
                                if (num15 < 0)
                                    return num15;
                                if (num15 > 0)
                                    return num15;
                                return newB1.item3.CompareTo((object)newB2.item3, comp);
                            default:
                                return 0;
                        }
                    }
                    else
                        return num - other;
                }
                else
                    return 1;
            }
            else
            {
                if (canLet != null)
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// Mixes a case's fields into one hash. The tag number is the seed, and each step computes
        /// h = -1640531527 + (fieldHash + (h &lt;&lt; 6) + (h &gt;&gt; 2)). Fields are folded from
        /// last to first, so item1 enters in the final step. A null string contributes 0. Strings
        /// use string.GetHashCode, and only nested structural values receive comp.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                switch (this.Tag)
                {
                    case 0:
                        CanLet.NullL nullL = (CanLet.NullL)this;
                        num = 0;
                        // With seed 0 both shift terms are 0, so the hash is -1640531527 plus the
                        // TypeExpr's hash under comp.
                        return -1640531527 + (nullL.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    case 1:
                        CanLet.Num num1 = (CanLet.Num)this;
                        num = 1;
                        // Example for Num(5): the seed is 1, and 1 << 6 = 64 while 1 >> 2 = 0, so
                        // the result is -1640531527 + (5 + 64) = -1640531458.
                        return -1640531527 + (num1.item + ((num << 6) + (num >> 2)));
                    case 2:
                        // Every Skip returns the constant 2 without mixing. This matches Equals,
                        // which treats all Skip values as equal.
                        return 2;
                    case 3:
                        CanLet.Minus minus = (CanLet.Minus)this;
                        num = 3;
                        // The seed 3 gives shift terms 192 + 0, so the first step is h =
                        // -1640531527 + (hash(item2) + 192). The second step mixes hash(item1)
                        // with the shifted h. Swapping the two names therefore usually changes the
                        // hash.
                        num = -1640531527 + ((minus.item2 == null ? 0 : minus.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((minus.item1 == null ? 0 : minus.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 4:
                        CanLet.Plus plus = (CanLet.Plus)this;
                        num = 4;
                        num = -1640531527 + ((plus.item2 == null ? 0 : plus.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((plus.item1 == null ? 0 : plus.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 5:
                        CanLet.Equal eq = (CanLet.Equal)this;
                        num = 5;
                        num = -1640531527 + ((eq.item2 == null ? 0 : eq.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((eq.item1 == null ? 0 : eq.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 6:
                        CanLet.Greater gre = (CanLet.Greater)this;
                        num = 6;
                        num = -1640531527 + ((gre.item2 == null ? 0 : gre.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((gre.item1 == null ? 0 : gre.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 7:
                        CanLet.Assn assn = (CanLet.Assn)this;
                        num = 7;
                        // Assn folds three strings: with seed 7 the shift terms are 448 + 1 = 449
                        // before item3 is added. Then come item2 and item1, each using the
                        // previous result as h.
                        num = -1640531527 + ((assn.item3 == null ? 0 : assn.item3.GetHashCode()) + ((num << 6) + (num >> 2)));
                        num = -1640531527 + ((assn.item2 == null ? 0 : assn.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((assn.item1 == null ? 0 : assn.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 8:
                        CanLet.Cast cast = (CanLet.Cast)this;
                        num = 8;
                        num = -1640531527 + ((cast.item2 == null ? 0 : cast.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((cast.item1 == null ? 0 : cast.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 9:
                        CanLet.Call call = (CanLet.Call)this;
                        num = 9;
                        // The argument list is hashed through comp first, with seed 9 giving shift
                        // terms 576 + 2 = 578. The method name and then the receiver name are
                        // mixed in after it.
                        num = -1640531527 + (call.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        num = -1640531527 + ((call.item2 == null ? 0 : call.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((call.item1 == null ? 0 : call.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 10:
                        CanLet.Field fld = (CanLet.Field)this;
                        num = 10;
                        num = -1640531527 + ((fld.item2 == null ? 0 : fld.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((fld.item1 == null ? 0 : fld.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 11:
                        CanLet.While while1 = (CanLet.While)this;
                        num = 11;
                        // The Canon body is hashed through comp with seed 11 (shift terms 704 + 2
                        // = 706), and then the loop name is mixed in.
                        num = -1640531527 + (while1.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((while1.item1 == null ? 0 : while1.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    case 12:
                        CanLet.NewB newB = (CanLet.NewB)this;
                        num = 12;
                        // The CanMeth list is hashed through comp with seed 12 (shift terms 768 +
                        // 3 = 771). Then item2 and item1 follow.
                        num = -1640531527 + (newB.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        num = -1640531527 + ((newB.item2 == null ? 0 : newB.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
                        return -1640531527 + ((newB.item1 == null ? 0 : newB.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
                    default:
                        // Tags outside 0 to 12 all hash to 0, which agrees with Equals treating
                        // same-tag values of that kind as equal.
                        return 0;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// The parameterless hash uses the F# generic equality comparer, so it stays in step with
        /// Equals(object). Two values that are Equal produce the same hash.
        /// </summary>
        [CompilerGenerated]
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality with the caller's comparer passed down into nested values. An
        /// argument that is not a CanLet, or null, gives false, and so do differing tags. Fields
        /// are checked in order and the check stops at the first mismatch.
        /// </summary>
        public virtual bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // The as-cast turns a non-CanLet or null argument into null instead of throwing,
                // unlike the CompareTo overloads.
                CanLet canLet = obj as CanLet;
                if (canLet != null)
                {
                    int num = this._tag;
                    int other = canLet._tag;
                    if (num == other)
                    {
                        switch (this.Tag)
                        {
                            case 0:
                                CanLet.NullL nullL1 = (CanLet.NullL)this;
                                CanLet.NullL nullL2 = (CanLet.NullL)canLet;
                                // The TypeExpr values are compared under the caller's comparer, so
                                // comp decides whether two NullL values match.
                                return nullL1.item.Equals(nullL2.item, comp);
                            case 1:
                                CanLet.Num num1 = (CanLet.Num)this;
                                CanLet.Num num2 = (CanLet.Num)canLet;
                                // Num values are equal exactly when their ints are equal.
                                return num1.item == num2.item;
                            case 2:
                                // Any two Skip values are equal because the case has no fields.
                                return true;
                            case 3:
                                CanLet.Minus minus1 = (CanLet.Minus)this;
                                CanLet.Minus minus2 = (CanLet.Minus)canLet;
                                // The static string.Equals is ordinal and case-sensitive, and two
                                // null strings count as equal. item2 is only looked at when item1
                                // matches.
                                if (string.Equals(minus1.item1, minus2.item1))
                                    return string.Equals(minus1.item2, minus2.item2);
                                return false;
                            case 4:
                                CanLet.Plus plus1 = (CanLet.Plus)this;
                                CanLet.Plus plus2 = (CanLet.Plus)canLet;
                                if (string.Equals(plus1.item1, plus2.item1))
                                    return string.Equals(plus1.item2, plus2.item2);
                                return false;
                            case 5:
                                CanLet.Equal eq1 = (CanLet.Equal)this;
                                CanLet.Equal eq2 = (CanLet.Equal)canLet;
                                if (string.Equals(eq1.item1, eq2.item1))
                                    return string.Equals(eq1.item2, eq2.item2);
                                return false;
                            case 6:
                                CanLet.Greater gre1 = (CanLet.Greater)this;
                                CanLet.Greater gre2 = (CanLet.Greater)canLet;
                                if (string.Equals(gre1.item1, gre2.item1))
                                    return string.Equals(gre1.item2, gre2.item2);
                                return false;
                            case 7:
                                CanLet.Assn assn1 = (CanLet.Assn)this;
                                CanLet.Assn assn2 = (CanLet.Assn)canLet;
                                // The nested ifs act as item1 && item2 && item3, checked in that
                                // order.
                                if (string.Equals(assn1.item1, assn2.item1))
                                {
                                    if (string.Equals(assn1.item2, assn2.item2))
                                        return string.Equals(assn1.item3, assn2.item3);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            case 8:
                                CanLet.Cast cast1 = (CanLet.Cast)this;
                                CanLet.Cast cast2 = (CanLet.Cast)canLet;
                                if (string.Equals(cast1.item1, cast2.item1))
                                    return string.Equals(cast1.item2, cast2.item2);
                                return false;
                            case 9:
                                CanLet.Call call1 = (CanLet.Call)this;
                                CanLet.Call call2 = (CanLet.Call)canLet;
                                // Both names must match before the argument lists are compared
                                // under comp. Lists of different lengths are unequal.
                                if (string.Equals(call1.item1, call2.item1))
                                {
                                    if (string.Equals(call1.item2, call2.item2))
                                        return call1.item3.Equals(call2.item3, comp);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            case 10:
                                CanLet.Field fld1 = (CanLet.Field)this;
                                CanLet.Field fld2 = (CanLet.Field)canLet;
                                if (string.Equals(fld1.item1, fld2.item1))
                                    return string.Equals(fld1.item2, fld2.item2);
                                return false;
                            case 11:
                                CanLet.While while1 = (CanLet.While)this;
                                CanLet.While while2 = (CanLet.While)canLet;
                                // When the names match, the loop bodies are compared through
                                // Canon's comparer-taking Equals.
                                if (string.Equals(while1.item1, while2.item1))
                                    return while1.item2.Equals(while2.item2, comp);
                                return false;
                            case 12:
                                CanLet.NewB newB1 = (CanLet.NewB)this;
                                CanLet.NewB newB2 = (CanLet.NewB)canLet;
                                if (string.Equals(newB1.item1, newB2.item1))
                                {
                                    if (string.Equals(newB1.item2, newB2.item2))
                                        return newB1.item3.Equals(newB2.item3, comp);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            // Only tags outside 0 to 12 reach this branch. Such values are equal
                            // whenever their tags match.
                            default:
                                return true;
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj == null;
        }

        /// <summary>
        /// The text comes from converting the value with ToTerm and printing the resulting Term.
        /// Two values that ToTerm maps to the same Term print identically: any NullL, whatever its
        /// TypeExpr, prints like Term.Null.
        /// </summary>
        public override string ToString()
        {
            return ToTerm(this).ToString();
        }

        /// <summary>
        /// Converts one binding back into a term. Operand names become bound-variable terms through
        /// Term.NewBVar. The Equal and Field names, the second Assn item, the first Cast item, the
        /// Call method name and both NewB names go in as plain strings. Operands keep their
        /// positions: item1 is always passed before item2.
        /// </summary>
        public static Term ToTerm(CanLet cl)
        {
            // The switch reads cl.Tag first, so a null argument throws NullReferenceException
            // before any case is chosen.
            switch (cl.Tag)
            {
                // The NullL case always gives Term.Null, and the TypeExpr it carries plays no part
                // in the result.
                case 0:
                    return Term.Null;
                case 1:
                    // The stored int is passed through as it stands.
                    return Term.NewNum(((CanLet.Num)cl).item);
                case 2:
                    return Term.Skip;
                case 3:
                    CanLet.Minus minus = (CanLet.Minus)cl;
                    // Example: Minus("x","y") becomes Term.NewMinus(Term.NewBVar("x"),
                    // Term.NewBVar("y")).
                    return Term.NewMinus(Term.NewBVar(minus.item1), Term.NewBVar(minus.item2));
                case 4:
                    CanLet.Plus plus = (CanLet.Plus)cl;
                    return Term.NewPlus(Term.NewBVar(plus.item1), Term.NewBVar(plus.item2));
                // The Greater case appears before the Equal case here. A switch matches cases by
                // value, so this order has no effect.
                case 6:
                    CanLet.Greater gre = (CanLet.Greater)cl;
                    return Term.NewGre(Term.NewBVar(gre.item1), Term.NewBVar(gre.item2));
                case 5:
                    CanLet.Equal eq = (CanLet.Equal)cl;
                    return Term.NewVEq(eq.item1, eq.item2);
                case 7:
                    CanLet.Assn assn = (CanLet.Assn)cl;
                    // Example: Assn("p","f","q") becomes Term.NewAssn(Term.NewBVar("p"), "f",
                    // Term.NewBVar("q")).
                    return Term.NewAssn(Term.NewBVar(assn.item1), assn.item2, Term.NewBVar(assn.item3));
                case 8:
                    CanLet.Cast cast = (CanLet.Cast)cl;
                    // Example: Cast("a","b") becomes Term.NewCast("a", Term.NewBVar("b")).
                    return Term.NewCast(cast.item1, Term.NewBVar(cast.item2));
                case 9:
                    CanLet.Call call = (CanLet.Call)cl;
                    // Each argument name is mapped, in list order, through
                    // CanonTable.BoundVarFactory. An empty argument list gives an
                    // empty term list.
                    return Term.NewCall(Term.NewBVar(call.item1), call.item2, ListModule.Map<string, Term>(new CanonTable.BoundVarFactory(), call.item3));
                case 10:
                    CanLet.Field fld = (CanLet.Field)cl;
                    return Term.NewVFld(fld.item1, fld.item2);
                case 11:
                    // Example: While("c", body) becomes
                    // Term.NewWhile(Term.NewFld(Term.NewBVar("c"), "_val"), Canon.ToTerm(body)).
                    CanLet.While loop = (CanLet.While)cl;
                    // The loop guard is built as the field "_val" of the bound variable named by
                    // item1. The body is converted recursively through Canon.ToTerm.
                    return Term.NewWhile(Term.NewFld(Term.NewBVar(loop.item1), "_val"), Canon.ToTerm(loop.item2));
                case 12:
                    CanLet.NewB newB = (CanLet.NewB)cl;
                    // The method list is mapped element by element through
                    // CanonTable.MethSpecMapper, keeping its order.
                    return Term.NewNew(newB.item1, newB.item2, ListModule.Map<CanMeth, MethSpec>(new CanonTable.MethSpecMapper(), newB.item3));
                // A tag outside 0 to 12 falls back to Term.Null instead of throwing.
                default:
                    return Term.Null;
            }
        }

        /// <summary>
        /// This is the typed equality behind IEquatable. It has the same shape as Equals(object,
        /// IEqualityComparer), but nested values use their own Equals and F# generic equality
        /// instead of a passed comparer. Both methods have to change together when a case is added.
        /// </summary>
        public virtual bool Equals(CanLet obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = this._tag;
                    int other = obj._tag;
                    if (num == other)
                    {
                        switch (this.Tag)
                        {
                            case 0:
                                CanLet.NullL nullL1 = (CanLet.NullL)this;
                                CanLet.NullL nullL2 = (CanLet.NullL)obj;
                                // TypeExpr is compared through its own Equals(object) here, not
                                // through a comparer.
                                return nullL1.item.Equals(nullL2.item);
                            case 1:
                                CanLet.Num num1 = (CanLet.Num)this;
                                CanLet.Num num2 = (CanLet.Num)obj;
                                return num1.item == num2.item;
                            case 2:
                                return true;
                            case 3:
                                CanLet.Minus minus1 = (CanLet.Minus)this;
                                CanLet.Minus minus2 = (CanLet.Minus)obj;
                                if (string.Equals(minus1.item1, minus2.item1))
                                    return string.Equals(minus1.item2, minus2.item2);
                                return false;
                            case 4:
                                CanLet.Plus plus1 = (CanLet.Plus)this;
                                CanLet.Plus plus2 = (CanLet.Plus)obj;
                                if (string.Equals(plus1.item1, plus2.item1))
                                    return string.Equals(plus1.item2, plus2.item2);
                                return false;
                            case 5:
                                CanLet.Equal eq1 = (CanLet.Equal)this;
                                CanLet.Equal eq2 = (CanLet.Equal)obj;
                                if (string.Equals(eq1.item1, eq2.item1))
                                    return string.Equals(eq1.item2, eq2.item2);
                                return false;
                            case 6:
                                CanLet.Greater gre1 = (CanLet.Greater)this;
                                CanLet.Greater gre2 = (CanLet.Greater)obj;
                                if (string.Equals(gre1.item1, gre2.item1))
                                    return string.Equals(gre1.item2, gre2.item2);
                                return false;
                            case 7:
                                CanLet.Assn assn1 = (CanLet.Assn)this;
                                CanLet.Assn assn2 = (CanLet.Assn)obj;
                                if (string.Equals(assn1.item1, assn2.item1))
                                {
                                    if (string.Equals(assn1.item2, assn2.item2))
                                        return string.Equals(assn1.item3, assn2.item3);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            case 8:
                                CanLet.Cast cast1 = (CanLet.Cast)this;
                                CanLet.Cast cast2 = (CanLet.Cast)obj;
                                if (string.Equals(cast1.item1, cast2.item1))
                                    return string.Equals(cast1.item2, cast2.item2);
                                return false;
                            // When both names match, the argument lists are compared with F#
                            // generic structural equality. That compares the strings element by
                            // element, and lists of different lengths are unequal.
                            case 9:
                                CanLet.Call call1 = (CanLet.Call)this;
                                CanLet.Call call2 = (CanLet.Call)obj;
                                if (string.Equals(call1.item1, call2.item1))
                                {
                                    if (string.Equals(call1.item2, call2.item2))
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(call1.item3, call2.item3);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            case 10:
                                CanLet.Field fld1 = (CanLet.Field)this;
                                CanLet.Field fld2 = (CanLet.Field)obj;
                                if (string.Equals(fld1.item1, fld2.item1))
                                    return string.Equals(fld1.item2, fld2.item2);
                                return false;
                            case 11:
                                CanLet.While while1 = (CanLet.While)this;
                                CanLet.While while2 = (CanLet.While)obj;
                                if (string.Equals(while1.item1, while2.item1))
                                    return while1.item2.Equals(while2.item2);
                                return false;
                            // The CanMeth lists go through the same F# generic structural
                            // equality, so CanMeth's own equality decides element by element.
                            case 12:
                                CanLet.NewB newB1 = (CanLet.NewB)this;
                                CanLet.NewB newB2 = (CanLet.NewB)obj;
                                if (string.Equals(newB1.item1, newB2.item1))
                                {
                                    if (string.Equals(newB1.item2, newB2.item2))
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<CanMeth>>(newB1.item3, newB2.item3);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            // Only tags outside 0 to 12 reach this branch, and matching tags alone
                            // make such values equal.
                            default:
                                return true;
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj == null;
        }

        /// <summary>
        /// A null argument or one that is not a CanLet gives false. Any other argument goes to the
        /// typed Equals, not to the comparer overload.
        /// </summary>
        [CompilerGenerated]
        public sealed override bool Equals(object obj)
        {
            CanLet canLet = obj as CanLet;
            if (canLet != null)
                return this.Equals(canLet);
            else
                return false;
        }

        /// <summary>
        /// Case class for tag 0, holding one TypeExpr. The debugger shows it through
        /// NullLiteralDebugView.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(CanLet.NullLiteralDebugView))]
        [Serializable]
        public class NullL : CanLet
        {
            /// <summary>
            /// The fields of every case class are readonly and hidden from the debugger. A value
            /// cannot change after construction, so its own hash and ordering stay fixed while it
            /// is stored.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TypeExpr item;
            [DebuggerNonUserCode]
            internal NullL(TypeExpr item)
              : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// The mapping numbers give the case and the field position, here case 0 and field 0.
            /// F# reflection uses them to match this property to the union field.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public TypeExpr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case class for tag 1, holding one int. The debugger shows it through NumDebugView.
        /// </summary>
        [CompilerGenerated]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CanLet.NumDebugView))]
        [Serializable]
        public class Num : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;
            [DebuggerNonUserCode]
            internal Num(int item)
              : base(1)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case class for tag 3, holding two names in a fixed order. Its constructor is internal,
        /// so values come from NewMinus.
        /// </summary>
        [DebuggerTypeProxy(typeof(CanLet.MinusDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilerGenerated]
        [Serializable]
        public class Minus : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Minus(string item1, string item2)
              : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            /// <summary>
            /// Field mappings (3, 0) and (3, 1) tie Item1 and Item2 to the first and second union
            /// fields. Reordering the properties without changing these numbers would break F#
            /// reflection and printing.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 4, holding two names in a fixed order. Values come from NewPlus.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CanLet.PlusDebugView))]
        [CompilerGenerated]
        [Serializable]
        public class Plus : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Plus(string item1, string item2)
              : base(4)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 5, built through NewEq. ToTerm passes both names to Term.NewVEq
        /// without wrapping them.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [DebuggerTypeProxy(typeof(CanLet.EqualDebugView))]
        [CompilerGenerated]
        public class Equal : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Equal(string item1, string item2)
              : base(5)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
            [DebuggerNonUserCode]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 6, built through NewGre. Both names become bound-variable terms in
        /// ToTerm.
        /// </summary>
        [DebuggerTypeProxy(typeof(CanLet.GreaterDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [CompilerGenerated]
        public class Greater : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Greater(string item1, string item2)
              : base(6)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 7, holding three strings. Its debug view is named AssignDebugView.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [DebuggerTypeProxy(typeof(CanLet.AssignDebugView))]
        [CompilerGenerated]
        public class Assn : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item3;
            [DebuggerNonUserCode]
            internal Assn(string item1, string item2, string item3)
              : base(7)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 2)]
            public string Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item3;
                }
            }
        }

        /// <summary>
        /// Case class for tag 8, holding two strings. Values come from NewCast.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(CanLet.CastDebugView))]
        public class Cast : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Cast(string item1, string item2)
              : base(8)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 9, holding two names and an argument-name list.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CanLet.CallDebugView))]
        [Serializable]
        [CompilerGenerated]
        public class Call : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            /// <summary>
            /// The list is compared and hashed structurally, so two Call values with equal lists
            /// match even when the list objects differ.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<string> item3;
            [DebuggerNonUserCode]
            internal Call(string item1, string item2, FSharpList<string> item3)
              : base(9)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
            public FSharpList<string> Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item3;
                }
            }
        }

        /// <summary>
        /// Case class for tag 10, built through NewFld. Both names go into Term.NewVFld unchanged.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(CanLet.FieldDebugView))]
        [CompilerGenerated]
        [Serializable]
        public class Field : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            [DebuggerNonUserCode]
            internal Field(string item1, string item2)
              : base(10)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 11, holding a name and a nested Canon body.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        [DebuggerTypeProxy(typeof(CanLet.WhileDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class While : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            /// <summary>
            /// This is the only field that holds a Canon. Equality, hashing, ordering and ToTerm
            /// all recurse into it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Canon item2;
            [DebuggerNonUserCode]
            internal While(string item1, Canon item2)
              : base(11)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
            [DebuggerNonUserCode]
            public Canon Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case class for tag 12, holding two names and a CanMeth list. Its debug view is named
        /// NewBlockDebugView.
        /// </summary>
        [CompilerGenerated]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [DebuggerTypeProxy(typeof(CanLet.NewBlockDebugView))]
        public class NewB : CanLet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item2;
            /// <summary>
            /// ToTerm maps this list element by element to MethSpec values, keeping the order.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<CanMeth> item3;
            [DebuggerNonUserCode]
            internal NewB(string item1, string item2, FSharpList<CanMeth> item3)
              : base(12)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
            [DebuggerNonUserCode]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
            public FSharpList<CanMeth> Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item3;
                }
            }
        }

        /// <summary>
        /// The debugger builds this proxy around a NullL value and shows its Item property, because
        /// the case's own field is hidden from the debugger.
        /// </summary>
        [CompilerGenerated]
        internal class NullLiteralDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.NullL _obj;

            [DebuggerNonUserCode]
            public NullLiteralDebugView(CanLet.NullL obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public TypeExpr Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Num. It shows the stored int through Item.
        /// </summary>
        [CompilerGenerated]
        internal class NumDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Num _obj;

            [DebuggerNonUserCode]
            public NumDebugView(CanLet.Num obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Minus. It shows both names in field order.
        /// </summary>
        [CompilerGenerated]
        internal class MinusDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Minus _obj;

            [DebuggerNonUserCode]
            public MinusDebugView(CanLet.Minus obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Plus. Item1 and Item2 read the hidden fields of the wrapped value.
        /// </summary>
        [CompilerGenerated]
        internal class PlusDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Plus _obj;

            [DebuggerNonUserCode]
            public PlusDebugView(CanLet.Plus obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the Equal case. It has the same two-name layout as the other binary
        /// cases.
        /// </summary>
        [CompilerGenerated]
        internal class EqualDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Equal _obj;

            [DebuggerNonUserCode]
            public EqualDebugView(CanLet.Equal obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Greater. It shows both names in field order.
        /// </summary>
        [CompilerGenerated]
        internal class GreaterDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Greater _obj;

            [DebuggerNonUserCode]
            public GreaterDebugView(CanLet.Greater obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Assn. It shows all three strings in field order.
        /// </summary>
        [CompilerGenerated]
        internal class AssignDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Assn _obj;

            [DebuggerNonUserCode]
            public AssignDebugView(CanLet.Assn obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 2)]
            public string Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item3;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Cast. It shows both strings in field order.
        /// </summary>
        [CompilerGenerated]
        internal class CastDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Cast _obj;

            [DebuggerNonUserCode]
            public CastDebugView(CanLet.Cast obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
            [DebuggerNonUserCode]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Call. It shows both names and the argument list.
        /// </summary>
        [CompilerGenerated]
        internal class CallDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Call _obj;

            [DebuggerNonUserCode]
            public CallDebugView(CanLet.Call obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
            [DebuggerNonUserCode]
            public FSharpList<string> Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item3;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the Field case. It shows both names in field order.
        /// </summary>
        [CompilerGenerated]
        internal class FieldDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.Field _obj;

            [DebuggerNonUserCode]
            public FieldDebugView(CanLet.Field obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
            [DebuggerNonUserCode]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for While. It shows the name and the nested Canon body.
        /// </summary>
        [CompilerGenerated]
        internal class WhileDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.While _obj;

            [DebuggerNonUserCode]
            public WhileDebugView(CanLet.While obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
            public Canon Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for NewB. It shows both names and the CanMeth list.
        /// </summary>
        [CompilerGenerated]
        internal class NewBlockDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CanLet.NewB _obj;

            [DebuggerNonUserCode]
            public NewBlockDebugView(CanLet.NewB obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
            public string Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
            [DebuggerNonUserCode]
            public FSharpList<CanMeth> Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item3;
                }
            }
        }
    }
}
