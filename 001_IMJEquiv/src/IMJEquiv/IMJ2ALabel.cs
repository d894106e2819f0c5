/*
 * Defines a closed family of label values: each nested subclass of IMJ2ALabel carries a fixed
 * integer tag from 0 to 10 and a payload of one or two MoveLabel values, an FSharpSet<int>, or an
 * FSharpMap<int,int>. Code outside the assembly builds labels only through the static New*
 * factories, because every constructor is internal, and tests the case with the Is* properties,
 * which compare Tag to a constant. Ordering, equality and hashing settle whatever the tag alone
 * decides, then hand same-tag pairs, payload included, to StateComparers. Since labels implement
 * the generic and structural comparison interfaces, they can be elements of F# sets and keys of F#
 * maps.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using App.Automata;

namespace IMJEquiv
{
    [Serializable]
    public abstract class IMJ2ALabel : IEquatable<IMJ2ALabel>, IStructuralEquatable, IComparable<IMJ2ALabel>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case discriminator, fixed by each nested constructor and never changed afterwards. The
        /// Is* properties, Tag, comparison and equality all read it, so the pairing of subclass and
        /// tag (Move12 is 0 through Perm2 is 10) must stay in step with the constants in the Is*
        /// properties.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Internal, so code outside the assembly cannot derive new cases; each nested case class
        /// passes its own fixed tag.
        /// </summary>
        internal IMJ2ALabel(int tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Factories return the base type, so callers test Tag or an Is* property and then cast to
        /// the nested class to read Item, or Item1 and Item2.
        /// </summary>
        public static IMJ2ALabel NewMove12(MoveLabel item1, MoveLabel item2)
        {
            return new Move12(item1, item2);
        }

        /// <summary>
        /// Each Is* property is a plain tag test, and its answer for a given label never changes
        /// because _tag is readonly.
        /// </summary>
        public bool IsMove12
        {
            get { return Tag == 0; }
        }

        public static IMJ2ALabel NewMove1(MoveLabel item)
        {
            return new Move1(item);
        }

        public bool IsMove1
        {
            get { return Tag == 1; }
        }

        public static IMJ2ALabel NewMove2(MoveLabel item)
        {
            return new Move2(item);
        }

        public bool IsMove2
        {
            get { return Tag == 2; }
        }

        /// <summary>
        /// The Set* factories store the given set reference as is, with no validation, so an empty
        /// set is an accepted payload.
        /// </summary>
        public static IMJ2ALabel NewSet1Id(FSharpSet<int> item)
        {
            return new Set1Id(item);
        }

        public bool IsSet1Id
        {
            get { return Tag == 3; }
        }

        public static IMJ2ALabel NewSetId2(FSharpSet<int> item)
        {
            return new SetId2(item);
        }

        public bool IsSetId2
        {
            get { return Tag == 4; }
        }

        public static IMJ2ALabel NewSet1(FSharpSet<int> item)
        {
            return new Set1(item);
        }

        public bool IsSet1
        {
            get { return Tag == 5; }
        }

        public static IMJ2ALabel NewSet2(FSharpSet<int> item)
        {
            return new Set2(item);
        }

        public bool IsSet2
        {
            get { return Tag == 6; }
        }

        /// <summary>
        /// The Perm* factories likewise keep the given map as passed, with no check on its keys or
        /// values.
        /// </summary>
        public static IMJ2ALabel NewPerm1Id(FSharpMap<int, int> item)
        {
            return new Perm1Id(item);
        }

        public bool IsPerm1Id
        {
            get { return Tag == 7; }
        }

        public static IMJ2ALabel NewPermId2(FSharpMap<int, int> item)
        {
            return new PermId2(item);
        }

        public bool IsPermId2
        {
            get { return Tag == 8; }
        }

        public static IMJ2ALabel NewPerm1(FSharpMap<int, int> item)
        {
            return new Perm1(item);
        }

        public bool IsPerm1
        {
            get { return Tag == 9; }
        }

        public static IMJ2ALabel NewPerm2(FSharpMap<int, int> item)
        {
            return new Perm2(item);
        }

        public bool IsPerm2
        {
            get { return Tag == 10; }
        }

        public int Tag
        {
            get { return _tag; }
        }

        /// <summary>
        /// Orders by case first, then by payload within a case, and a null argument sorts below any
        /// label by returning 1. Tags lie in 0..10, so the subtraction cannot overflow: Move1 (1)
        /// against Perm2 (10) gives -9, putting Move1 first.
        /// </summary>
        public int CompareTo(IMJ2ALabel obj)
        {
            if (obj == null)
                return 1;
            int thisTag = _tag;
            int otherTag = obj._tag;
            if (thisTag == otherTag)
                return StateComparers.CompareLabels(this, obj, null);
            return thisTag - otherTag;
        }

        public int CompareTo(object obj)
        {
            // A null object casts to a null label and yields 1; any object that is not an
            // IMJ2ALabel makes the cast throw InvalidCastException.
            return CompareTo((IMJ2ALabel)obj);
        }

        /// <summary>
        /// Structural overload that keeps the same tag-first rule but passes the caller's comparer
        /// on, so payload elements are compared with it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            IMJ2ALabel other = (IMJ2ALabel)obj;
            if (other == null)
                return 1;
            int thisTag = _tag;
            int otherTag = other._tag;
            if (thisTag == otherTag)
                return StateComparers.CompareLabelsWithComparer(comp, this, other, null);
            return thisTag - otherTag;
        }

        /// <summary>
        /// Delegates the whole hash to StateComparers with the caller's comparer; to stay
        /// consistent with Equals, labels that are equal must hash alike there.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return StateComparers.HashLabelWithComparer(comp, this, null);
        }

        public sealed override int GetHashCode()
        {
            // Uses the F# generic equality comparer, so this override and the structural overload
            // give the same hash whenever a structural caller passes that same comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // A null or non-label object is simply unequal rather than an error, unlike
            // CompareTo(object).
            IMJ2ALabel other = obj as IMJ2ALabel;
            if (other == null)
                return false;
            // Different cases are unequal without looking at payloads, which also means these
            // equality calls only give StateComparers two labels of the same case.
            if (_tag != other._tag)
                return false;
            return StateComparers.EqualLabelsWithComparer(this, other, comp, null);
        }

        public bool Equals(IMJ2ALabel obj)
        {
            if (obj == null)
                return false;
            if (_tag != obj._tag)
                return false;
            return StateComparers.EqualLabels(this, obj, null);
        }

        public sealed override bool Equals(object obj)
        {
            IMJ2ALabel other = obj as IMJ2ALabel;
            // Routes through the typed Equals so both overloads share one tag check and one
            // payload rule.
            if (other != null)
                return Equals(other);
            return false;
        }

        /// <summary>
        /// Carries two MoveLabel values, read through Item1 and Item2; with tag 0 it sorts before
        /// every other case.
        /// </summary>
        [Serializable]
        public class Move12 : IMJ2ALabel
        {
            internal readonly MoveLabel item1;
            internal readonly MoveLabel item2;

            internal Move12(MoveLabel item1, MoveLabel item2) : base(0)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public MoveLabel Item1
            {
                get { return item1; }
            }

            public MoveLabel Item2
            {
                get { return item2; }
            }
        }

        /// <summary>
        /// Single MoveLabel payload under tag 1. Move2 has the same shape but tag 2, so a Move1 and
        /// a Move2 are never equal even when their items are.
        /// </summary>
        [Serializable]
        public class Move1 : IMJ2ALabel
        {
            internal readonly MoveLabel item;

            internal Move1(MoveLabel item) : base(1)
            {
                this.item = item;
            }

            public MoveLabel Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class Move2 : IMJ2ALabel
        {
            internal readonly MoveLabel item;

            internal Move2(MoveLabel item) : base(2)
            {
                this.item = item;
            }

            public MoveLabel Item
            {
                get { return item; }
            }
        }

        /// <summary>
        /// Set1Id, SetId2, Set1 and Set2 share the FSharpSet&lt;int&gt; payload and differ only by
        /// tag (3 to 6), so the same set under two of these cases still gives two distinct labels.
        /// </summary>
        [Serializable]
        public class Set1Id : IMJ2ALabel
        {
            internal readonly FSharpSet<int> item;

            internal Set1Id(FSharpSet<int> item) : base(3)
            {
                this.item = item;
            }

            public FSharpSet<int> Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class SetId2 : IMJ2ALabel
        {
            internal readonly FSharpSet<int> item;

            internal SetId2(FSharpSet<int> item) : base(4)
            {
                this.item = item;
            }

            public FSharpSet<int> Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class Set1 : IMJ2ALabel
        {
            internal readonly FSharpSet<int> item;

            internal Set1(FSharpSet<int> item) : base(5)
            {
                this.item = item;
            }

            public FSharpSet<int> Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class Set2 : IMJ2ALabel
        {
            internal readonly FSharpSet<int> item;

            internal Set2(FSharpSet<int> item) : base(6)
            {
                this.item = item;
            }

            public FSharpSet<int> Item
            {
                get { return item; }
            }
        }

        /// <summary>
        /// Perm1Id, PermId2, Perm1 and Perm2 share the FSharpMap&lt;int,int&gt; payload and differ
        /// only by tag (7 to 10), so comparison ranks them after every move and set case.
        /// </summary>
        [Serializable]
        public class Perm1Id : IMJ2ALabel
        {
            internal readonly FSharpMap<int, int> item;

            internal Perm1Id(FSharpMap<int, int> item) : base(7)
            {
                this.item = item;
            }

            public FSharpMap<int, int> Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class PermId2 : IMJ2ALabel
        {
            internal readonly FSharpMap<int, int> item;

            internal PermId2(FSharpMap<int, int> item) : base(8)
            {
                this.item = item;
            }

            public FSharpMap<int, int> Item
            {
                get { return item; }
            }
        }

        [Serializable]
        public class Perm1 : IMJ2ALabel
        {
            internal readonly FSharpMap<int, int> item;

            internal Perm1(FSharpMap<int, int> item) : base(9)
            {
                this.item = item;
            }

            public FSharpMap<int, int> Item
            {
                get { return item; }
            }
        }

        /// <summary>
        /// Holds the highest tag, 10, so Perm2 labels sort after all other cases whatever their
        /// maps contain.
        /// </summary>
        [Serializable]
        public class Perm2 : IMJ2ALabel
        {
            internal readonly FSharpMap<int, int> item;

            internal Perm2(FSharpMap<int, int> item) : base(10)
            {
                this.item = item;
            }

            public FSharpMap<int, int> Item
            {
                get { return item; }
            }
        }
    }
}
