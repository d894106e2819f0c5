/*
 * Splits a typing context into interface definitions and variable typings, and decides whether two
 * terms are equal up to renaming of bound variables. TermsEquivalent walks both terms in step and
 * fails on the first mismatch in constructor, literal or name. Each binder draws a fresh integer
 * from the shared mutable counter idCount and maps the left and right names to that same id. Bound
 * names are then compared by id and free names by string. The helper closures all carry the same
 * counter, so ids stay distinct across the whole comparison.
 */
namespace IMJEquiv {
  using System;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;


  public static class CxtModule {
    
    /// <summary>
    /// Split the list of context items down the middle, by constructor:
    ///   left map: interface definitions (itbl dfn)
    ///   right list: variable typings (name dfn)
    /// </summary>
    public static Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>> separate(FSharpList<CxtItem> c) {
      // FoldBack visits the items from the last to the first, so consing keeps the typings in
      // their original order. For a duplicate interface name the earliest definition wins, because
      // it is added last and Add replaces the key: [IFaceDef("I",t1); IFaceDef("I",t2)] yields
      // I→t1.
      return ListModule.FoldBack<CxtItem,Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>>(new SeparateFolder(),c,new Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>(MapModule.Empty<String,TableDefinition>(),FSharpList<Tuple<String,TypeExpr>>.Empty));
    }

    internal class SeparateFolder : OptimizedClosures.FSharpFunc<CxtItem,Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>,Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>> {
      internal SeparateFolder() {
      }

      /// <summary>
      /// Any item that is not a Typing is cast straight to IFaceDef; a CxtItem of any other case
      /// would raise InvalidCastException here.
      /// </summary>
      public override Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>> Invoke(CxtItem ci,Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>> tupledArg) {
        FSharpMap<String,TableDefinition> tlist = tupledArg.Item1;
        FSharpList<Tuple<String,TypeExpr>> xty = tupledArg.Item2;
        var typing = ci as CxtItem.Typing;
        if (typing != null) {
          string x = typing.item1;
          TypeExpr ty = typing.item2;
          return new Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>(tlist,FSharpList<Tuple<String,TypeExpr>>.Cons(new Tuple<String,TypeExpr>(x,ty),xty));
        } else {
          var ifaceDef = (CxtItem.IFaceDef) ci;
          string i = ifaceDef.item1;
          TableDefinition t = ifaceDef.item2;
          return new Tuple<FSharpMap<String,TableDefinition>,FSharpList<Tuple<String,TypeExpr>>>(tlist.Add(i,t),xty);
        }
      }
    }
  }

  public static class TermModule {
    
    /// <summary>
    /// Equivalence of variables
    /// </summary>
    /// <param name="uenv">variable ids tied to the 'left' value</param>
    /// <param name="venv">variable ids tied to the 'right' value</param>
    /// <param name="x">one string (a variable)</param>
    /// <param name="y">another string, to be compared with x'</param>
    internal static bool VarNamesMatch(FSharpMap<String,int> uenv,FSharpMap<String,int> venv,string x,string y) {
      // A variable bound on only one side never matches, so a bound name cannot equal a free one.
      // With uenv {x→3} and venv {y→3}, x and y match. With venv empty, y is free and the result
      // is false. When neither name is bound, the strings are compared.
      FSharpOption<int> xid = MapModule.TryFind<string,int>(x,uenv);
      FSharpOption<int> yid = MapModule.TryFind<string,int>(y,venv);
      if ((xid != null) && (yid != null)) {
        return xid.Value == yid.Value;
      } else {
        if (xid != null) {
          return false;
        } else {
          if (yid != null) {
            return false;
          } else {
            return string.Equals(x,y);
          }
        }
      }
    }
    
