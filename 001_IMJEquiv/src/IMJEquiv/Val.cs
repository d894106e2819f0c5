using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// A value held in a store or carried by a move: an integer (VNum, tag 0), the unit value
    /// (VStar, tag 1), null (VNul, tag 2) or a register (VReg, tag 3).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Val : IEquatable<Val>, IStructuralEquatable, IComparable<Val>, IComparable, IStructuralComparable
    {
        internal readonly int _tag;
        internal static readonly Val _unique_VStar = new Val(1);
        internal static readonly Val _unique_VNul = new Val(2);

        internal Val(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag { get { return _tag; } }

        public static Val NewVNum(int item) { return new VNum(item); }
        public static Val VStar { get { return _unique_VStar; } }
        public static Val VNul { get { return _unique_VNul; } }
        public static Val NewVReg(int item) { return new VReg(item); }

        /// <summary>
        /// The int field of VNum or VReg; the nullary cases have none.
        /// </summary>
        private int Item { get { return _tag == 0 ? ((VNum)this).item : _tag == 3 ? ((VReg)this).item : 0; } }

        public int CompareTo(Val obj)
        {
            if (obj == null)
                return 1;
            // Cases order by tag; within VNum or VReg the ints are compared, not subtracted, so
            // the result cannot overflow.
            if (_tag != obj._tag)
                return _tag - obj._tag;
            return Item < obj.Item ? -1 : Item > obj.Item ? 1 : 0;
        }

        public int CompareTo(object obj) { return CompareTo((Val)obj); }

        public int CompareTo(object obj, IComparer comp) { return CompareTo((Val)obj); }

        /// <summary>
        /// A nullary case hashes to its tag; VNum and VReg fold their int in as
        /// -1640531527 + (item + ((tag &lt;&lt; 6) + (tag &gt;&gt; 2))).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (_tag == 1 || _tag == 2)
                return _tag;
            return -1640531527 + (Item + ((_tag << 6) + (_tag >> 2)));
        }

        public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        public bool Equals(object obj, IEqualityComparer comp) { return Equals(obj as Val); }

        public bool Equals(Val obj) { return obj != null && _tag == obj._tag && Item == obj.Item; }

        public sealed override bool Equals(object obj) { return Equals(obj as Val); }

        public override string ToString()
        {
            switch (_tag)
            {
                case 0: return "VNum " + Item;
                case 1: return "VStar";
                case 2: return "VNul";
                default: return "VReg " + Item;
            }
        }

        [Serializable]
        public class VNum : Val
        {
            internal readonly int item;
            internal VNum(int item) : base(0) { this.item = item; }
        }

        [Serializable]
        public class VReg : Val
        {
            internal readonly int item;
            internal VReg(int item) : base(3) { this.item = item; }
        }
    }
}
