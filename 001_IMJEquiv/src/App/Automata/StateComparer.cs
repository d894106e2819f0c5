/*
 * Gives automata a total order by comparing their fields one after another and returning the first
 * nonzero result. It comes in two forms: one uses F#'s generic comparer, and the other passes a
 * comparer supplied by the caller into every field. Both take a prior result n and return it
 * untouched when it is positive, so either can be chained after an earlier comparison. The nested
 * function classes build curried text output: a factory maps a state to a store formatter, and
 * that formatter is wrapped so that applying it to a store yields a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using IMJEquiv;
using RegSat;
namespace App.Automata {
  /// <summary>
  /// Orders automata field by field. Also holds small function objects for text output and two
  /// shared static fields, StateCounter and LastResult. Both are static, so every caller in the
  /// process shares them, and nothing here locks them.
  /// </summary>
  internal static class StateComparer {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpRef<int> StateCounter = new Microsoft.FSharp.Core.FSharpRef<int>(0);
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int LastResult;
    /// <summary>
    /// Example: n = 2 returns 2 without reading either automaton, while n = 0 or n = -1 goes on to
    /// the full comparison, so only a positive n ends it early.
    /// </summary>
    internal static int CompareAutomata(IMJEquiv.Automaton @this, IMJEquiv.Automaton obj, int n, Microsoft.FSharp.Core.Unit unitVar) {
      if (n > 0) {
        return n;
      }
      else {
        // GenericComparer is F#'s structural comparer, so nested maps, tuples and strings are
        // ordered by their contents rather than by reference.
        System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        // Transitions decide first. Registers, final states and stores are only looked at when every
        // earlier field compares equal, so two automata with different transitions are never
        // ordered by their stores.
        int transitionOrder = @this.transitions.CompareTo(obj.transitions, comparer);
        if (transitionOrder < 0) {
          return transitionOrder;
        }
        else {
          if (transitionOrder > 0) {
            return transitionOrder;
          }
          else {
            // Every field is compared with the same generic comparer.
            int rankOrder = @this.initialRanks.CompareTo(obj.initialRanks, comparer);
            if (rankOrder < 0) {
              return rankOrder;
            }
            else {
              if (rankOrder > 0) {
                return rankOrder;
              }
              else {
                int finalOrder = @this.finalStates.CompareTo(obj.finalStates, comparer);
                if (finalOrder < 0) {
                  return finalOrder;
                }
                else {
                  if (finalOrder > 0) {
                    return finalOrder;
                  }
                  else {
                    // ranks maps each state to a map from int to a pair of a string and a
                    // string-to-value map; structural comparison walks these entries in key order,
                    // so this step returns 0 only when every nested entry compares equal.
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
    /// Uses the same field order as CompareAutomata, but comp reaches every field and every nested
    /// element, so the result can differ from CompareAutomata when comp orders elements differently
    /// from the generic comparer.
    /// </summary>
    internal static int CompareAutomataWithComparer(System.Collections.IComparer comp, IMJEquiv.Automaton @this, IMJEquiv.Automaton obj, int n, Microsoft.FSharp.Core.Unit unitVar) {
      if (n > 0) {
        return n;
      }
      else {
        int transitionOrder = @this.transitions.CompareTo(obj.transitions, comp);
        if (transitionOrder < 0) {
          return transitionOrder;
        }
        else {
          if (transitionOrder > 0) {
            return transitionOrder;
          }
          else {
            int rankOrder = @this.initialRanks.CompareTo(obj.initialRanks, comp);
            if (rankOrder < 0) {
              return rankOrder;
            }
            else {
              if (rankOrder > 0) {
                return rankOrder;
              }
              else {
                int finalOrder = @this.finalStates.CompareTo(obj.finalStates, comp);
                if (finalOrder < 0) {
                  return finalOrder;
                }
                else {
                  if (finalOrder > 0) {
                    return finalOrder;
                  }
                  else {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Collections.FSharpMap<IMJEquiv.IMJAState, Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>>>(comp, @this.ranks, obj.ranks);
                  }
                }
              }
            }
          }
        }
      }
    }
    [System.Serializable]
    internal class IdentityStringFunc : Microsoft.FSharp.Core.FSharpFunc<string, string> {
      internal IdentityStringFunc() {
      }
      public override string Invoke(string x) {
        return x;
      }
    }
    [System.Serializable]
    internal class MapFormatter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> Formatter;
      internal MapFormatter(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> formatter) {
        this.Formatter = formatter;
      }
      public override string Invoke(Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>> store) {
        // Delegates directly, so a null Formatter makes this call throw a NullReferenceException.
        return Formatter.Invoke(store);
      }
    }
    [System.Serializable]
    internal class StateFormatterFactory : Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> Factory;
      internal StateFormatterFactory(Microsoft.FSharp.Core.FSharpFunc<IMJEquiv.IMJAState, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string>> factory) {
        this.Factory = factory;
      }
      public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, IMJEquiv.Val>>>, string> Invoke(IMJEquiv.IMJAState state) {
        // Factory runs once per state passed in, and every call wraps its result in a new
        // MapFormatter, so repeated calls with the same state produce separate wrapper objects.
        return new StateComparer.MapFormatter(Factory.Invoke(state));
      }
    }
  }
}