    /// <summary>
    /// Equivalence of (imperative and applicative) language:
    /// structural comparison of two terms, where variables bound
    /// at corresponding places are tied to a shared fresh id.
    /// </summary>
    /// <param name="u">left term</param>
    /// <param name="v">right term</param>
    /// <return>true if the terms are structurally equivalent</return>
    internal static bool TermsEquivalent(FSharpRef<int> idCount,FSharpMap<string,int> uenv,FSharpMap<string,int> venv,Term u,Term v) {
      // Curried wrapper around this method, sharing idCount; only the Call and LetClosure cases
      // use it, to compare lists of subterms with ForAll2.
      FSharpFunc<FSharpMap<string,int>,FSharpFunc<FSharpMap<string,int>,FSharpFunc<Term,FSharpFunc<Term,bool>>>> termsEquivalent = new TermEquivalenceFunc(idCount);
      // Each case's last subterm is handled by reassigning u, v (and the environments) and
      // looping, so long right-nested chains such as Seq do not deepen the stack; only the earlier
      // subterms recurse.
      while (true) {
        switch (u.Tag) {
          case Term.Tags.BVar: {
            if (v.Tag != Term.Tags.BVar) {
              return false;
            }
            return VarNamesMatch(uenv,venv,((Term.BVar) u).item,((Term.BVar) v).item);
          }
          case Term.Tags.Num: {
            if (v.Tag != Term.Tags.Num) {
              return false;
            }
            return ((Term.Num) u).item == ((Term.Num) v).item;
          }
          case Term.Tags.TUnit:
            return v.Tag == Term.Tags.TUnit;
          case Term.Tags.Plus: {
            if (v.Tag != Term.Tags.Plus) {
              return false;
            }
            var left = (Term.Plus) u;
            var right = (Term.Plus) v;
            // The left operand recurses and the right operand continues in the loop.
            if (!TermsEquivalent(idCount,uenv,venv,left.item1,right.item1)) {
              return false;
            }
            u = left.item2;
            v = right.item2;
            continue;
          }
          case Term.Tags.Equality: {
            if (v.Tag != Term.Tags.Equality) {
              return false;
            }
            var left = (Term.Equality) u;
            var right = (Term.Equality) v;
            if (!TermsEquivalent(idCount,uenv,venv,left.item1,right.item1)) {
              return false;
            }
            u = left.item2;
            v = right.item2;
            continue;
          }
          case Term.Tags.VariableEquality: {
            if (v.Tag != Term.Tags.VariableEquality) {
              return false;
            }
            var left = (Term.VariableEquality) u;
            var right = (Term.VariableEquality) v;
            // Both operands are variable names, resolved through the environments rather than
            // compared as terms.
            return VarNamesMatch(uenv,venv,left.item1,right.item1) && VarNamesMatch(uenv,venv,left.item2,right.item2);
          }
          case Term.Tags.Seq: {
            if (v.Tag != Term.Tags.Seq) {
              return false;
            }
            var left = (Term.Seq) u;
            var right = (Term.Seq) v;
            if (!TermsEquivalent(idCount,uenv,venv,left.item1,right.item1)) {
              return false;
            }
            u = left.item2;
            v = right.item2;
            continue;
          }
          case Term.Tags.Cond: {
            if (v.Tag != Term.Tags.Cond) {
              return false;
            }
            var left = (Term.Cond) u;
            var right = (Term.Cond) v;
            // The first two parts are checked recursively; the third is compared by the next pass
            // of the loop.
            if (!(TermsEquivalent(idCount,uenv,venv,left.item1,right.item1) && TermsEquivalent(idCount,uenv,venv,left.item2,right.item2))) {
              return false;
            }
            u = left.item3;
            v = right.item3;
            continue;
          }
          case Term.Tags.Assn: {
            if (v.Tag != Term.Tags.Assn) {
              return false;
            }
            var left = (Term.Assn) u;
            var right = (Term.Assn) v;
            // item2 is compared as a plain string, not through the environments, so renaming it is
            // not tolerated even where the name is bound.
            if (!(string.Equals(left.item2,right.item2) && TermsEquivalent(idCount,uenv,venv,left.item1,right.item1))) {
              return false;
            }
            u = left.item3;
            v = right.item3;
            continue;
          }
          case Term.Tags.FieldAccess: {
            if (v.Tag != Term.Tags.FieldAccess) {
              return false;
            }
            var left = (Term.FieldAccess) u;
            var right = (Term.FieldAccess) v;
            // The field name must match literally before the accessed term is compared.
            if (!string.Equals(left.item2,right.item2)) {
              return false;
            }
            u = left.item1;
            v = right.item1;
            continue;
          }
          case Term.Tags.NamedField: {
            if (v.Tag != Term.Tags.NamedField) {
              return false;
            }
            var left = (Term.NamedField) u;
            var right = (Term.NamedField) v;
            if (!string.Equals(left.item2,right.item2)) {
              return false;
            }
            // item1 is looked up as a variable, so a bound left name matches the right name bound
            // at the same place.
            return VarNamesMatch(uenv,venv,left.item1,right.item1);
          }
          case Term.Tags.Call: {
            if (v.Tag != Term.Tags.Call) {
              return false;
            }
            var left = (Term.Call) u;
            var right = (Term.Call) v;
            if (!string.Equals(left.item2,right.item2)) {
              return false;
            }
            // The term item1 is put in front of the argument list item3, so both are compared in
            // one pass. ForAll2 raises ArgumentException when the two argument lists differ in
            // length.
            return ListModule.ForAll2<Term,Term>(FSharpFunc<FSharpMap<string,int>,FSharpMap<string,int>>.InvokeFast(termsEquivalent,uenv,venv),FSharpList<Term>.Cons(left.item1,left.item3),FSharpList<Term>.Cons(right.item1,right.item3));
          }
          case Term.Tags.Cast: {
            if (v.Tag != Term.Tags.Cast) {
              return false;
            }
            var left = (Term.Cast) u;
            var right = (Term.Cast) v;
            if (!string.Equals(left.item1,right.item1)) {
              return false;
            }
            u = left.item2;
            v = right.item2;
            continue;
          }
          case Term.Tags.LetBinding: {
            if (v.Tag != Term.Tags.LetBinding) {
              return false;
            }
            var left = (Term.LetBinding) u;
            var right = (Term.LetBinding) v;
            // The new id extends the environments only for the body item3. The bound expression
            // item2 is compared under the outer environments, so the name is not visible in its
            // own definition. For example, let x = x in x against let y = x in y: the inner x is
            // free and matches by string.
            idCount.contents = idCount.contents + 1;
            int id = idCount.contents;
            FSharpMap<string,int> uenv2 = uenv.Add(left.item1,id);
            FSharpMap<string,int> venv2 = venv.Add(right.item1,id);
            if (!TermsEquivalent(idCount,uenv,venv,left.item2,right.item2)) {
              return false;
            }
            uenv = uenv2;
            venv = venv2;
            u = left.item3;
            v = right.item3;
            continue;
          }
          case Term.Tags.LetCast: {
            if (v.Tag != Term.Tags.LetCast) {
              return false;
            }
            var left = (Term.LetCast) u;
            var right = (Term.LetCast) v;
            idCount.contents = idCount.contents + 1;
            int id = idCount.contents;
            FSharpMap<string,int> uenv2 = uenv.Add(left.item1,id);
            FSharpMap<string,int> venv2 = venv.Add(right.item1,id);
            // item3 is resolved in the outer environments, before the new name takes effect; the
            // body item4 then uses the extended ones.
            if (!(string.Equals(left.item2,right.item2) && VarNamesMatch(uenv,venv,left.item3,right.item3))) {
              return false;
            }
            uenv = uenv2;
            venv = venv2;
            u = left.item4;
            v = right.item4;
            continue;
          }
          case Term.Tags.LetClosure: {
            if (v.Tag != Term.Tags.LetClosure) {
              return false;
            }
            var left = (Term.LetClosure) u;
            var right = (Term.LetClosure) v;
            // item2 is checked under the outer environments, while item5 and item4 are compared
            // under the extended ones, so the name item1 is in scope inside them.
            idCount.contents = idCount.contents + 1;
            int id = idCount.contents;
            FSharpMap<string,int> uenv2 = uenv.Add(left.item1,id);
            FSharpMap<string,int> venv2 = venv.Add(right.item1,id);
            if (!(string.Equals(left.item3,right.item3) && VarNamesMatch(uenv,venv,left.item2,right.item2))) {
              return false;
            }
            return ListModule.ForAll2<Term,Term>(FSharpFunc<FSharpMap<string,int>,FSharpMap<string,int>>.InvokeFast(termsEquivalent,uenv2,venv2),FSharpList<Term>.Cons(left.item5,left.item4),FSharpList<Term>.Cons(right.item5,right.item4));
          }
          case Term.Tags.While: {
            if (v.Tag != Term.Tags.While) {
              return false;
            }
            var left = (Term.While) u;
            var right = (Term.While) v;
            if (!TermsEquivalent(idCount,uenv,venv,left.item1,right.item1)) {
              return false;
            }
            u = left.item2;
            v = right.item2;
            continue;
          }
          case Term.Tags.New: {
            if (v.Tag != Term.Tags.New) {
              return false;
            }
            var left = (Term.New) u;
            var right = (Term.New) v;
            // The name item1 is bound before the method specs are compared, so every method body
            // sees it under the same id. The counter advances even when the class names then fail
            // to match.
            idCount.contents = idCount.contents + 1;
            int id = idCount.contents;
            FSharpMap<string,int> uenv2 = uenv.Add(left.item1,id);
            FSharpMap<string,int> venv2 = venv.Add(right.item1,id);
            if (!string.Equals(left.item2,right.item2)) {
              return false;
            }
            // Methods are paired by position, so the same methods in a different order do not
            // match. ForAll2 raises ArgumentException on differing counts.
            return ListModule.ForAll2<MethSpec,MethSpec>(MakeMethodSpecMatcher(idCount,uenv2,venv2),left.item3,right.item3);
          }
          case Term.Tags.Skip:
            return v.Tag == Term.Tags.Skip;
          default:
            // Constructors without a case here never compare equal, even to themselves.
            return false;
        }
      }
    }

