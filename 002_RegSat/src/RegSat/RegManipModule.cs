/*
 * Builds and combines register manipulations, each made of an array of optional target indices
 * (eqValues), an array of index sets (neqSets) and a set (gfreSet), with arrays sized n+1 for
 * indices 0 to n. Constructors produce identity, fresh and relation-derived values. assertEq and
 * assertLFre return new RegManip values without changing r's arrays, consWithEq and consWithLFre
 * test consistency, and compose chains two manipulations index by index. The nested closure
 * classes carry the per-element logic for the F# collection functions these methods call.
 */
using RegSat;

using System.Collections.Generic;

using System.Linq;


using Microsoft.FSharp.Core;

using Microsoft.FSharp.Collections;

namespace RegSat
{
    public static class RegManipModule
    {
        /// <summary>
        /// Every eqValues entry starts as None and every neqSets entry starts empty. Each Eq(i,j)
        /// sets entry i to Some j, with a later Eq for the same i overwriting an earlier one, and
        /// each NEq(i,j) adds j to set i. Indices outside 0..n throw IndexOutOfRangeException.
        /// </summary>
        public static RegManip ofRegRels(int n, IEnumerable<RegRel> rrs)
        {
            var eqArr = ArrayModule.Create<FSharpOption<int>>(n + 1, null);
            var neqArr = ArrayModule.Create(n + 1, SetModule.Empty<int>());
            SeqModule.Iterate(new RelationCollector(eqArr, neqArr), rrs);
            return new RegManip(eqArr, neqArr, SetModule.Empty<int>());
        }
        public static RegManip Identity(int n)
        {
            var eqArr = ArrayModule.ZeroCreate<FSharpOption<int>>(n + 1);
            for (var x = 0; x < eqArr.Length; x++)
            {
                eqArr[x] = FSharpOption<int>.Some(x);
            }

            var neqArr = ArrayModule.Create(n + 1, SetModule.Empty<int>());

            return new RegManip(eqArr, neqArr, SetModule.Empty<int>());
        }
        /// <summary>
        /// Maps every index to itself except i, which maps to None, and puts i in every neqSets
        /// entry. gfreSet stays empty, which is its only difference from globallyFresh and erase.
        /// </summary>
        public static RegManip locallyFresh(int n, int i)
        {
            var eqArr = ArrayModule.ZeroCreate<FSharpOption<int>>(n + 1);
            for (var x = 0; x < eqArr.Length; x++)
            {
                eqArr[x] = FSharpOption<int>.Some(x);
            }

            eqArr[i] = null;

            var neqArr = ArrayModule.Create(n + 1, SetModule.Singleton(i));

            var freshSet = SetModule.Empty<int>();

            return new RegManip(eqArr, neqArr, freshSet);
        }
        public static RegManip globallyFresh(int n, int i)
        {
            var eqArr = ArrayModule.ZeroCreate<FSharpOption<int>>(n + 1);
            for (var x = 0; x < eqArr.Length; x++)
            {
                eqArr[x] = FSharpOption<int>.Some(x);
            }

            eqArr[i] = null;

            var neqArr = ArrayModule.Create(n + 1, SetModule.Singleton(i));

            var freshSet = SetModule.Singleton(i);

            return new RegManip(eqArr, neqArr, freshSet);
        }
        /// <summary>
        /// Builds the same value as globallyFresh for the same n and i.
        /// </summary>
        public static RegManip erase(int n, int i)
        {
            var eqArr = ArrayModule.ZeroCreate<FSharpOption<int>>(n + 1);
            for (var x = 0; x < eqArr.Length; x++)
            {
                eqArr[x] = FSharpOption<int>.Some(x);
            }

            eqArr[i] = null;

            var neqArr = ArrayModule.Create(n + 1, SetModule.Singleton(i));

            var freshSet = SetModule.Singleton(i);

            return new RegManip(eqArr, neqArr, freshSet);
        }
        /// <summary>
        /// Returns false whenever j is in neqSets[i]. If eqValues[i] is Some m, the result is true
        /// only for j equal to m; if it is None, the result is true only when j is not found in
        /// Option.collect(r.eqValues). For example, with eqValues[2] = Some 4 and neqSets[2] empty,
        /// j = 4 gives true and j = 5 gives false.
        /// </summary>
        public static bool consWithEq(int i, int j, RegManip r)
        {
            if (!SetModule.Contains(j, r.neqSets[i]))
            {
                var m = r.eqValues[i];
                if (m == null)
                {
                    return !List.contains(j, Option.collect(r.eqValues));
                }
                return j == m.Value;
            }
            return false;
        }

        public static bool consWithLFre(int i, RegManip r)
        {
            return r.eqValues[i] == null;
        }
        /// <summary>
        /// Only slot i of eqValues changes, to Some j; the neqSets array and gfreSet are reused
        /// from r, not copied.
        /// </summary>
        public static RegManip assertEq(int i, int j, RegManip r)
        {
            var eqArr =
                ArrayModule.MapIndexed(new AssertEqMapper(i, j), r.eqValues);

            return new RegManip(eqArr, r.neqSets, r.gfreSet);
        }
        /// <summary>
        /// Adds i to every neqSets entry in a new array and reuses r's eqValues and gfreSet. A null
        /// neqSets throws ArgumentNullException.
        /// </summary>
        public static RegManip assertLFre(int i, RegManip r)
        {
            var neqSets = r.neqSets;
            if (neqSets == null)
            {
                throw new System.ArgumentNullException("array");
            }
            var length = neqSets.Length;
            var neqArr = new FSharpSet<int>[length];
            for (int k = 0; k < length; k++)
            {
                neqArr[k] = neqSets[k].Add(i);
            }
            return new RegManip(r.eqValues, neqArr, r.gfreSet);
        }

