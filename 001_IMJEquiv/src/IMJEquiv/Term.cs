/*
 * Represents the terms of a language as a tagged union: one abstract-free base class holding an
 * integer tag, and one nested subclass per data-carrying case whose readonly fields hold that
 * case's parts. The two nullary cases share single instances instead of subclasses. Fields() lists
 * a case's parts in order, and structural hashing and equality are both driven by that array.
 * Comparison orders first by tag and hands same-tag pairs to TermComparers.CompareTerms. ToString
 * prints each case through an F# printf format, recursing into nested terms with %O.
 */
using System;
using System.Collections;
using App.Automata;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// A term of the language, one nested subclass per case that carries data and _tag numbering
    /// the 21 cases 0–20 in declaration order. Cases of different tags order by tag; cases of the
    /// same tag order through TermComparers.CompareTerms.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Term : IEquatable<Term>, IStructuralEquatable, IComparable<Term>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These values are what _tag holds and Tag returns. Fields, ToString and every subclass
        /// constructor use them, and CompareTo orders terms by them, so renumbering a case changes
        /// how all terms sort.
        /// </summary>
        public static class Tags
        {
            public const int BVar = 0;
            public const int Num = 1;
            public const int TUnit = 2;
            public const int Skip = 3;
            public const int Plus = 4;
            public const int Minus = 5;
            public const int GreaterThan = 6;
            public const int Equality = 7;
            public const int VariableEquality = 8;
            public const int Seq = 9;
            public const int Cond = 10;
            public const int Assn = 11;
            public const int FieldAccess = 12;
            public const int NamedField = 13;
            public const int Call = 14;
            public const int Cast = 15;
            public const int LetBinding = 16;
            public const int LetCast = 17;
            public const int LetClosure = 18;
            public const int While = 19;
            public const int New = 20;
        }

        /// <summary>
        /// Set once by the constructor. Each subclass passes its own constant, so a subclass
        /// instance's tag always matches its runtime type. The casts in Fields and ToString rely on
        /// that match.
        /// </summary>
        internal readonly int _tag;
        /// <summary>
        /// TUnit and Skip carry no data, so one shared instance each is built here and returned by
        /// Null and Skip. Their Fields arrays are empty, so any two terms with either of these tags
        /// are equal and hash to the bare tag.
        /// </summary>
        internal static readonly Term _unique_Null = new Term(Tags.TUnit);
        internal static readonly Term _unique_Skip = new Term(Tags.Skip);

        /// <summary>
        /// Only TUnit and Skip may be passed here directly. A data-carrying tag must come from its
        /// subclass, because Fields and ToString cast this to the subclass named by the tag.
        /// </summary>
        internal Term(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// The case number, 0–20, as listed in Tags.
        /// </summary>
        public int Tag { get { return _tag; } }

        /// <summary>
        /// Each factory builds a fresh subclass instance. Two separately built equal terms are
        /// still equal and hash alike through the structural Equals and GetHashCode below.
        /// </summary>
        public static Term NewBVar(string item) { return new BVar(item); }
        public static Term NewNum(int item) { return new Num(item); }
        /// <summary>
        /// The TUnit case, which ToString prints as "null".
        /// </summary>
        public static Term Null { get { return _unique_Null; } }
        public static Term Skip { get { return _unique_Skip; } }
        public static Term NewPlus(Term item1, Term item2) { return new Plus(item1, item2); }
        public static Term NewMinus(Term item1, Term item2) { return new Minus(item1, item2); }
        public static Term NewGre(Term item1, Term item2) { return new GreaterThan(item1, item2); }
        public static Term NewVEq(string item1, string item2) { return new VariableEquality(item1, item2); }
        public static Term NewCond(Term item1, Term item2, Term item3) { return new Cond(item1, item2, item3); }
        public static Term NewAssn(Term item1, string item2, Term item3) { return new Assn(item1, item2, item3); }
        public static Term NewFld(Term item1, string item2) { return new FieldAccess(item1, item2); }
        public static Term NewVFld(string item1, string item2) { return new NamedField(item1, item2); }
        public static Term NewCall(Term item1, string item2, FSharpList<Term> item3) { return new Call(item1, item2, item3); }
        public static Term NewCast(string item1, Term item2) { return new Cast(item1, item2); }
        public static Term NewLet(string item1, Term item2, Term item3) { return new LetBinding(item1, item2, item3); }
        public static Term NewWhile(Term item1, Term item2) { return new While(item1, item2); }
        public static Term NewNew(string item1, string item2, FSharpList<MethSpec> item3) { return new New(item1, item2, item3); }

        /// <summary>
        /// The fields of this case, first to last; the nullary cases have none.
        /// </summary>
        internal object[] Fields()
        {
            // The array order matches each subclass's field order, and GetHashCode and Equals walk
            // this array. Reordering an entry changes hash values, and both sides of a comparison
            // must use the same order. TUnit and Skip have no case here and reach the default.
            switch (_tag)
            {
                case Tags.BVar: return new object[] { ((BVar)this).item };
                case Tags.Num: return new object[] { ((Num)this).item };
                case Tags.Plus: { var t = (Plus)this; return new object[] { t.item1, t.item2 }; }
                case Tags.Minus: { var t = (Minus)this; return new object[] { t.item1, t.item2 }; }
                case Tags.GreaterThan: { var t = (GreaterThan)this; return new object[] { t.item1, t.item2 }; }
                case Tags.Equality: { var t = (Equality)this; return new object[] { t.item1, t.item2 }; }
                case Tags.VariableEquality: { var t = (VariableEquality)this; return new object[] { t.item1, t.item2 }; }
                case Tags.Seq: { var t = (Seq)this; return new object[] { t.item1, t.item2 }; }
                case Tags.Cond: { var t = (Cond)this; return new object[] { t.item1, t.item2, t.item3 }; }
                case Tags.Assn: { var t = (Assn)this; return new object[] { t.item1, t.item2, t.item3 }; }
                case Tags.FieldAccess: { var t = (FieldAccess)this; return new object[] { t.item1, t.item2 }; }
                case Tags.NamedField: { var t = (NamedField)this; return new object[] { t.item1, t.item2 }; }
                case Tags.Call: { var t = (Call)this; return new object[] { t.item1, t.item2, t.item3 }; }
                case Tags.Cast: { var t = (Cast)this; return new object[] { t.item1, t.item2 }; }
                case Tags.LetBinding: { var t = (LetBinding)this; return new object[] { t.item1, t.item2, t.item3 }; }
                case Tags.LetCast: { var t = (LetCast)this; return new object[] { t.item1, t.item2, t.item3, t.item4 }; }
                case Tags.LetClosure: { var t = (LetClosure)this; return new object[] { t.item1, t.item2, t.item3, t.item4, t.item5 }; }
                case Tags.While: { var t = (While)this; return new object[] { t.item1, t.item2 }; }
                case Tags.New: { var t = (New)this; return new object[] { t.item1, t.item2, t.item3 }; }
                // Only the nullary TUnit and Skip reach this, because every data-carrying tag has
                // its own case above.
                default: return new object[0];
            }
        }

        /// <summary>
        /// A null argument sorts below every term. Different tags decide the result alone:
        /// comparing Num (1) with Plus (4) gives 1 - 4 = -3, whatever the parts hold.
        /// </summary>
        public int CompareTo(Term obj)
        {
            if (obj == null)
                return 1;
            // Tags lie in 0..20, so the difference cannot overflow.
            if (_tag != obj._tag)
                return _tag - obj._tag;
            // Same tag means same subclass, so CompareTerms receives two terms of one case. The
            // comparer slot is left null.
            return TermComparers.CompareTerms(this, obj, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-Term argument. A null argument casts to
        /// null and so returns 1.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((Term)obj); }

        /// <summary>
        /// CompareTerms compares nested terms and lists with the generic comparer, so comp is not
        /// passed on.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) { return CompareTo((Term)obj); }

        /// <summary>
        /// Seeded with the tag; fields are folded last to first as h = -1640531527 + (fieldHash +
        /// ((h &lt;&lt; 6) + (h &gt;&gt; 2))). Strings hash ordinally (null as 0), nested terms and
        /// lists through comp.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // Fields gives the parts to fold. TUnit and Skip give an empty array, so their hash is
            // just the tag: 2 and 3.
            object[] fields = Fields();
            // Seeding with the tag keeps cases with identical parts apart. Plus(a, b) and Minus(a,
            // b) start from 4 and 5 and so usually hash differently.
            int h = _tag;
            for (int i = fields.Length - 1; i >= 0; i--)
            {
                object f = fields[i];
                // Nested terms and F# lists go through comp. An int part hashes to its own value.
                // A null string part counts as 0 and cannot throw.
                int fh = f is IStructuralEquatable se ? se.GetHashCode(comp) : f == null ? 0 : f.GetHashCode();
                // For Num(5): h starts at 1, fh is 5, and (1 << 6) + (1 >> 2) = 64, so h =
                // -1640531527 + 69 = -1640531458. Arithmetic wraps silently on overflow in
                // unchecked code, so large values just wrap around.
                h = -1640531527 + (fh + ((h << 6) + (h >> 2)));
            }
            return h;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so dictionaries and hash sets get the same value as
        /// the structural overload. Equal terms therefore land in the same bucket.
        /// </summary>
        public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            Term other = obj as Term;
            // Terms of different cases are never equal, and a null or non-Term argument returns
            // false without reading any fields.
            if (other == null || _tag != other._tag)
                return false;
            // Equal tags mean the same subclass, so both arrays have the same length and indexing
            // theirs by mine's length stays in range.
            object[] mine = Fields(), theirs = other.Fields();
            for (int i = 0; i < mine.Length; i++)
            {
                // Nested terms and lists compare structurally through comp. Strings and ints fall
                // to object.Equals, which gives ordinal string equality and value equality for
                // ints.
                bool same = mine[i] is IStructuralEquatable se ? se.Equals(theirs[i], comp) : object.Equals(mine[i], theirs[i]);
                if (!same)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the F# ER comparer, under which a value compares equal to itself even where plain
        /// IEEE equality would not.
        /// </summary>
        public bool Equals(Term obj) { return Equals(obj, LanguagePrimitives.GenericEqualityERComparer); }

        /// <summary>
        /// A non-Term argument becomes null through the as-cast and returns false rather than
        /// throwing.
        /// </summary>
        public sealed override bool Equals(object obj) { return Equals(obj as Term); }

        /// <summary>
        /// Each data case fills an F# printf format. %O calls ToString on a nested term, so
        /// printing recurses down the whole tree and the result is built from the leaves up.
        /// </summary>
        public override string ToString()
        {
            switch (_tag)
            {
                case Tags.BVar: return ((BVar)this).item;
                case Tags.Num: return ((Num)this).item.ToString();
                case Tags.TUnit: return "null";
                case Tags.Skip: return "skip";
                // Plus(Num 1, Num 2) prints as "(1 + 2)". The binary operators are wrapped in
                // parentheses, so nesting shows in the text: Plus(Plus(1, 2), 3) prints "((1 + 2)
                // + 3)".
                case Tags.Plus: { var t = (Plus)this; return new TermComparers.TermTermCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc1(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("(%O + %O)"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.Minus: { var t = (Minus)this; return new TermComparers.TermTermCurry2(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc2(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("(%O - %O)"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.GreaterThan: { var t = (GreaterThan)this; return new TermComparers.TermTermCurry3(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc3(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("(%O > %O)"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.Equality: { var t = (Equality)this; return new TermComparers.TermTermCurry4(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc4(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("(%O == %O)"))).Invoke(t.item1).Invoke(t.item2); }
                // VariableEquality compares two names and prints a single "=" between them.
                // Equality compares two terms and prints "==".
                case Tags.VariableEquality: { var t = (VariableEquality)this; return new TermComparers.StringStringCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, string>>>(new TermComparers.IdentityStringFunc5(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("(%s = %s)"))).Invoke(t.item1).Invoke(t.item2); }
                // A sequence prints as its two parts joined by "; " with no surrounding
                // parentheses.
                case Tags.Seq: { var t = (Seq)this; return new TermComparers.TermTermCurry5(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc6(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("%O; %O"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.Cond: { var t = (Cond)this; return new TermComparers.TermTermStringCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, FSharpFunc<Term, string>>>>(new TermComparers.IdentityStringFunc7(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, FSharpFunc<Term, string>>>, Unit, string, string, Tuple<Term, Term, Term>>("if %O then %O else %O"))).Invoke(t.item1).Invoke(t.item2).Invoke(t.item3); }
                case Tags.Assn: { var t = (Assn)this; return new TermComparers.TermStringTermCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<string, FSharpFunc<Term, string>>>>(new TermComparers.IdentityStringFunc8(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<string, FSharpFunc<Term, string>>>, Unit, string, string, Tuple<Term, string, Term>>("%O.%s := %O"))).Invoke(t.item1).Invoke(t.item2).Invoke(t.item3); }
                case Tags.FieldAccess: { var t = (FieldAccess)this; return new TermComparers.TermStringCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<string, string>>>(new TermComparers.IdentityStringFunc9(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<string, string>>, Unit, string, string, Tuple<Term, string>>("%O.%s"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.NamedField: { var t = (NamedField)this; return new TermComparers.StringStringCurry2(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, string>>>(new TermComparers.IdentityStringFunc10(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s.%s"))).Invoke(t.item1).Invoke(t.item2); }
                // Arguments are joined with ", " between empty delimiters. x.m with arguments 1
                // and 2 prints "x.m(1, 2)", and an empty argument list prints "x.m()".
                case Tags.Call: { var t = (Call)this; return new TermComparers.TermStringStringCurry2(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<string, FSharpFunc<string, string>>>>(new TermComparers.IdentityStringFunc11(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<Term, string, string>>("%O.%s(%s)"))).Invoke(t.item1).Invoke(t.item2).Invoke(List.toStringWithDelims<Term>("", ", ", "", t.item3)); }
                case Tags.Cast: { var t = (Cast)this; return new TermComparers.StringTermStringCurry2(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc12(), new PrintfFormat<FSharpFunc<string, FSharpFunc<Term, string>>, Unit, string, string, Tuple<string, Term>>("(%s) %O"))).Invoke(t.item1).Invoke(t.item2); }
                case Tags.LetBinding: { var t = (LetBinding)this; return new TermComparers.StringTermTermStringCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<Term, FSharpFunc<Term, string>>>>(new TermComparers.IdentityStringFunc13(), new PrintfFormat<FSharpFunc<string, FSharpFunc<Term, FSharpFunc<Term, string>>>, Unit, string, string, Tuple<string, Term, Term>>("let %s = %O in %O"))).Invoke(t.item1).Invoke(t.item2).Invoke(t.item3); }
                case Tags.LetCast: { var t = (LetCast)this; return new TermComparers.StringStringStringTermCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>>(new TermComparers.IdentityStringFunc14(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>, Unit, string, string, Tuple<string, string, string, Term>>("let %s = (%s) %s in %O"))).Invoke(t.item1).Invoke(t.item2).Invoke(t.item3).Invoke(t.item4); }
                // Printed as a let whose right-hand side is a method call, for example "let y =
                // x.m(1, 2) in body". The argument list is joined the same way as in Call.
                case Tags.LetClosure: { var t = (LetClosure)this; return new TermComparers.StringStringStringStringCurry1(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>>>(new TermComparers.IdentityStringFunc15(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>>, Unit, string, string, Tuple<string, string, string, string, Term>>("let %s = %s.%s(%s) in %O"))).Invoke(t.item1).Invoke(t.item2).Invoke(t.item3).Invoke(List.toStringWithDelims<Term>("", ", ", "", t.item4)).Invoke(t.item5); }
                case Tags.While: { var t = (While)this; return new TermComparers.TermTermCurry8(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Term, FSharpFunc<Term, string>>>(new TermComparers.IdentityStringFunc16(), new PrintfFormat<FSharpFunc<Term, FSharpFunc<Term, string>>, Unit, string, string, Tuple<Term, Term>>("while %O do %O"))).Invoke(t.item1).Invoke(t.item2); }
                // Only New reaches this branch, since every other tag has its own case above. The
                // method specifications are joined with ", " inside the braces.
                default: { var t = (New)this; return new TermComparers.StringStringStringCurry2(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new TermComparers.IdentityStringFunc17(), new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("new { %s : %s; %s }"))).Invoke(t.item1).Invoke(t.item2).Invoke(List.toStringWithDelims<MethSpec>("", ", ", "", t.item3)); }
            }
        }

        /// <summary>
        /// The single part is a name, printed exactly as stored.
        /// </summary>
        [Serializable]
        public class BVar : Term
        {
            internal readonly string item;
            internal BVar(string item) : base(Tags.BVar) { this.item = item; }
        }

        /// <summary>
        /// The single part is an int, printed in decimal. Its hash is the int's own value.
        /// </summary>
        [Serializable]
        public class Num : Term
        {
            internal readonly int item;
            internal Num(int item) : base(Tags.Num) { this.item = item; }
        }

        [Serializable]
        public class Plus : Term
        {
            internal readonly Term item1, item2;
            internal Plus(Term item1, Term item2) : base(Tags.Plus) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class Minus : Term
        {
            internal readonly Term item1, item2;
            internal Minus(Term item1, Term item2) : base(Tags.Minus) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class GreaterThan : Term
        {
            internal readonly Term item1, item2;
            internal GreaterThan(Term item1, Term item2) : base(Tags.GreaterThan) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class Equality : Term
        {
            internal readonly Term item1, item2;
            internal Equality(Term item1, Term item2) : base(Tags.Equality) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class VariableEquality : Term
        {
            internal readonly string item1, item2;
            internal VariableEquality(string item1, string item2) : base(Tags.VariableEquality) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class Seq : Term
        {
            internal readonly Term item1, item2;
            internal Seq(Term item1, Term item2) : base(Tags.Seq) { this.item1 = item1; this.item2 = item2; }
        }

        [Serializable]
        public class Cond : Term
        {
            internal readonly Term item1, item2, item3;
            internal Cond(Term item1, Term item2, Term item3) : base(Tags.Cond) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }

        /// <summary>
        /// Printed as "target.field := value": item1 is the target term, item2 the field name and
        /// item3 the assigned term.
        /// </summary>
        [Serializable]
        public class Assn : Term
        {
            internal readonly Term item1;
            internal readonly string item2;
            internal readonly Term item3;
            internal Assn(Term item1, string item2, Term item3) : base(Tags.Assn) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }

        /// <summary>
        /// Printed as "target.field", where the target is a term.
        /// </summary>
        [Serializable]
        public class FieldAccess : Term
        {
            internal readonly Term item1;
            internal readonly string item2;
            internal FieldAccess(Term item1, string item2) : base(Tags.FieldAccess) { this.item1 = item1; this.item2 = item2; }
        }

        /// <summary>
        /// Like FieldAccess, but the target is a name rather than a term, printed as "name.field".
        /// </summary>
        [Serializable]
        public class NamedField : Term
        {
            internal readonly string item1, item2;
            internal NamedField(string item1, string item2) : base(Tags.NamedField) { this.item1 = item1; this.item2 = item2; }
        }

        /// <summary>
        /// Printed as "target.method(args)". The argument list is an F# list, so it hashes and
        /// compares structurally along with the other parts.
        /// </summary>
        [Serializable]
        public class Call : Term
        {
            internal readonly Term item1;
            internal readonly string item2;
            internal readonly FSharpList<Term> item3;
            internal Call(Term item1, string item2, FSharpList<Term> item3) : base(Tags.Call) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }

        /// <summary>
        /// Printed as "(type) term".
        /// </summary>
        [Serializable]
        public class Cast : Term
        {
            internal readonly string item1;
            internal readonly Term item2;
            internal Cast(string item1, Term item2) : base(Tags.Cast) { this.item1 = item1; this.item2 = item2; }
        }

        /// <summary>
        /// Printed as "let name = bound in body".
        /// </summary>
        [Serializable]
        public class LetBinding : Term
        {
            internal readonly string item1;
            internal readonly Term item2, item3;
            internal LetBinding(string item1, Term item2, Term item3) : base(Tags.LetBinding) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }

        /// <summary>
        /// Printed as "let name = (type) name in body". The first three parts are strings and the
        /// body is a term.
        /// </summary>
        [Serializable]
        public class LetCast : Term
        {
            internal readonly string item1, item2, item3;
            internal readonly Term item4;
            internal LetCast(string item1, string item2, string item3, Term item4) : base(Tags.LetCast) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; }
        }

        /// <summary>
        /// The fourth part is the argument list and the fifth the body, matching the "let %s =
        /// %s.%s(%s) in %O" format.
        /// </summary>
        [Serializable]
        public class LetClosure : Term
        {
            internal readonly string item1, item2, item3;
            internal readonly FSharpList<Term> item4;
            internal readonly Term item5;
            internal LetClosure(string item1, string item2, string item3, FSharpList<Term> item4, Term item5) : base(Tags.LetClosure) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; this.item5 = item5; }
        }

        /// <summary>
        /// Printed as "while condition do body".
        /// </summary>
        [Serializable]
        public class While : Term
        {
            internal readonly Term item1, item2;
            internal While(Term item1, Term item2) : base(Tags.While) { this.item1 = item1; this.item2 = item2; }
        }

        /// <summary>
        /// The two names and the method-specification list are printed as "new { a : b; methods }".
        /// </summary>
        [Serializable]
        public class New : Term
        {
            internal readonly string item1, item2;
            internal readonly FSharpList<MethSpec> item3;
            internal New(string item1, string item2, FSharpList<MethSpec> item3) : base(Tags.New) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }
    }
}
