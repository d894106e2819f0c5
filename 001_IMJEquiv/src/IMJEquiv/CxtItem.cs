/*
 * Models one entry of a typing context as one of two nested cases: IFaceDef, which pairs a name
 * with a TableDefinition, and Typing, which pairs a name with a TypeExpr. Code outside the
 * assembly builds entries through the static New… factories. Tag tells the two cases apart.
 * Equality and hashing both check the case first, then the name, then the payload, so the two
 * agree. Ordering is passed to shared comparers in TermComparers.
 */
using System;
using System.Collections;
using App.Automata;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// An entry of a typing context: either an interface definition or the type of a name.
    /// </summary>
    [Serializable]
    public abstract class CxtItem : IEquatable<CxtItem>, IStructuralEquatable, IComparable<CxtItem>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Because the constructor is internal, only types in this assembly can derive from
        /// CxtItem.
        /// </summary>
        internal CxtItem()
        {
        }

        public static CxtItem NewIFaceDef(string item1, TableDefinition item2)
        {
            return new IFaceDef(item1, item2);
        }

        public bool IsIFaceDef
        {
            get { return this is IFaceDef; }
        }

        public static CxtItem NewTyping(string item1, TypeExpr item2)
        {
            return new Typing(item1, item2);
        }

        public bool IsTyping
        {
            get { return this is Typing; }
        }

        /// <summary>
        /// Tag is 0 for IFaceDef and 1 for Typing; anything that is not a Typing reports 0. Equals
        /// relies on it before casting, and GetHashCode uses the same values as its seeds.
        /// </summary>
        public int Tag
        {
            get { return this is Typing ? 1 : 0; }
        }

        public int CompareTo(CxtItem obj)
        {
            // A null argument sorts first, so any non-null item compares greater than null.
            if (obj == null)
            {
                return 1;
            }
            // Ordering is delegated to a shared comparer in TermComparers, so sort order is set
            // there rather than in this class.
            return TermComparers.CompareContextItems(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            // A non-CxtItem argument makes the cast throw InvalidCastException; null passes
            // through and gives 1.
            return CompareTo((CxtItem)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The cast throws for a non-CxtItem argument; a null argument gives 1 below.
            CxtItem other = (CxtItem)obj;
            if (other == null)
            {
                return 1;
            }
            return TermComparers.CompareContextItemsWithComparer(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            IFaceDef ifaceDef = this as IFaceDef;
            if (ifaceDef != null)
            {
                // The seed 0 here, and 1 for Typing, keeps the two cases apart when their fields
                // hash alike. With seed 0 the shift term is (0<<6)+(0>>2)=0, so the first step is
                // just the constant plus the payload hash. Arithmetic wraps in C#'s default
                // unchecked context.
                int hash = 0;
                hash = -1640531527 + (ifaceDef.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                // A null name adds 0. The name is hashed with string.GetHashCode and not with
                // comp, so comp only affects the payload hash.
                int nameHash = ifaceDef.item1 != null ? ifaceDef.item1.GetHashCode() : 0;
                hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            Typing typing = (Typing)this;
            int typingHash = 1;
            typingHash = -1640531527 + (typing.item2.GetHashCode(comp) + ((typingHash << 6) + (typingHash >> 2)));
            int typingNameHash = typing.item1 != null ? typing.item1.GetHashCode() : 0;
            typingHash = -1640531527 + (typingNameHash + ((typingHash << 6) + (typingHash >> 2)));
            return typingHash;
        }

        public override int GetHashCode()
        {
            // The default hash uses the F# generic equality comparer, so structural hashing of the
            // payload follows F# rules.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            CxtItem other = obj as CxtItem;
            if (other == null)
            {
                return false;
            }
            // Matching tags guarantee that the casts below cannot fail.
            if (Tag != other.Tag)
            {
                return false;
            }

            IFaceDef ifaceDef = this as IFaceDef;
            if (ifaceDef != null)
            {
                IFaceDef otherIFaceDef = (IFaceDef)other;
                // The static string.Equals is ordinal and null-safe, so two null names count as
                // equal.
                if (string.Equals(ifaceDef.item1, otherIFaceDef.item1))
                {
                    return ifaceDef.item2.Equals(otherIFaceDef.item2, comp);
                }
                return false;
            }

            Typing typing = (Typing)this;
            Typing otherTyping = (Typing)other;
            if (string.Equals(typing.item1, otherTyping.item1))
            {
                return typing.item2.Equals(otherTyping.item2, comp);
            }
            return false;
        }

        /// <summary>
        /// Same checks as the comparer overload, but the payload is compared with its own Equals
        /// and no comparer.
        /// </summary>
        public bool Equals(CxtItem obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (Tag != obj.Tag)
            {
                return false;
            }

            IFaceDef ifaceDef = this as IFaceDef;
            if (ifaceDef != null)
            {
                IFaceDef otherIFaceDef = (IFaceDef)obj;
                if (string.Equals(ifaceDef.item1, otherIFaceDef.item1))
                {
                    return ifaceDef.item2.Equals(otherIFaceDef.item2);
                }
                return false;
            }

            Typing typing = (Typing)this;
            Typing otherTyping = (Typing)obj;
            if (string.Equals(typing.item1, otherTyping.item1))
            {
                return typing.item2.Equals(otherTyping.item2);
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            // A null or a non-CxtItem argument returns false instead of throwing.
            CxtItem other = obj as CxtItem;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// The interface-definition case: Item1 is the name and Item2 is its table definition.
        /// </summary>
        [Serializable]
        public class IFaceDef : CxtItem
        {
            internal readonly string item1;
            internal readonly TableDefinition item2;

            internal IFaceDef(string item1, TableDefinition item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public string Item1
            {
                get { return item1; }
            }

            public TableDefinition Item2
            {
                get { return item2; }
            }
        }

        /// <summary>
        /// The typing case: Item1 is the name and Item2 is the type expression assigned to it.
        /// </summary>
        [Serializable]
        public class Typing : CxtItem
        {
            internal readonly string item1;
            internal readonly TypeExpr item2;

            internal Typing(string item1, TypeExpr item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public string Item1
            {
                get { return item1; }
            }

            public TypeExpr Item2
            {
                get { return item2; }
            }
        }
    }
}
