/*
 * Defines an automaton transition label as a closed three-case type, holding a MoveLabel, a set of
 * ints or an int-to-int map, plus a transition record that joins a start state, a label and an end
 * state. Outside code builds labels through the New… factories, because the case constructors are
 * internal, and tells the cases apart with Tag, the Is… properties or type tests. Label ordering,
 * equality and hashing first separate the cases by tag and then defer to the payload's own
 * comparison. Transition members defer field by field to IMJAState and IMJALabel, so transitions
 * can be sorted and used as keys in sets and maps.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
    /// <summary>
    /// Abstract base with an internal constructor, so only this assembly can add cases; the nested
    /// MoveL, SetL and PermL classes are the cases shown here. It is serializable, and the debugger
    /// shows each value through __DebugDisplay.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class IMJALabel : IEquatable<IMJALabel>, System.Collections.IStructuralEquatable, IComparable<IMJALabel>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Internal so that code in other assemblies cannot subclass the label and add cases that
        /// Tag, CompareTo and Equals would not recognise.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal IMJALabel()
        {
        }
        /// <summary>
        /// Returns the case typed as the base class, so callers keep working with IMJALabel; the
        /// item is stored as given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static IMJALabel NewMoveL(MoveLabel item)
        {
            return new IMJALabel.MoveL(item);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsMoveL
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // A plain type test, so it stays correct even if the Tags numbering changes.
                return this is IMJALabel.MoveL;
            }
        }
        /// <summary>
        /// Case carrying a MoveLabel. Its payload is read back through Item, and ordering, equality
        /// and hashing delegate to the MoveLabel's own comparer-taking members.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(IMJALabel.MoveLDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class MoveL : IMJALabel
        {
            /// <summary>
            /// Readonly, so a label's payload cannot be swapped after construction; a hash taken
            /// while the label sits in a set keeps matching as long as the MoveLabel itself is
            /// unchanged.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly MoveLabel item;
            [System.Diagnostics.DebuggerNonUserCode]
            internal MoveL(MoveLabel item)
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public MoveLabel Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
        /// <summary>
        /// SetL wraps an immutable F# set of ints; two SetL labels compare and test equal
        /// structurally, by the elements they hold.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static IMJALabel NewSetL(FSharpSet<int> item)
        {
            return new IMJALabel.SetL(item);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsSetL
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is IMJALabel.SetL;
            }
        }
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(IMJALabel.SetLDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SetL : IMJALabel
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<int> item;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SetL(FSharpSet<int> item)
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpSet<int> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
        /// <summary>
        /// PermL wraps an immutable F# map from int to int; two PermL labels are equal when their
        /// maps hold the same key-value pairs, and they order by F# structural map comparison.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static IMJALabel NewPermL(FSharpMap<int, int> item)
        {
            return new IMJALabel.PermL(item);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsPermL
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is IMJALabel.PermL;
            }
        }
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(IMJALabel.PermLDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PermL : IMJALabel
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpMap<int, int> item;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PermL(FSharpMap<int, int> item)
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpMap<int, int> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
        /// <summary>
        /// These numbers fix the order across cases used by both CompareTo overloads: every MoveL
        /// sorts before every SetL, which sorts before every PermL, whatever the payloads.
        /// </summary>
        public static class Tags
        {
            public const int MoveL = 0;
            public const int SetL = 1;
            public const int PermL = 2;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // The checks run PermL first, then SetL, and fall back to MoveL's tag for anything
                // else, so this expression must change together with the copies of it in CompareTo
                // and Equals if a case is added.
                return this is IMJALabel.PermL ? Tags.PermL : this is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
            }
        }
        /// <summary>
        /// Debugger proxy shown in place of a MoveL instance, exposing only its payload as Item
        /// instead of the raw field and base-class members.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class MoveLDebugView
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal IMJALabel.MoveL _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            public MoveLDebugView(IMJALabel.MoveL obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public MoveLabel Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Same role as MoveLDebugView for the SetL case: the debugger shows only the wrapped set.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class SetLDebugView
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal IMJALabel.SetL _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            public SetLDebugView(IMJALabel.SetL obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpSet<int> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Same role for the PermL case: the debugger shows only the wrapped map.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class PermLDebugView
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal IMJALabel.PermL _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            public PermLDebugView(IMJALabel.PermL obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpMap<int, int> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Formats the label with F# structured "%A" printing, using the '+' flag and a 0.8
            // width/precision setting; the DebuggerDisplay attributes on the class and each case
            // call this.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IMJALabel, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Orders by tag first and only then by payload, using the F# generic comparer for the set,
        /// the map and the MoveLabel. Example: a SetL compared with a PermL returns 1 - 2 = -1, and
        /// a PermL against a MoveL returns 2, so callers should rely only on the sign.
        /// </summary>
        public int CompareTo(IMJALabel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = this is IMJALabel.PermL ? Tags.PermL : this is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    int objTag = obj is IMJALabel.PermL ? Tags.PermL : obj is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    // Equal tags guarantee that obj is the same case as this, which is what makes
                    // the unchecked casts below succeed.
                    if (thisTag == objTag)
                    {
                        if (this is IMJALabel.SetL)
                        {
                            IMJALabel.SetL setL = (IMJALabel.SetL)this;
                            IMJALabel.SetL setL2 = (IMJALabel.SetL)obj;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, setL.item, setL2.item);
                        }
                        if (this is IMJALabel.PermL)
                        {
                            IMJALabel.PermL permL = (IMJALabel.PermL)this;
                            IMJALabel.PermL permL2 = (IMJALabel.PermL)obj;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(LanguagePrimitives.GenericComparer, permL.item, permL2.item);
                        }
                        // Reached only when the tag is MoveL, because the SetL and PermL branches
                        // have already returned.
                        IMJALabel.MoveL moveL = (IMJALabel.MoveL)this;
                        IMJALabel.MoveL moveL2 = (IMJALabel.MoveL)obj;
                        return moveL.item.CompareTo(moveL2.item, LanguagePrimitives.GenericComparer);
                    }
                    // Tags are 0 to 2, so this difference stays between -2 and 2 and cannot
                    // overflow.
                    return thisTag - objTag;
                }
                // A non-null label sorts after null.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        public int CompareTo(object obj)
        {
            // A null argument passes the cast and compares as greater (1); an argument that is not
            // an IMJALabel throws InvalidCastException from the cast.
            return CompareTo((IMJALabel)obj);
        }
        /// <summary>
        /// Same algorithm as CompareTo(IMJALabel), but the caller's comparer is passed down into
        /// the set, map and MoveLabel comparisons instead of the F# generic comparer.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Hard cast: a non-label object throws InvalidCastException here rather than being
            // ordered by type.
            IMJALabel other = (IMJALabel)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int thisTag = this is IMJALabel.PermL ? Tags.PermL : this is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    int otherTag = other is IMJALabel.PermL ? Tags.PermL : other is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    if (thisTag == otherTag)
                    {
                        if (this is IMJALabel.SetL)
                        {
                            IMJALabel.SetL setL = (IMJALabel.SetL)this;
                            IMJALabel.SetL setL2 = (IMJALabel.SetL)other;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, setL.item, setL2.item);
                        }
                        if (this is IMJALabel.PermL)
                        {
                            IMJALabel.PermL permL = (IMJALabel.PermL)this;
                            IMJALabel.PermL permL2 = (IMJALabel.PermL)other;
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(comp, permL.item, permL2.item);
                        }
                        IMJALabel.MoveL moveL = (IMJALabel.MoveL)this;
                        IMJALabel.MoveL moveL2 = (IMJALabel.MoveL)other;
                        return moveL.item.CompareTo(moveL2.item, comp);
                    }
                    return thisTag - otherTag;
                }
                return 1;
            }
            if (other != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Seeds num with the case's tag and mixes in the payload hash with one combining step, so
        /// labels of different cases with equal-hashing payloads still tend to differ.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is IMJALabel.SetL)
                {
                    IMJALabel.SetL setL = (IMJALabel.SetL)this;
                    num = 1;
                    // With num = 1 the shift term is (1 << 6) + (1 >> 2) = 64 + 0 = 64, so a SetL
                    // hash is the constant plus the set's hash plus 64; the sum wraps on overflow
                    // because C# arithmetic is unchecked by default.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, setL.item) + ((num << 6) + (num >> 2)));
                    return num;
                }
                if (this is IMJALabel.PermL)
                {
                    IMJALabel.PermL permL = (IMJALabel.PermL)this;
                    num = 2;
                    // With num = 2 the shift term is 128 + 0 = 128, which offsets PermL hashes
                    // from SetL's offset of 64.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, int>>(comp, permL.item) + ((num << 6) + (num >> 2)));
                    return num;
                }
                IMJALabel.MoveL moveL = (IMJALabel.MoveL)this;
                num = 0;
                // MoveL's seed is 0, so the shift term vanishes and the hash is just the constant
                // plus the MoveLabel's hash under comp.
                num = -1640531527 + (moveL.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        public sealed override int GetHashCode()
        {
            // Uses the F# generic equality comparer so that this hash agrees with the structural
            // Equals below; sealed so the cases cannot override it separately.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Returns false when obj is not a label or is a different case, and compares payloads with
        /// the caller's comparer only when the tags match.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // Uses 'as' rather than a cast, so any non-label object, including null, gives
                // false instead of throwing.
                IMJALabel other = obj as IMJALabel;
                if (other != null)
                {
                    int thisTag = this is IMJALabel.PermL ? Tags.PermL : this is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    int otherTag = other is IMJALabel.PermL ? Tags.PermL : other is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    if (thisTag == otherTag)
                    {
                        if (this is IMJALabel.SetL)
                        {
                            IMJALabel.SetL setL = (IMJALabel.SetL)this;
                            IMJALabel.SetL setL2 = (IMJALabel.SetL)other;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, setL.item, setL2.item);
                        }
                        if (this is IMJALabel.PermL)
                        {
                            IMJALabel.PermL permL = (IMJALabel.PermL)this;
                            IMJALabel.PermL permL2 = (IMJALabel.PermL)other;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, int>>(comp, permL.item, permL2.item);
                        }
                        IMJALabel.MoveL moveL = (IMJALabel.MoveL)this;
                        IMJALabel.MoveL moveL2 = (IMJALabel.MoveL)other;
                        return moveL.item.Equals(moveL2.item, comp);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Typed equality: F# structural equality on the set or map payload and MoveLabel.Equals
        /// for moves. Labels of different cases are never equal, even when their payloads look
        /// alike.
        /// </summary>
        public bool Equals(IMJALabel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = this is IMJALabel.PermL ? Tags.PermL : this is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    int objTag = obj is IMJALabel.PermL ? Tags.PermL : obj is IMJALabel.SetL ? Tags.SetL : Tags.MoveL;
                    if (thisTag == objTag)
                    {
                        if (this is IMJALabel.SetL)
                        {
                            IMJALabel.SetL setL = (IMJALabel.SetL)this;
                            IMJALabel.SetL setL2 = (IMJALabel.SetL)obj;
                            // The ER equality intrinsic compares the two sets element by element,
                            // not by reference.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(setL.item, setL2.item);
                        }
                        if (this is IMJALabel.PermL)
                        {
                            IMJALabel.PermL permL = (IMJALabel.PermL)this;
                            IMJALabel.PermL permL2 = (IMJALabel.PermL)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, int>>(permL.item, permL2.item);
                        }
                        IMJALabel.MoveL moveL = (IMJALabel.MoveL)this;
                        IMJALabel.MoveL moveL2 = (IMJALabel.MoveL)obj;
                        return moveL.item.Equals(moveL2.item);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Sealed so every case shares one equality; any argument that is not an IMJALabel,
        /// including null, returns false before the typed Equals is reached.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            IMJALabel other = obj as IMJALabel;
            if (other != null)
            {
                return this.Equals(other);
            }
            return false;
        }
    }
    /// <summary>
    /// Immutable-looking record of a labelled edge from Start to End. Ordering, equality and
    /// hashing all use the three fields, so two transitions built from equal parts are
    /// interchangeable as set or dictionary keys.
    /// </summary>
    [System.Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class IMJATransition : IEquatable<IMJATransition>, System.Collections.IStructuralEquatable, IComparable<IMJATransition>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The three fields are internal and not readonly, so code in this assembly can reassign
        /// them; doing so while the transition is in a sorted or hashed collection would leave it
        /// in the wrong place.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal IMJAState startState;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal IMJALabel transitionLabel;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal IMJAState endState;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IMJAState Start
        {
            get
            {
                return this.startState;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IMJALabel Label
        {
            get
            {
                return this.transitionLabel;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IMJAState End
        {
            get
            {
                return this.endState;
            }
        }

        /// <summary>
        /// Stores the three arguments as given; this is the only place in this class that sets the
        /// fields.
        /// </summary>
        public IMJATransition(IMJAState start, IMJALabel label, IMJAState end)
        {
            this.startState = start;
            this.transitionLabel = label;
            this.endState = end;
        }

        /// <summary>
        /// Lexicographic order: start state first, then label, then end state, and each later field
        /// is consulted only on a tie. Example: with equal starts, a MoveL label against a SetL
        /// label returns -1 without looking at the end states.
        /// </summary>
        public int CompareTo(IMJATransition obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int startOrder = this.startState.CompareTo(obj.startState, LanguagePrimitives.GenericComparer);
                    // Both nonzero outcomes are returned unchanged; only a tie (0) moves on to the
                    // next field.
                    if (startOrder < 0)
                    {
                        return startOrder;
                    }
                    if (startOrder > 0)
                    {
                        return startOrder;
                    }
                    // The comparer is fetched again for each field, but it is the same generic
                    // comparer every time.
                    int labelOrder = this.transitionLabel.CompareTo(obj.transitionLabel, LanguagePrimitives.GenericComparer);
                    if (labelOrder < 0)
                    {
                        return labelOrder;
                    }
                    if (labelOrder > 0)
                    {
                        return labelOrder;
                    }
                    // The end-state comparison is the final tiebreaker, so its result is returned
                    // directly, including 0 when all three fields match.
                    return this.endState.CompareTo(obj.endState, LanguagePrimitives.GenericComparer);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for a non-transition argument; null passes
            // through and compares as greater (1).
            return CompareTo((IMJATransition)obj);
        }
        /// <summary>
        /// Same lexicographic order as CompareTo(IMJATransition), with the caller's comparer passed
        /// to each field's comparison.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            IMJATransition transition = (IMJATransition)obj;
            if (this != null)
            {
                if (transition != null)
                {
                    int startOrder = this.startState.CompareTo(transition.startState, comp);
                    if (startOrder < 0)
                    {
                        return startOrder;
                    }
                    if (startOrder > 0)
                    {
                        return startOrder;
                    }
                    // The comparer-taking overload is used, so the caller's comparer also governs
                    // label comparison.
                    int labelOrder = this.transitionLabel.CompareTo(transition.transitionLabel, comp);
                    if (labelOrder < 0)
                    {
                        return labelOrder;
                    }
                    if (labelOrder > 0)
                    {
                        return labelOrder;
                    }
                    return this.endState.CompareTo(transition.endState, comp);
                }
                return 1;
            }
            if (transition != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Folds the three field hashes into one value in the order end, label, start, and the same
        /// constant is added at each step. With num starting at 0, the first step gives the
        /// constant plus the end state's hash, and each later step also adds (num &lt;&lt; 6) +
        /// (num &gt;&gt; 2) of the running value, so swapping the start and end states changes the
        /// result.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (this.endState.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.transitionLabel.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // Start is mixed last, so its hash undergoes the fewest shift-mixing rounds;
                // overflow wraps silently in C#'s default unchecked arithmetic.
                num = -1640531527 + (this.startState.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }
        public sealed override int GetHashCode()
        {
            // Uses the F# generic equality comparer so that the hash agrees with the
            // field-by-field Equals.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares start, label and end in that order with the caller's comparer and stops at the
        /// first mismatch; a non-transition or null obj gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                IMJATransition transition = obj as IMJATransition;
                if (transition != null)
                {
                    if (this.startState.Equals(transition.startState, comp))
                    {
                        if (this.transitionLabel.Equals(transition.transitionLabel, comp))
                        {
                            return this.endState.Equals(transition.endState, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Typed equality with the same short-circuit order, using each field's own Equals instead
        /// of a passed comparer.
        /// </summary>
        public bool Equals(IMJATransition obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (this.startState.Equals(obj.startState))
                    {
                        if (this.transitionLabel.Equals(obj.transitionLabel))
                        {
                            return this.endState.Equals(obj.endState);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        public sealed override bool Equals(object obj)
        {
            // Any object that is not an IMJATransition, including null, yields false instead of
            // throwing.
            IMJATransition transition = obj as IMJATransition;
            if (transition != null)
            {
                return this.Equals(transition);
            }
            return false;
        }
    }
}
