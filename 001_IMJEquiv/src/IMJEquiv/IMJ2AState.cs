/*
 * Represents a state of a paired automaton built from two IMJAState automata, as one of three
 * cases: Sim carries a state from each side, while Div1 and Div2 each carry a state from one side
 * only. Tag numbers the cases 0, 1 and 2. Equality and hashing first match the tag and then the
 * carried items. Ordering is handed to StateComparers. The nested view classes give the debugger
 * the items in place of the hidden fields.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Text;
using System.Collections.Generic;
using App.Automata;

namespace IMJEquiv
{
  [System.Serializable]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class IMJ2AState : System.IEquatable<IMJ2AState>, System.Collections.IStructuralEquatable, System.IComparable<IMJ2AState>, System.IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The internal constructor keeps new cases from being added outside this assembly, so Sim,
    /// Div1 and Div2 are the only subclasses the tag logic has to handle.
    /// </summary>
    internal IMJ2AState() { }
    
    public static IMJ2AState NewSim(IMJAState item1, IMJAState item2) { return new IMJ2AState.Sim(item1, item2); }
    
    public bool IsSim { get { return this is IMJ2AState.Sim; } }
    
    public static IMJ2AState NewDiv1(IMJAState item) { return new IMJ2AState.Div1(item); }
    
    public bool IsDiv1 { get { return this is IMJ2AState.Div1; } }
    
    public static IMJ2AState NewDiv2(IMJAState item) { return new IMJ2AState.Div2(item); }
    
    public bool IsDiv2 { get { return this is IMJ2AState.Div2; } }
    
    /// <summary>
    /// Sim is the fall-through branch, so any instance that is neither Div2 nor Div1 reports 0;
    /// Equals, GetHashCode and ToString rely on this numbering when they cast.
    /// </summary>
    public int Tag { get { return (this is IMJ2AState.Div2) ? 2 : (this is IMJ2AState.Div1) ? 1 : 0; } }
    [System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<IMJ2AState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    public int CompareTo(IMJ2AState obj)
    {
      // A null state sorts before every state, and two nulls compare equal.
      if ((object)(this) == null)
      {
        return ((object)(obj) == null) ? 0 : -1;
      }
      else
        return ((object)obj == null) ? 1 : StateComparers.CompareStates(this, obj, null);
    }
    
    public int CompareTo(object obj)
    {
      // Casting a null argument gives a null reference and so a result of 1; an object of any
      // other type throws InvalidCastException.
      return CompareTo((IMJ2AState)obj);
    }
    
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      IMJ2AState other = (IMJ2AState)obj;
      // This follows the same null ordering as CompareTo(IMJ2AState), but passes the caller's
      // comparer on to StateComparers.
      return ((object)this == null) ? (((object)(other) == null) ? 0 : -1) : ((object)other == null) ? 1 : StateComparers.CompareStatesWithComparer(comp, this, other, null);
    }
    
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if ((object)this == null)
        return 0;
      // The hash is seeded with the tag, so cases carrying equal items still tend to hash
      // differently; for example, Div1 adds (1<<6)+(1>>2) = 64 to -1640531527 plus the item hash,
      // while Div2 adds (2<<6)+(2>>2) = 128.
      int hash = this.Tag;
      if (this.Tag == 0)
      {
        // For Sim the tag is 0, so this first step gives -1640531527 plus the hash of item2.
        // Folding in item1 afterwards makes the pair's order affect the result.
        hash = -1640531527 + (((IMJ2AState.Sim)this).item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (((IMJ2AState.Sim)this).item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      }
      else
        hash = -1640531527 + (((this.Tag == 1) ? ((IMJ2AState.Div1)this).item : ((IMJ2AState.Div2)this).item).GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    
    public sealed override int GetHashCode()
    {
      // Hashing with the generic comparer keeps GetHashCode consistent with the structural Equals
      // overloads.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      // The "as" cast turns an argument of another type into null, which produces false rather
      // than an exception.
      IMJ2AState other = obj as IMJ2AState;
      return ((object)(this) == null) ? ((object)(obj) == null) :
      ((object)other == null) ? false : (this.Tag == other.Tag) ? 
      (this.Tag == 0) ? (((IMJ2AState.Sim)(this)).item1.Equals(((IMJ2AState.Sim)(other)).item1, comp) &&
      ((IMJ2AState.Sim)(this)).item2.Equals(((IMJ2AState.Sim)(other)).item2, comp)) : (this.Tag == 1) ? 
      ((IMJ2AState.Div1)(this)).item.Equals(((IMJ2AState.Div1)(other)).item, comp) : 
      ((IMJ2AState.Div2)(this)).item.Equals(((IMJ2AState.Div2)(other)).item, comp) : 
      false;
    }
    
    public override string ToString()
    {
      // The underscore marks the absent side: Div1 prints as "(x,_)", Div2 as "(_,x)", and Sim
      // prints both items as "(x,y)".
      return (this.Tag == 1) ? PrintfModule.PrintFormatToStringThen<string, FSharpFunc<IMJAState, string>>(new StateComparers.PassThroughStringFunc(), new PrintfFormat<FSharpFunc<IMJAState, string>, Unit, string, string, IMJAState>("(%O,_)")).Invoke(((IMJ2AState.Div1)(this)).item) : (this.Tag == 2) ? PrintfModule.PrintFormatToStringThen<string, FSharpFunc<IMJAState, string>>(new StateComparers.EchoStringFunc(), new PrintfFormat<FSharpFunc<IMJAState, string>, Unit, string, string, IMJAState>("(_,%O)")).Invoke(((IMJ2AState.Div2)(this)).item) : FSharpFunc<IMJAState, IMJAState>.InvokeFast<string>(new StateComparers.StateStringFuncFactory(PrintfModule.PrintFormatToStringThen<string, FSharpFunc<IMJAState, FSharpFunc<IMJAState, string>>>(new StateComparers.StringIdentityFunc(), new PrintfFormat<FSharpFunc<IMJAState, FSharpFunc<IMJAState, string>>, Unit, string, string, System.Tuple<IMJAState, IMJAState>>("(%O,%O)"))), ((IMJ2AState.Sim)(this)).item1, ((IMJ2AState.Sim)(this)).item2);
    }
    
    public bool Equals(IMJ2AState obj)
    {
      // States of different tags are never equal. Within a tag, the items are compared with their
      // own Equals, with no external comparer.
      return ((object)(this) == null) ? ((object)(obj) == null) : ((object)obj == null) ? false : ((this.Tag == ((IMJ2AState)(obj)).Tag) ? 
      (this.Tag == 0) ? ((IMJ2AState.Sim)(this)).item1.Equals(((IMJ2AState.Sim)(obj)).item1) &&
      ((IMJ2AState.Sim)(this)).item2.Equals(((IMJ2AState.Sim)(obj)).item2) : (this.Tag == 1) ? ((IMJ2AState.Div1)(this)).item.Equals(((IMJ2AState.Div1)(obj)).item) : ((IMJ2AState.Div2)(this)).item.Equals(((IMJ2AState.Div2)(obj)).item) : false);
    }
    
    public sealed override bool Equals(object obj)
    {
      // An argument of another type becomes null here and compares unequal to this state.
      return Equals(obj as IMJ2AState);
    }
    
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(PairedStateView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Sim : IMJ2AState
    {
      /// <summary>
      /// The fields are hidden from the debugger because PairedStateView shows them as Item1 and
      /// Item2 instead.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly IMJAState item1;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly IMJAState item2;
      
      /// <summary>
      /// Instances are created only through NewSim, because this constructor is internal.
      /// </summary>
      internal Sim(IMJAState item1, IMJAState item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      
      public IMJAState Item1 { get { return item1; } }
      
      public IMJAState Item2 { get { return item2; } }
    }
    
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(LeftDivergentStateView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Div1 : IMJ2AState
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly IMJAState item;
      
      internal Div1(IMJAState item)
      {
        this.item = item;
      }
      
      public IMJAState Item { get { return item; } }
    }
    
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(RightDivergentStateView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Div2 : IMJ2AState
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly IMJAState item;
      
      internal Div2(IMJAState item)
      {
        this.item = item;
      }
      
      public IMJAState Item { get { return item; } }
    }
    
    /// <summary>
    /// The debugger uses this proxy for Sim, as named in Sim's DebuggerTypeProxy attribute, so a
    /// Sim appears as its two items.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class PairedStateView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal IMJ2AState.Sim _obj;
      
      public PairedStateView(IMJ2AState.Sim obj)
      {
        _obj = obj;
      }
      
      public IMJAState Item1 { get { return _obj.item1; } }
      
      public IMJAState Item2 { get { return _obj.item2; } }
    }
    
    /// <summary>
    /// Div1 is shown through this proxy, which displays its single carried item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class LeftDivergentStateView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal IMJ2AState.Div1 _obj;
      
      public LeftDivergentStateView(IMJ2AState.Div1 obj)
      {
        _obj = obj;
      }
      
      public IMJAState Item { get { return _obj.item; } }
    }
    
    /// <summary>
    /// Div2 is shown through this proxy, which displays its single carried item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class RightDivergentStateView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal IMJ2AState.Div2 _obj;
      
      public RightDivergentStateView(IMJ2AState.Div2 obj)
      {
        _obj = obj;
      }
      
      public IMJAState Item { get { return _obj.item; } }
    }
  }
}
