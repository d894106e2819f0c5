/*
 * Supplies ordering, equality and hashing for a state union with Sim, Div1 and Div2 cases and a
 * label union with eleven Tag-numbered cases, plus small F# function objects. State comparison
 * ranks the case before it compares payloads, so states of different cases are handled. Every
 * label routine instead switches on the left operand's Tag and casts the right operand to that
 * same case, so callers must have matched tags beforehand. Each operation has one form that passes
 * a caller-supplied IComparer or IEqualityComparer into the payload calls and one form that uses
 * F#'s generic comparer or equality. The function classes return their string unchanged or forward
 * to an inner function.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Text;

namespace App.Automata {
  /// <summary>
  /// The static class itself keeps no state, so each method's result depends only on its arguments.
  /// </summary>
  static class StateComparers {

    /// <summary>
    /// Orders two states by case rank first (Sim 0, Div1 1, Div2 2) and then by the payload of the
    /// shared case, using F#'s generic comparer. The result is negative, zero or positive in the
    /// usual CompareTo sense.
    /// </summary>
    internal static int CompareStates(IMJEquiv.IMJ2AState @this, IMJEquiv.IMJ2AState obj, Microsoft.FSharp.Core.Unit unitVar) {
      // Any state that is neither Div2 nor Div1 gets rank 0 and is later treated as Sim; the rank
      // comes from type tests here rather than from a Tag property.
      int thisTag = @this is IMJEquiv.IMJ2AState.Div2 ? 2 : (@this is IMJEquiv.IMJ2AState.Div1 ? 1 : 0);
      int objTag = obj is IMJEquiv.IMJ2AState.Div2 ? 2 : (obj is IMJEquiv.IMJ2AState.Div1 ? 1 : 0);
      // When the cases differ, the rank alone decides. For example, Sim against Div2 gives 0 - 2 =
      // -2, so every Sim sorts before every Div1 and every Div1 before every Div2. The difference
      // is at most 2 in size, so the subtraction cannot overflow.
      if (thisTag != objTag) {
        return thisTag - objTag;
      }
      // Both ranks are equal at this point, so casting obj to the same case as @this cannot fail.
      if (@this is IMJEquiv.IMJ2AState.Div1) {
        var left = (IMJEquiv.IMJ2AState.Div1)@this;
        var right = (IMJEquiv.IMJ2AState.Div1)obj;
        return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
      }
      if (@this is IMJEquiv.IMJ2AState.Div2) {
        var left = (IMJEquiv.IMJ2AState.Div2)@this;
        var right = (IMJEquiv.IMJ2AState.Div2)obj;
        return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
      }
      // Reaching here means both ranks are 0, so both operands are cast to Sim.
      var thisSim = (IMJEquiv.IMJ2AState.Sim)@this;
      var objSim = (IMJEquiv.IMJ2AState.Sim)obj;
      // Sim payloads compare lexicographically: item1 decides unless it ties. Together the two
      // sign checks amount to returning any non-zero result, and only a result of 0 falls through
      // to item2.
      int result = thisSim.item1.CompareTo(objSim.item1, LanguagePrimitives.GenericComparer);
      if (result < 0) {
        return result;
      }
      if (result > 0) {
        return result;
      }
      // With item1 tied, the result is that of item2 alone; for pairs (a, x) and (a, y) it equals
      // x compared against y.
      return thisSim.item2.CompareTo(objSim.item2, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// Gives the same ordering as CompareStates, but the caller's comparer goes to each payload
    /// comparison, so nested values follow that comparer's rules. The case ranking never consults
    /// it.
    /// </summary>
    internal static int CompareStatesWithComparer(System.Collections.IComparer comp, IMJEquiv.IMJ2AState @this, IMJEquiv.IMJ2AState obj, Microsoft.FSharp.Core.Unit unitVar) {
      int thisTag = @this is IMJEquiv.IMJ2AState.Div2 ? 2 : (@this is IMJEquiv.IMJ2AState.Div1 ? 1 : 0);
      int objTag = obj is IMJEquiv.IMJ2AState.Div2 ? 2 : (obj is IMJEquiv.IMJ2AState.Div1 ? 1 : 0);
      if (thisTag != objTag) {
        return thisTag - objTag;
      }
      if (@this is IMJEquiv.IMJ2AState.Div1) {
        var left = (IMJEquiv.IMJ2AState.Div1)@this;
        var right = (IMJEquiv.IMJ2AState.Div1)obj;
        return left.item.CompareTo(right.item, comp);
      }
      if (@this is IMJEquiv.IMJ2AState.Div2) {
        var left = (IMJEquiv.IMJ2AState.Div2)@this;
        var right = (IMJEquiv.IMJ2AState.Div2)obj;
        return left.item.CompareTo(right.item, comp);
      }
      var thisSim = (IMJEquiv.IMJ2AState.Sim)@this;
      var objSim = (IMJEquiv.IMJ2AState.Sim)obj;
      int result = thisSim.item1.CompareTo(objSim.item1, comp);
      if (result < 0) {
        return result;
      }
      if (result > 0) {
        return result;
      }
      return thisSim.item2.CompareTo(objSim.item2, comp);
    }

    internal static int CompareLabels(IMJEquiv.IMJ2ALabel @this, IMJEquiv.IMJ2ALabel obj, Microsoft.FSharp.Core.Unit unitVar) {
      // Tags 1 and 2 hold one value that is compared through its own CompareTo. Tags 3 to 6 hold
      // an F# set of ints and tags 7 to 10 hold an F# map from int to int, and both kinds go
      // through F#'s generic structural comparison.
      switch (@this.Tag) {
        case 1: {
          var left = (IMJEquiv.IMJ2ALabel.Move1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move1)obj;
          return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
        }
        case 2: {
          var left = (IMJEquiv.IMJ2ALabel.Move2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move2)obj;
          return left.item.CompareTo(right.item, LanguagePrimitives.GenericComparer);
        }
        case 3: {
          var left = (IMJEquiv.IMJ2ALabel.Set1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1Id)obj;
          // The set is compared by its members, not by reference, so two separately built sets
          // with the same elements compare as 0.
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 4: {
          var left = (IMJEquiv.IMJ2ALabel.SetId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.SetId2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 5: {
          var left = (IMJEquiv.IMJ2ALabel.Set1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 6: {
          var left = (IMJEquiv.IMJ2ALabel.Set2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 7: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1Id)obj;
          // Map payloads are compared by their key/value contents through the generic comparer in
          // the same way.
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 8: {
          var left = (IMJEquiv.IMJ2ALabel.PermId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.PermId2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 9: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        case 10: {
          var left = (IMJEquiv.IMJ2ALabel.Perm2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(LanguagePrimitives.GenericComparer, left.item, right.item);
        }
        // Every Tag outside 1 to 10 is handled as Move12. Its two values are compared
        // lexicographically, item1 first and item2 only on a tie.
        default: {
          var left = (IMJEquiv.IMJ2ALabel.Move12)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move12)obj;
          int result = left.item1.CompareTo(right.item1, LanguagePrimitives.GenericComparer);
          if (result < 0) {
            return result;
          }
          if (result > 0) {
            return result;
          }
          return left.item2.CompareTo(right.item2, LanguagePrimitives.GenericComparer);
        }
      }
    }

    /// <summary>
    /// Mirrors CompareLabels case for case and has the same requirement that both labels share a
    /// Tag. The difference is that it hands the caller's comparer to every payload comparison
    /// instead of F#'s generic one.
    /// </summary>
    internal static int CompareLabelsWithComparer(System.Collections.IComparer comp, IMJEquiv.IMJ2ALabel @this, IMJEquiv.IMJ2ALabel obj, Microsoft.FSharp.Core.Unit unitVar) {
      switch (@this.Tag) {
        case 1: {
          var left = (IMJEquiv.IMJ2ALabel.Move1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move1)obj;
          return left.item.CompareTo(right.item, comp);
        }
        case 2: {
          var left = (IMJEquiv.IMJ2ALabel.Move2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move2)obj;
          return left.item.CompareTo(right.item, comp);
        }
        case 3: {
          var left = (IMJEquiv.IMJ2ALabel.Set1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1Id)obj;
          // Here the comparer is passed to F#'s generic comparison of the set rather than to a
          // CompareTo method on the payload.
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 4: {
          var left = (IMJEquiv.IMJ2ALabel.SetId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.SetId2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 5: {
          var left = (IMJEquiv.IMJ2ALabel.Set1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 6: {
          var left = (IMJEquiv.IMJ2ALabel.Set2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 7: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1Id)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 8: {
          var left = (IMJEquiv.IMJ2ALabel.PermId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.PermId2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 9: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 10: {
          var left = (IMJEquiv.IMJ2ALabel.Perm2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm2)obj;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        // As in CompareLabels, any other Tag is read as Move12 and compared item1 first, then
        // item2 on a tie, with comp used for both.
        default: {
          var left = (IMJEquiv.IMJ2ALabel.Move12)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move12)obj;
          int result = left.item1.CompareTo(right.item1, comp);
          if (result < 0) {
            return result;
          }
          if (result > 0) {
            return result;
          }
          return left.item2.CompareTo(right.item2, comp);
        }
      }
    }

    /// <summary>
    /// Hashes a label by seeding with its case number and mixing in the payload hash obtained
    /// through comp, so equal payloads in different cases start from different seeds. Labels that
    /// EqualLabelsWithComparer finds equal under the same comp share a case and payload, and so
    /// produce the same hash.
    /// </summary>
    internal static int HashLabelWithComparer(System.Collections.IEqualityComparer comp, IMJEquiv.IMJ2ALabel @this, Microsoft.FSharp.Core.Unit unitVar) {
      // Each branch assigns its own seed before the value is used.
      int hash = 0;
      switch (@this.Tag) {
        case 1: {
          var label = (IMJEquiv.IMJ2ALabel.Move1)@this;
          hash = 1;
          // One mixing step adds the constant, the payload hash and (hash << 6) + (hash >> 2). For
          // seed 1 the shift part is 64 + 0 = 64, so the result is -1640531527 + payloadHash + 64.
          // The unchecked context lets the sum wrap around instead of throwing OverflowException.
          hash = unchecked(-1640531527 + (label.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 2: {
          var label = (IMJEquiv.IMJ2ALabel.Move2)@this;
          hash = 2;
          hash = unchecked(-1640531527 + (label.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 3: {
          var label = (IMJEquiv.IMJ2ALabel.Set1Id)@this;
          hash = 3;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 4: {
          var label = (IMJEquiv.IMJ2ALabel.SetId2)@this;
          hash = 4;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 5: {
          var label = (IMJEquiv.IMJ2ALabel.Set1)@this;
          hash = 5;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 6: {
          var label = (IMJEquiv.IMJ2ALabel.Set2)@this;
          hash = 6;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 7: {
          var label = (IMJEquiv.IMJ2ALabel.Perm1Id)@this;
          hash = 7;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 8: {
          var label = (IMJEquiv.IMJ2ALabel.PermId2)@this;
          hash = 8;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 9: {
          var label = (IMJEquiv.IMJ2ALabel.Perm1)@this;
          hash = 9;
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        case 10: {
          var label = (IMJEquiv.IMJ2ALabel.Perm2)@this;
          hash = 10;
          // For seed 10 the shift part is (10 << 6) + (10 >> 2) = 640 + 2 = 642, so each case adds
          // a different offset to the same payload hash.
          hash = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, int>>(comp, label.item) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
        default: {
          var label = (IMJEquiv.IMJ2ALabel.Move12)@this;
          hash = 0;
          // Move12 starts from seed 0, where both shifts give 0, so this first step yields
          // -1640531527 + hash(item2).
          hash = unchecked(-1640531527 + (label.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
          // The second step feeds the previous value through the shifts before adding item1's
          // hash. Because of this, swapping item1 and item2 generally changes the result.
          hash = unchecked(-1640531527 + (label.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
          return hash;
        }
      }
    }

    internal static bool EqualLabelsWithComparer(IMJEquiv.IMJ2ALabel @this, IMJEquiv.IMJ2ALabel that, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
      switch (@this.Tag) {
        case 1: {
          var left = (IMJEquiv.IMJ2ALabel.Move1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move1)that;
          return left.item.Equals(right.item, comp);
        }
        case 2: {
          var left = (IMJEquiv.IMJ2ALabel.Move2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move2)that;
          return left.item.Equals(right.item, comp);
        }
        case 3: {
          var left = (IMJEquiv.IMJ2ALabel.Set1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1Id)that;
          // Set and map payloads are checked by their contents through F#'s generic equality, with
          // comp passed along.
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 4: {
          var left = (IMJEquiv.IMJ2ALabel.SetId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.SetId2)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 5: {
          var left = (IMJEquiv.IMJ2ALabel.Set1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 6: {
          var left = (IMJEquiv.IMJ2ALabel.Set2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set2)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, left.item, right.item);
        }
        case 7: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1Id)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 8: {
          var left = (IMJEquiv.IMJ2ALabel.PermId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.PermId2)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 9: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        case 10: {
          var left = (IMJEquiv.IMJ2ALabel.Perm2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm2)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, int>>(comp, left.item, right.item);
        }
        default: {
          var left = (IMJEquiv.IMJ2ALabel.Move12)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move12)that;
          // Move12 equality short-circuits: item2 is examined only when item1 is equal, and any
          // mismatch in item1 returns false at once.
          if (left.item1.Equals(right.item1, comp)) {
            return left.item2.Equals(right.item2, comp);
          }
          return false;
        }
      }
    }

    /// <summary>
    /// Has the same structure as EqualLabelsWithComparer but takes no comparer. Single payloads use
    /// their own Equals, sets and maps use F#'s ER-mode generic equality, and Move12 needs both
    /// values equal.
    /// </summary>
    internal static bool EqualLabels(IMJEquiv.IMJ2ALabel @this, IMJEquiv.IMJ2ALabel obj, Microsoft.FSharp.Core.Unit unitVar) {
      switch (@this.Tag) {
        case 1: {
          var left = (IMJEquiv.IMJ2ALabel.Move1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move1)obj;
          return left.item.Equals(right.item);
        }
        case 2: {
          var left = (IMJEquiv.IMJ2ALabel.Move2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move2)obj;
          return left.item.Equals(right.item);
        }
        case 3: {
          var left = (IMJEquiv.IMJ2ALabel.Set1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1Id)obj;
          // ER mode is F#'s equivalence-relation equality, in which NaN equals NaN; for int sets
          // and maps it matches plain content equality.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(left.item, right.item);
        }
        case 4: {
          var left = (IMJEquiv.IMJ2ALabel.SetId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.SetId2)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(left.item, right.item);
        }
        case 5: {
          var left = (IMJEquiv.IMJ2ALabel.Set1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set1)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(left.item, right.item);
        }
        case 6: {
          var left = (IMJEquiv.IMJ2ALabel.Set2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Set2)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(left.item, right.item);
        }
        case 7: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1Id)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1Id)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, int>>(left.item, right.item);
        }
        case 8: {
          var left = (IMJEquiv.IMJ2ALabel.PermId2)@this;
          var right = (IMJEquiv.IMJ2ALabel.PermId2)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, int>>(left.item, right.item);
        }
        case 9: {
          var left = (IMJEquiv.IMJ2ALabel.Perm1)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm1)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, int>>(left.item, right.item);
        }
        case 10: {
          var left = (IMJEquiv.IMJ2ALabel.Perm2)@this;
          var right = (IMJEquiv.IMJ2ALabel.Perm2)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, int>>(left.item, right.item);
        }
        default: {
          var left = (IMJEquiv.IMJ2ALabel.Move12)@this;
          var right = (IMJEquiv.IMJ2ALabel.Move12)obj;
          // As in the comparer form, item2 is checked only once item1 matches.
          if (left.item1.Equals(right.item1)) {
            return left.item2.Equals(right.item2);
          }
          return false;
        }
      }
    }

    /// <summary>
    /// Function object that returns its string argument unchanged, null included, with no side
    /// effects.
    /// </summary>
    [Serializable()]
    internal class StringIdentityFunc : FSharpFunc<string, string> {
      internal StringIdentityFunc() {
      }

      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Function object from a state to a string that forwards each call to the InnerFunc it was
    /// built with and adds no behaviour of its own.
    /// </summary>
    [Serializable()]
    internal class StateStringFunc : FSharpFunc<IMJEquiv.IMJAState, string> {
      /// <summary>
      /// This attribute hides the field from debugger variable windows. The field is public and
      /// assignable, so its target can be replaced after construction.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<IMJEquiv.IMJAState, string> InnerFunc;

      internal StateStringFunc(FSharpFunc<IMJEquiv.IMJAState, string> innerFunc) {
        this.InnerFunc = innerFunc;
      }

      /// <summary>
      /// Returns whatever InnerFunc yields for the state; a null InnerFunc makes this call throw
      /// NullReferenceException.
      /// </summary>
      public override string Invoke(IMJEquiv.IMJAState state) {
        return InnerFunc.Invoke(state);
      }
    }

    /// <summary>
    /// Curried two-argument function over states. Applying it to a first state runs InnerFactory on
    /// that state and wraps the returned one-argument function, so the string appears only after a
    /// second state is supplied.
    /// </summary>
    [Serializable()]
    internal class StateStringFuncFactory : FSharpFunc<IMJEquiv.IMJAState, FSharpFunc<IMJEquiv.IMJAState, string>> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<IMJEquiv.IMJAState, FSharpFunc<IMJEquiv.IMJAState, string>> InnerFactory;

      internal StateStringFuncFactory(FSharpFunc<IMJEquiv.IMJAState, FSharpFunc<IMJEquiv.IMJAState, string>> innerFactory) {
        this.InnerFactory = innerFactory;
      }

      /// <summary>
      /// Each call allocates a new StateStringFunc holding the function that InnerFactory returned
      /// for this state.
      /// </summary>
      public override FSharpFunc<IMJEquiv.IMJAState, string> Invoke(IMJEquiv.IMJAState state) {
        return new StateComparers.StateStringFunc(InnerFactory.Invoke(state));
      }
    }

    /// <summary>
    /// Behaves exactly like StringIdentityFunc: the input string comes back unchanged.
    /// </summary>
    [Serializable()]
    internal class PassThroughStringFunc : FSharpFunc<string, string> {
      internal PassThroughStringFunc() {
      }

      public override string Invoke(string x) {
        return x;
      }
    }

    /// <summary>
    /// Also returns its argument unchanged, so all three string function classes here give
    /// identical results.
    /// </summary>
    [Serializable()]
    internal class EchoStringFunc : FSharpFunc<string, string> {
      internal EchoStringFunc() {
      }

      public override string Invoke(string x) {
        return x;
      }
    }
  }
}
