/*
 * Defines two data types with structural equality, hashing and ordering. Player is a two-case
 * choice held as an integer tag, and each case is one shared cached instance. Automaton is a
 * seven-field record: a list of states, a state-to-Player owner map, an initial state, a
 * transition list, a list of integer initial ranks, a list of final states and a per-state rank
 * table. Automaton's equality and hashing walk all seven fields and use each field's own
 * structural equality or hash. Its ordering compares States, then Owner, then InitS, and hands the
 * rest of the decision to App.Automata.StateComparer.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv{
/// <summary>
/// Player has two values, First with tag 0 and Second with tag 1. The constructor is internal, so
/// outside code gets them through the First and Second properties, which return the same cached
/// instance for each tag.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
[System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class Player : IEquatable<Player>, System.Collections.IStructuralEquatable, IComparable<Player>, IComparable, System.Collections.IStructuralComparable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly  int _tag;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Player _unique_First = new Player(0);

    [System.Diagnostics.DebuggerNonUserCode]
    internal Player(int _tag) {
      this._tag = _tag;
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public static Player First {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get { 
        return Player._unique_First; 
      }
    }

    [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public bool IsFirst {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.Tag == 0; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Player _unique_Second = new Player(1);

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Player Second {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get { 
        return Player._unique_Second; 
      }
    }

    [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public bool IsSecond {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.Tag == 1; }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay() {
      // Formats this value with F#'s printf-style %A structured formatter; the DebuggerDisplay
      // attribute on the class shows the result in debugger windows.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IMJEquiv.Player,string>>(new PrintfFormat<FSharpFunc<IMJEquiv.Player,string>,Unit,string,string,string>("%+0.8A")).Invoke(this); 
    }

      /// <summary>
      /// Orders by tag, so First sorts before Second. A null argument sorts below any Player and
      /// gives 1. Example: First.CompareTo(Second) compares 0 with 1 and returns -1.
      /// </summary>
      public   int CompareTo(IMJEquiv.Player obj) {
    if (this != null) {
          if (obj != null) {
            int thisTag = this._tag;
            int objTag = obj._tag;
            return thisTag == objTag? 0 
            : thisTag < objTag? -1 
            : 1;
          } else
          return 1;
        } else
          return obj != null? -1 
            : 0;
  }

      public   int CompareTo(object obj) {
    // The cast throws InvalidCastException when obj is not a Player. A null obj passes the cast
    // and yields 1.
    return this.CompareTo((Player)obj);
  }

      /// <summary>
      /// The comparer argument is never used, so the result always matches CompareTo(Player).
      /// </summary>
      public   int CompareTo(object obj, System.Collections.IComparer comp) {
    Player other = ((Player)obj);
    if (this != null) {
          if (other != null) {
            int thisTag = this._tag;
            int otherTag = other._tag;
            return thisTag == otherTag? 0
            : thisTag < otherTag? -1 
            : 1;
          } else
          return 1;
        } else
          return other != null? -1 
            : 0;
  }

      /// <summary>
      /// The hash equals the tag, 0 for First and 1 for Second, which stays consistent with Equals
      /// comparing tags. comp is ignored.
      /// </summary>
      public   int GetHashCode(System.Collections.IEqualityComparer comp) {
    if (this != null) {
          if (this.Tag == 0) {
            return 0;
          } else {
            return 1;
          }
        } else
          return 0;
  }
      
      [System.Diagnostics.DebuggerNonUserCode]
      public sealed override  int GetHashCode() {return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);}

      /// <summary>
      /// Returns false for a null obj or an object of another type; otherwise true exactly when the
      /// tags match. comp is ignored.
      /// </summary>
      public   bool Equals(object obj, System.Collections.IEqualityComparer comp) {
    if (this != null) {
          var other = (obj as IMJEquiv.Player);
          if (other != null) {
            return this._tag == other._tag;
          } else
          return false;
        } else
          return obj == null? true
            :false;
  }

      public   bool Equals(IMJEquiv.Player obj) {
    if (this != null) {
          if (obj != null) {
            return this._tag == obj._tag;
          } else
          return false;
        } else
          return obj == null? true
            :false;
  }
      
      [System.Diagnostics.DebuggerNonUserCode]
      public sealed override  bool Equals(object obj) {
        IMJEquiv.Player other;
        return
          (other = (obj as Player)) != null &&
          this.Equals(other);
      }
}

  /// <summary>
  /// Seven-field record, each field exposed read-only through a property. The CompilationMapping
  /// indexes 0 to 6 give the field order States, Owner, InitS, TransRel, InitR, Final, Rank, which
  /// equality follows. The backing fields are internal, not readonly.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class Automaton : System.IEquatable<IMJEquiv.Automaton>, System.Collections.IStructuralEquatable, System.IComparable<IMJEquiv.Automaton>, System.IComparable, System.Collections.IStructuralComparable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<IMJAState> states;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpMap<IMJAState, IMJEquiv.Player> owner;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal IMJAState initialState;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<IMJATransition> transitions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<int> initialRanks;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpList<IMJAState> finalStates;

    /// <summary>
    /// For each state, a map from an integer key to a pair of a string and a string-keyed map of
    /// Val. Hashing mixes it in first and equality checks it last.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpMap<IMJAState, FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>> ranks;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<IMJAState> States {
      get { return this.states; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpMap<IMJAState, IMJEquiv.Player> Owner {
      get { return this.owner; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public IMJAState InitS {
      get { return this.initialState; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpList<IMJATransition> TransRel {
      get { return this.transitions; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<int> InitR {
      get { return this.initialRanks; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpList<IMJAState> Final {
      get { return this.finalStates; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpMap<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> Rank {
      get { return this.ranks; }
    }

    /// <summary>
    /// Stores the seven arguments by reference exactly as given, with no checks, so nulls or an
    /// InitS absent from States are kept as they are.
    /// </summary>
    public Automaton(FSharpList<IMJAState> states, FSharpMap<IMJAState,IMJEquiv.Player> owner, IMJAState initS, FSharpList<IMJATransition> transRel, FSharpList<int> initR, FSharpList<IMJAState> final, FSharpMap<IMJAState,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>> rank) {
      this.states = states;
      this.owner = owner;
      this.initialState = initS;
      this.transitions = transRel;
      this.initialRanks = initR;
      this.finalStates = final;
      this.ranks = rank;
    }

      /// <summary>
      /// Lexicographic order over States, then Owner, then InitS, each using F#'s generic comparer.
      /// TransRel, InitR, Final and Rank are not compared in this method itself. A null argument
      /// sorts below any Automaton and gives 1.
      /// </summary>
      public   int CompareTo(IMJEquiv.Automaton obj) {
    if (this != null) {
          if (obj != null) {
            int statesOrder = (this.States.CompareTo(obj.States, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer));
            if (statesOrder != 0)
              return statesOrder;
            int ownerOrder = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<IMJAState,IMJEquiv.Player>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.Owner, obj.Owner);
            if (ownerOrder != 0)
              return ownerOrder;
            // Only a negative InitS order returns at once; zero or positive goes on to the next
            // step.
            int initOrder = this.InitS.CompareTo((object)obj.InitS, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
            if (initOrder < 0)
              return initOrder;
            // The final result comes from StateComparer.CompareAutomata, given both automata and
            // the zero-or-positive initOrder. The trailing null is passed as is.
            return App.Automata.StateComparer.CompareAutomata(this, obj, initOrder, null);
          } else
          return 1;
        } else
          return obj != null? -1 
            : 0;
  }

      public   int CompareTo(object obj) {
    return this.CompareTo((Automaton)obj);
  }

      /// <summary>
      /// Same sequence as CompareTo(Automaton), but every step uses the supplied comparer and the
      /// last step goes to CompareAutomataWithComparer with it. A non-Automaton obj throws
      /// InvalidCastException at the cast.
      /// </summary>
      public   int CompareTo(object obj, System.Collections.IComparer comp) {
    var other = ((Automaton)obj);
    if (this != null) {
          if (other != null) {
            int statesOrder = (this.States.CompareTo(other.States, comp));
            if (statesOrder != 0)
              return statesOrder;
            int ownerOrder = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<IMJAState,IMJEquiv.Player>>(comp, this.Owner, other.Owner);
            if (ownerOrder != 0)
              return ownerOrder;
            int initOrder = this.InitS.CompareTo((object)other.InitS, comp);
            if (initOrder < 0)
              return initOrder;
            return App.Automata.StateComparer.CompareAutomataWithComparer(comp, this, other, initOrder, null);
          } else
          return 1;
        } else
          return other != null? -1 
            : 0;
  }

      /// <summary>
      /// Mixes all seven field hashes in reverse field order, Rank first and States last, so a
      /// change in any field normally changes the result. comp is passed to every field hash.
      /// </summary>
      public   int GetHashCode(System.Collections.IEqualityComparer comp) {
    if (this != null) {
          int hash = 0;
          // Example: hash starts at 0, so both shift terms are 0 and the first step gives the
          // constant plus hash(Rank). Later steps mix the previous value, shifted left 6 and right
          // 2, into the next field's hash.
          hash=(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<IMJAState,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>>(comp, this.Rank) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (this.Final.GetHashCode(comp) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (this.InitR.GetHashCode(comp) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (this.TransRel.GetHashCode(comp) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (this.InitS.GetHashCode(comp) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<IMJAState,IMJEquiv.Player>>(comp, this.Owner) + ( (hash <<6) + (hash >>2) )));
          hash=(-1640531527 + (this.States.GetHashCode(comp) + ( (hash <<6) + (hash >>2) )));
          return hash;
        } else
          return 0;
  }
      
      [System.Diagnostics.DebuggerNonUserCode]
      public sealed override  int GetHashCode() {return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);}

      /// <summary>
      /// Checks fields in the order States, Owner, InitS, TransRel, InitR, Final, Rank using comp,
      /// and stops at the first mismatch. A null or non-Automaton obj gives false.
      /// </summary>
      public   bool Equals(object obj, System.Collections.IEqualityComparer comp) {
    if (this != null) {
          var other = (obj as IMJEquiv.Automaton);
          if (other != null) {
            return (((this.States.Equals(other.States, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<IMJAState,IMJEquiv.Player>>(comp, this.Owner, other.Owner)) && this.InitS.Equals((object)other.InitS, comp)) && this.TransRel.Equals(other.TransRel, comp)) && this.InitR.Equals(other.InitR, comp) && this.Final.Equals(other.Final, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<IMJAState,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>>(comp, this.Rank, other.Rank);
          } else
          return false;
        } else
          return obj == null? true
            :false;
  }

      /// <summary>
      /// Uses the same field order as the comparer overload. Each field except InitS goes through
      /// F#'s default generic structural equality instead of a passed comparer, and InitS calls its
      /// own Equals.
      /// </summary>
      public   bool Equals(IMJEquiv.Automaton obj) {
    if (this != null) {
          if (obj != null)
            return (((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<IMJAState>>(this.States, obj.States) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<IMJAState,IMJEquiv.Player>>(this.Owner, obj.Owner)) && this.InitS.Equals(obj.InitS)) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<IMJATransition>>(this.TransRel, obj.TransRel)) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<int>>(this.InitR, obj.InitR) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<IMJAState>>(this.Final, obj.Final) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<IMJAState,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>>(this.Rank, obj.Rank);
          else
          return false;
        } else
          return obj == null? true
            :false;
  }
      
      [System.Diagnostics.DebuggerNonUserCode]
      public sealed override  bool Equals(object obj) {
        Automaton other;
        return
          (other = (obj as Automaton)) != null &&
          this.Equals(other);
      }
}

}
