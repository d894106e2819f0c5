/*
 * Works on IMJA automata: it pulls the move and store out of transition labels, tests two labels
 * for equality up to renaming, counts registers, prunes states not reached from the initial state,
 * follows paths, adds a sink state, and prints states as Graphviz DOT text. Label comparison puts
 * each move into its own store under the placeholder key -1 and passes both stores to
 * StoreModule.alphaEq. The DOT helpers share one counter cell and one store-to-number dictionary,
 * so an equal store gets the same "sN" name everywhere in one rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using App.Automata;
namespace IMJEquiv{
	public static partial class IMJAModule{
		public static Tuple<Move
			,FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> letterOfTLabel(MoveLabel t) {
			// Returns item2 of a PopL, PushL or NoopL label; any other case reaches the NoopL
			// cast, which throws InvalidCastException.
			return (t is MoveLabel.PopL)
				?(
				((MoveLabel.PopL)t).item2
				):(
				(t is MoveLabel.PushL)
				?(
				((MoveLabel.PushL)t).item2
				):(
				((MoveLabel.NoopL)t).item2
				));
		}
		/// <summary>
		/// Only MoveL transitions carry a letter; every other transition label gives None.
		/// </summary>
		public static FSharpOption<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> letterOfTrans(IMJATransition t) {
			return (t.transitionLabel is IMJALabel.MoveL)
				?(
				FSharpOption<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>
				>.Some(letterOfTLabel(((IMJALabel.MoveL)t.transitionLabel).item))
				):(
				FSharpOption<Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>
				>.None);
		}
		/// <summary>
		/// Exposes the counter cell itself, not a copy, so writing contents changes
		/// StateComparer.StateCounter.
		/// </summary>
		internal static FSharpRef<int> stateCount{get{return StateComparer.StateCounter;}}
		/// <summary>
		/// Returns null (None) when the moves are of different kinds, or when two Call or two
		/// RetMove moves have different names. Otherwise each move becomes a string-keyed argument
		/// map stored under key -1 as "_fake". Key -1 is added to fxd, and the result of
		/// StoreModule.alphaEq on the two extended stores is returned.
		/// </summary>
		internal static FSharpOption<FSharpMap<int, int>> MoveAlphaMatch(FSharpSet<int> fxd, Move m1, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1, Move m2, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2) {
			if(m1 is Move.Call) {
				if(m2 is Move.Call) {
					Move.Call call2=(Move.Call)m2;
					Move.Call call1=(Move.Call)m1;
					int pid2=call2.item1;
					int pid1=call1.item1;
					string name2=call2.item2;
					string name1=call1.item2;
					FSharpList<Val> args2=call2.item3;
					FSharpList<Val> args1=call1.item3;
					if(string.Equals(name1, name2)) {
						// The call's pid goes in front of the arguments as a VReg value. The list
						// is then folded into a map; only the map part of the fold's result is
						// kept.
						FSharpMap<string, Val> argOneMap=ListModule.Fold<Val, Tuple<FSharpMap<string, Val>, int>>(new IndexedAppenderFactory(), new Tuple<FSharpMap<string, Val>, int>(MapModule.Empty<string, Val>(), 0), FSharpList<Val>.Cons(Val.NewVReg(pid1), args1)).Item1;
						// This side is folded with KeyedAppenderFactory, while the first side uses
						// IndexedAppenderFactory.
						FSharpMap<string, Val> argTwoMap=ListModule.Fold<Val, Tuple<FSharpMap<string, Val>, int>>(new KeyedAppenderFactory(), new Tuple<FSharpMap<string, Val>, int>(MapModule.Empty<string, Val>(), 0), FSharpList<Val>.Cons(Val.NewVReg(pid2), args2)).Item1;
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1mapped=s1.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argOneMap));
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2mapped=s2.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argTwoMap));
						return StoreModule.alphaEq(fxd.Add(-1), s1mapped, s2mapped);
					}
					return null;
				}
				return null;
			}
			if(m1 is Move.RetMove) {
				if(m2 is Move.RetMove) {
					Move.RetMove ret2=(Move.RetMove)m2;
					Move.RetMove ret1=(Move.RetMove)m1;
					Val val2=ret2.item3;
					Val val1=ret1.item3;
					int pid2=ret2.item1;
					int pid1=ret1.item1;
					string name2=ret2.item2;
					string name1=ret1.item2;
					if(string.Equals(name1, name2)) {
						// A return maps "0" to the pid register and "1" to the returned value, so
						// the pid and the value are compared as one unit.
						FSharpMap<string, Val> argOneMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", Val.NewVReg(pid1)), FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("1", val1), FSharpList<Tuple<string, Val>>.Empty)));
						FSharpMap<string, Val> argTwoMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", Val.NewVReg(pid2)), FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("1", val2), FSharpList<Tuple<string, Val>>.Empty)));
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1mapped=s1.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argOneMap));
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2mapped=s2.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argTwoMap));
						return StoreModule.alphaEq(fxd.Add(-1), s1mapped, s2mapped);
					}
					return null;
				}
				return null;
			}
			if(m1 is Move.ValM) {
				if(m2 is Move.ValM) {
					Val val2=((Move.ValM)m2).item;
					Val val1=((Move.ValM)m1).item;
					// A bare value needs no name check; it is compared only through its entry
					// under "0".
					FSharpMap<string, Val> argOneMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", val1), FSharpList<Tuple<string, Val>>.Empty));
					FSharpMap<string, Val> argTwoMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", val2), FSharpList<Tuple<string, Val>>.Empty));
					FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1mapped=s1.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argOneMap));
					FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2mapped=s2.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argTwoMap));
					return StoreModule.alphaEq(fxd.Add(-1), s1mapped, s2mapped);
				}
			}
			return null;
		}
		/// <summary>
		/// Only a NoopL/NoopL pair is actually compared. Two PopL labels or two PushL labels throw.
		/// Mixed kinds, or a first label that is not MoveL, give false.
		/// </summary>
		public static bool alphaEq(FSharpSet<int> fxd, IMJALabel tl1, IMJALabel tl2) {
			FSharpOption<FSharpMap<int, int>> unificationFound=null;
			if(tl1 is IMJALabel.MoveL) {
				MoveLabel label1=((IMJALabel.MoveL)tl1).item;
				if(label1 is MoveLabel.PopL) {
					if(tl2 is IMJALabel.MoveL) {
						if((((IMJALabel.MoveL)tl2).item is MoveLabel.PopL)) {
							throw new Exception("unaddressed: TwoSidePop-BottomHalf");
						}
					}
				}
				else if(label1 is MoveLabel.PushL) {
					if(tl2 is IMJALabel.MoveL) {
						if((((IMJALabel.MoveL)tl2).item is MoveLabel.PushL)) {
							throw new Exception("unaddressed: TwoSidePush-Call-Ret");
						}
					}
				}
				else {
					MoveLabel.NoopL noop1=(MoveLabel.NoopL)label1;
					if(tl2 is IMJALabel.MoveL) {
						if((((IMJALabel.MoveL)tl2).item is MoveLabel.NoopL)) {
							MoveLabel.NoopL noop2=(MoveLabel.NoopL)((IMJALabel.MoveL)tl2).item;
							unificationFound=MoveAlphaMatch(fxd, noop1.item2.Item1, noop1.item2.Item2, noop2.item2.Item1, noop2.item2.Item2);
						}
					}
				}
			}
			// A null option means MoveAlphaMatch found no renaming, so the result is true only for
			// Some.
			return unificationFound!=null;
		}
		public static int numRegs(Automaton a) {
			// The fold gathers integers from every transition into one set, so a value found in
			// several transitions is counted once.
			return SetModule.Count<int>(ListModule.Fold<IMJATransition, FSharpSet<int>>(new LetterSupportCollector(),SetModule.Empty<int>(),a.transitions));
		}
		internal static void ExpandFrontier(Automaton a, FSharpFunc<IMJATransition, IMJAState> snd, FSharpFunc<IMJATransition, IMJAState> fst, HashSet<IMJAState> visited, FSharpList<IMJAState> frontier) {
			// Repeats until a pass adds no new state; each pass yields only states not yet in visited,
			// so the loop stops once the reachable set is closed.
			while(!LanguagePrimitives.GenericEqualityComparer.Equals(frontier, FSharpList<IMJAState>.Empty)) {
				// Each pass builds the next frontier from the current one, and ReachableStates
				// reads and updates the same visited set.
				frontier=SeqModule.ToList<IMJAState>(new ReachableStates(a, snd, fst, visited, frontier, null, null, null, null, null, null, 0, null));
			}
		}
		/// <summary>
		/// The argument order here is fst then snd, while ExpandFrontier takes snd then fst.
		/// </summary>
		internal static FSharpFunc<FSharpList<IMJAState>, Unit> MakeFrontierStep(Automaton a, FSharpFunc<IMJATransition, IMJAState> fst, FSharpFunc<IMJATransition, IMJAState> snd, HashSet<IMJAState> visited) {
			return new FrontierExplorer(a, fst, snd, visited);
		}
		/// <summary>
		/// The result keeps only states found from the initial state. It also keeps transitions
		/// accepted by BothEndsSeenFilter and final states in visited, and limits owner and ranks
		/// to the kept states. initialRanks is copied unchanged.
		/// </summary>
		public static Automaton prune(Automaton a) {
			FSharpList<IMJAState> start=FSharpList<IMJAState>.Cons(a.initialState, FSharpList<IMJAState>.Empty);
			HashSet<IMJAState> visited=new HashSet<IMJAState>(start);
			FSharpFunc<FSharpList<IMJAState>, Unit> explore=MakeFrontierStep(a, new StartStateSelector(), new EndStateSelector(), visited);
			// Exploration must finish before the filters below read visited, since they rely on it
			// being complete.
			explore.Invoke(start);
			FSharpList<IMJATransition> transitions=ListModule.Filter<IMJATransition>(new BothEndsSeenFilter(visited),a.transitions);
			FSharpList<IMJAState> finals=ListModule.Filter<IMJAState>(new SeenStateFilter(visited),a.finalStates);
			// The initial state is added again so it stays in the result even if exploring never
			// put it into visited.
			FSharpSet<IMJAState> kept=SetModule.Add<IMJAState>(a.initialState,new FSharpSet<IMJAState>(visited));
			return new Automaton(SetModule.ToList<IMJAState>(kept),Map.restrict<IMJAState, Player>(a.owner,kept),a.initialState,transitions,a.initialRanks,finals,Map.restrict<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(a.ranks,kept));
		}
		internal static FSharpFunc<IMJATransition, bool> TransitionsFrom(IMJAState fr) {
			return new StartMatchesFilter(fr);
		}
		/// <summary>
		/// Greedy walk from fr. At each state only the first transition in a.transitions order that
		/// passes TransitionsFrom is taken, with no backtracking. Transitions are prepended, so the
		/// result lists the last step first: with A→B and B→q, starting at A gives [B→q, A→B].
		/// </summary>
		internal static FSharpOption<FSharpList<IMJATransition>> FindPath(Automaton a, IMJAState q, FSharpList<IMJATransition> path, FSharpSet<IMJAState> hist, IMJAState fr) {
			while(true) {
				FSharpOption<IMJATransition> found=ListModule.TryFind<IMJATransition>(TransitionsFrom(fr),a.transitions);
				if(found==null) {
					break;
				}
				IMJATransition next=found.Value;
				IMJAState ns=next.endState;
				if(LanguagePrimitives.GenericEqualityComparer.Equals(ns,q)) {
					return FSharpOption<FSharpList<IMJATransition>>.Some(FSharpList<IMJATransition>.Cons(next, path));
				}
				// Returns None when the walk comes back to a state in hist, so it cannot loop
				// forever. The starting fr is checked only if the caller put it in hist.
				if(SetModule.Contains<IMJAState>(ns,hist)) {
					return null;
				}
				path=FSharpList<IMJATransition>.Cons(next, path);
				hist=hist.Add(ns);
				fr=ns;
			}
			return null;
		}
		/// <summary>
		/// Adds a fresh sink state owned by O with an empty store, replaces the grouped transitions
		/// with transitions into the sink built from each state in playerStates, and puts the noop
		/// transitions first.
		/// </summary>
		public static Automaton fixup(Automaton a) {
			IMJAState sink=newState();
			IEnumerable<Tuple<IMJAState, FSharpList<IMJATransition>>> edges=new PlayerStateTransitions(a, null, null, default(FSharpOption<FSharpList<IMJATransition>>), null, null, 0, null);
			IEnumerable<IMJAState> playerStates=SeqModule.Map<Tuple<IMJAState, FSharpList<IMJATransition>>, IMJAState>(new FirstItemSelector(),edges);
			FSharpSet<IMJATransition> grouped=SeqModule.Fold<Tuple<IMJAState, FSharpList<IMJATransition>>, FSharpSet<IMJATransition>>(new TupleTransitionFolder(),SetModule.Empty<IMJATransition>(),edges);
			// Transitions already gathered in grouped are dropped before the sink transitions are
			// prepended, so a grouped transition does not appear both in its original form and in
			// its rebuilt form.
			FSharpList<IMJATransition> withSinks=SeqModule.Fold<IMJAState, FSharpList<IMJATransition>>(new SinkTransitionBuilder(sink),ListModule.Filter<IMJATransition>(new NotInSetFilter(grouped),a.transitions),playerStates);
			// The noop transitions come from their own enumeration of a, separate from the grouped
			// transitions.
			FSharpList<IMJATransition> noops=SeqModule.ToList<IMJATransition>(new NoopTransitionEnumerator(a, null, null, 0, null));
			FSharpList<IMJAState> states=FSharpList<IMJAState>.Cons(sink, a.states);
			FSharpList<IMJATransition> transitions=Operators.op_Append<IMJATransition>(noops, withSinks);
			// The sink gets an empty rank store, so DotNode can look it up in ranks without
			// failing.
			return new Automaton(states,a.owner.Add(sink, Player.First),a.initialState,transitions,a.initialRanks,a.finalStates,a.ranks.Add(sink, MapModule.Empty<int, Tuple<string, FSharpMap<string, Val>>>()));
		}
		/// <summary>
		/// Gives each distinct store a number, counted from the value the counter cell holds. With
		/// the counter at 0, the first new store is "s1" and the next is "s2". A store seen before
		/// returns its saved name without moving the counter.
		/// </summary>
		internal static string StoreLabel(FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s) {
			int id;
			FSharpOption<int> found=HashMap.tryFind<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int>(s,storeTable);
			if(found==null) {
				storeLabel.contents=storeLabel.contents+1;
				storeTable[s]=storeLabel.contents;
				id=storeLabel.contents;
			}
			else {
				id=found.Value;
			}
			return "s"+id.ToString();
		}
		/// <summary>
		/// Works like StoreLabel, but for permutation maps, with a "p" prefix and its own counter
		/// cell and dictionary.
		/// </summary>
		internal static string PermLabel(FSharpRef<int> permLabel, Dictionary<FSharpMap<int, int>, int> permTable, FSharpMap<int, int> p) {
			int id;
			FSharpOption<int> found=HashMap.tryFind<FSharpMap<int, int>, int>(p,permTable);
			if(found==null) {
				permLabel.contents=permLabel.contents+1;
				permTable[p]=permLabel.contents;
				id=permLabel.contents;
			}
			else {
				id=found.Value;
			}
			return "p"+id.ToString();
		}
		/// <summary>
		/// Builds a flat name. Hiding(Simple 3, s), with s a new store and the counter at 0, gives
		/// "q3s1". The inner state is named before the store, so inner stores get the lower
		/// numbers. Any other non-Hiding state is cast to Simple.
		/// </summary>
		internal static string StateLabel(FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, IMJAState q) {
			if(q is IMJAState.Hiding) {
				IMJAState.Hiding hiding=(IMJAState.Hiding)q;
				FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s=hiding.item2;
				IMJAState bq=hiding.item1;
				return StateLabel(storeLabel, storeTable, bq)+StoreLabel(storeLabel, storeTable, s);
			}
			return "q"+((IMJAState.Simple)q).item.ToString();
		}
		/// <summary>
		/// Same walk as StateLabel but in nested tuple form. The example above gives "(q3, s1)",
		/// and one more Hiding layer gives "((q3, s1), s2)". Stores are named in the same order in
		/// both functions, so their numbers agree.
		/// </summary>
		internal static string NestedStateLabel(FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, IMJAState q) {
			return q is IMJAState.Hiding
				?(
				"("+NestedStateLabel(storeLabel, storeTable, ((IMJAState.Hiding)q).item1)+", "+StoreLabel(storeLabel, storeTable, ((IMJAState.Hiding)q).item2)+")"
				):(
				"q"+((IMJAState.Simple)q).item.ToString()
				);
		}
		/// <summary>
		/// Final states are drawn as double circles. The store lookup throws if q has no entry in
		/// a.ranks.
		/// </summary>
		internal static string DotNode(Automaton a, FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, IMJAState q) {
			string shape=List.contains<IMJAState>(q, a.finalStates)?("doublecircle"):("circle");
			string nested=NestedStateLabel(storeLabel,storeTable,q);
			// Continuing the example, if the rank store is new it becomes s2, and the line reads
			// q3s1 [label="(q3, s1)[s2]",shape=circle].
			return StateLabel(storeLabel,storeTable,q)+" [label=\""+nested+"["+StoreLabel(storeLabel,storeTable,a.ranks[q])+"]\",shape="+shape+"]";
		}
		internal static string DotStates(Automaton a, FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, Unit unitVar0) {
			// Folds over the states in a.states order, starting from an empty string. The same
			// counter and dictionary are passed to every node, so store names stay the same across
			// the whole output.
			return ListModule.Fold<IMJAState, string>(new StateLabelFormatter(a,storeLabel,storeTable),"",a.states);
		}
	}
}
