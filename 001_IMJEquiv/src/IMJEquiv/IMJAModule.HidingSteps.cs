/*
 * Builds the F# closures for the hiding step of the partial IMJAModule class, which turn an
 * automaton's transitions into transitions between Hiding states, each paired with a store.
 * SplitState handles one store r by folding the automaton's transition list through
 * TransitionFolder. TransitionFolder binds the running pair (accumulated transitions, newly found
 * stores) into a TransitionStepper, which rewrites or drops a single transition. Stores reached by
 * rewritten transitions that are not yet in ReachedSets are returned as a frontier. Smaller
 * closures append formatted transitions to a text log, apply curried string functions one argument
 * at a time, gather rank entries of a state and rename keys by a permutation.
 */
namespace IMJEquiv
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Diagnostics.Contracts;
  using Microsoft.FSharp.Core;

  public static partial class IMJAModule
  {
    /// <summary>
    /// Curried two-argument string function wrapper: applying it to the first string yields a
    /// DelegatingStringFuncD around whatever Inner returns for that string, so the second argument
    /// is taken by that wrapper.
    /// </summary>
    [Serializable]
    internal class SecondArgPartial : Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> Inner;

      internal SecondArgPartial(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Only Inner's first step runs here; the one-argument function it returns is wrapped, not
      /// called, so any work on the second string is deferred until the wrapper is invoked.
      /// </summary>
      public override Microsoft.FSharp.Core.FSharpFunc<string,string> Invoke(string arg20)
      {
        Microsoft.FSharp.Core.FSharpFunc<string,string> tupledArg = Inner.Invoke(arg20);
        return new DelegatingStringFuncD(tupledArg);
      }
    }

    /// <summary>
    /// Curried three-argument string function wrapper, one level above SecondArgPartial: each
    /// application peels one argument and wraps the remaining function, giving the chain
    /// EdgeInvoker, then SecondArgPartial, then DelegatingStringFuncD.
    /// </summary>
    [Serializable]
    internal class EdgeInvoker : Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>> Inner;

      internal EdgeInvoker(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Applies Inner to the first string and hands the resulting two-argument function to
      /// SecondArgPartial, so the next two strings pass through that wrapper in turn.
      /// </summary>
      public override Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> Invoke(string arg10)
      {
        Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> tupledArg = Inner.Invoke(arg10);
        return new SecondArgPartial(tupledArg);
      }
    }

    /// <summary>
    /// Two-argument fold step that builds a text log: each call appends one formatted transition
    /// and a newline to the string accumulated so far.
    /// </summary>
    [Serializable]
    internal class StoreLogWriter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string,IMJATransition,string>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpRef<int> storeLabel;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.Dictionary<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>,int> storeTable;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpRef<int> permLabel;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.Dictionary<Microsoft.FSharp.Collections.FSharpMap<int, int>,int> permTable;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpTypeFunc printSet;

      internal StoreLogWriter(Microsoft.FSharp.Core.FSharpRef<int> storeLabel, System.Collections.Generic.Dictionary<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>,int> storeTable, Microsoft.FSharp.Core.FSharpRef<int> permLabel, System.Collections.Generic.Dictionary<Microsoft.FSharp.Collections.FSharpMap<int, int>,int> permTable, Microsoft.FSharp.Core.FSharpTypeFunc printSet)
      {
        this.storeLabel = storeLabel;
        this.storeTable = storeTable;
        this.permLabel = permLabel;
        this.permTable = permTable;
        this.printSet = printSet;
      }

      /// <summary>
      /// Starting from an empty string s, folding transitions t1 and t2 gives the FormatTransition
      /// text of t1, a newline, then that of t2 and a newline; order follows the fold's order.
      /// </summary>
      public override string Invoke(string s, IMJATransition t)
      {
        return s + IMJAModule.FormatTransition(this.storeLabel, this.storeTable, this.permLabel, this.permTable, this.printSet, t) + "\n";
      }
    }

    /// <summary>
    /// Returns its argument unchanged; usable where an F# string-to-string function is required but
    /// no transformation is wanted.
    /// </summary>
    [Serializable]
    internal class IdentityFunc : Microsoft.FSharp.Core.FSharpFunc<string,string>
    {
      internal IdentityFunc()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Returns its argument unchanged, with the same behaviour as IdentityFunc.
    /// </summary>
    [Serializable]
    internal class IdentityFuncTwo : Microsoft.FSharp.Core.FSharpFunc<string,string>
    {
      internal IdentityFuncTwo()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Despite its name, Invoke passes the string through unchanged and adds no text.
    /// </summary>
    [Serializable]
    internal class DigraphHeaderFormatter : Microsoft.FSharp.Core.FSharpFunc<string,string>
    {
      internal DigraphHeaderFormatter()
      {
      }

      public override string Invoke(string x)
      {
        return x;
      }
    }

    /// <summary>
    /// Two-argument predicate over store entries, suited to filtering one store map against the
    /// fixed map held in Entries.
    /// </summary>
    [Serializable]
    internal class StoreEntryFilter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>,bool>
    {
      public Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> Entries;

      internal StoreEntryFilter(Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> entries)
      {
        this.Entries = entries;
      }

      /// <summary>
      /// Holds for an entry that Entries has too, with the same object.
      /// </summary>
      public override bool Invoke(int key, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>> value)
      {
        // A null FSharpOption is None, meaning Entries lacks the key, so the predicate is false
        // without comparing values.
        Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> found = Microsoft.FSharp.Collections.MapModule.TryFind(key, this.Entries);
        // Values are compared with F# generic equality, which compares structurally, so separate
        // tuples with an equal string and equal maps also match.
        return found != null && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(found.Value, value);
      }
    }

    /// <summary>
    /// Fold step that builds a store from the rank map of one state: for each key it copies that
    /// key's entry from Automaton.ranks[StartState] into the accumulator.
    /// </summary>
    [Serializable]
    internal class StateStoreFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>,int,Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Automaton Automaton;
      /// <summary>
      /// State whose rank map supplies the entries; TransitionStepper passes a transition's end
      /// state here, so the built store describes the target side.
      /// </summary>
      public IMJAState StartState;

      internal StateStoreFolder(Automaton automaton, IMJAState startState)
      {
        this.Automaton = automaton;
        this.StartState = startState;
      }

      public override Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> Invoke(Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> m, int i)
      {
        // Keys missing from the state's rank map are skipped rather than failing. Example:
        // ranks[s] = {2 to a, 4 to b}, folding keys [2, 3] from empty gives {2 to a}, because 3 is
        // absent.
        Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> found = Microsoft.FSharp.Collections.MapModule.TryFind<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>(i, this.Automaton.ranks[StartState]);
        if (found != null)
        {
          return m.Add(i, found.Value);
        }
        return m;
      }
    }

    /// <summary>
    /// Wraps a permutation map as an int-to-int function so Map.mapDom can rename store keys with
    /// it.
    /// </summary>
    [Serializable]
    internal class PermutationMapper : Microsoft.FSharp.Core.FSharpFunc<int,int>
    {
      public Microsoft.FSharp.Collections.FSharpMap<int,int> Permutation;

      internal PermutationMapper(Microsoft.FSharp.Collections.FSharpMap<int,int> permutation)
      {
        this.Permutation = permutation;
      }

      public override int Invoke(int k)
      {
        // FSharpMap's indexer throws KeyNotFoundException for a key not in Permutation, so every
        // store key renamed through this must be a key of the permutation.
        return Permutation[k];
      }
    }

    /// <summary>
    /// Fold step over one transition for a fixed store: decides whether the transition survives
    /// hiding under Store and, if so, adds its Hiding-state version to Accumulator and records any
    /// store it leads to.
    /// </summary>
    [Serializable]
    internal class TransitionStepper : Microsoft.FSharp.Core.FSharpFunc<IMJATransition,System.Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Automaton Automaton;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> ReachedSets;
      /// <summary>
      /// The store the Hiding states are built around; its key set is what counts as visible in
      /// every case below.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> Store;
      /// <summary>
      /// Transitions built so far in the enclosing fold; each case returns it either unchanged or
      /// with one transition added.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpSet<IMJATransition> Accumulator;
      /// <summary>
      /// Stores discovered so far in this fold that still need processing; returned alongside
      /// Accumulator so the next step continues from it.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> newrs;

      internal TransitionStepper(Automaton automaton, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> reachedSets, Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> store, Microsoft.FSharp.Collections.FSharpSet<IMJATransition> accumulator, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> newrs)
      {
        this.Automaton = automaton;
        this.ReachedSets = reachedSets;
        this.Store = store;
        this.Accumulator = accumulator;
        this.newrs = newrs;
      }

      /// <summary>
      /// The cases are tried in order, and the first whose owner and isOutStore test passes returns
      /// at once. A transition that passes none is left out, so the result is the unchanged pair.
      /// </summary>
      public override System.Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>> Invoke(IMJATransition t)
      {
        // visible is computed by Map.domain from Store and serves both as the argument to
        // isOutStore and as the set removed from SetL labels.
        Microsoft.FSharp.Collections.FSharpSet<int> visible = Map.domain<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>(this.Store);
        IMJALabel label = t.transitionLabel;

        // SetL from a state owned by Player.First: the store carries over unchanged to the end
        // state, so no new store can arise here.
        if (label is IMJALabel.SetL)
        {
          IMJALabel.SetL setLabel = (IMJALabel.SetL)label;
          Player startOwner = this.Automaton.owner[t.startState];
          bool flag;
          if (startOwner.Equals(Player.First, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            flag = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
          else
            flag = false;
          if (flag)
          {
            Microsoft.FSharp.Collections.FSharpSet<int> item = setLabel.item;
            IMJAState start = t.startState;
            IMJAState end = t.endState;
            // F# Set.isSubset checks that every element of its first argument is in its second, so
            // this needs visible to lie within the label set. Example: visible {1,2}, label
            // {1,2,5} passes and yields label {5}; label {2,5} fails and the transition is
            // dropped.
            if (Microsoft.FSharp.Collections.SetModule.IsSubset<int>(visible, item))
            {
              Microsoft.FSharp.Collections.FSharpSet<int> d = item - visible;
              IMJAState fromState = IMJAState.NewHiding(start, this.Store);
              IMJAState toState = IMJAState.NewHiding(end, this.Store);
              return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(this.Accumulator.Add(new IMJATransition(fromState, IMJALabel.NewSetL(d), toState)), this.newrs);
            }

            // A First-owned SetL that passes isOutStore but not the subset test returns here, so
            // the later cases are never tried for it.
            return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(this.Accumulator, this.newrs);
          }
        }

        // SetL from a state owned by Player.Second: unlike the First case there is no subset test,
        // and the end store is rebuilt from the end state's ranks.
        if (label is IMJALabel.SetL)
        {
          IMJALabel.SetL setLabel2 = (IMJALabel.SetL)label;
          Player startOwner = this.Automaton.owner[t.startState];
          bool flag2;
          if (startOwner.Equals(Player.Second, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            flag2 = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
          else
            flag2 = false;
          if (flag2)
          {
            Microsoft.FSharp.Collections.FSharpSet<int> localSet = setLabel2.item;
            IMJAState start = t.startState;
            IMJAState end = t.endState;
            // pInv, from Map.restrict of Store to the label set, supplies through Map.domainList
            // the key list that the StateStoreFolder fold walks.
            Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> pInv = Map.restrict<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>(this.Store, localSet);
            Microsoft.FSharp.Collections.FSharpList<int> list = Map.domainList<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>(pInv);
            IMJAModule.StateStoreFolder transStore = new IMJAModule.StateStoreFolder(this.Automaton, t.endState);
            // Starting from an empty map, each listed key is looked up in ranks of the end state.
            // Example: Store keys {1,2,3}, label {2,3,7}, ranks[end] holding only 2 gives {2 to
            // its rank entry}, and the new label below is {7}.
            Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> item4 = Microsoft.FSharp.Collections.ListModule.Fold<int,Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>(transStore, Microsoft.FSharp.Collections.MapModule.Empty<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>(), list);
            // F# set difference: the new label keeps only the label elements not in visible.
            Microsoft.FSharp.Collections.FSharpSet<int> d2 = localSet - visible;
            IMJAState fromState2 = IMJAState.NewHiding(start, this.Store);
            IMJAState toState2 = IMJAState.NewHiding(end, item4);
            Microsoft.FSharp.Collections.FSharpSet<IMJATransition> extendedAcc = this.Accumulator.Add(new IMJATransition(fromState2, IMJALabel.NewSetL(d2), toState2));
            Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> newStores;
            // Only membership in ReachedSets is checked; adding a store already in newrs leaves
            // the set unchanged because F# sets ignore duplicates.
            if (Microsoft.FSharp.Collections.SetModule.Contains<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>(item4, this.ReachedSets))
            {
              newStores = this.newrs;
            }
            else
            {
              newStores = this.newrs.Add(item4);
            }

            return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(extendedAcc, newStores);
          }
        }

        // PermL needs no owner test, only isOutStore. The end store is Store with its keys renamed
        // through the permutation and then passed to StoreModule.postPermute together with that
        // permutation.
        if (label is IMJALabel.PermL)
        {
          IMJALabel.PermL permLabel = (IMJALabel.PermL)label;
          if (IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store))
          {
            Microsoft.FSharp.Collections.FSharpMap<int,int> item5 = permLabel.item;
            IMJAState start = t.startState;
            IMJAState end = t.endState;
            // PermutationMapper looks up every key of Store, so each key of Store must appear in
            // the permutation map or the indexer throws.
            Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> item6 = StoreModule.postPermute(item5, Map.mapDom<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>,int>(this.Store, new IMJAModule.PermutationMapper(item5)));
            IMJAState fromState3 = IMJAState.NewHiding(start, this.Store);
            IMJAState toState3 = IMJAState.NewHiding(end, item6);
            // The permutation label is kept as is; only the states are wrapped with their stores.
            IMJATransition tIMJA = new IMJATransition(fromState3, IMJALabel.NewPermL(item5), toState3);
            Microsoft.FSharp.Collections.FSharpSet<IMJATransition> permutedAcc = this.Accumulator.Add(tIMJA);
            Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> permutedStores;
            // A renamed store not yet in ReachedSets becomes a frontier entry, as in the
            // Second-owned SetL case.
            if (Microsoft.FSharp.Collections.SetModule.Contains<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>(item6, this.ReachedSets))
            {
              permutedStores = this.newrs;
            }
            else
            {
              permutedStores = this.newrs.Add(item6);
            }

            return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(permutedAcc, permutedStores);
          }
        }

        // PopL from a First-owned state: the label's set, its store map and its move are unpacked
        // and handed to ExtendSubsumedTransition, which builds the returned pair.
        if (label is IMJALabel.MoveL)
        {
          MoveLabel aLabel = ((IMJALabel.MoveL)label).item;
          if (aLabel is MoveLabel.PopL)
          {
            MoveLabel.PopL popLabel = (MoveLabel.PopL)aLabel;
            Player startOwner = this.Automaton.owner[t.startState];
            bool flag3;
            if (startOwner.Equals(Player.First, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            {
              flag3 = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
            }
            else
            {
              flag3 = false;
            }

            // If the owner or isOutStore test fails, control continues to the later MoveL checks,
            // but a PopL label matches none of them and falls through to the unchanged result.
            if (flag3)
            {
              Microsoft.FSharp.Collections.FSharpSet<int> theRS = popLabel.item1;
              Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> thePermRI = popLabel.item2.Item2;
              Move theMove = popLabel.item2.Item1;

              return IMJAModule.ExtendSubsumedTransition(this.Store, this.newrs, this.Accumulator, t, theRS, thePermRI, theMove, null);
            }
          }
        }

        // NoopL from a First-owned state is handled exactly like PopL, through
        // ExtendSubsumedTransition.
        if (label is IMJALabel.MoveL)
        {
          MoveLabel aLabel2 = ((IMJALabel.MoveL)label).item;
          if (aLabel2 is MoveLabel.NoopL)
          {
            MoveLabel.NoopL popLabel2 = (MoveLabel.NoopL)aLabel2;
            Player startOwner = this.Automaton.owner[t.startState];
            bool flag4;
            if (startOwner.Equals(Player.First, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            {
              flag4 = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
            }
            else
            {
              flag4 = false;
            }

            if (flag4)
            {
              Microsoft.FSharp.Collections.FSharpSet<int> theRS2 = popLabel2.item1;
              Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> thePermIR2 = popLabel2.item2.Item2;
              Move theMove2 = popLabel2.item2.Item1;

              // ExtendSubsumedTransition receives newrs but not ReachedSets, unlike
              // ExtendMoveTransition below.
              return IMJAModule.ExtendSubsumedTransition(this.Store, this.newrs, this.Accumulator, t, theRS2, thePermIR2, theMove2, null);
            }
          }
        }

        // PushL from a Second-owned state goes to ExtendMoveTransition, which also receives
        // ReachedSets.
        if (label is IMJALabel.MoveL)
        {
          MoveLabel aLabel3 = ((IMJALabel.MoveL)label).item;
          if (aLabel3 is MoveLabel.PushL)
          {
            MoveLabel.PushL pushLabel = (MoveLabel.PushL)aLabel3;
            Player startOwner = this.Automaton.owner[t.startState];
            bool flag5;
            if (startOwner.Equals(Player.Second, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            {
              flag5 = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
            }
            else
            {
              flag5 = false;
            }

            if (flag5)
            {
              Microsoft.FSharp.Collections.FSharpSet<int> theRS3 = pushLabel.item1;
              Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> thePermIR3 = pushLabel.item2.Item2;
              Move theMove3 = pushLabel.item2.Item1;

              return IMJAModule.ExtendMoveTransition(this.ReachedSets, this.Store, this.newrs, this.Accumulator, t, theRS3, thePermIR3, theMove3, null);
            }
          }
        }

        // NoopL from a Second-owned state; a First-owned NoopL has already returned in the earlier
        // NoopL case when its isOutStore test passed.
        if (label is IMJALabel.MoveL)
        {
          MoveLabel aLabel4 = ((IMJALabel.MoveL)label).item;
          if (aLabel4 is MoveLabel.NoopL)
          {
            MoveLabel.NoopL popLabel3 = (MoveLabel.NoopL)aLabel4;
            Player startOwner = this.Automaton.owner[t.startState];
            bool flag6;
            if (startOwner.Equals(Player.Second, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            {
              flag6 = IMJAModule.isOutStore(this.Automaton, visible, t.startState, this.Store);
            }
            else
            {
              flag6 = false;
            }

            if (flag6)
            {
              Microsoft.FSharp.Collections.FSharpSet<int> theRS4 = popLabel3.item1;
              Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> thePermIR4 = popLabel3.item2.Item2;
              Move theMove4 = popLabel3.item2.Item1;

              // Same call as the PushL case, with the NoopL label's set, store map and move.
              return IMJAModule.ExtendMoveTransition(this.ReachedSets, this.Store, this.newrs, this.Accumulator, t, theRS4, thePermIR4, theMove4, null);
            }
          }
        }

        // Reached when no case applies, for example a SetL, PopL or NoopL whose owner or
        // isOutStore test fails.
        return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(this.Accumulator, this.newrs);
      }
    }

    /// <summary>
    /// Curried fold function for ListModule.Fold: applied to the running (transitions, new stores)
    /// pair, it returns a TransitionStepper bound to that pair, which then takes the next
    /// transition.
    /// </summary>
    [Serializable]
    internal class TransitionFolder : Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>,Microsoft.FSharp.Core.FSharpFunc<IMJATransition,Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Automaton Automaton;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> ReachedSets;
      public Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> Store;

      internal TransitionFolder(Automaton automaton, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> reachedSets, Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> store)
      {
        this.Automaton = automaton;
        this.ReachedSets = reachedSets;
        this.Store = store;
      }

      public override Microsoft.FSharp.Core.FSharpFunc<IMJATransition,Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>> Invoke(Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>> tupledArg)
      {
        Microsoft.FSharp.Collections.FSharpSet<IMJATransition> acc = tupledArg.Item1;
        Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> newrs = tupledArg.Item2;
        // A new stepper is created for every transition in the fold, each carrying the pair
        // produced by the previous step.
        return new IMJAModule.TransitionStepper(this.Automaton, this.ReachedSets, this.Store, acc, newrs);
      }
    }

    /// <summary>
    /// Per-store step of the hiding construction: maps a store r to a triple of the updated
    /// transitions, all known stores, and the frontier of stores still to process.
    /// </summary>
    [Serializable]
    internal class SplitState : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>,Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Automaton Automaton;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> ReachedSets;
      /// <summary>
      /// Transitions built before this store; the fold adds to them.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpSet<IMJATransition> Transitions;
      /// <summary>
      /// Stores known before this call; the result adds the frontier to them.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> InitialStores;
      /// <summary>
      /// Seed for the new-store set; because the fold starts from it, its stores stay in the
      /// returned frontier.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> Frontier;

      internal SplitState(Automaton automaton, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> reachedSets, Microsoft.FSharp.Collections.FSharpSet<IMJATransition> transitions, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> initialStores, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> frontier)
      {
        this.Automaton = automaton;
        this.ReachedSets = reachedSets;
        this.Transitions = transitions;
        this.InitialStores = initialStores;
        this.Frontier = frontier;
      }

      /// <summary>
      /// This rebuilds every transition of the automaton for one store r. It folds over the automaton's transitions,
      /// starting from the transitions and frontier given at construction.
      /// </summary>
      public override Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>> Invoke(Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>> r)
      {
        // The folder is built with r as its Store, so every transition in this fold is rebuilt
        // around r.
        Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>,Microsoft.FSharp.Core.FSharpFunc<IMJATransition,Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>>> transAcc = new IMJAModule.TransitionFolder(this.Automaton, this.ReachedSets, r);
        // Folds the automaton's transition list in order, starting from the transitions and
        // frontier held in this instance.
        Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>> tupledArg = Microsoft.FSharp.Collections.ListModule.Fold<IMJATransition,Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>, Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>>(transAcc, new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(this.Transitions, this.Frontier), this.Automaton.transitions);
        Microsoft.FSharp.Collections.FSharpSet<IMJATransition> acclocal = tupledArg.Item1;
        Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int, System.Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>> newrslocal = tupledArg.Item2;
        // The second item is the F# set union of InitialStores and the frontier, and the frontier
        // itself is returned as the third item.
        return new Tuple<Microsoft.FSharp.Collections.FSharpSet<IMJATransition>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpMap<int,Tuple<string, Microsoft.FSharp.Collections.FSharpMap<string, Val>>>>>(acclocal, this.InitialStores + newrslocal, newrslocal);
      }
    }
  }
}
