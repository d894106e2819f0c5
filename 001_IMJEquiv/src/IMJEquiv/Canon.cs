/*
 * Canon is a closed set of term shapes, each tagged by an integer: NullR (tag 0), Var (1), NewR
 * (2), LetCase (3) and IfCase (4). The static New* methods and NullR build values, and the Is*
 * properties test the tag. CompareTo orders values by tag first and passes same-tag pairs to
 * App.Automata.CanonTable.CompareCanon. Hashing folds each case's fields into one number. ToTerm
 * turns a value into a Term recursively, and ToString and Display print that Term.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;

namespace IMJEquiv{
	[Serializable]
	[Microsoft.FSharp.Core.StructuredFormatDisplay("{Display}")]
	public partial class Canon : IEquatable<Canon>, System.Collections.IStructuralEquatable, IComparable<Canon>, IComparable, System.Collections.IStructuralComparable {
		internal Canon(int tag) {
			this.Tag = tag;
		}
		/// <summary>
		/// NullR is a single shared instance with tag 0 and no fields, so every NullR value is the
		/// same reference.
		/// </summary>
		internal static readonly Canon _unique_NullR = new Canon(0);
		public static Canon NullR { get { return _unique_NullR; } }
		public bool IsNullR { get { return (this.Tag == 0); } }
		public static Canon NewVar(string item) { return new Var(item); }
		public bool IsVar { get { return (this.Tag == 1); } }
		public static Canon NewNewR(Microsoft.FSharp.Core.FSharpOption<string> item1, string item2, string item3, FSharpList<CanMeth> item4) { return new NewR(item1, item2, item3, item4); }
		public bool IsNewR { get { return (this.Tag == 2); } }
		public static Canon NewLet(string item1, CanLet item2, Canon item3) { return new LetCase(item1, item2, item3); }
		public bool IsLetCase { get { return (this.Tag == 3); } }
		public static Canon NewIf(string item1, Canon item2, Canon item3) { return new IfCase(item1, item2, item3); }
		public bool IsIfCase { get { return (this.Tag == 4); } }
		/// <summary>
		/// Each subclass passes its fixed tag to the base constructor, and casts elsewhere in this
		/// class rely on that tag matching the subclass.
		/// </summary>
		public int Tag { get; private set; }
		public int CompareTo(Canon obj) {
			if (this == null) return obj == null ? 0 : -1;
			if (obj == null) return 1;
			// When the tags differ, the result is their difference. For example, Var (1) against
			// IfCase (4) gives -3, so the cases sort in tag order before any fields are compared.
			var c = this.Tag - obj.Tag;
			if (c != 0) return c;
			return App.Automata.CanonTable.CompareCanon(this, obj, null);
		}
		public int CompareTo(object obj) { return this.CompareTo((Canon)obj); }
		/// <summary>
		/// Each case seeds num with its tag and folds in its fields from last to first using
		/// -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). A null string adds 0.
		/// For example, a Var with a null name gives -1640531527 + 0 + 64 + 0 = -1640531463.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp) {
			if (this == null) return 0;
			var num = 0;
			switch (this.Tag) {
				case 1:
					var variable = (Canon.Var)this;
					num = 1;
					return -1640531527 + ((variable.item == null ? 0 : variable.item.GetHashCode()) + (num << 6) + (num >> 2));
				case 2:
					var newR = (Canon.NewR)this;
					num = 2;
					// Nested lists and Canon values hash with the same comparer, so a comparer
					// passed in from outside reaches every level.
					num = -1640531527 + (newR.item4.GetHashCode(comp) + (num << 6) + (num >> 2));
					num = -1640531527 + ((newR.item3 == null ? 0 : newR.item3.GetHashCode()) + (num << 6) + (num >> 2));
					num = -1640531527 + ((newR.item2 == null ? 0 : newR.item2.GetHashCode()) + (num << 6) + (num >> 2));
					return -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, newR.item1) + (num << 6) + (num >> 2));
				case 3:
					var let = (Canon.LetCase)this;
					num = 3;
					num = -1640531527 + (let.item3.GetHashCode(comp) + (num << 6) + (num >> 2));
					num = -1640531527 + (let.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
					return -1640531527 + ((let.item1 == null ? 0 : let.item1.GetHashCode()) + (num << 6) + (num >> 2));
				case 4:
					var cond = (Canon.IfCase)this;
					num = 4;
					num = -1640531527 + (cond.item3.GetHashCode(comp) + (num << 6) + (num >> 2));
					num = -1640531527 + (cond.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
					return -1640531527 + ((cond.item1 == null ? 0 : cond.item1.GetHashCode()) + (num << 6) + (num >> 2));
				// Only NullR reaches this branch, and its hash is 0.
				default:
					return num;
			}
		}
		/// <summary>
		/// The parameterless overload uses F#'s generic equality comparer, so it matches structural
		/// hashing of the fields.
		/// </summary>
		public sealed override int GetHashCode() { return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
		public string Display { get { return this.ToString(); } }
		public override string ToString() { return Canon.ToTerm(this).ToString(); }
		/// <summary>
		/// NewR methods are converted to MethSpec and wrapped in a Cast when a cast name is
		/// present. An IfCase condition name becomes a bound-variable term. NullR maps to
		/// Term.Null.
		/// </summary>
		public static Term ToTerm(Canon c) {
			switch (c.Tag) {
				case 1:
					var variable = (Canon.Var)c;
					return Term.NewBVar(variable.item);
				case 2:
					var newR = (Canon.NewR)c;
					var cast = newR.item1;
					var methods = ListModule.Map<CanMeth, MethSpec>(new App.Automata.CanonTable.MethSpecConverter(), newR.item4);
					var term = Term.NewNew(newR.item2, newR.item3, methods);
					// F# represents None as null, so a null option here means the term is returned
					// without a cast.
					if (cast != null) {
						return Term.NewCast(cast.Value, term);
					}
					return term;
				case 3:
					var let = (Canon.LetCase)c;
					return Term.NewLet(let.item1, CanLet.ToTerm(let.item2), Canon.ToTerm(let.item3));
				case 4:
					var cond = (Canon.IfCase)c;
					return Term.NewCond(Term.NewBVar(cond.item1), Canon.ToTerm(cond.item2), Canon.ToTerm(cond.item3));
				default:
					return Term.Null;
			}
		}
		/// <summary>
		/// A null argument or a non-Canon object fails the as-cast and gives false.
		/// </summary>
		public sealed override bool Equals(object obj) {
			var other = obj as Canon;
			if (other != null) return this.Equals(other);
			return false;
		}
		[Serializable]
		public class Var : Canon {
			/// <summary>
			/// The variable name that ToTerm emits as a bound variable.
			/// </summary>
			internal readonly string item;
			internal Var(string item) 
				: base(1) {
				this.item = item;
			}
			public string Item { get { return this.item; } }
		}
		[Serializable]
		public class NewR : Canon {
			/// <summary>
			/// An optional name that, when present, wraps the built term in a Cast.
			/// </summary>
			internal readonly Microsoft.FSharp.Core.FSharpOption<string> item1;
			internal readonly string item2;
			internal readonly string item3;
			/// <summary>
			/// A method list that ToTerm maps element by element to MethSpec for Term.NewNew.
			/// </summary>
			internal readonly FSharpList<CanMeth> item4;
			internal NewR(Microsoft.FSharp.Core.FSharpOption<string> item1, string item2, string item3, FSharpList<CanMeth> item4) 
				: base(2) {
				this.item1 = item1;
				this.item2 = item2;
				this.item3 = item3;
				this.item4 = item4;
			}
			public Microsoft.FSharp.Core.FSharpOption<string> Item1 { get { return this.item1; } }
			public string Item2 { get { return this.item2; } }
			public string Item3 { get { return this.item3; } }
			public FSharpList<CanMeth> Item4 { get { return this.item4; } }
		}
		[Serializable]
		public class LetCase : Canon {
			/// <summary>
			/// ToTerm passes these three fields to Term.NewLet in this order, converting the bound
			/// value through CanLet.ToTerm.
			/// </summary>
			internal readonly string item1;
			internal readonly CanLet item2;
			internal readonly Canon item3;
			internal LetCase(string item1, CanLet item2, Canon item3) 
				: base(3) {
				this.item1 = item1;
				this.item2 = item2;
				this.item3 = item3;
			}
			public string Item1 { get { return this.item1; } }
			public CanLet Item2 { get { return this.item2; } }
			public Canon Item3 { get { return this.item3; } }
		}
		[Serializable]
		public class IfCase : Canon {
			/// <summary>
			/// A variable name used as the condition, followed by the two branches, converted in
			/// this order.
			/// </summary>
			internal readonly string item1;
			internal readonly Canon item2;
			internal readonly Canon item3;
			internal IfCase(string item1, Canon item2, Canon item3) 
				: base(4) {
				this.item1 = item1;
				this.item2 = item2;
				this.item3 = item3;
			}
			public string Item1 { get { return this.item1; } }
			public Canon Item2 { get { return this.item2; } }
			public Canon Item3 { get { return this.item3; } }
		}
	}
}
