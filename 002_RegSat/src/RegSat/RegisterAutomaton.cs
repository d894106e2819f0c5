/*
 * Represents an automaton as a set of integer state ids, a map from each state id to its outgoing
 * transitions labelled with register operations, and a register count. It adds equality and
 * hashing over those three fields. Both are routed through FSharp.Core's generic equality and hash
 * helpers, which decide how the set and dictionary themselves are compared. The two
 * comparer-taking members serve structural comparisons, and the parameterless overrides delegate
 * to the shared generic comparer or the typed Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace RegSat
{
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RegisterAutomaton: IEquatable<RegisterAutomaton>, IStructuralEquatable 
    {
        /// <summary>
        /// The getters below return these fields themselves, not copies, so any change a caller
        /// makes through States or Trans changes this automaton in place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<int> StateSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<int, HashSet<Trans<int, RegisterOperation>>> TransitionMap;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int RegisterCount;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public HashSet<int> States {
            get{ 
                return this.StateSet;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Dictionary<int, HashSet<Trans<int, RegisterOperation>>> Trans {
            get{ 
                return this.TransitionMap;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int NumRegs {
            get{ 
                return this.RegisterCount;
            }
        }
        /// <summary>
        /// Stores the given references as they are, with no check that transition keys are members
        /// of states or that numRegs is non-negative.
        /// </summary>
        public RegisterAutomaton(HashSet<int> states, Dictionary<int, HashSet<Trans<int, RegisterOperation>>> trans, int numRegs){
            this.StateSet = states;
            this.TransitionMap = trans;
            this.RegisterCount = numRegs;
        }
        public int GetHashCode(IEqualityComparer comp){
            if (this == null)
            {
                return 0;
            }
            else
            {
                int hashed = 0;
                // Fields are mixed in reverse declaration order: count, then transitions, then
                // states. With hashed starting at 0 and RegisterCount 2, the first step gives
                // -1640531527 + 2 + 0 = -1640531525.
                hashed = (-1640531527 + this.RegisterCount + (((hashed << 6) + (hashed >> 2))));
                hashed = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<int, HashSet<Trans<int, RegisterOperation>>>>(comp, this.TransitionMap) + ((hashed << 6) + (hashed >> 2)));
                hashed = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<int>>(comp, this.StateSet) + (((hashed << 6) + (hashed >> 2))));
                return hashed;
            }
        }
        public sealed override int GetHashCode(){
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Any obj that is not a RegisterAutomaton, null included, yields false. Field checks
        /// short-circuit in the order states, transitions, count, each using the supplied comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp){
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                bool result;
                if (obj is RegisterAutomaton)
                {
                    RegisterAutomaton automaton = (RegisterAutomaton)obj;
                    result = (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<HashSet<int>>(comp, this.StateSet, automaton.StateSet) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Dictionary<int, HashSet<Trans<int, RegisterOperation>>>>(comp, this.TransitionMap, automaton.TransitionMap) && this.RegisterCount == automaton.RegisterCount);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }
        /// <summary>
        /// A reference-equal argument returns true before any field is compared. Otherwise a null
        /// argument yields false, and the fields are compared with FSharp.Core's ER equality
        /// helpers.
        /// </summary>
        public bool Equals(RegisterAutomaton obj){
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
                        return (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<int>>(this.StateSet, obj.StateSet) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<int, HashSet<Trans<int, RegisterOperation>>>>(this.TransitionMap, obj.TransitionMap) && this.RegisterCount == obj.RegisterCount);
                    }
                    return false;
                }
                return obj == null;
            }
        }
        /// <summary>
        /// A null argument or one of another type fails the as-cast and returns false before the
        /// typed overload is reached.
        /// </summary>
        public sealed override bool Equals(object obj){
            RegisterAutomaton automaton = obj as RegisterAutomaton;
            return automaton != null && this.Equals(automaton);
        }

    }
}
