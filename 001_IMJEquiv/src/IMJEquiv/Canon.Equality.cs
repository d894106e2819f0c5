using System.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv{
	public partial class Canon {
		/// <summary>
		/// Same case, then every field equal: names ordinally, the option, method lists and nested
		/// forms through comp.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			var other = obj as Canon;
			if (other == null || this.Tag != other.Tag) return false;
			switch (this.Tag) {
				case 1:
					return string.Equals(((Canon.Var)this).item, ((Canon.Var)other).item);
				case 2:
					var newR = (Canon.NewR)this;
					var newR2 = (Canon.NewR)other;
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, newR.item1, newR2.item1) && string.Equals(newR.item2, newR2.item2) && string.Equals(newR.item3, newR2.item3) && newR.item4.Equals(newR2.item4, comp);
				case 3:
					var let = (Canon.LetCase)this;
					var let2 = (Canon.LetCase)other;
					return string.Equals(let.item1, let2.item1) && let.item2.Equals(let2.item2, comp) && let.item3.Equals(let2.item3, comp);
				case 4:
					var cond = (Canon.IfCase)this;
					var cond2 = (Canon.IfCase)other;
					return string.Equals(cond.item1, cond2.item1) && cond.item2.Equals(cond2.item2, comp) && cond.item3.Equals(cond2.item3, comp);
				default:
					return true;
			}
		}
		public bool Equals(Canon obj) { return this.Equals(obj, LanguagePrimitives.GenericEqualityERComparer); }
		/// <summary>
		/// CompareCanon compares nested values with the generic comparer, so comp is not passed on.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) { return this.CompareTo((Canon)obj); }
	}
}
