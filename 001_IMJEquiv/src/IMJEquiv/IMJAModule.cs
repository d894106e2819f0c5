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
			// Anything that is not PopL or PushL is cast to NoopL, so a different MoveLabel case
			// would throw here.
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
		/// None for labels that are not moves, so callers can skip such transitions.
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
		internal static FSharpRef<int> stateCount{get{return StateComparer.CallCounter;}}
		/// <summary>
		/// Returns Some renaming when both moves are the same kind, with equal names for calls and
		/// returns, and the stores plus arguments match; returns null (None) otherwise, including
		/// for mismatched move kinds.
		/// </summary>
		internal static FSharpOption<FSharpMap<int, int>> MoveAlphaMatch(FSharpSet<int> fxd, Move m1, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1, Move m2, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2) {
			if(m1 is Move.Call) {
				if(m2 is Move.Call) {
					Move.Call call2=(Move.Call)m2;
					Move.Call call1=(Move.Call)m1;
					int r1pid=call2.item1;
					int r0pid=call1.item1;
					string r1name=call2.item2;
					string f1name=call1.item2;
					FSharpList<Val> r1args=call2.item3;
					FSharpList<Val> f1args=call1.item3;
					if(string.Equals(f1name, r1name)) {
						// The caller's register is consed in front of the arguments, so the
						// argument maps compare both the pid and each argument.
						Tuple<FSharpMap<string, Val>, int> argOne=ListModule.Fold<Val, Tuple<FSharpMap<string, Val>, int>>(new IndexedAppenderFactory(), new Tuple<FSharpMap<string, Val>, int>(MapModule.Empty<string, Val>(), 0), FSharpList<Val>.Cons(Val.NewVReg(r0pid), f1args));
						FSharpMap<string, Val> argOneMap=argOne.Item1;
						Tuple<FSharpMap<string, Val>, int> argTwo=ListModule.Fold<Val, Tuple<FSharpMap<string, Val>, int>>(new KeyedAppenderFactory(), new Tuple<FSharpMap<string, Val>, int>(MapModule.Empty<string, Val>(), 0), FSharpList<Val>.Cons(Val.NewVReg(r1pid), r1args));
						FSharpMap<string, Val> argTwoMap=argTwo.Item1;
						// Key -1 is a synthetic store entry holding the move's arguments, so
						// alphaEq matches arguments and the stores under a single register
						// renaming.
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1mapped=s1.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argOneMap));
						FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2mapped=s2.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argTwoMap));
						// Adding -1 to the fixed set stops the renaming from moving the synthetic
						// entry; without it the "_fake" entries could be matched to real
						// registers.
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
					Val tytwo=ret2.item3;
					Val typone=ret1.item3;
					int r1pid=ret2.item1;
					int r0pid=ret1.item1;
					string r1name=ret2.item2;
					string f1name=ret1.item2;
					if(string.Equals(f1name, r1name)) {
						// Keys "0" and "1" put the returning register and the returned value in
						// fixed slots, so both sides line up slot by slot.
						FSharpMap<string, Val> argOneMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", Val.NewVReg(r0pid)), FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("1", typone), FSharpList<Tuple<string, Val>>.Empty)));
						FSharpMap<string, Val> argTwoMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", Val.NewVReg(r1pid)), FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("1", tytwo), FSharpList<Tuple<string, Val>>.Empty)));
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
					Val tytwo=((Move.ValM)m2).item;
					Val typone=((Move.ValM)m1).item;
					FSharpMap<string, Val> argOneMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", typone), FSharpList<Tuple<string, Val>>.Empty));
					FSharpMap<string, Val> argTwoMap=MapModule.OfList<string, Val>(FSharpList<Tuple<string, Val>>.Cons(new Tuple<string, Val>("0", tytwo), FSharpList<Tuple<string, Val>>.Empty));
					FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s1mapped=s1.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argOneMap));
					FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s2mapped=s2.Add(-1, new Tuple<string, FSharpMap<string, Val>>("_fake", argTwoMap));
					return StoreModule.alphaEq(fxd.Add(-1), s1mapped, s2mapped);
				}
			}
			return null;
		}
		/// <summary>
		/// True only when both labels are NoopL moves whose letters match; any other pairing gives
		/// false. A PopL with a PopL, or a PushL with a PushL, throws instead.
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
					// Labels that are neither PopL nor PushL are taken to be NoopL; any other
					// MoveLabel case would fail at this cast.
					MoveLabel.NoopL noop1=(MoveLabel.NoopL)label1;
					if(tl2 is IMJALabel.MoveL) {
						if((((IMJALabel.MoveL)tl2).item is MoveLabel.NoopL)) {
							MoveLabel.NoopL noop2=(MoveLabel.NoopL)((IMJALabel.MoveL)tl2).item;
							unificationFound=MoveAlphaMatch(fxd, noop1.item2.Item1, noop1.item2.Item2, noop2.item2.Item1, noop2.item2.Item2);
						}
					}
				}
			}
			return unificationFound!=null;
		}
		public static int numRegs(Automaton a) {
			// Counts the distinct register ids collected over the letters of all transitions.
			return SetModule.Count<int>(ListModule.Fold<IMJATransition, FSharpSet<int>>(new LetterSupportCollector(),SetModule.Empty<int>(),a.transitions));
		}
		internal static void ExpandFrontier(Automaton a, FSharpFunc<IMJATransition, IMJAState> snd, FSharpFunc<IMJATransition, IMJAState> fst, HashSet<IMJAState> pot, FSharpList<IMJAState> fr) {
			// Repeats until a pass adds no new state; each pass yields only states not yet in pot,
			// so the loop stops once the reachable set is closed.
			while(!LanguagePrimitives.GenericEqualityComparer.Equals(fr, FSharpList<IMJAState>.Empty)) {
				fr=SeqModule.ToList<IMJAState>(new ReachableStates(a, snd, fst, pot, fr, null, null, null, null, null, null, 0, null));
			}
		}
		internal static FSharpFunc<FSharpList<IMJAState>, Unit> MakeFrontierStep(Automaton a, FSharpFunc<IMJATransition, IMJAState> fst, FSharpFunc<IMJATransition, IMJAState> snd, HashSet<IMJAState> pot) {
			return new FrontierExplorer(a, fst, snd, pot);
		}
		/// <summary>
		/// Keeps the states reached from the initial state, the transitions with both ends seen,
		/// and the final states that were reached; players and stores are cut down to the same set.
		/// </summary>
		public static Automaton prune(Automaton a) {
			FSharpList<IMJAState> alive=FSharpList<IMJAState>.Cons(a.initialState, FSharpList<IMJAState>.Empty);
			HashSet<IMJAState> pot=new HashSet<IMJAState>(alive);
			FSharpFunc<FSharpList<IMJAState>, Unit> seek=MakeFrontierStep(a, new StartStateSelector(), new EndStateSelector(), pot);
			seek.Invoke(alive);
			FSharpList<IMJATransition> array=ListModule.Filter<IMJATransition>(new BothEndsSeenFilter(pot),a.transitions);
			FSharpList<IMJAState> arr=ListModule.Filter<IMJAState>(new SeenStateFilter(pot),a.finalStates);
			// The initial state is added again so it stays in the result even if exploring never
			// put it into pot.
			FSharpSet<IMJAState> st=SetModule.Add<IMJAState>(a.initialState,new FSharpSet<IMJAState>(pot));
			return new Automaton(SetModule.ToList<IMJAState>(st),Map.restrict<IMJAState, Player>(a.owner,st),a.initialState,array,a.initialRanks,arr,Map.restrict<IMJAState, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(a.ranks,st));
		}
		internal static FSharpFunc<IMJATransition, bool> TransitionsFrom(IMJAState fr) {
			return new StartMatchesFilter(fr);
		}
		/// <summary>
		/// Follows only the first transition from each state that TransitionsFrom accepts, so this
		/// is a single greedy walk, not a search. It returns the path newest-first once q is
		/// reached, and None at a dead end or when a state in hist comes back.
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
				// Stops on a revisit so a cycle cannot loop forever.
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
		/// with transitions into the sink built from each state in sops, and puts the noop
		/// transitions first.
		/// </summary>
		public static Automaton fixup(Automaton a) {
			IMJAState finalState=newState();
			IEnumerable<Tuple<IMJAState, FSharpList<IMJATransition>>> edges=new PlayerStateTransitions(a, null, null, default(FSharpOption<FSharpList<IMJATransition>>), null, null, 0, null);
			IEnumerable<IMJAState> sops=SeqModule.Map<Tuple<IMJAState, FSharpList<IMJATransition>>, IMJAState>(new FirstItemSelector(),edges);
			FSharpSet<IMJATransition> fr=SeqModule.Fold<Tuple<IMJAState, FSharpList<IMJATransition>>, FSharpSet<IMJATransition>>(new TupleTransitionFolder(),SetModule.Empty<IMJATransition>(),edges);
			// Transitions already gathered in fr are dropped before the sink transitions are
			// prepended, so a grouped transition does not appear both in its original form and in
			// its rebuilt form.
			FSharpList<IMJATransition> array=SeqModule.Fold<IMJAState, FSharpList<IMJATransition>>(new SinkTransitionBuilder(finalState),ListModule.Filter<IMJATransition>(new NotInSetFilter(fr),a.transitions),sops);
			FSharpList<IMJATransition> noops=SeqModule.ToList<IMJATransition>(new NoopTransitionEnumerator(a, null, null, 0, null));
			FSharpList<IMJAState> states=FSharpList<IMJAState>.Cons(finalState, a.states);
			FSharpList<IMJATransition> transitions=Operators.op_Append<IMJATransition>(noops, array);
			return new Automaton(states,a.owner.Add(finalState, Player.First),a.initialState,transitions,a.initialRanks,a.finalStates,a.ranks.Add(finalState, MapModule.Empty<int, Tuple<string, FSharpMap<string, Val>>>()));
		}
		/// <summary>
		/// Gives equal stores the same id. Ids start at 1 and go up by one per new store, so labels
		/// appear in the order stores are first seen, for example s1, s2, and so on.
		/// </summary>
		internal static string StoreLabel(FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s) {
			int id;
			FSharpOption<int> found=HashMap.tryFind<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int>(s,storeTable);
			if(found==null) {
				// The counter is shared through the reference cell, so every label made in one
				// drawing draws on the same numbering.
				storeLabel.contents=storeLabel.contents+1;
				storeTable[s]=storeLabel.contents;
				id=storeLabel.contents;
			}
			else {
				id=found.Value;
			}
			return "s"+id.ToString();
		}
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
		/// A Hiding state becomes its inner label followed by its store label, e.g. q3s2. Any other
		/// state is cast to Simple.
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
			return StateLabel(storeLabel,storeTable,q)+" [label=\""+nested+"["+StoreLabel(storeLabel,storeTable,a.ranks[q])+"]\",shape="+shape+"]";
		}
		internal static string DotStates(Automaton a, FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, Unit unitVar0) {
			return ListModule.Fold<IMJAState, string>(new StateLabelFormatter(a,storeLabel,storeTable),"",a.states);
		}
	}
}