    /// <summary>
    /// Fixes the counter and the environments in which a pair of method specs is compared.
    /// </summary>
    internal static FSharpFunc<MethSpec,FSharpFunc<MethSpec,bool>> MakeMethodSpecMatcher(FSharpRef<int> idCount,FSharpMap<string,int> uenv,FSharpMap<string,int> venv) {
      return new MethodSpecMatcher(idCount,uenv,venv);
    }

    /// <summary>
    /// Lets InvokeFast apply uenv and venv first and hand ForAll2 a two-term predicate.
    /// </summary>
    internal class TermEquivalenceFunc : OptimizedClosures.FSharpFunc<FSharpMap<string,int>,FSharpMap<string,int>,Term,Term,bool> {
      public FSharpRef<int> idCount;

      internal TermEquivalenceFunc(FSharpRef<int> idCount) {
        this.idCount = idCount;
      }

      public override bool Invoke(FSharpMap<string,int> uenv,FSharpMap<string,int> venv,Term u,Term v) {
        return TermsEquivalent(idCount,uenv,venv,u,v);
      }
    }

    /// <summary>
    /// Fold step that gives one pair of parameter names a fresh shared id and extends both maps
    /// with it.
    /// </summary>
    internal class FreshBinder : OptimizedClosures.FSharpFunc<string,string,Tuple<FSharpMap<string,int>,FSharpMap<string,int>>> {
      public FSharpRef<int> idCount;
      public FSharpMap<string,int> LeftMap;
      public FSharpMap<string,int> RightMap;

