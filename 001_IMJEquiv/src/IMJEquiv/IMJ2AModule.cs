/*
 * Helpers for a product built from two automata. They filter an IMJ2A's transitions by source
 * state and pick a state list by player. The nested FSharpFunc subclasses are function objects for
 * F# collection routines: they test owners, wrap IMJAState values as Sim pairs or Div1/Div2
 * states, find a product state's owner, and fold product states into a map of rank pairs. The
 * owner lookup and the map builder share one case split: Div1 reads the first automaton, Div2 the
 * second, and anything else is cast to Sim.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace IMJEquiv
{
  public static class IMJ2AModule
  {
    /// <summary>
    /// ListModule.Filter keeps every transition whose source equals q, in the order of
    /// a.transitions, and yields an empty list when none match.
    /// </summary>
    public static FSharpList<Tuple<IMJ2AState,IMJ2ALabel,IMJ2AState>> transFromState(IMJ2A a, IMJ2AState q)
    {
      return ListModule.Filter<Tuple<IMJ2AState,IMJ2ALabel,IMJ2AState>>(new FromStateFilter(q), a.transitions);
    }
    
    /// <summary>
    /// Returns ps when p is Player.Second and os for every other player value.
    /// </summary>
    internal static FSharpList<IMJAState> PickListByPlayer(Player p, FSharpList<IMJAState> ps, FSharpList<IMJAState> os)
    {
      if (p.Equals(Player.Second, LanguagePrimitives.GenericEqualityComparer))
      {
        return ps;
      }
      else
      {
        return os;
      }
    }
    
    /// <summary>
    /// Closure capturing the source state for transFromState; structural comparison through
    /// GenericEqualityComparer means a distinct but equal IMJ2AState value also matches.
    /// </summary>
    internal class FromStateFilter : FSharpFunc<Tuple<IMJ2AState,IMJ2ALabel,IMJ2AState>,bool>
    {
      public IMJ2AState SourceState;
      internal FromStateFilter(IMJ2AState q)
      {
        this.SourceState = q;
      }
      public override bool Invoke(Tuple<IMJ2AState,IMJ2ALabel,IMJ2AState> transition)
      {
        return SourceState.Equals(transition.Item1, LanguagePrimitives.GenericEqualityComparer);
      }
    }
    
    /// <summary>
    /// Two-argument closure whose Invoke takes a state and its owner at once, so it can serve as a
    /// predicate over state–player pairs.
    /// </summary>
    internal class PlayerOOwnerFilter : OptimizedClosures.FSharpFunc<IMJAState,Player,bool>
    {
      internal PlayerOOwnerFilter()
      {
      }
      /// <summary>
      /// Both arguments are the state and its owner; the state is ignored and the result is true
      /// only when the owner is Player.First.
      /// </summary>
      public override bool Invoke(IMJAState state, Player owner)
      {
        return owner.Equals(Player.First, LanguagePrimitives.GenericEqualityComparer);
      }
    }
    
    /// <summary>
    /// Performs the same test as PlayerOOwnerFilter: true only when the owner is Player.First,
    /// whatever the state.
    /// </summary>
    internal class PlayerOOwnerFilterAlt : OptimizedClosures.FSharpFunc<IMJAState,Player,bool>
    {
      internal PlayerOOwnerFilterAlt()
      {
      }
      public override bool Invoke(IMJAState state, Player owner)
      {
        return owner.Equals(Player.First, LanguagePrimitives.GenericEqualityComparer);
      }
    }
    
    /// <summary>
    /// Maps a product state to its owning player using the owner maps of the two captured automata.
    /// </summary>
    internal class StateOwnerSelector : FSharpFunc<IMJ2AState,Player>
    {
      public Automaton FirstAutomaton;
      public Automaton SecondAutomaton;
      internal StateOwnerSelector(Automaton a1, Automaton a2)
      {
        this.FirstAutomaton = a1;
        this.SecondAutomaton = a2;
      }
      /// <summary>
      /// Div1 reads the first automaton's owners and Div2 the second's; any other case is cast to
      /// Sim and uses its first component in the first automaton. The map indexer throws if the
      /// state has no owner entry, and the cast throws for a case that is not Sim.
      /// </summary>
      public override Player Invoke(IMJ2AState q)
      {
        if (q is IMJ2AState.Div1)
        {
          return FirstAutomaton.owner[((IMJ2AState.Div1)q).item];
        }
        else
        {
          if (q is IMJ2AState.Div2)
          {
            return SecondAutomaton.owner[((IMJ2AState.Div2)q).item];
          }
          else
          {
            return FirstAutomaton.owner[((IMJ2AState.Sim)q).item1];
          }
        }
      }
    }
    
    /// <summary>
    /// Pairs two component states as Sim(x, y), with x first and y second.
    /// </summary>
    internal class MakeSimState : OptimizedClosures.FSharpFunc<IMJAState,IMJAState,IMJ2AState>
    {
      internal MakeSimState()
      {
      }
      public override IMJ2AState Invoke(IMJAState x, IMJAState y)
      {
        return IMJ2AState.NewSim(x, y);
      }
    }
    
    /// <summary>
    /// Builds the same Sim(x, y) value as MakeSimState.
    /// </summary>
    internal class MakeSimStateAlt : OptimizedClosures.FSharpFunc<IMJAState,IMJAState,IMJ2AState>
    {
      internal MakeSimStateAlt()
      {
      }
      public override IMJ2AState Invoke(IMJAState x, IMJAState y)
      {
        return IMJ2AState.NewSim(x, y);
      }
    }
    
    /// <summary>
    /// Wraps a state as Div1, the case the owner lookup and map builder resolve through the first
    /// automaton.
    /// </summary>
    internal class MakeDiv1State : FSharpFunc<IMJAState,IMJ2AState>
    {
      internal MakeDiv1State()
      {
      }
      public override IMJ2AState Invoke(IMJAState x)
      {
        return IMJ2AState.NewDiv1(x);
      }
    }
    
    /// <summary>
    /// Wraps a state as Div2, the case resolved through the second automaton.
    /// </summary>
    internal class MakeDiv2State : FSharpFunc<IMJAState,IMJ2AState>
    {
      internal MakeDiv2State()
      {
      }
      public override IMJ2AState Invoke(IMJAState x)
      {
        return IMJ2AState.NewDiv2(x);
      }
    }
    
    /// <summary>
    /// Builds the same Div1 value as MakeDiv1State.
    /// </summary>
    internal class MakeDiv1StateAlt : FSharpFunc<IMJAState,IMJ2AState>
    {
      internal MakeDiv1StateAlt()
      {
      }
      public override IMJ2AState Invoke(IMJAState x)
      {
        return IMJ2AState.NewDiv1(x);
      }
    }
    
    /// <summary>
    /// Builds the same Div2 value as MakeDiv2State.
    /// </summary>
    internal class MakeDiv2StateAlt : FSharpFunc<IMJAState,IMJ2AState>
    {
      internal MakeDiv2StateAlt()
      {
      }
      public override IMJ2AState Invoke(IMJAState x)
      {
        return IMJ2AState.NewDiv2(x);
      }
    }
    
    /// <summary>
    /// Folder step that takes the map built so far and one product state, and returns the map with
    /// that state bound to a pair of rank maps.
    /// </summary>
    internal class ProductMapBuilder : OptimizedClosures.FSharpFunc<FSharpMap<IMJ2AState,Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>>,IMJ2AState,FSharpMap<IMJ2AState,Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>>>
    {
      public Automaton FirstAutomaton;
      public Automaton SecondAutomaton;
      internal ProductMapBuilder(Automaton a1, Automaton a2)
      {
        this.FirstAutomaton = a1;
        this.SecondAutomaton = a2;
      }
      public override FSharpMap<IMJ2AState,Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>> Invoke(FSharpMap<IMJ2AState,Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>> m, IMJ2AState q)
      {
        // Div states pair a single automaton's rank entry with itself. For Sim(x, y) the pair is
        // (first.ranks[x], second.ranks[y]). FSharpMap.Add replaces an existing binding for q, and
        // a missing ranks key throws.
        if (q is IMJ2AState.Div1)
        {
          var q1 = ((IMJ2AState.Div1)q).item;
          return m.Add(q, new Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>(FirstAutomaton.ranks[q1], FirstAutomaton.ranks[q1]));
        }
        else
        {
          if (q is IMJ2AState.Div2)
          {
            var q2 = ((IMJ2AState.Div2)q).item;
            return m.Add(q, new Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>(SecondAutomaton.ranks[q2], SecondAutomaton.ranks[q2]));
          }
          else
          {
            var sim = (IMJ2AState.Sim)q;
            return m.Add(q, new Tuple<FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>,FSharpMap<int,Tuple<string,FSharpMap<string,Val>>>>(FirstAutomaton.ranks[sim.item1], SecondAutomaton.ranks[sim.item2]));
          }
        }
      }
    }
  }
}
