/*
 * Generates self-loop noop transitions for second-player states of an automaton, and supplies the
 * F# function values used to turn sequences and states into text. NoopTransitionEnumerator is a
 * resumable sequence. Each GenerateNext call continues the walk over the automaton's states from
 * where the previous call stopped, yields at most one looping transition, and records its progress
 * in Step. The curried wrapper classes each take one argument, pass it to the function they hold,
 * and wrap what comes back in the next, narrower wrapper, so a full chain of calls returns the
 * held function's string. StateLabelFormatter appends one state's text per call and hands the same
 * counter cell and table to DotNode each time.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMJEquiv
{
  public static partial class IMJAModule
  {
    /// <summary>
    /// Step encodes progress: 0 before the first call, 1 while the state loop runs inside a call, 2
    /// after a transition has been yielded, and 3 once the sequence is finished or closed. Only
    /// Automaton carries over into a fresh enumerator; the other fields hold per-enumeration
    /// progress.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NoopTransitionEnumerator : GeneratedSequenceBase<IMJATransition>
    {
      public Automaton Automaton;
      /// <summary>
      /// Set from the enumerator for each state. It is set back to null once that state is done
      /// with, either on resuming after a yield or when the state does not qualify.
      /// </summary>
      public IMJAState State;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<IMJAState> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Step;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IMJATransition current;

      /// <summary>
      /// GetFreshEnumerator passes step 0 and null for state, enumerator and current, which is the
      /// starting condition GenerateNext expects.
      /// </summary>
      public NoopTransitionEnumerator(Automaton automaton, IMJAState state, IEnumerator<IMJAState> @enum, int step, IMJATransition current)
      {
        this.Automaton = automaton;
        this.State = state;
        this.@enum = @enum;
        this.Step = step;
        this.current = current;
      }

      /// <summary>
      /// Returns 1 with current set when it produces a transition, and 0 when the sequence is done.
      /// Example: states q1 and q3 are owned by Second and pass the filter, and q2 is owned by
      /// First. The first call creates the enumerator, yields for q1 and returns 1. The second call
      /// sees Step 2, clears State, skips q2, yields for q3 and returns 1. The third call runs out
      /// of states, disposes the enumerator and returns 0.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<IMJATransition> next)
      {
        // A finished sequence stays finished: later calls return 0 without touching the
        // enumerator.
        if (this.Step == 3)
        {
          this.current = null;
          return 0;
        }
        if (this.Step != 1)
        {
          // Resuming after a yield: drop the state just reported and continue the loop on the same
          // enumerator.
          if (this.Step == 2)
          {
            this.State = null;
          }
          else
          {
            // First call: take an enumerator over the states as they are at this moment. Step 1
            // marks that an enumerator is open, which CheckClose relies on.
            this.@enum = ((IEnumerable<IMJAState>) this.Automaton.states).GetEnumerator();
            this.Step = 1;
          }
          while (this.@enum.MoveNext())
          {
            this.State = this.@enum.Current;
            // Only states that the owner lookup assigns to the second player are considered. The
            // comparison uses F# generic equality.
            if (this.Automaton.owner[this.State].Equals(Player.Second, LanguagePrimitives.GenericEqualityComparer))
            {
              // A state gets a noop only when no transition of the automaton satisfies the filter's
              // negation, that is every transition passes NotEqualsStateFilter for this state. A
              // state that already has a matching transition is left as it is, so repeated runs do
              // not add a second noop to it.
              if (ListModule.ForAll<IMJATransition>(new IMJAModule.NotEqualsStateFilter(this.State), this.Automaton.transitions))
              {
                // Step 2 tells the next call to resume inside the loop instead of starting a new
                // enumeration.
                this.Step = 2;
                // The transition starts and ends at the same state. Its label is a noop move with
                // an empty integer set and Move.Dummy paired with an empty map.
                this.current = new IMJATransition(this.State, IMJALabel.NewMoveL(MoveLabel.NewNoopL(SetModule.Empty<int>(), new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(Move.Dummy, MapModule.Empty<int, Tuple<string, FSharpMap<string, Val>>>()))), this.State);
                return 1;
              }
            }
            // A state that does not qualify is cleared before the loop advances.
            this.State = null;
          }
        }
        // Reached when the states are exhausted: mark the sequence finished, release the
        // enumerator, and clear current so LastGenerated stops returning the last transition.
        this.Step = 3;
        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.@enum);
        this.@enum = null;
        this.Step = 3;
        this.current = null;
        return 0;
      }

      /// <summary>
      /// Releases the enumerator when a consumer stops early. Step is set to 3 before Dispose runs,
      /// so the loop ends after one pass even if Dispose throws. The caught exception is unwrapped
      /// when it carries a non-Exception object and is thrown after the loop.
      /// </summary>
      public override void Close()
      {
        Exception exception = null;
        while (this.Step != 3)
        {
          try
          {
            // At Step 0 no enumerator has been created yet, so there is nothing to dispose.
            if (this.Step != 0)
            {
              this.Step = 3;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<IMJAState>>(this.@enum);
            }
            this.Step = 3;
            this.current = null;
          }
          catch (Exception ex)
          {
            exception = ex is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) ex).WrappedException : ex;
          }
        }
        if (exception != null)
          throw exception;
      }

      /// <summary>
      /// True only at Step 1 or 2, the steps in which an enumerator is open and Close has work to
      /// do.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          switch (this.Step)
          {
            case 0:
            case 3:
              return false;
            default:
              return true;
          }
        }
      }

      [DebuggerNonUserCode]
      public override IMJATransition LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      /// <summary>
      /// Each fresh enumerator shares only the Automaton and restarts at Step 0. It therefore
      /// re-reads the state list when first advanced and builds its own transition objects.
      /// </summary>
      [DebuggerNonUserCode]
      public override IEnumerator<IMJATransition> GetFreshEnumerator()
      {
        return new IMJAModule.NoopTransitionEnumerator(this.Automaton, null, null, 0, null);
      }
    }

    /// <summary>
    /// Generic function value: Specialize&lt;A&gt; builds a formatter for sequences of element type
    /// A, so one factory instance serves every element type.
    /// </summary>
    [Serializable]
    internal class SequenceFormatterFactory : FSharpTypeFunc
    {
      internal SequenceFormatterFactory()
      {
      }

      public override object Specialize<A>()
      {
        return new IMJAModule.SequenceFormatter<A>(this);
      }
    }

    [Serializable]
    internal class SequenceFormatter<A> : FSharpFunc<IEnumerable<A>, string>
    {
      /// <summary>
      /// Reference to the factory that specialized this formatter.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IMJAModule.SequenceFormatterFactory Formatter;

      [DebuggerNonUserCode]
      internal SequenceFormatter(IMJAModule.SequenceFormatterFactory formatter)
      {
        this.Formatter = formatter;
      }

      /// <summary>
      /// Materializes the whole sequence with SeqModule.ToList before formatting, so an endless
      /// sequence never returns. The list goes to List.toStringWithDelims with "{", "," and "}".
      /// </summary>
      [DebuggerNonUserCode]
      public override string Invoke(IEnumerable<A> xs)
      {
        return List.toStringWithDelims<A>("{", ",", "}", SeqModule.ToList<A>(xs));
      }
    }

    /// <summary>
    /// Returns its argument unchanged, null included.
    /// </summary>
    [Serializable]
    internal class IdentityStringFunc : FSharpFunc<string, string>
    {
      internal IdentityStringFunc()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Last link of the chain started by CurriedStringFunc4: passes the final argument to the held
    /// function and returns its string.
    /// </summary>
    [Serializable]
    internal class ForwardStringFunc : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      internal ForwardStringFunc(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return this.Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Applies one argument to Inner at once and wraps the remaining one-argument function in
    /// ForwardStringFunc.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc2 : FSharpFunc<string, FSharpFunc<string, string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFunc2(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> f3 = this.Inner.Invoke(arg);
        return new IMJAModule.ForwardStringFunc(f3);
      }
    }

    /// <summary>
    /// Applies one argument to Inner and wraps the remaining two-argument function in
    /// CurriedStringFunc2.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

      internal CurriedStringFunc3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, string>> f2 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc2(f2);
      }
    }

    /// <summary>
    /// Entry of a four-string chain. For a function f, new CurriedStringFunc4(f).Invoke("a") calls
    /// f.Invoke("a") and wraps the result in CurriedStringFunc3. After "b" and "c" the chain
    /// reaches ForwardStringFunc, whose Invoke("d") returns f applied to a, b, c and d in turn.
    /// Each step calls Inner immediately, so any work or exception in f happens argument by
    /// argument.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc4 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;

      internal CurriedStringFunc4(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> f1 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc3(f1);
      }
    }

    /// <summary>
    /// Two-argument function that adds one state's text to an accumulated string. Example: starting
    /// from "" and feeding each result back for q1 and then q2 gives DotNode(q1) + "\n" +
    /// DotNode(q2) + "\n". The same storeLabel cell and storeTable dictionary go to DotNode on
    /// every call, so anything DotNode records in them carries over from one state to the next.
    /// </summary>
    [Serializable]
    internal class StateLabelFormatter : OptimizedClosures.FSharpFunc<string, IMJAState, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Automaton Automaton;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<int> storeLabel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable;

      internal StateLabelFormatter(Automaton automaton, FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable)
      {
        this.Automaton = automaton;
        this.storeLabel = storeLabel;
        this.storeTable = storeTable;
      }

      public override string Invoke(string s, IMJAState q)
      {
        return s + IMJAModule.DotNode(this.Automaton, this.storeLabel, this.storeTable, q) + "\n";
      }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    [Serializable]
    internal class MoveNoopFormatter : FSharpFunc<string, string>
    {
      internal MoveNoopFormatter()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Last link of the MoveNoopResult chain: forwards the final string argument to the held
    /// function.
    /// </summary>
    [Serializable]
    internal class DelegatingStringFunc : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      internal DelegatingStringFunc(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return this.Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Applies the Move argument to Inner and wraps the remaining string function in
    /// DelegatingStringFunc.
    /// </summary>
    [Serializable]
    internal class MoveStringFunc : FSharpFunc<Move, FSharpFunc<string, string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Move, FSharpFunc<string, string>> Inner;

      internal MoveStringFunc(FSharpFunc<Move, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(Move arg)
      {
        FSharpFunc<string, string> f2 = this.Inner.Invoke(arg);
        return new IMJAModule.DelegatingStringFunc(f2);
      }
    }

    /// <summary>
    /// Entry of a chain that takes a string, then a Move, then a string. The steps are
    /// MoveNoopResult, MoveStringFunc and DelegatingStringFunc, and each applies one argument to
    /// the function it holds.
    /// </summary>
    [Serializable]
    internal class MoveNoopResult : FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, string>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, string>>> Inner;

      internal MoveNoopResult(FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, string>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<Move, FSharpFunc<string, string>> Invoke(string arg)
      {
        FSharpFunc<Move, FSharpFunc<string, string>> f1 = this.Inner.Invoke(arg);
        return new IMJAModule.MoveStringFunc(f1);
      }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    [Serializable]
    internal class EchoStringFunc : FSharpFunc<string, string>
    {
      internal EchoStringFunc()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Last link of the PopResult chain: the sixth argument goes to the held function and its
    /// string is returned.
    /// </summary>
    [Serializable]
    internal class ForwardStringFuncB : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      internal ForwardStringFuncB(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return this.Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Applies one string and wraps the remaining one-argument function in ForwardStringFuncB.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc2B : FSharpFunc<string, FSharpFunc<string, string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFunc2B(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> f5 = this.Inner.Invoke(arg);
        return new IMJAModule.ForwardStringFuncB(f5);
      }
    }

    /// <summary>
    /// Applies one string and wraps the remaining two-argument function in CurriedStringFunc2B.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc3B : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

      internal CurriedStringFunc3B(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, string>> f4 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc2B(f4);
      }
    }

    /// <summary>
    /// Applies one string and wraps the remaining three-argument function in CurriedStringFunc3B.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc4B : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;

      internal CurriedStringFunc4B(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> f3 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc3B(f3);
      }
    }

    /// <summary>
    /// Applies the Move argument and wraps the remaining four-string function in
    /// CurriedStringFunc4B.
    /// </summary>
    [Serializable]
    internal class MoveCurriedFunc4 : FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> Inner;

      internal MoveCurriedFunc4(FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Invoke(Move arg)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> f2 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc4B(f2);
      }
    }

    /// <summary>
    /// Entry of a six-argument chain: a string, a Move, then four strings. The arguments pass
    /// through MoveCurriedFunc4, CurriedStringFunc4B, 3B, 2B and ForwardStringFuncB, and the sixth
    /// call yields the held function's result.
    /// </summary>
    [Serializable]
    internal class PopResult : FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>> Inner;

      internal PopResult(FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> Invoke(string arg)
      {
        FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> f1 = this.Inner.Invoke(arg);
        return new IMJAModule.MoveCurriedFunc4(f1);
      }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    [Serializable]
    internal class PushFormatter : FSharpFunc<string, string>
    {
      internal PushFormatter()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Last link of the PushResult chain: forwards the fifth argument to the held function.
    /// </summary>
    [Serializable]
    internal class DelegatingStringFuncC : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      internal DelegatingStringFuncC(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return this.Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Applies one string and wraps the remaining one-argument function in DelegatingStringFuncC.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc2C : FSharpFunc<string, FSharpFunc<string, string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFunc2C(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> f4 = this.Inner.Invoke(arg);
        return new IMJAModule.DelegatingStringFuncC(f4);
      }
    }

    /// <summary>
    /// Applies one string and wraps the remaining two-argument function in CurriedStringFunc2C.
    /// </summary>
    [Serializable]
    internal class CurriedStringFunc3C : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

      internal CurriedStringFunc3C(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, string>> f3 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc2C(f3);
      }
    }

    /// <summary>
    /// Applies the Move argument and wraps the remaining three-string function in
    /// CurriedStringFunc3C.
    /// </summary>
    [Serializable]
    internal class MoveCurriedFunc3 : FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;

      internal MoveCurriedFunc3(FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(Move arg)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> f2 = this.Inner.Invoke(arg);
        return new IMJAModule.CurriedStringFunc3C(f2);
      }
    }

    /// <summary>
    /// Entry of a five-argument chain: a string, a Move, then three strings. The arguments pass
    /// through MoveCurriedFunc3, CurriedStringFunc3C, CurriedStringFunc2C and
    /// DelegatingStringFuncC.
    /// </summary>
    [Serializable]
    internal class PushResult : FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> Inner;

      internal PushResult(FSharpFunc<string, FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Invoke(string arg)
      {
        FSharpFunc<Move, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> f1 = this.Inner.Invoke(arg);
        return new IMJAModule.MoveCurriedFunc3(f1);
      }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    [Serializable]
    internal class EdgeFormatter : FSharpFunc<string, string>
    {
      internal EdgeFormatter()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Forwards a single string argument to the held function and returns its result.
    /// </summary>
    [Serializable]
    internal class DelegatingStringFuncD : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;

      internal DelegatingStringFuncD(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return this.Inner.Invoke(arg);
      }
    }
  }
}
