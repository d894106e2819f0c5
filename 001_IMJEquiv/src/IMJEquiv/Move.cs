/*
 * Models game moves as a class hierarchy keyed by an integer case tag, with nested subclasses
 * holding each case's payload and one shared instance for Dummy. Public factories are the way in
 * from outside the assembly, since every constructor is internal. Ordering and typed equality
 * check for null and then compare tags, and only pairs with the same tag go on to MoveComparers.
 * Hashing always uses MoveComparers, and ToString renders each case through F# printf formats.
 */
using System;
using System.Collections;
using App.Automata;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// A move of a game: a value (ValM, tag 0), a call of a method on a register with arguments
    /// (Call, tag 1), a return from a method on a register with a value (RetMove, tag 2), or the
    /// Dummy move (tag 3). Ordering, equality and hashing of same-case moves are MoveComparers'.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Move : IEquatable<Move>, IStructuralEquatable, IComparable<Move>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case tag from 0 to 3. It is fixed at construction, and comparison, equality and ToString
        /// all dispatch on it.
        /// </summary>
        internal readonly int _tag;
        /// <summary>
        /// Dummy carries no data, so the Dummy property always returns this one instance.
        /// </summary>
        internal static readonly Move _unique_Dummy = new Move(3);

        internal Move(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag { get { return _tag; } }

        /// <summary>
        /// Each factory returns the base Move type, so callers test Tag or cast to reach the
        /// payload.
        /// </summary>
        public static Move NewValM(Val item) { return new ValM(item); }
        public static Move NewCall(int item1, string item2, FSharpList<Val> item3) { return new Call(item1, item2, item3); }
        public static Move NewRet(int item1, string item2, Val item3) { return new RetMove(item1, item2, item3); }
        public static Move Dummy { get { return _unique_Dummy; } }

        public int CompareTo(Move obj)
        {
            // A null argument sorts before any move. For example, move.CompareTo(null) gives 1.
            if (obj == null)
                return 1;
            // Tags lie in 0..3, so the difference cannot overflow.
            if (_tag != obj._tag)
                return _tag - obj._tag;
            return MoveComparers.CompareMoves(this, obj, null);
        }

        /// <summary>
        /// Passing a non-Move object throws InvalidCastException at the cast. Passing null gives 1,
        /// as in the typed overload.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((Move)obj); }

        public int CompareTo(object obj, IComparer comp)
        {
            Move other = (Move)obj;
            if (other == null)
                return 1;
            if (_tag != other._tag)
                return _tag - other._tag;
            // The caller's comparer is handed on here. This lets structural comparisons of lists
            // or tuples of moves apply it to the payloads.
            return MoveComparers.CompareMovesWith(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp) { return MoveComparers.GetMoveHashCode(comp, this, null); }

        /// <summary>
        /// Sealed and based on F#'s generic equality comparer, so plain hashing agrees with
        /// structural hashing through that comparer.
        /// </summary>
        public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            Move other = obj as Move;
            // A move of a different case, or a non-Move, is unequal before MoveComparers is
            // reached.
            if (other == null || _tag != other._tag)
                return false;
            return MoveComparers.MovesEqualWith(this, other, comp, null);
        }

        public bool Equals(Move obj) { return MoveComparers.MovesEqual(this, obj, null); }

        public sealed override bool Equals(object obj) { return Equals(obj as Move); }

        public override string ToString()
        {
            switch (_tag)
            {
                case 0:
                    // Tag 0 prints only the value through %O, with no prefix.
                    return PrintfModule.PrintFormatToStringThen<string, FSharpFunc<Val, string>>(new MoveComparers.StringPassthrough(), new PrintfFormat<FSharpFunc<Val, string>, Unit, string, string, Val>("%O")).Invoke(((ValM)this).item);
                case 1:
                {
                    // Renders as "call" followed by the register number, a dot, the method name
                    // and the arguments in parentheses. For example, register 2, method "get" and
                    // two arguments give "call 2.get(…, …)".
                    Call call = (Call)this;
                    // The arguments are joined into one string first.
                    return new MoveComparers.CurriedIntFunction(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>(new MoveComparers.StringEchoFunction(), new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, string, string>>("call %d.%s(%s)"))).Invoke(call.item1).Invoke(call.item2).Invoke(List.toStringWithDelims<Val>("", ", ", "", call.item3));
                }
                case 2:
                {
                    RetMove ret = (RetMove)this;
                    // Renders as "ret 2.get(v)" for register 2, method "get" and return value v,
                    // where v is printed through %O.
                    return new MoveComparers.IntToStringToValFunction(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Val, string>>>>(new MoveComparers.StringIdentity(), new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<Val, string>>>, Unit, string, string, Tuple<int, string, Val>>("ret %d.%s(%O)"))).Invoke(ret.item1).Invoke(ret.item2).Invoke(ret.item3);
                }
                default:
                    // Reached for any tag outside 0 to 2.
                    return "Dummy";
            }
        }

        [Serializable]
        public class ValM : Move
        {
            internal readonly Val item;
            internal ValM(Val item) : base(0) { this.item = item; }
        }

        [Serializable]
        public class Call : Move
        {
            internal readonly int item1;
            internal readonly string item2;
            internal readonly FSharpList<Val> item3;
            /// <summary>
            /// The arguments are an F# list, so the fields hold an immutable sequence.
            /// </summary>
            internal Call(int item1, string item2, FSharpList<Val> item3) : base(1) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }

        [Serializable]
        public class RetMove : Move
        {
            internal readonly int item1;
            internal readonly string item2;
            internal readonly Val item3;
            internal RetMove(int item1, string item2, Val item3) : base(2) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        }
    }
}
