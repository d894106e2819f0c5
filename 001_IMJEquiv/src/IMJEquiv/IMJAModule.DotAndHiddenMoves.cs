using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv {
  public static partial class IMJAModule {
    /// <summary>
    /// Builds the edge label by switching on the label tag. SetL prints as a braced,
    /// comma-separated list. PermL prints through PermLabel with the shared permutation table. Each
    /// MoveL variant starts with "nu {names}. move[store]". Any other tag throws.
    /// </summary>
    internal static string FormatTransition(FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, FSharpRef<int> permLabel, Dictionary<FSharpMap<int, int>, int> permTable, FSharpTypeFunc printSet, IMJATransition t) {
      var la = t.transitionLabel;
      string lString;
      switch (la.Tag) {
        case IMJALabel.Tags.SetL: {
            var set = ((IMJALabel.SetL) la).Item;
            lString = List.toStringWithDelims("{", ",", "}", SeqModule.ToList(set));
            break;
          }
        case IMJALabel.Tags.PermL: {
            var perm = ((IMJALabel.PermL) la).Item;
            lString = PermLabel(permLabel, permTable, perm);
            break;
          }
        case IMJALabel.Tags.MoveL: {
            var ll = ((IMJALabel.MoveL) la).Item;
            switch (ll.Tag) {
              case MoveLabel.Tags.NoopL: {
                  var noop = (MoveLabel.NoopL) ll;
                  var label = noop.Item1;
                  var storeMove = noop.Item2;
                  // Item1 is the bound name set and Item2 pairs the move with its store, which is
                  // printed as a number from the shared store table.
                  lString = $"nu {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(label))}. {storeMove.Item1}[{StoreLabel(storeLabel, storeTable, storeMove.Item2)}]";
                  break;
                }
              case MoveLabel.Tags.PopL: {
                  var pop = (MoveLabel.PopL) ll;
                  var label = pop.Item5;
                  var @protected = pop.Item4;
                  var stack = pop.Item1;
                  var storeMove = pop.Item2;
                  var prev = pop.Item3;
                  // PopL carries five fields: Item1 is the stack set, Item2 the move/store pair,
                  // Item3 the previous state, Item4 the protected set and Item5 the label set. A
                  // "/" separates the move from the previous state, protected set and label set.
                  lString = $"nu {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(stack))}. {storeMove.Item1}[{StoreLabel(storeLabel, storeTable, storeMove.Item2)}] / {StateLabel(storeLabel, storeTable, prev)}, {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(@protected))}, {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(label))}";
                  break;
                }
              case MoveLabel.Tags.PushL: {
                  var push = (MoveLabel.PushL) ll;
                  var label = push.Item4;
                  var stack = push.Item1;
                  var storeMove = push.Item2;
                  var prev = push.Item3;
                  // The escaped "\\" writes a single backslash. It marks a push, which has no
                  // protected set, so only the previous state and the label set follow.
                  lString = $"nu {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(stack))}. {storeMove.Item1}[{StoreLabel(storeLabel, storeTable, storeMove.Item2)}] \\ {StateLabel(storeLabel, storeTable, prev)}, {List.toStringWithDelims("{", ",", "}", SeqModule.ToList(label))}";
                  break;
                }
              default:
                throw new Exception("Impossible");
            }
            break;
          }
        default:
          throw new Exception("Impossible");
      }
      return $"{StateLabel(storeLabel, storeTable, t.startState)} -> {StateLabel(storeLabel, storeTable, t.endState)} [label=\"{lString}\"]";
    }

    internal static string FormatTransitions(Automaton a, FSharpRef<int> storeLabel, Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, FSharpRef<int> permLabel, Dictionary<FSharpMap<int, int>, int> permTable, FSharpTypeFunc printSet, Unit unitVar0) {
      // The fold starts from "", so an empty transition list yields "". Otherwise each transition
      // adds a newline, its edge text and a trailing ";" in list order.
      return ListModule.Fold(FuncConvert.ToFSharpFunc<string, FSharpFunc<IMJATransition, string>>(arg00 => FuncConvert.ToFSharpFunc<IMJATransition, string>(arg10 => arg00 + "\n" + FormatTransition(storeLabel, storeTable, permLabel, permTable, printSet, arg10) +
          ";")), "", a.transitions);
    }

    internal static string FormatStoreTable(Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable, Unit unitVar0) {
      var str = new FSharpRef<string>("");
      // Each entry becomes a line such as "s3: <store map>", pairing the number given to a store
      // with the store itself. An empty table produces an empty label.
      foreach (var k in storeTable.Keys) str.contents = $"{str.contents}\ns{storeTable[k]}: {k}";
      return $"\nstores [label=\"{str.contents}\", shape=box]";
    }

    internal static string FormatPermTable(Dictionary<FSharpMap<int, int>, int> permTable, Unit unitVar0) {
      var str = new FSharpRef<string>("");
      // Lists each permutation's number as "p<n>: <map>", in the same form as the store legend.
      foreach (var k in permTable.Keys) str.contents = $"{str.contents}\np{permTable[k]}: {k}";
      return $"\nperms [label=\"{str.contents}\", shape=box]";
    }

    public static string toDot(Automaton a) {
      var storeLabel = new FSharpRef<int>(0);
      Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int> storeTable = new Dictionary<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>, int>();
      var permLabel = new FSharpRef<int>(0);
      Dictionary<FSharpMap<int, int>, int> permTable = new Dictionary<FSharpMap<int, int>, int>();
      FSharpTypeFunc printSet = new SequenceFormatterFactory();
      // States and transitions share the same ref cell and dictionary, so numbers given while
      // rendering states carry over to the transitions.
      return "digraph automaton {\n" + DotStates(a, storeLabel, storeTable, null) + FormatTransitions(a, storeLabel, storeTable, permLabel, permTable, printSet, null) + FormatStoreTable(storeTable, null) +
         FormatPermTable(permTable, null) + "}";
    }

    /// <summary>
    /// Hides store r around the start state. It then works out which part of s, called rs3, becomes
    /// hidden at the end state and which part, called revert, stays visible in the move label. Only
    /// NoopL and PushL labels are accepted; a PopL label throws. rs holds stores already known, and
    /// newrs collects stores found here.
    /// </summary>
    internal static Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> ExtendMoveTransition(FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> rs, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> r,
      FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> newrs, FSharpSet<IMJATransition> acc, IMJATransition t, FSharpSet<int> x, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, Move mu, Unit unitVar) {
      var m0 = t.startState;
      var m1 = t.endState;
      var hiddenStart = IMJAState.NewHiding(m0, r);
      var supp = MoveModule.supp(mu);
      var domRs = Map.domain(s);
      var domR = Map.domain(r);
      FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> rs2;
      FSharpSet<int> trimlocs;
      // Locations in s that are neither in x nor in dom r are candidates to trim, together with
      // the move's support.
      var trimloc = x + domR;
      trimlocs = domRs - trimloc;
      rs2 = StoreModule.trim(s, supp + trimlocs);
      // trimlocs is reused here: from this point it means the support of the trimmed store, and
      // that support decides what stays visible.
      trimlocs = StoreModule.supp(rs2);
      var revert = Map.restrict(s, trimlocs);
      // rs3 is the rest of s outside revert, and it becomes the hidden store at the end state.
      var rs3 = Map.difference(s, revert);
      // Only locations from x or dom r that survive in the trimmed support stay bound in the new
      // label.
      var locs = SetModule.Intersect(x + domR, trimlocs);
      var hiddenEnd = IMJAState.NewHiding(m1, rs3);
      MoveLabel mul;
      var labelDom2 = t.transitionLabel;
      switch (labelDom2.Tag) {
        case IMJALabel.Tags.MoveL: {
            var lb = ((IMJALabel.MoveL) labelDom2).Item;
            switch (lb.Tag) {
              case MoveLabel.Tags.NoopL: {
                  mul = MoveLabel.NewNoopL(locs, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(mu, revert));
                  break;
                }
              case MoveLabel.Tags.PushL: {
                  var st = (MoveLabel.PushL) lb;
                  var q = st.Item4;
                  var q0 = st.Item3;
                  // A push keeps its previous state unchanged but drops the newly hidden
                  // locations, dom rs3, from its label set.
                  mul = MoveLabel.NewPushL(locs, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(mu, revert), q0, q - Map.domain(rs3));
                  break;
                }
              default:
                throw new Exception("Impossible");
            }
            break;
          }
        default:
          throw new Exception("Impossible");
      }
      var cm = IMJALabel.NewMoveL(mul);
      var newTrans = acc.Add(new IMJATransition(hiddenStart, cm, hiddenEnd));
      FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> newRs;
      // rs3 is queued only if rs does not already hold it. Because newrs is a set, adding the same
      // store twice leaves it unchanged.
      newRs = SetModule.Contains(rs3, rs) ? newrs : newrs.Add(rs3);
      return new Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(newTrans, newRs);
    }

    /// <summary>
    /// Adds a transition that hides the same r on both ends, but only when r is a submap of s and
    /// dom r avoids x, the move support and the second part of splitSupp(s minus r). For example,
    /// with dom r = {1}, x = {3} and supp mu = {2}, the transition is added only if location 1 is
    /// also absent from that split support. When the test fails, acc is returned unchanged. newrs
    /// is always returned untouched.
    /// </summary>
    internal static Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>> ExtendSubsumedTransition(FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> r,
      FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>> newrs, FSharpSet<IMJATransition> acc, IMJATransition t, FSharpSet<int> x, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>> s, Move mu, Unit unitVar) {
      var m0 = t.startState;
      var m1 = t.endState;
      var doms = Map.domain(r);
      var rs = Map.difference(s, r);
      var supp = MoveModule.supp(mu);
      var sub = Map.isSubset(r, s);
      var suppRs = SetModule.UnionMany(new[] { x, supp, StoreModule.splitSupp(rs).Item2 });
      var sep = SetModule.IsEmpty(SetModule.Intersect(doms, suppRs));
      FSharpSet<IMJATransition> acc2;
      if (sub && sep) {
        var m0T = IMJAState.NewHiding(m0, r);
        var m1T = IMJAState.NewHiding(m1, r);
        MoveLabel ml;
        var labelDom2 = t.transitionLabel;
        switch (labelDom2.Tag) {
          case IMJALabel.Tags.MoveL: {
              var lb = ((IMJALabel.MoveL) labelDom2).Item;
              switch (lb.Tag) {
                case MoveLabel.Tags.NoopL: {
                    // The label's store becomes s with r removed, so the hidden part no longer
                    // appears in the move.
                    ml = MoveLabel.NewNoopL(x, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(mu, rs));
                    break;
                  }
                case MoveLabel.Tags.PopL: {
                    var st = (MoveLabel.PopL) lb;
                    var q = st.Item5;
                    var q0 = st.Item4;
                    var q2 = st.Item3;
                    // For a pop, the hidden locations dom r are removed from both the protected
                    // set and the label set. A PushL label is not accepted here and throws.
                    ml = MoveLabel.NewPopL(x, new Tuple<Move, FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>(mu, rs), q2, q0 - doms, q - doms);
                    break;
                  }
                default:
                  throw new Exception("Impossible");
              }
              break;
            }
          default:
            throw new Exception("Impossible");
        }
        var mil = IMJALabel.NewMoveL(ml);
        acc2 = acc.Add(new IMJATransition(m0T, mil, m1T));
      } else acc2 = acc;
      return new Tuple<FSharpSet<IMJATransition>, FSharpSet<FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>>>(acc2, newrs);
    }
  }
}
