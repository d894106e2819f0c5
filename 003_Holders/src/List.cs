/*
 * Utility functions over immutable F# lists. They join a list into a delimited string, test
 * membership and distinctness, remove duplicates or values, build cartesian products, find
 * indexes, group by an equivalence, and transpose nested lists. The work runs through ListModule
 * folds, filters and maps, or through printf formatting. These receive small FSharpFunc subclasses
 * that capture their arguments in public fields when constructed. No state is shared between
 * calls, and no call order is required.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

[CompilationMappingAttribute(SourceConstructFlags.Module)]
static public partial class List {

	// This routine is used by toStringWithDelims
	internal static String JoinWithSeparator<b>(String sep, String acc, FSharpList<b> ys) {
		// Three cases per step. With two or more items left, the head and sep are appended to acc.
		// With exactly one left, it is appended with no separator and the result is returned.
		// Example: sep ",", [1;2;3] gives "" → "1," → "1,2," → "1,2,3".
		while (true) {
			if (ys.TailOrNull != null) {
				if (ys.TailOrNull.TailOrNull != null) {
					b head = ys.HeadOrDefault;
					// The "%s%O%s" format takes acc, the element and the separator in that order.
					// The identity continuation makes PrintFormatToStringThen hand back the
					// formatted string unchanged. The formatter is rebuilt on every iteration.
					var formatter = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<b, FSharpFunc<string, string>>>>(new IdentityStringFunc(), new PrintfFormat<FSharpFunc<string, FSharpFunc<b, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, b, string>>("%s%O%s"));
					// The curried formatter is applied one argument at a time through the wrapper
					// closures, ending in a plain string.
					acc = new SeparatorCurryFunc<b>(formatter).Invoke(acc).Invoke(head).Invoke(sep);
					ys = ys.TailOrNull;
					continue;
				}
				else {
					b last = ys.HeadOrDefault;
					// "%s%O" omits the separator, so the output never ends with sep.
					var formatter = PrintfModule.PrintFormatToStringThen<string, FSharpFunc<string, FSharpFunc<b, string>>>(new PlainIdentityFunc(), new PrintfFormat<FSharpFunc<string, FSharpFunc<b, string>>, Unit, string, string, Tuple<string, b>>("%s%O"));
					return new ToStringCurryFunc<b>(formatter).Invoke(acc).Invoke(last);
				}
			}
			else {
				// Reached only when the list passed in is empty, because the one-element branch
				// returns directly. The caller then gets acc unchanged.
				return acc;
			}
		}
	}

	/// <summary>
	/// Continuation for the three-argument format: it returns the already formatted string as is.
	/// </summary>
	internal class IdentityStringFunc : FSharpFunc<string, string> {

		internal IdentityStringFunc() {
		}

		public override string Invoke(string x) {
			return x;
		}
	}

	/// <summary>
	/// Forwards each curried argument to Inner and wraps each partial result, so the chain goes
	/// prefix → element → separator → string.
	/// </summary>
	internal class SeparatorCurryFunc<b> : FSharpFunc<string, FSharpFunc<b, FSharpFunc<string, string>>> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<b, FSharpFunc<string, string>>> Inner;

		internal SeparatorCurryFunc(FSharpFunc<string, FSharpFunc<b, FSharpFunc<string, string>>> inner) {
			this.Inner = inner;
		}

		public override FSharpFunc<b, FSharpFunc<string, string>> Invoke(string prefix) {
			return new PartialStringFunc<b>(this.Inner.Invoke(prefix));
		}
	}

	internal class PartialStringFunc<b> : FSharpFunc<b, FSharpFunc<string, string>> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<b, FSharpFunc<string, string>> Inner;

		internal PartialStringFunc(FSharpFunc<b, FSharpFunc<string, string>> inner) {
			this.Inner = inner;
		}

		public override FSharpFunc<string, string> Invoke(b item) {
			return new DelegatingStringFunc(this.Inner.Invoke(item));
		}
	}

	internal class DelegatingStringFunc : FSharpFunc<string, string> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Inner;

		internal DelegatingStringFunc(FSharpFunc<string, string> inner) {
			this.Inner = inner;
		}

		public override string Invoke(string separator) {
			return this.Inner.Invoke(separator);
		}
	}

	/// <summary>
	/// Same identity continuation as above, used with the two-argument "%s%O" format.
	/// </summary>
	internal class PlainIdentityFunc : FSharpFunc<string, string> {

		internal PlainIdentityFunc() {
		}

		public override string Invoke(string x) {
			return x;
		}
	}

	internal class ToStringFunc<b> : FSharpFunc<b, string> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<b, string> Inner;

		internal ToStringFunc(FSharpFunc<b, string> inner) {
			this.Inner = inner;
		}

		public override string Invoke(b item) {
			return this.Inner.Invoke(item);
		}
	}

	/// <summary>
	/// Wraps the two-argument formatter so that acc and then the last element can be supplied
	/// separately.
	/// </summary>
	internal class ToStringCurryFunc<b> : FSharpFunc<string, FSharpFunc<b, string>> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<b, string>> Inner;

		internal ToStringCurryFunc(FSharpFunc<string, FSharpFunc<b, string>> inner) {
			this.Inner = inner;
		}

		public override FSharpFunc<b, string> Invoke(string prefix) {
			return new ToStringFunc<b>(this.Inner.Invoke(prefix));
		}
	}

	/// <summary>
	/// Converts `xs` to a string by formatting each element with "%O".
	/// Elements are separated by `sep`.
	/// The result is prefixed by `fr` and suffixed by `bk`.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
	public static String toStringWithDelims<a>(String fr, String sep, String bk, FSharpList<a> xs) {
		// Joining starts from an empty accumulator, so fr "[", sep "; ", bk "]" and [1;2] give
		// "[1; 2]". An empty list gives "[]".
		String joined = List.JoinWithSeparator<a>(sep, "", xs);
		return (fr + joined + bk);
	}

	/// <summary>
	/// Each step appends the head and y to acc. op_Append copies acc every time, so cost grows
	/// quadratically with length. Example: y=0, [1;2;3] gives [1;0] → [1;0;2;0] → [1;0;2;0;3]. An
	/// empty list returns acc.
	/// </summary>
	internal static FSharpList<a> Intersperse<a>(a y, FSharpList<a> acc, FSharpList<a> xs) {
		while (true) {
			if (xs.TailOrNull != null) {
				if (xs.TailOrNull.TailOrNull != null) {
					a head = xs.HeadOrDefault;
					acc = Operators.op_Append<a>(acc, FSharpList<a>.Cons(head, FSharpList<a>.Cons(y, FSharpList<a>.Empty)));
					xs = xs.TailOrNull;
					continue;
				}
				else {
					return Operators.op_Append<a>(acc, xs);
				}
			}
			else {
				return acc;
			}
		}
	}

	/// <summary>
	/// Returns true iff x occurs as an element of the list.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static Boolean contains<a>(a x, FSharpList<a> ys) {
		// TryFind returns an F# option, and None is represented by null, so a non-null result
		// means some element compared equal under F# generic equality.
		return (ListModule.TryFind<a>(new EqualityPredicate<a>(x), ys) != null);
	}

	/// <summary>
	/// Compares every head against the elements after it, which is quadratic. An empty or
	/// single-element list gives true. Example: [1;2;1] finds 1 in [2;1] and returns false.
	/// </summary>
	public static Boolean allDifferent<a>(FSharpList<a> xs) {
		while (true) {
			if (xs.TailOrNull != null) {
				var rest = xs.TailOrNull;
				a head = xs.HeadOrDefault;
				if (!contains<a>(head, rest)) {
					xs = rest;
					continue;
				}
				else {
					return false;
				}
			}
			else {
				return true;
			}
		}
	}

	/// <summary>
	/// acc holds the values already emitted, so the first occurrence of each value is kept in its
	/// original order. Kept elements recurse outside tail position, so stack depth grows with the
	/// number of distinct values. Example: [1;2;1;3] gives [1;2;3].
	/// </summary>
	internal static FSharpList<b> Distinct<b>(FSharpList<b> acc, FSharpList<b> ys) {
		while (true) {
			if (ys.TailOrNull != null) {
				var rest = ys.TailOrNull;
				b y = ys.HeadOrDefault;
				if (!contains<b>(y, acc)) {
					return FSharpList<b>.Cons(y, Distinct<b>(FSharpList<b>.Cons(y, acc), rest));
				}
				else {
					ys = rest;
					continue;
				}
			}
			else {
				return FSharpList<b>.Empty;
			}
		}
	}

	/// <summary>
	/// Returns list xs with every occurrence of x removed.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static FSharpList<a> remove<a>(a x, FSharpList<a> xs) {
		// Filter keeps only the elements not equal to x, so every occurrence goes, not just the
		// first.
		return ListModule.Filter<a>(new ExclusionPredicate<a>(x), xs);
	}

	/// <summary>
	/// f runs on each element from left to right while the chain is being built, threading the
	/// accumulator. The accumulator left after the last element is discarded. The continuation for
	/// the rest is handed to Continuation.ChainCont together with a ConsCont that prepends this
	/// element's output. An empty list yields ValueCont, which passes [] to its continuation.
	/// </summary>
	internal static FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> MapAccumLeftCps<a, b, c, d>(FSharpFunc<a, FSharpFunc<b, Tuple<a, c>>> f, a acc, FSharpList<b> ys) {
		if (ys.TailOrNull != null) {
			var rest = ys.TailOrNull;
			b y = ys.HeadOrDefault;
			var step = f.Invoke(acc).Invoke(y);
			var output = step.Item2;
			var nextAcc = step.Item1;
			var restCont = MapAccumLeftCps<a, b, c, d>(f, nextAcc, rest);
			var consOutput = new ConsCont<c, d>(output);
			return new BindCont<c, d>(restCont, consOutput);
		}
		else {
			return new ValueCont<c, d>(FSharpList<c>.Empty);
		}
	}

	/// <summary>
	/// Like product but with a combiner function
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
	public static FSharpList<c> productWith<a, b, c>(FSharpFunc<a, FSharpFunc<b, c>> p, FSharpList<a> xs, FSharpList<b> ys) {
		// For each x, the folder conses p x y onto acc for every y. Because cons prepends, the
		// result comes out reversed. xs [1;2] and ys [a;b] give [p 2 b; p 2 a; p 1 b; p 1 a]. If
		// either list is empty, the result is empty.
		var folder = new ProductFolder<a, c, b>(p, ys);
		return ListModule.Fold<a, FSharpList<c>>(folder, FSharpList<c>.Empty, xs);
	}

	/// <summary>
	/// list of ordered pairs consisting of each possible pair from the two lists.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static FSharpList<Tuple<a, b>> product<a, b>(FSharpList<a> xs, FSharpList<b> ys) {
		// Pairs come out in the same reversed order as productWith, e.g.
		// [(2,b);(2,a);(1,b);(1,a)].
		return productWith<a, b, Tuple<a, b>>(new PairFunc<a, b>(), xs, ys);
	}

	/// <summary>
	/// List of product of the lists
	/// </summary>
	public static FSharpList<FSharpList<a>> productL<a>(FSharpList<FSharpList<a>> xss) {
		var folder = new ProductListsFolder<a>();
		// Folds from the right, starting from a single empty combination. For [[1;2];[3]]: [[]] →
		// [[3]] → [[1;3];[2;3]]. An empty xss gives [[]], and any empty inner list makes the whole
		// result empty.
		return ListModule.FoldBack<FSharpList<a>, FSharpList<FSharpList<a>>>(folder, xss, FSharpList<FSharpList<a>>.Cons(FSharpList<a>.Empty, FSharpList<FSharpList<a>>.Empty));
	}

	/// <summary>
	/// Return the indexes in the list of all elements matching y.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static FSharpList<uint> findAllIndexes<a>(a y, FSharpList<a> xs) {
		// The state pairs the zero-based position with the hits found so far. Hits are prepended,
		// so indexes come out descending. For y=5 and [5;1;5]: (0,[]) → (1,[0]) → (2,[0]) →
		// (3,[2;0]), giving [2;0].
		return ListModule.Fold<a, Tuple<uint, FSharpList<uint>>>(new IndexFoldStep<a>(y), new Tuple<uint, FSharpList<uint>>(0, FSharpList<uint>.Empty), xs).Item2;
	}

	/// <summary>
	/// Takes the first remaining x and partitions the rest by eq x. x and its matches form one
	/// group, and the unmatched elements continue. Groups are prepended, so they come out in
	/// reverse order of first appearance, with each group's own order kept. Example: equality on
	/// [1;2;1] gives [[2];[1;1]].
	/// </summary>
	internal static FSharpList<FSharpList<a>> GroupByEquivalence<a>(FSharpFunc<a, FSharpFunc<a, bool>> eq, FSharpList<FSharpList<a>> grpd, FSharpList<a> rest) {
		while (true) {
			if (rest.TailOrNull != null) {
				a x = rest.HeadOrDefault;
				Tuple<FSharpList<a>, FSharpList<a>> split = ListModule.Partition<a>(eq.Invoke(x), rest.TailOrNull);
				FSharpList<a> unmatched = split.Item2;
				FSharpList<a> matches = split.Item1;
				grpd = FSharpList<FSharpList<a>>.Cons(FSharpList<a>.Cons(x, matches), grpd);
				rest = unmatched;
				continue;
			}
			else {
				return grpd;
			}
		}
	}

	/// <summary>
	/// list of lists to list of lists of the first elements of each list, etc.
	/// </summary>
	public static FSharpList<FSharpList<a>> transpose<a>(FSharpList<FSharpList<a>> lst) {
		// Stops when there are no lists or the first inner list is empty. Every other inner list
		// must be at least as long as the first, or ListModule.Head raises on an empty one.
		// Elements beyond the first list's length are dropped. Example: [[1;2];[3;4]] gives
		// [[1;3];[2;4]].
		if (lst.TailOrNull != null) {
			if (lst.HeadOrDefault.TailOrNull != null) {
				return FSharpList<FSharpList<a>>.Cons(ListModule.Map<FSharpList<a>, a>(new HeadFunc<a>(), lst), transpose<a>(ListModule.Map<FSharpList<a>, FSharpList<a>>(new TailFunc<a>(), lst)));
			}
		}
		return FSharpList<FSharpList<a>>.Empty;
	}

	internal partial class EqualityPredicate<a> : FSharpFunc<a, bool> {

		public a Value;

		internal EqualityPredicate(a x) {
			this.Value = x;
		}

		/// <summary>
		/// Holds the searched value for contains, using F# generic (structural) equality.
		/// </summary>
		public override bool Invoke(a y) {
			return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<a>(this.Value, y);
		}
	}

	internal partial class ExclusionPredicate<a> : FSharpFunc<a, bool> {

		public a Value;

		internal ExclusionPredicate(a x) {
			this.Value = x;
		}

		/// <summary>
		/// Negation of the equality test, so that remove's filter drops the matches.
		/// </summary>
		public override bool Invoke(a y) {
			return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<a>(this.Value, y);
		}
	}

	internal class ApplyValueCont<c, d> : FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpList<c> Value;

		internal ApplyValueCont(FSharpList<c> v) {
			this.Value = v;
		}

		/// <summary>
		/// Feeds the stored list to the continuation k.
		/// </summary>
		public override d Invoke(FSharpFunc<FSharpList<c>, d> k) {
			return k.Invoke(this.Value);
		}
	}

	internal class ConsCont<c, d> : FSharpFunc<FSharpList<c>, FSharpFunc<FSharpFunc<FSharpList<c>, d>, d>> {

		public c Head;

		internal ConsCont(c head) {
			this.Head = head;
		}

		/// <summary>
		/// Builds the list with Head in front of the tail produced by the rest of the chain.
		/// </summary>
		public override FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> Invoke(FSharpList<c> tail) {
			return new ApplyValueCont<c, d>(FSharpList<c>.Cons(this.Head, tail));
		}
	}

	internal class BindCont<c, d> : FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> First;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpList<c>, FSharpFunc<FSharpFunc<FSharpList<c>, d>, d>> Next;

		internal BindCont(FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> mv, FSharpFunc<FSharpList<c>, FSharpFunc<FSharpFunc<FSharpList<c>, d>, d>> f) {
			this.First = mv;
			this.Next = f;
		}

		/// <summary>
		/// First is the continuation for the remaining elements and Next prepends this element's
		/// output. Combining them with k is left to Continuation.ChainCont.
		/// </summary>
		public override d Invoke(FSharpFunc<FSharpList<c>, d> k) {
			return Continuation.ChainCont<FSharpList<c>, d, FSharpList<c>>(this.First, this.Next, k);
		}
	}

	internal class ValueCont<c, d> : FSharpFunc<FSharpFunc<FSharpList<c>, d>, d> {

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpList<c> Value;

		internal ValueCont(FSharpList<c> v) {
			this.Value = v;
		}

		/// <summary>
		/// Ends the chain by giving the stored list, which is empty as built by MapAccumLeftCps, to
		/// k.
		/// </summary>
		public override d Invoke(FSharpFunc<FSharpList<c>, d> k) {
			return k.Invoke(this.Value);
		}
	}

	internal partial class IdentityListFunc<c> : FSharpFunc<FSharpList<c>, FSharpList<c>> {

		internal IdentityListFunc() {
		}

		/// <summary>
		/// Returns its argument unchanged, so it can serve as a final list continuation.
		/// </summary>
		public override FSharpList<c> Invoke(FSharpList<c> x) {
			return x;
		}
	}

	internal class ConsMapper<b, c, a> : OptimizedClosures.FSharpFunc<FSharpList<c>, b, FSharpList<c>> {

		public FSharpFunc<a, FSharpFunc<b, c>> Mapper;
		public a Item;

		internal ConsMapper(FSharpFunc<a, FSharpFunc<b, c>> p, a x) {
			this.Mapper = p;
			this.Item = x;
		}

		/// <summary>
		/// Inner fold step for one fixed x: conses Mapper x y onto the accumulator s.
		/// </summary>
		public override FSharpList<c> Invoke(FSharpList<c> s, b y) {
			return FSharpList<c>.Cons(this.Mapper.Invoke(this.Item).Invoke(y), s);
		}
	}

	internal partial class ProductFolder<a, c, b> : OptimizedClosures.FSharpFunc<FSharpList<c>, a, FSharpList<c>> {

		public FSharpFunc<a, FSharpFunc<b, c>> Mapper;
		public FSharpList<b> Other;

		internal ProductFolder(FSharpFunc<a, FSharpFunc<b, c>> p, FSharpList<b> ys) {
			this.Mapper = p;
			this.Other = ys;
		}

		/// <summary>
		/// Runs the inner fold over all of Other, starting from the accumulator built by the
		/// earlier xs.
		/// </summary>
		public override FSharpList<c> Invoke(FSharpList<c> acc, a x) {
			return ListModule.Fold<b, FSharpList<c>>(new ConsMapper<b, c, a>(this.Mapper, x), acc, this.Other);
		}
	}

	internal partial class PairFunc<a, b> : OptimizedClosures.FSharpFunc<a, b, Tuple<a, b>> {

		internal PairFunc() {
		}

		public override Tuple<a, b> Invoke(a x, b y) {
			return new Tuple<a, b>(x, y);
		}
	}

	internal class PrependToFunc<a> : FSharpFunc<a, FSharpList<a>> {

		public FSharpList<a> xs;

		internal PrependToFunc(FSharpList<a> xs) {
			this.xs = xs;
		}

		public override FSharpList<a> Invoke(a y) {
			return FSharpList<a>.Cons(y, this.xs);
		}
	}

	internal class ProductListsFolder<a> : OptimizedClosures.FSharpFunc<FSharpList<a>, FSharpList<FSharpList<a>>, FSharpList<FSharpList<a>>> {

		internal ProductListsFolder() {
		}

		/// <summary>
		/// Materializes the lazy sequence into an F# list before returning it to FoldBack.
		/// </summary>
		public override FSharpList<FSharpList<a>> Invoke(FSharpList<a> ys, FSharpList<FSharpList<a>> xss) {
			return SeqModule.ToList<FSharpList<a>>(ProductSequence(ys, xss));
		}

		/// <summary>
		/// Outer loop over the existing combinations, inner loop over ys, so all extensions of one
		/// combination stay adjacent.
		/// </summary>
		private static IEnumerable<FSharpList<a>> ProductSequence(FSharpList<a> ys, FSharpList<FSharpList<a>> xss) {
			foreach (FSharpList<a> xs in xss) {
				foreach (FSharpList<a> v in ListModule.Map<a, FSharpList<a>>(new PrependToFunc<a>(xs), ys)) {
					yield return v;
				}
			}
		}
	}

	internal class IndexFoldStep<a> : FSharpFunc<Tuple<uint, FSharpList<uint>>, FSharpFunc<a, Tuple<uint, FSharpList<uint>>>> {

		public a Target;

		internal IndexFoldStep(a y) {
			this.Target = y;
		}

		/// <summary>
		/// First stage of the curried fold step: unpacks the position and hits, then waits for the
		/// element.
		/// </summary>
		public override FSharpFunc<a, Tuple<uint, FSharpList<uint>>> Invoke(Tuple<uint, FSharpList<uint>> positionAndHits) {
			var n = positionAndHits.Item1;
			var inds = positionAndHits.Item2;
			return new IndexAccumulator<a>(this.Target, n, inds);
		}
	}

	internal class HeadFunc<a> : FSharpFunc<FSharpList<a>, a> {

		internal HeadFunc() {
		}

		/// <summary>
		/// ListModule.Head raises on an empty list, which is where transpose's length precondition
		/// comes from.
		/// </summary>
		public override a Invoke(FSharpList<a> list) {
			return ListModule.Head<a>(list);
		}
	}

	internal class TailFunc<a> : FSharpFunc<FSharpList<a>, FSharpList<a>> {

		internal TailFunc() {
		}

		public override FSharpList<a> Invoke(FSharpList<a> list) {
			return ListModule.Tail<a>(list);
		}
	}

	internal class IndexAccumulator<a> : FSharpFunc<a, Tuple<uint, FSharpList<uint>>> {

		public a Target;
		public uint Index;
		public FSharpList<uint> inds;

		internal IndexAccumulator(a y, uint n, FSharpList<uint> inds) {
			this.Target = y;
			this.Index = n;
			this.inds = inds;
		}

		public override Tuple<uint, FSharpList<uint>> Invoke(a x) {
			// The position advances for every element, matched or not, so the recorded indexes
			// stay zero-based list positions.
			uint nextIndex = (this.Index + 1);
			FSharpList<uint> indexes;
			if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<a>(x, this.Target)) {
				indexes = FSharpList<uint>.Cons(this.Index, this.inds);
			}

			else {
				indexes = this.inds;
			}

			return new Tuple<uint, FSharpList<uint>>(nextIndex, indexes);
		}
	}
}