        /// <summary>
        /// Follows r and then s: if r maps i to x, the result is s's entry for x; otherwise it is
        /// None. For example, r: 1 -&gt; 3 and s: 3 -&gt; 0 give Some 0 at index 1.
        /// </summary>
        internal static FSharpOption<int> ComposeEqAt(RegManip r, RegManip s, int i)
        {
            var x = r.eqValues[i];
            if (x != null)
            {
                return s.eqValues[x.Value];
            }
            return null;
        }

        /// <summary>
        /// Starts from s's set at r's image of i, or from an empty set if r maps i to None. It then
        /// adds s's image of each j in r's set at i where that image exists, and finally unions
        /// s.gfreSet. For example, r: 0 -&gt; 2 with set {1}, s.neqSets[2] = {5}, s: 1 -&gt; 3 and
        /// s.gfreSet = {7} give {3,5,7}.
        /// </summary>
        internal static FSharpSet<int> ComposeNeqAt(RegManip r, RegManip s, int i)
        {
            var image = r.eqValues[i];
            var acc =
              image != null
                ? s.neqSets[image.Value]
                : SetModule.Empty<int>();
            var images = SetModule.Fold(new ImageAccumulator(s), acc, r.neqSets[i]);
            return images + s.gfreSet;
        }

        /// <summary>
        /// The result has r's length, and each image in r's eqValues must also be a valid index
        /// into s, because ComposeEqAt and ComposeNeqAt read s at those images. gfreSet starts from
        /// s.gfreSet and, through ComposedSetFolder over s.eqValues, gains s's image of each index
        /// that is in r.gfreSet.
        /// </summary>
        public static RegManip compose(RegManip r, RegManip s)
        {
            FSharpFunc<FSharpSet<int>, FSharpFunc<int, FSharpFunc<FSharpOption<int>, FSharpSet<int>>>> folder =
                new ComposedSetFolder(r);

            var length = r.eqValues.Length;

            var eqArr = new FSharpOption<int>[length];
            for (var x = 0; x <= length - 1; x++)
            {
                eqArr[x] = ComposeEqAt(r, s, x);
            }
            var freshSet = Array.foldi(folder, s.gfreSet, s.eqValues);

            var neqArr = new FSharpSet<int>[length];
            for (var x = 0; x <= length - 1; x++)
            {
                neqArr[x] = ComposeNeqAt(r, s, x);
            }

            return new RegManip(eqArr, neqArr, freshSet);
        }

        internal class RelationCollector :
            FSharpFunc<RegRel, Unit>
        {
            public FSharpOption<int>[] eqArr;

            public FSharpSet<int>[] neqArr;

            internal RelationCollector(FSharpOption<int>[] eqArr, FSharpSet<int>[] neqArr)
            {
                this.eqArr = eqArr;

                this.neqArr = neqArr;
            }

            public override Unit Invoke(RegRel rr)
            {
                if (rr is RegRel.NEq)
                {
                    var neq = (RegRel.NEq)rr;

                    int j = neq.item2;

                    int i = neq.item1;

                    neqArr[i] = neqArr[i].Add(j);
                }
                else
                {
                    var eq = (RegRel.Eq)rr;

                    int j = eq.item2;

                    int i = eq.item1;

                    eqArr[i] = FSharpOption<int>.Some(j);
                }

                return null;
            }
        }

        internal class AssertEqMapper :
            OptimizedClosures.FSharpFunc<int, FSharpOption<int>, FSharpOption<int>>
        {
            public int TargetIndex;

            public int NewValue;

            internal AssertEqMapper(int i, int j)
            {
                this.TargetIndex = i;

                this.NewValue = j;
            }

            public override FSharpOption<int> Invoke(int k, FSharpOption<int> x)
            {
                if (k == TargetIndex)
                {
                    return FSharpOption<int>.Some(NewValue);
                }

                return x;
            }
        }

        internal class ImageAccumulator :
            OptimizedClosures.FSharpFunc<FSharpSet<int>, int, FSharpSet<int>>
        {
            public RegManip Manip;

            internal ImageAccumulator(RegManip s)
            {
                this.Manip = s;
            }

            public override FSharpSet<int> Invoke(FSharpSet<int> ks, int j)
            {
                var image = Manip.eqValues[j];
                return image != null ? ks.Add(image.Value) : ks;
            }
        }

        internal class ComposedSetFolder :
            OptimizedClosures.FSharpFunc<FSharpSet<int>, int, FSharpOption<int>, FSharpSet<int>>
        {
            public RegManip Manip;

            internal ComposedSetFolder(RegManip r)
            {
                this.Manip = r;
            }

            public override FSharpSet<int> Invoke(FSharpSet<int> acc, int i, FSharpOption<int> op)
            {
                if (op != null)
                {
                    var x = op.Value;

                    return Manip.gfreSet.Contains(i) ? acc.Add(x) : acc;
                }
                return acc;
            }
        }
    }
}