      internal FreshBinder(FSharpRef<int> idCount,FSharpMap<string,int> leftMap,FSharpMap<string,int> rightMap) {
        this.idCount = idCount;
        this.LeftMap = leftMap;
        this.RightMap = rightMap;
      }

      public override Tuple<FSharpMap<string,int>,FSharpMap<string,int>> Invoke(string x,string y) {
        idCount.contents = idCount.contents + 1;
        int id = idCount.contents;
        return new Tuple<FSharpMap<string,int>,FSharpMap<string,int>>(LeftMap.Add(x,id),RightMap.Add(y,id));
      }
    }

    /// <summary>
    /// Fold2 expects a curried folder, so this takes the pair of maps and returns a FreshBinder for
    /// the next two names.
    /// </summary>
    internal class BinderCurry : FSharpFunc<Tuple<FSharpMap<string,int>,FSharpMap<string,int>>,FSharpFunc<string,FSharpFunc<string,Tuple<FSharpMap<string,int>,FSharpMap<string,int>>>>> {
      public FSharpRef<int> idCount;

      internal BinderCurry(FSharpRef<int> idCount) {
        this.idCount = idCount;
      }

      public override FSharpFunc<string,FSharpFunc<string,Tuple<FSharpMap<string,int>,FSharpMap<string,int>>>> Invoke(Tuple<FSharpMap<string,int>,FSharpMap<string,int>> tupledArg) {
        FSharpMap<string,int> leftMap = tupledArg.Item1;
        FSharpMap<string,int> rightMap = tupledArg.Item2;
        return new FreshBinder(idCount,leftMap,rightMap);
      }
    }

    internal class MethodSpecMatcher : OptimizedClosures.FSharpFunc<MethSpec,MethSpec,bool> {
      public FSharpRef<int> idCount;
      public FSharpMap<string,int> uenv;
      public FSharpMap<string,int> venv;

      internal MethodSpecMatcher(FSharpRef<int> idCount,FSharpMap<string,int> uenv,FSharpMap<string,int> venv) {
        this.idCount = idCount;
        this.uenv = uenv;
        this.venv = venv;
      }

      /// <summary>
      /// Method names must be equal. The parameters are then bound pairwise in order: with the
      /// counter at 5, m(a,b) against m(c,d) maps a and c to 6 and b and d to 7. The bodies are
      /// compared under those maps. Fold2 raises ArgumentException when the parameter counts
      /// differ.
      /// </summary>
      public override bool Invoke(MethSpec left,MethSpec right) {
        if (string.Equals(left.name,right.name)) {
          Tuple<FSharpMap<string,int>,FSharpMap<string,int>> envs = ListModule.Fold2<string,string,Tuple<FSharpMap<string,int>,FSharpMap<string,int>>>(new BinderCurry(idCount),new Tuple<FSharpMap<string,int>,FSharpMap<string,int>>(uenv,venv),left.vars,right.vars);
          return TermsEquivalent(idCount,envs.Item1,envs.Item2,left.body,right.body);
        } else {
          return false;
        }
      }
    }
  }
}
