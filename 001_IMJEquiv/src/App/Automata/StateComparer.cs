using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using IMJEquiv;
using RegSat;
using System;
namespace App.Automata {
  /// <summary>
  /// Orders automata field by field. Also holds small function objects for text output and two
  /// shared static fields, CallCounter and LastResult. Both are static, so every caller in the
  /// process shares them, and nothing here locks them.
  /// </summary>
  internal static class StateComparer {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpRef<int> CallCounter = new Microsoft.FSharp.Core.FSharpRef<int>(0);
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int LastResult;
    internal static int CompareAutomata(IMJEquiv.Automaton @this, IMJEquiv.Automaton obj, int n, Microsoft.FSharp.Core.Unit unitVar) {
      // A positive n is returned untouched without looking at either automaton, so a caller can
      // pass on an earlier "greater" result. Zero or a negative n falls through to a full
      // comparison, and a negative n is not passed on.
      if (n > (int)0) {
        return n;
      }
      else {
        int a;
        System.Collections.IComparer b;
        b = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJATransition> c;
        c = @this.transitions;
        Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJATransition> d;
        d = obj.transitions;
        // Transitions decide first. Registers, final states and stores are only looked at when every
        // earlier field compares equal, so two automata with different transitions are never
        // ordered by their stores.
        a = c.CompareTo((object)d, b);
        // The result is returned as soon as it is non-zero, whatever its size, so callers should
        // test only its sign.
        if (a < (int)0) {
          return a;
        }
        else {
          if (a > (int)0) {
            return a;
          }
          else {
            // The comparer is assigned again before each step. It is always the generic comparer,
            // so every field is compared with the same one.
            b = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int e;
            Microsoft.FSharp.Collections.FSharpList<int> f;
            f = @this.initialRanks;
            Microsoft.FSharp.Collections.FSharpList<int> g;
            g = obj.initialRanks;
            e = f.CompareTo((object)g, b);
            if (e < (int)0) {
              return e;
            }
            else {
              if (e > (int)0) {
                return e;
              }
              else {
                b = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                int i;
                Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJAState> j;
                j = @this.finalStates;
                Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJAState> k;
                k = obj.finalStates;
                i = j.CompareTo((object)k, b);
                if (i < (int)0) {
                  return i;
                }
                else {
                  if (i > (int)0) {
                    return i;
                  }
                  else {
                    // Compared last: per-state stores, each mapping an int key to a string paired
                    // with a map from names to values. Automata equal in every field return 0.
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Collections.FSharpMap<IMJEquiv.IMJAState, Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.ranks, obj.ranks);
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Same field order as CompareAutomata, but every step uses the supplied comparer, so a custom
    /// comparer reaches nested transitions, states and store values instead of the generic one.
    /// </summary>
    internal static int CompareAutomataWithComparer(System.Collections.IComparer comp, IMJEquiv.Automaton @this, IMJEquiv.Automaton objTemp, int n, Microsoft.FSharp.Core.Unit unitVar) {
      if (n > (int)0) {
        return n;
      }
      else {
        int a;
        Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJATransition> b;
        b = @this.transitions;
        Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJATransition> c;
        c = objTemp.transitions;
        a = b.CompareTo((object)c, comp);
        if (a < (int)0) {
          return a;
        }
        else {
          if (a > (int)0) {
            return a;
          }
          else {
            int d;
            Microsoft.FSharp.Collections.FSharpList<int> e;
            e = @this.initialRanks;
            Microsoft.FSharp.Collections.FSharpList<int> f;
            f = objTemp.initialRanks;
            d = e.CompareTo((object)f, comp);
            if (d < (int)0) {
              return d;
            }
            else {
              if (d > (int)0) {
                return d;
              }
              else {
                int g;
                Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJAState> i;
                i = @this.finalStates;
                Microsoft.FSharp.Collections.FSharpList<IMJEquiv.IMJAState> j;
                j = objTemp.finalStates;
                g = i.CompareTo((object)j, comp);
                if (g < (int)0) {
                  return g;
                }
                else {
                  if (g > (int)0) {
                    return g;
                  }
                  else {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Collections.FSharpMap<IMJEquiv.IMJAState, Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>>>(comp, @this.ranks, objTemp.ranks);
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// An F# function object that returns its argument unchanged, for use where a string-to-string
    /// function is required.
    /// </summary>
    [System.Serializable]
    internal class IdentityStringFunc : Microsoft.FSharp.Core.FSharpFunc<string, string> {
      internal IdentityStringFunc() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }
    /// <summary>
    /// Wraps a store formatter so it can be passed as an F# function. Each call is handed straight
    /// to the wrapped formatter.
    /// </summary>
    [System.Serializable]
    internal class MapFormatter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> Formatter;
      internal MapFormatter(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> formatter) {
        this.Formatter = formatter;
      }
      public override string Invoke(Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>> arg20) {
        return Formatter.Invoke(arg20);
      }
    }
    [System.Serializable]
    internal class StateFormatterFactory : Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> Factory;
      internal StateFormatterFactory(Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> factory) {
        this.Factory = factory;
      }
      public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> Invoke(IMJEquiv.IMJAState arg10) {
        Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> a;
        // The wrapped factory runs once per state given. Its result is wrapped again, so every
        // call makes a new MapFormatter.
        a = Factory.Invoke(arg10);
        return new StateComparer.MapFormatter(a);
      }
    }
  }
}
