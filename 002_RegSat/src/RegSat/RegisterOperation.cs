/*
 * Defines a closed set of three register operation kinds: a read naming two ints, a fresh read
 * naming one int, and a wrapper around a RegManip value. Each kind is a nested subclass built
 * through a static New… factory. An internal base constructor keeps new kinds from being added
 * outside the assembly. Equality, hashing and ordering first find each value's kind number (Read
 * 0, ReadFresh 1, RegMan 2) and compare fields only when the kinds match. RegMan defers to
 * RegManip's own compare, hash and equality members. Debug view classes expose the hidden fields
 * to a debugger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace RegSat
{    
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class RegisterOperation: IEquatable<RegisterOperation>, IStructuralEquatable, IComparable<RegisterOperation>, IComparable, IStructuralComparable 
    {
        /// <summary>
        /// Returns the value typed as the base class. Callers tell the kind apart with the Is…
        /// properties or Tag, then cast to reach the fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static RegisterOperation NewRead(int item1, int item2) {
            return new RegisterOperation.Read(item1, item2);
        }

        /// <summary>
        /// Plain type tests; exactly one of IsRead, IsReadFresh and IsRegMan is true for any
        /// instance.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRead {
            [DebuggerNonUserCode()]
            get{ 
                return this is RegisterOperation.Read;
            }
        }
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static RegisterOperation NewReadFresh(int item) {
            return new RegisterOperation.ReadFresh(item);
        }

        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsReadFresh {
            [DebuggerNonUserCode()]
            get{ 
                return this is RegisterOperation.ReadFresh;
            }
        }
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static RegisterOperation NewRegMan(RegManip item) {
            return new RegisterOperation.RegMan(item);
        }

        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRegMan {
            [DebuggerNonUserCode()]
            get{ 
                return this is RegisterOperation.RegMan;
            }
        }

        /// <summary>
        /// Tag gives 0 for Read, 1 for ReadFresh and 2 for RegMan. The same mapping is written out
        /// inline in CompareTo, GetHashCode and Equals, so changing it here alone would not change
        /// ordering or equality.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag {
            [DebuggerNonUserCode()]
            get{ 
                return this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0;
            }
        }

        /// <summary>
        /// Holds two ints exposed as Item1 and Item2. Its backing fields are hidden from the
        /// debugger and shown through ReadDebugView instead.
        /// </summary>
        [SpecialName]
        [DebuggerTypeProxy(typeof(RegisterOperation.ReadDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Read : RegisterOperation {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;
            [DebuggerNonUserCode()]
            internal Read(int item1, int item2){
                this.item1 = item1;
                this.item2 = item2;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public int Item1 {
                [DebuggerNonUserCode()]
                get{ 
                    return this.item1;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode()]
            public int Item2 {
                [DebuggerNonUserCode()]
                get{ 
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Holds one int exposed as Item. Its only constructor is internal, so it is built through
        /// NewReadFresh.
        /// </summary>
        [SpecialName]
        [DebuggerTypeProxy(typeof(RegisterOperation.ReadFreshDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ReadFresh : RegisterOperation {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;
            [DebuggerNonUserCode()]
            internal ReadFresh(int item){
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public int Item {
                [DebuggerNonUserCode()]
                get{ 
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Wraps a RegManip. Comparison, hashing and equality of this kind are passed on to that
        /// value's own members.
        /// </summary>
        [SpecialName]
        [DebuggerTypeProxy(typeof(RegisterOperation.RegManipDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class RegMan : RegisterOperation {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly RegManip item;
            [DebuggerNonUserCode()]
            internal RegMan(RegManip item){
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public RegManip Item {
                [DebuggerNonUserCode()]
                get{ 
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Used by the DebuggerTypeProxy attribute on Read. It shows Item1 and Item2 in place of
        /// the hidden fields by reading them from the wrapped instance.
        /// </summary>
        [SpecialName]
        internal class ReadDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegisterOperation.Read _obj;
            [DebuggerNonUserCode()]
            public ReadDebugView(RegisterOperation.Read obj){
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public int Item1 {
                [DebuggerNonUserCode()]
                get{ 
                    return this._obj.item1;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode()]
            public int Item2 {
                [DebuggerNonUserCode()]
                get{ 
                    return this._obj.item2;
                }
            }
        }

        [SpecialName]
        internal class ReadFreshDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegisterOperation.ReadFresh _obj;
            [DebuggerNonUserCode()]
            public ReadFreshDebugView(RegisterOperation.ReadFresh obj){
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public int Item {
                [DebuggerNonUserCode()]
                get{ 
                    return this._obj.item;
                }
            }
        }

        [SpecialName]
        internal class RegManipDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegisterOperation.RegMan _obj;
            [DebuggerNonUserCode()]
            public RegManipDebugView(RegisterOperation.RegMan obj){
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public RegManip Item {
                [DebuggerNonUserCode()]
                get{ 
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// An internal constructor means only types in this assembly can derive, which keeps the
        /// three nested classes the only kinds in use.
        /// </summary>
        [DebuggerNonUserCode()]
        internal RegisterOperation() { }
        [DebuggerNonUserCode()]
        [SpecialName]
        internal Object __DebugDisplay(){
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RegisterOperation, string>>(new PrintfFormat<FSharpFunc<RegisterOperation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Orders first by kind number and then by fields. Read(1,5) against ReadFresh(0) gives 0 -
        /// 1 = -1, so every Read sorts before any ReadFresh, and every ReadFresh before any RegMan.
        /// Read(1,5) against Read(1,2) has equal Item1, so it falls to Item2 and gives a positive
        /// result. A null argument sorts after a non-null receiver (result 1).
        /// </summary>
        public int CompareTo(RegisterOperation obj){
            return this == null && obj == null ? 0 : this == null ? -1 : obj == null ? 1 : ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) == (obj is RegisterOperation.RegMan ? 2 : obj is RegisterOperation.ReadFresh ? 1 : 0) ? this is RegisterOperation.Read ? ((LanguagePrimitives.GenericComparer.Compare(((RegisterOperation.Read)this).item1, ((RegisterOperation.Read)obj).item1) == 0) ? LanguagePrimitives.GenericComparer.Compare(((RegisterOperation.Read)this).item2, ((RegisterOperation.Read)obj).item2) : (LanguagePrimitives.GenericComparer.Compare(((RegisterOperation.Read)this).item1, ((RegisterOperation.Read)obj).item1))) : this is RegisterOperation.ReadFresh ? LanguagePrimitives.GenericComparer.Compare(((RegisterOperation.ReadFresh)this).item, ((RegisterOperation.ReadFresh)obj).item) : ((RegisterOperation.RegMan)this).item.CompareTo(((RegisterOperation.RegMan)obj).item, LanguagePrimitives.GenericComparer) : ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) - (obj is RegisterOperation.RegMan ? 2 : obj is RegisterOperation.ReadFresh ? 1 : 0)));
        }
        /// <summary>
        /// The cast throws InvalidCastException for a non-null object of another type. A null
        /// object casts fine and reaches the null branch of the typed overload.
        /// </summary>
        public int CompareTo(object obj){
            return this.CompareTo((RegisterOperation)obj);
        }
        /// <summary>
        /// Same ordering as the typed CompareTo. Read and ReadFresh fields use int.CompareTo, and
        /// comp is used only when both values are RegMan. A non-RegisterOperation obj makes the
        /// cast throw.
        /// </summary>
        public int CompareTo(object obj, IComparer comp){
            RegisterOperation that = (RegisterOperation)obj;
            return this == null && that == null ? 0 : this == null ? -1 : that == null ? 1 : ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) == (that is RegisterOperation.RegMan ? 2 : that is RegisterOperation.ReadFresh ? 1 : 0) ? this is RegisterOperation.Read ? ((((RegisterOperation.Read)this).item1.CompareTo(((RegisterOperation.Read)that).item1) == 0) ? ((RegisterOperation.Read)this).item2.CompareTo(((RegisterOperation.Read)that).item2) : ((RegisterOperation.Read)this).item1.CompareTo(((RegisterOperation.Read)that).item1)) : this is RegisterOperation.ReadFresh ? ((RegisterOperation.ReadFresh)this).item.CompareTo(((RegisterOperation.ReadFresh)that).item) : (((RegisterOperation.RegMan)this).item.CompareTo(((RegisterOperation.RegMan)that).item, comp)) : ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) - (that is RegisterOperation.RegMan ? 2 : that is RegisterOperation.ReadFresh ? 1 : 0)));
        }
        /// <summary>
        /// The kind number seeds the hash before any field is mixed. A Read and a ReadFresh with
        /// the same leading field thus start from different values.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp){
            if (this == null)
            {
                return 0;
            }
            else
            {
                int hash;
                if (this is RegisterOperation.Read)
                {
                    RegisterOperation.Read read = (RegisterOperation.Read)this;
                    hash = 0;
                    // Fields are mixed last to first, starting from the tag. Each step is hash =
                    // 0x9E3779B9 (as a signed int) + field + (hash<<6) + (hash>>2). The seed makes
                    // the three kinds hash differently even for equal field values.
                    hash = (-1640531527 + read.item2 + ((hash << 6) + (hash >> 2)));
                    hash = (-1640531527 + read.item1 + ((hash << 6) + (hash >> 2)));
                }
                else if (this is RegisterOperation.ReadFresh)
                {
                    RegisterOperation.ReadFresh readFresh = (RegisterOperation.ReadFresh)this;
                    // ReadFresh seed 1 gives (1<<6)+(1>>2) = 64, so for item 3 the hash is
                    // -1640531527 + 3 + 64 = -1640531460.
                    hash = 1;
                    hash = (-1640531527 + readFresh.item + ((hash << 6) + (hash >> 2)));
                }
                else
                {
                    RegisterOperation.RegMan regMan = (RegisterOperation.RegMan)this;
                    hash = 2;
                    // The RegManip hash is computed with the same comparer, so a custom comparer
                    // reaches the wrapped value.
                    hash = (-1640531527 + regMan.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                }
                return hash;
            }
        }
        public sealed override int GetHashCode(){
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Kind numbers are compared before any cast. Each cast below therefore runs only on two
        /// values of the same subclass, and a kind mismatch or a non-RegisterOperation obj falls
        /// through to false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp){
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                RegisterOperation operation = obj as RegisterOperation;
                if (operation != null)
                {
                    if ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) == (operation is RegisterOperation.RegMan ? 2 : operation is RegisterOperation.ReadFresh ? 1 : 0))
                    {
                        bool result;
                        if (this is RegisterOperation.Read)
                        {
                            RegisterOperation.Read read = (RegisterOperation.Read)this;
                            RegisterOperation.Read read2 = (RegisterOperation.Read)operation;
                            result = (read.item1 == read2.item1 && read.item2 == read2.item2);
                        }
                        else if (this is RegisterOperation.ReadFresh)
                        {
                            RegisterOperation.ReadFresh readFresh = (RegisterOperation.ReadFresh)this;
                            RegisterOperation.ReadFresh readFresh2 = (RegisterOperation.ReadFresh)operation;
                            result = (readFresh.item == readFresh2.item);
                        }
                        else
                        {
                            RegisterOperation.RegMan regMan = (RegisterOperation.RegMan)this;
                            RegisterOperation.RegMan regMan2 = (RegisterOperation.RegMan)operation;
                            // Passes comp on so the wrapped RegManip is compared under the same
                            // equality rules as the caller's.
                            result = regMan.item.Equals(regMan2.item, comp);
                        }
                        return result;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// A reference-equal argument returns true at once. Otherwise a null argument yields false,
        /// and a kind mismatch yields false before any cast.
        /// </summary>
        public bool Equals(RegisterOperation obj){
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if ((this is RegisterOperation.RegMan ? 2 : this is RegisterOperation.ReadFresh ? 1 : 0) == (obj is RegisterOperation.RegMan ? 2 : obj is RegisterOperation.ReadFresh ? 1 : 0))
                        {
                            bool result;
                            if (this is RegisterOperation.Read)
                            {
                                RegisterOperation.Read read = (RegisterOperation.Read)this;
                                RegisterOperation.Read read2 = (RegisterOperation.Read)obj;
                                result = (read.item1 == read2.item1 && read.item2 == read2.item2);
                            }
                            else if (this is RegisterOperation.ReadFresh)
                            {
                                RegisterOperation.ReadFresh readFresh = (RegisterOperation.ReadFresh)this;
                                RegisterOperation.ReadFresh readFresh2 = (RegisterOperation.ReadFresh)obj;
                                result = (readFresh.item == readFresh2.item);
                            }
                            else
                            {
                                RegisterOperation.RegMan regMan = (RegisterOperation.RegMan)this;
                                RegisterOperation.RegMan regMan2 = (RegisterOperation.RegMan)obj;
                                // Unlike the comparer overload, this calls RegManip's own Equals
                                // with no comparer.
                                result = regMan.item.Equals(regMan2.item);
                            }
                            return result;
                        }
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }
        }
        /// <summary>
        /// A null argument or one of another type fails the as-cast and returns false before the
        /// typed Equals runs.
        /// </summary>
        public sealed override bool Equals(object obj){
            RegisterOperation operation = obj as RegisterOperation;
            return operation != null && this.Equals(operation);
        }

    }
}
