using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    using NState = Tuple<string, FSharpMap<string, Val>>;
    using Store = FSharpMap<int, Tuple<string, FSharpMap<string, Val>>>;

    /// <summary>
    /// Stores map a register to the type name of its object and the object's field values.
    /// </summary>
    [CompilationRepresentation(CompilationRepresentationFlags.ModuleSuffix)]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class StoreModule
    {
        public static string tyOfReg(Store s, int r)
        {
            return s[r].Item1;
        }

        /// <summary>
        /// The registers with an entry, and the registers that field values point to.
        /// </summary>
        public static Tuple<FSharpSet<int>, FSharpSet<int>> splitSupp(Store s)
        {
            FSharpSet<int> pointed = SetModule.Empty<int>();
            foreach (KeyValuePair<int, NState> e in s)
                foreach (KeyValuePair<string, Val> f in e.Value.Item2)
                    pointed = pointed + ValModule.Support(f.Value);
            return new Tuple<FSharpSet<int>, FSharpSet<int>>(Map.domain(s), pointed);
        }

        public static FSharpSet<int> supp(Store s)
        {
            Tuple<FSharpSet<int>, FSharpSet<int>> split = splitSupp(s);
            return split.Item1 + split.Item2;
        }

        /// <summary>
        /// Keeps the entries reachable from roots by following register-valued fields.
        /// </summary>
        public static Store trim(Store s, FSharpSet<int> roots)
        {
            FSharpSet<int> reach = roots;
            FSharpSet<int> grown = supp(Map.restrict(s, reach)) + reach;
            while (grown.Count != reach.Count)
            {
                reach = grown;
                grown = supp(Map.restrict(s, reach)) + reach;
            }
            return Map.restrict(s, reach);
        }

        /// <summary>
        /// Renames the registers held in field values through p; the keys are renamed by the
        /// caller.
        /// </summary>
        public static Store postPermute(FSharpMap<int, int> p, Store s)
        {
            return MapModule.Map(FuncConvert.FromFunc<int, NState, NState>((k, e) =>
                new NState(e.Item1, MapModule.Map(FuncConvert.FromFunc<string, Val, Val>((f, v) => ValModule.permute(p, v)), e.Item2))), s);
        }

        /// <summary>
        /// Some bijective renaming of registers, the identity on fixed, that turns s1 into s2
        /// (keys and register-valued fields alike); None when there is none.
        /// </summary>
        public static FSharpOption<FSharpMap<int, int>> alphaEq(FSharpSet<int> fixedRegs, Store s1, Store s2)
        {
            FSharpSet<int> sp1 = supp(s1), sp2 = supp(s2);
            FSharpList<int> free1 = SetModule.ToList(sp1 - fixedRegs);
            FSharpList<int> free2 = SetModule.ToList(sp2 - fixedRegs);
            if (s1.Count != s2.Count || free1.Length != free2.Length)
                return null;
            FSharpMap<int, int> p = MapModule.Empty<int, int>();
            foreach (int f in SetModule.Intersect(sp1, fixedRegs))
                p = p.Add(f, f);
            return MatchRegisters(p, free1, free2, s1, s2);
        }

        internal static FSharpOption<FSharpMap<int, int>> MatchRegisters(FSharpMap<int, int> p, FSharpList<int> rest, FSharpList<int> targets, Store s1, Store s2)
        {
            if (rest.IsEmpty)
            {
                Store renamed = postPermute(p, Map.mapDom(s1, FuncConvert.FromFunc<int, int>(k => p[k])));
                return renamed.Equals(s2) ? FSharpOption<FSharpMap<int, int>>.Some(p) : null;
            }
            foreach (int t in targets)
            {
                FSharpOption<FSharpMap<int, int>> found = MatchRegisters(p.Add(rest.Head, t), rest.Tail, List.remove(t, targets), s1, s2);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Every store with one entry per (register, type name) of entries, whose fields take
        /// every value their types allow: ints 0..maxint, null or a register of refs whose type
        /// fits for interfaces, and the unit value otherwise.
        /// </summary>
        public static FSharpList<Store> stores(FSharpMap<string, TableDefinition> d, FSharpSet<Tuple<int, string>> refs, FSharpSet<Tuple<int, string>> entries)
        {
            Store empty = MapModule.Empty<int, NState>();
            List<FSharpList<Tuple<int, string, Val>>> slots = new List<FSharpList<Tuple<int, string, Val>>>();
            foreach (Tuple<int, string> entry in entries)
            {
                empty = empty.Add(entry.Item1, new NState(entry.Item2, MapModule.Empty<string, Val>()));
                foreach (Tuple<string, TypeExpr> fld in fieldsOfTy(d, entry.Item2))
                {
                    List<Tuple<int, string, Val>> values = new List<Tuple<int, string, Val>>();
                    foreach (Val v in valuesOfTy(d, refs, fld.Item2))
                        values.Add(new Tuple<int, string, Val>(entry.Item1, fld.Item1, v));
                    slots.Add(ListModule.OfSeq(values));
                }
            }
            List<Store> result = new List<Store>();
            foreach (FSharpList<Tuple<int, string, Val>> choice in List.productL(ListModule.OfSeq(slots)))
            {
                Store st = empty;
                foreach (Tuple<int, string, Val> c in choice)
                    st = st.Add(c.Item1, new NState(st[c.Item1].Item1, st[c.Item1].Item2.Add(c.Item2, c.Item3)));
                result.Add(st);
            }
            return ListModule.OfSeq(result);
        }

        internal static FSharpList<Val> valuesOfTy(FSharpMap<string, TableDefinition> d, FSharpSet<Tuple<int, string>> refs, TypeExpr ty)
        {
            List<Val> values = new List<Val>();
            if (ty is TypeExpr.Iface)
            {
                values.Add(Val.VNul);
                foreach (Tuple<int, string> r in refs)
                    if (isSubTy(d, r.Item2, ((TypeExpr.Iface)ty).item))
                        values.Add(Val.NewVReg(r.Item1));
            }
            else if (ty.IsInt)
            {
                for (int n = 0; n <= ValModule.maxint; n++)
                    values.Add(Val.NewVNum(n));
            }
            else
                values.Add(Val.VStar);
            return ListModule.OfSeq(values);
        }

        /// <summary>
        /// The fields of a type with their types, the extended type's fields included.
        /// </summary>
        internal static FSharpList<Tuple<string, TypeExpr>> fieldsOfTy(FSharpMap<string, TableDefinition> d, string ty)
        {
            List<Tuple<string, TypeExpr>> fields = new List<Tuple<string, TypeExpr>>();
            TableDefinition tbl = d[ty];
            if (tbl is TableDefinition.Extended)
                fields.AddRange(fieldsOfTy(d, ((TableDefinition.Extended)tbl).item1));
            foreach (KeyValuePair<string, IDefinition> m in membersOf(tbl))
                if (m.Value is IDefinition.FieldDefinition)
                    fields.Add(new Tuple<string, TypeExpr>(m.Key, ((IDefinition.FieldDefinition)m.Value).item));
            return ListModule.OfSeq(fields);
        }

        /// <summary>
        /// The methods of a type as (name, parameter types, result type), the extended type's
        /// methods included.
        /// </summary>
        internal static FSharpList<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> methodsOfTy(FSharpMap<string, TableDefinition> d, string ty)
        {
            List<Tuple<string, FSharpList<TypeExpr>, TypeExpr>> mths = new List<Tuple<string, FSharpList<TypeExpr>, TypeExpr>>();
            TableDefinition tbl = d[ty];
            if (tbl is TableDefinition.Extended)
                mths.AddRange(methodsOfTy(d, ((TableDefinition.Extended)tbl).item1));
            foreach (KeyValuePair<string, IDefinition> m in membersOf(tbl))
                if (m.Value is IDefinition.MethodDefinition)
                    mths.Add(new Tuple<string, FSharpList<TypeExpr>, TypeExpr>(m.Key, ((IDefinition.MethodDefinition)m.Value).item1, ((IDefinition.MethodDefinition)m.Value).item2));
            return ListModule.OfSeq(mths);
        }

        internal static FSharpMap<string, IDefinition> membersOf(TableDefinition tbl)
        {
            return tbl is TableDefinition.Extended ? ((TableDefinition.Extended)tbl).item2 : ((TableDefinition.Equation)tbl).item;
        }

        /// <summary>
        /// True when type t is j or extends j.
        /// </summary>
        internal static bool isSubTy(FSharpMap<string, TableDefinition> d, string t, string j)
        {
            while (!string.Equals(t, j))
            {
                FSharpOption<TableDefinition> tbl = d.TryFind(t);
                if (tbl == null || !(tbl.Value is TableDefinition.Extended))
                    return false;
                t = ((TableDefinition.Extended)tbl.Value).item1;
            }
            return true;
        }
    }
}
