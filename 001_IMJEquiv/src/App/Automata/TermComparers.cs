/*
 * Orders values of two discriminated unions, Term and CxtItem, and defines small F# function
 * objects over strings and Terms. Each comparer takes two values of the same union case and
 * compares their fields left to right, returning the first non-zero result. String fields are
 * compared ordinally, and nested values use CompareTo with either F# GenericComparer or a comparer
 * supplied by the caller. CompareTerms picks the case from the Tag of its first argument and hands
 * case 18 to CompareLetClauses. The nested FSharpFunc subclasses either return their string
 * argument unchanged or take a curried function one argument at a time, putting a new wrapper
 * around each partial result.
 */
namespace App.Automata
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using IMJEquiv;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  
  /// <summary>
  /// Every comparison here returns the sign of the first field pair that differs, or the result for
  /// the last field when all earlier fields are equal.
  /// </summary>
  internal static class TermComparers
  {
    /// <summary>
    /// Orders two LetClosure terms by item1, item2 and item3 as ordinal strings, then by item4 and
    /// item5 as nested values. Both arguments are cast to LetClosure, so a term of any other case
    /// throws InvalidCastException. CompareTerms sends tag 18 here.
    /// </summary>
    internal static int CompareLetClauses(IMJEquiv.Term _this, IMJEquiv.Term obj, Unit unitVar)
    {
      Term.LetClosure letCl = (Term.LetClosure)_this;
      Term.LetClosure letCl2 = (Term.LetClosure)obj;
      // An ordinal comparison works on UTF-16 code units and ignores culture. For example, "B"
      // sorts before "a" because 66 < 97. The result can be any negative or positive int, not only
      // -1 or 1, so callers should test only its sign.
      int num = string.CompareOrdinal(letCl.item1, letCl2.item1);
      int result;
      if (num < 0)
      {
        result = num;
      }
      else
      {
        // The earlier test failed, so num is at least 0 here, and passing this test means num is
        // exactly 0. Only a tie moves on to the next field; a positive num goes to the else branch
        // and is returned.
        if (num <= 0)
        {
          int num2 = string.CompareOrdinal(letCl.item2, letCl2.item2);
          if (num2 < 0)
          {
            result = num2;
          }
          else
          {
            if (num2 <= 0)
            {
              int num3 = string.CompareOrdinal(letCl.item3, letCl2.item3);
              if (num3 < 0)
              {
                result = num3;
              }
              else
              {
                if (num3 <= 0)
                {
                  // The F# GenericComparer is passed to CompareTo so that item4 and item5 are
                  // compared structurally, all the way down through their own fields.
                  IComparer genericComparer = LanguagePrimitives.GenericComparer;
                  int num4 = letCl.item4.CompareTo(letCl2.item4, genericComparer);
                  if (num4 < 0)
                  {
                    result = num4;
                  }
                  else
                  {
                    if (num4 <= 0)
                    {
                      genericComparer = LanguagePrimitives.GenericComparer;
                      // item5 is the last key, so its result is returned as it stands; zero here
                      // means the two clauses are equal in every field.
                      result = letCl.item5.CompareTo(letCl2.item5, genericComparer);
                    }
                    else
                    {
                      result = num4;
                    }
                  }
                }
                else
                {
                  result = num3;
                }
              }
            }
            else
            {
              result = num2;
            }
          }
        }
        else
        {
          result = num;
        }
      }
      return result;
    }

    /// <summary>
    /// Uses the Tag of _this to choose the case and casts obj to that same case, so both terms must
    /// share a tag or the cast throws. Tags with no case here, such as 2 and 3, or any tag above
    /// 20, skip the switch and give 0.
    /// </summary>
    internal static int CompareTerms(IMJEquiv.Term _this, IMJEquiv.Term obj, Unit unitVar)
    {
      switch (_this.Tag)
      {
      case 0:
      {
        Term.BVar bVar = (Term.BVar)_this;
        Term.BVar bVar2 = (Term.BVar)obj;
        // A BVar has a single string field, so one ordinal comparison decides the order.
        return string.CompareOrdinal(bVar.item, bVar2.item);
      }
      case 1:
      {
        Term.Num num = (Term.Num)_this;
        Term.Num num2 = (Term.Num)obj;
        int result;
        // Num gives an explicit -1, 0 or 1. For example, comparing 3 with 7 gives -1, 7 with 3
        // gives 1 at the conditional below, and 5 with 5 gives 0.
        if (num.item < num2.item)
        {
          result = -1;
        }
        else
        {
          result = (num.item > num2.item) ? 1 : 0;
        }
        return result;
      }
      // Plus compares its left operand first; the right operand only breaks ties.
      case 4:
      {
        Term.Plus plus = (Term.Plus)_this;
        Term.Plus plus2 = (Term.Plus)obj;
        // A fresh reference to GenericComparer is taken before each nested CompareTo, so every
        // sub-term is compared structurally.
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num3 = plus.item1.CompareTo(plus2.item1, genericComparer);
        int result;
        if (num3 < 0)
        {
          result = num3;
        }
        else
        {
          if (num3 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = plus.item2.CompareTo(plus2.item2, genericComparer);
          }
          else
          {
            result = num3;
          }
        }
        return result;
      }
      // Minus uses the same two-field order as Plus: item1 first, and item2 only when item1 is
      // equal.
      case 5:
      {
        Term.Minus minus = (Term.Minus)_this;
        Term.Minus minus2 = (Term.Minus)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num4 = minus.item1.CompareTo(minus2.item1, genericComparer);
        int result;
        if (num4 < 0)
        {
          result = num4;
        }
        else
        {
          if (num4 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = minus.item2.CompareTo(minus2.item2, genericComparer);
          }
          else
          {
            result = num4;
          }
        }
        return result;
      }
      // GreaterThan orders by its first operand, then its second.
      case 6:
      {
        Term.GreaterThan gre = (Term.GreaterThan)_this;
        Term.GreaterThan gre2 = (Term.GreaterThan)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num5 = gre.item1.CompareTo(gre2.item1, genericComparer);
        int result;
        if (num5 < 0)
        {
          result = num5;
        }
        else
        {
          if (num5 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = gre.item2.CompareTo(gre2.item2, genericComparer);
          }
          else
          {
            result = num5;
          }
        }
        return result;
      }
      // Equality follows the same two-field pattern, with both operands compared structurally.
      case 7:
      {
        Term.Equality eq = (Term.Equality)_this;
        Term.Equality eq2 = (Term.Equality)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num6 = eq.item1.CompareTo(eq2.item1, genericComparer);
        int result;
        if (num6 < 0)
        {
          result = num6;
        }
        else
        {
          if (num6 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = eq.item2.CompareTo(eq2.item2, genericComparer);
          }
          else
          {
            result = num6;
          }
        }
        return result;
      }
      // VariableEquality holds two strings, so both keys are compared ordinally and no comparer is
      // needed.
      case 8:
      {
        Term.VariableEquality vEq = (Term.VariableEquality)_this;
        Term.VariableEquality vEq2 = (Term.VariableEquality)obj;
        int num7 = string.CompareOrdinal(vEq.item1, vEq2.item1);
        int result;
        if (num7 < 0)
        {
          result = num7;
        }
        else
        {
          if (num7 <= 0)
          {
            result = string.CompareOrdinal(vEq.item2, vEq2.item2);
          }
          else
          {
            result = num7;
          }
        }
        return result;
      }
      // Seq orders by its first term, then its second term.
      case 9:
      {
        Term.Seq seq = (Term.Seq)_this;
        Term.Seq seq2 = (Term.Seq)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num8 = seq.item1.CompareTo(seq2.item1, genericComparer);
        int result;
        if (num8 < 0)
        {
          result = num8;
        }
        else
        {
          if (num8 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = seq.item2.CompareTo(seq2.item2, genericComparer);
          }
          else
          {
            result = num8;
          }
        }
        return result;
      }
      // Cond compares three nested fields in order. item3 is only reached when item1 and item2
      // both give 0.
      case 10:
      {
        Term.Cond cond = (Term.Cond)_this;
        Term.Cond cond2 = (Term.Cond)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num9 = cond.item1.CompareTo(cond2.item1, genericComparer);
        int result;
        if (num9 < 0)
        {
          result = num9;
        }
        else
        {
          if (num9 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            int num10 = cond.item2.CompareTo(cond2.item2, genericComparer);
            if (num10 < 0)
            {
              result = num10;
            }
            else
            {
              if (num10 <= 0)
              {
                genericComparer = LanguagePrimitives.GenericComparer;
                result = cond.item3.CompareTo(cond2.item3, genericComparer);
              }
              else
              {
                result = num10;
              }
            }
          }
          else
          {
            result = num9;
          }
        }
        return result;
      }
      // Assn mixes key types: a nested item1, then item2 as an ordinal string, then a nested
      // item3.
      case 11:
      {
        Term.Assn assn = (Term.Assn)_this;
        Term.Assn assn2 = (Term.Assn)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num11 = assn.item1.CompareTo(assn2.item1, genericComparer);
        int result;
        if (num11 < 0)
        {
          result = num11;
        }
        else
        {
          if (num11 <= 0)
          {
            int num12 = string.CompareOrdinal(assn.item2, assn2.item2);
            if (num12 < 0)
            {
              result = num12;
            }
            else
            {
              if (num12 <= 0)
              {
                genericComparer = LanguagePrimitives.GenericComparer;
                result = assn.item3.CompareTo(assn2.item3, genericComparer);
              }
              else
              {
                result = num12;
              }
            }
          }
          else
          {
            result = num11;
          }
        }
        return result;
      }
      // FieldAccess compares its nested item1 structurally and breaks ties on item2 as an ordinal
      // string.
      case 12:
      {
        Term.FieldAccess fld = (Term.FieldAccess)_this;
        Term.FieldAccess fld2 = (Term.FieldAccess)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num13 = fld.item1.CompareTo(fld2.item1, genericComparer);
        int result;
        if (num13 < 0)
        {
          result = num13;
        }
        else
        {
          if (num13 <= 0)
          {
            result = string.CompareOrdinal(fld.item2, fld2.item2);
          }
          else
          {
            result = num13;
          }
        }
        return result;
      }
      // NamedField compares two strings ordinally, item1 before item2.
      case 13:
      {
        Term.NamedField vFld = (Term.NamedField)_this;
        Term.NamedField vFld2 = (Term.NamedField)obj;
        int num14 = string.CompareOrdinal(vFld.item1, vFld2.item1);
        int result;
        if (num14 < 0)
        {
          result = num14;
        }
        else
        {
          if (num14 <= 0)
          {
            result = string.CompareOrdinal(vFld.item2, vFld2.item2);
          }
          else
          {
            result = num14;
          }
        }
        return result;
      }
      // Call keeps the Assn order: a nested item1, an ordinal string item2, then a nested item3.
      case 14:
      {
        Term.Call call = (Term.Call)_this;
        Term.Call call2 = (Term.Call)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num15 = call.item1.CompareTo(call2.item1, genericComparer);
        int result;
        if (num15 < 0)
        {
          result = num15;
        }
        else
        {
          if (num15 <= 0)
          {
            int num16 = string.CompareOrdinal(call.item2, call2.item2);
            if (num16 < 0)
            {
              result = num16;
            }
            else
            {
              if (num16 <= 0)
              {
                genericComparer = LanguagePrimitives.GenericComparer;
                result = call.item3.CompareTo(call2.item3, genericComparer);
              }
              else
              {
                result = num16;
              }
            }
          }
          else
          {
            result = num15;
          }
        }
        return result;
      }
      // Cast puts its string key first. Two casts to different names are ordered by name alone,
      // whatever their operand.
      case 15:
      {
        Term.Cast cast = (Term.Cast)_this;
        Term.Cast cast2 = (Term.Cast)obj;
        int num17 = string.CompareOrdinal(cast.item1, cast2.item1);
        int result;
        if (num17 < 0)
        {
          result = num17;
        }
        else
        {
          if (num17 <= 0)
          {
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            result = cast.item2.CompareTo(cast2.item2, genericComparer);
          }
          else
          {
            result = num17;
          }
        }
        return result;
      }
      // LetBinding orders by its string item1, then by its nested item2 and item3 in turn.
      case 16:
      {
        Term.LetBinding let = (Term.LetBinding)_this;
        Term.LetBinding let2 = (Term.LetBinding)obj;
        int num18 = string.CompareOrdinal(let.item1, let2.item1);
        int result;
        if (num18 < 0)
        {
          result = num18;
        }
        else
        {
          if (num18 <= 0)
          {
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int num19 = let.item2.CompareTo(let2.item2, genericComparer);
            if (num19 < 0)
            {
              result = num19;
            }
            else
            {
              if (num19 <= 0)
              {
                genericComparer = LanguagePrimitives.GenericComparer;
                result = let.item3.CompareTo(let2.item3, genericComparer);
              }
              else
              {
                result = num19;
              }
            }
          }
          else
          {
            result = num18;
          }
        }
        return result;
      }
      // LetCast compares three strings ordinally before its single nested field item4.
      case 17:
      {
        Term.LetCast letCast = (Term.LetCast)_this;
        Term.LetCast letCast2 = (Term.LetCast)obj;
        int num20 = string.CompareOrdinal(letCast.item1, letCast2.item1);
        int result;
        if (num20 < 0)
        {
          result = num20;
        }
        else
        {
          if (num20 <= 0)
          {
            int num21 = string.CompareOrdinal(letCast.item2, letCast2.item2);
            if (num21 < 0)
            {
              result = num21;
            }
            else
            {
              if (num21 <= 0)
              {
                int num22 = string.CompareOrdinal(letCast.item3, letCast2.item3);
                if (num22 < 0)
                {
                  result = num22;
                }
                else
                {
                  if (num22 <= 0)
                  {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    result = letCast.item4.CompareTo(letCast2.item4, genericComparer);
                  }
                  else
                  {
                    result = num22;
                  }
                }
              }
              else
              {
                result = num21;
              }
            }
          }
          else
          {
            result = num20;
          }
        }
        return result;
      }
      // Tag 18 is delegated to the separate five-field comparer, which casts both terms to
      // LetClosure; null is passed for its Unit argument.
      case 18:
        return CompareLetClauses(_this, obj, null);
      case 19:
      {
        Term.While @while = (Term.While)_this;
        Term.While while2 = (Term.While)obj;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        int num23 = @while.item1.CompareTo(while2.item1, genericComparer);
        int result;
        if (num23 < 0)
        {
          result = num23;
        }
        else
        {
          if (num23 <= 0)
          {
            genericComparer = LanguagePrimitives.GenericComparer;
            result = @while.item2.CompareTo(while2.item2, genericComparer);
          }
          else
          {
            result = num23;
          }
        }
        return result;
      }
      // New compares two ordinal string keys and then its nested item3.
      case 20:
      {
        Term.New @new = (Term.New)_this;
        Term.New new2 = (Term.New)obj;
        int num24 = string.CompareOrdinal(@new.item1, new2.item1);
        int result;
        if (num24 < 0)
        {
          result = num24;
        }
        else
        {
          if (num24 <= 0)
          {
            int num25 = string.CompareOrdinal(@new.item2, new2.item2);
            if (num25 < 0)
            {
              result = num25;
            }
            else
            {
              if (num25 <= 0)
              {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                result = @new.item3.CompareTo(new2.item3, genericComparer);
              }
              else
              {
                result = num25;
              }
            }
          }
          else
          {
            result = num24;
          }
        }
        return result;
      }
      }
      // Reached only for tags that the switch does not list; such pairs count as equal.
      return 0;
    }

    /// <summary>
    /// Orders two context items first by case and then by fields, with Typing items sorting after
    /// non-Typing ones. Nested item2 values use GenericComparer, while item1 strings are compared
    /// ordinally.
    /// </summary>
    internal static int CompareContextItems(CxtItem _this, CxtItem obj, Unit unitVar)
    {
      bool thisIsTyping = _this is CxtItem.Typing;
      bool objIsTyping = obj is CxtItem.Typing;
      int result;
      if (thisIsTyping != objIsTyping)
      {
        // This runs only when exactly one side is Typing. For example, Typing against IFaceDef
        // gives 1 - 0 = 1, and the reverse gives 0 - 1 = -1.
        result = (thisIsTyping ? 1 : 0) - (objIsTyping ? 1 : 0);
      }
      else
      {
        // Neither side is Typing here. The cast of obj takes it to be an IFaceDef as well, and the
        // fields are then compared by name, then by item2.
        if (_this is CxtItem.IFaceDef)
        {
          CxtItem.IFaceDef iFaceDef = (CxtItem.IFaceDef)_this;
          CxtItem.IFaceDef iFaceDef2 = (CxtItem.IFaceDef)obj;
          int num = string.CompareOrdinal(iFaceDef.item1, iFaceDef2.item1);
          if (num < 0)
          {
            result = num;
          }
          else
          {
            if (num <= 0)
            {
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              result = iFaceDef.item2.CompareTo(iFaceDef2.item2, genericComparer);
            }
            else
            {
              result = num;
            }
          }
        }
        else
        {
          // Reached when _this is not an IFaceDef. Both casts expect Typing items, which are
          // ordered by their item1 string and then by item2.
          CxtItem.Typing typing = (CxtItem.Typing)_this;
          CxtItem.Typing typing2 = (CxtItem.Typing)obj;
          int num2 = string.CompareOrdinal(typing.item1, typing2.item1);
          if (num2 < 0)
          {
            result = num2;
          }
          else
          {
            if (num2 <= 0)
            {
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              result = typing.item2.CompareTo(typing2.item2, genericComparer);
            }
            else
            {
              result = num2;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Gives the same order as CompareContextItems, except that nested item2 values are compared
    /// with the caller's comp instead of GenericComparer. String keys stay ordinal whatever comp
    /// is.
    /// </summary>
    internal static int CompareContextItemsWithComparer(IComparer comp, CxtItem _this, CxtItem obj, Unit unitVar)
    {
      bool thisIsTyping = _this is CxtItem.Typing;
      bool objIsTyping = obj is CxtItem.Typing;
      int result;
      if (thisIsTyping != objIsTyping)
      {
        // The Typing case sorts last here too: a Typing _this against a non-Typing obj gives 1.
        result = (thisIsTyping ? 1 : 0) - (objIsTyping ? 1 : 0);
      }
      else
      {
        if (_this is CxtItem.IFaceDef)
        {
          CxtItem.IFaceDef iFaceDef = (CxtItem.IFaceDef)_this;
          CxtItem.IFaceDef iFaceDef2 = (CxtItem.IFaceDef)obj;
          int num = string.CompareOrdinal(iFaceDef.item1, iFaceDef2.item1);
          if (num < 0)
          {
            result = num;
          }
          else
          {
            if (num <= 0)
            {
              // comp is passed on unchanged, so nested comparisons follow whatever rules the
              // caller's comparer applies.
              result = iFaceDef.item2.CompareTo(iFaceDef2.item2, comp);
            }
            else
            {
              result = num;
            }
          }
        }
        else
        {
          CxtItem.Typing typing = (CxtItem.Typing)_this;
          CxtItem.Typing typing2 = (CxtItem.Typing)obj;
          int num2 = string.CompareOrdinal(typing.item1, typing2.item1);
          if (num2 < 0)
          {
            result = num2;
          }
          else
          {
            if (num2 <= 0)
            {
              // The Typing branch also uses comp for item2 and ordinal order for item1.
              result = typing.item2.CompareTo(typing2.item2, comp);
            }
            else
            {
              result = num2;
            }
          }
        }
      }
      return result;
    }
    
      /// <summary>
      /// A function object that returns its string argument unchanged; for example, Invoke("x")
      /// returns the same "x" reference. Serializable lets it travel wherever its containing
      /// function value is serialized.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc1 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc1()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Forwards each Term to the wrapped one-argument function and returns that function's
      /// string. The field is hidden from debugger variable windows and is set once by the
      /// constructor.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder1 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder1(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Takes a curried Term -&gt; Term -&gt; string function one argument at a time. Invoke
      /// applies the first Term and wraps the partial function it gets in TermStringForwarder1,
      /// whose Invoke then supplies the second Term.
      /// </summary>
      [Serializable]
      internal class TermTermCurry1 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry1(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          // For a wrapped f, clo is f applied to the first Term; the string is only produced when
          // the forwarder is invoked with the second Term.
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder1(clo);
        }
      }
      /// <summary>
      /// Another string identity function, with the same behaviour as IdentityStringFunc1.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc2 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc2()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Passes a Term through to the stored function; it is the last stage that TermTermCurry2
      /// builds.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder2 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder2(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Curried wrapper for a function of two Terms. Each first-argument application returns a new
      /// TermStringForwarder2 that holds the partial result.
      /// </summary>
      [Serializable]
      internal class TermTermCurry2 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry2(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder2(clo);
        }
      }
      /// <summary>
      /// Returns its string input as is.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc3 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc3()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// A one-argument Term-to-string forwarder, created by TermTermCurry3.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder3 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder3(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies the first Term of a two-Term function and wraps the remaining step in
      /// TermStringForwarder3. Two calls with different first Terms give independent forwarders.
      /// </summary>
      [Serializable]
      internal class TermTermCurry3 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry3(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder3(clo);
        }
      }
      /// <summary>
      /// A string identity function; Invoke never builds a new string.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc4 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc4()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Forwards its Term argument to WrappedFunc and returns the resulting string.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder4 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder4(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Two-Term curried wrapper whose second stage is TermStringForwarder4.
      /// </summary>
      [Serializable]
      internal class TermTermCurry4 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry4(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder4(clo);
        }
      }
      /// <summary>
      /// Returns the string it is given.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc5 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc5()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Final stage for a string -&gt; string -&gt; string function; Invoke calls the stored
      /// partial function with the second string.
      /// </summary>
      [Serializable]
      internal class StringForwarder1 : FSharpFunc<string, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> WrappedFunc;
        internal StringForwarder1(FSharpFunc<string, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(string arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies the first string of a two-string function and wraps the result in
      /// StringForwarder1. For example, with a wrapped f where f "a" "b" gives "ab", Invoke("a")
      /// followed by Invoke("b") on the result gives "ab".
      /// </summary>
      [Serializable]
      internal class StringStringCurry1 : FSharpFunc<string, FSharpFunc<string, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, string>> WrappedFunc;
        internal StringStringCurry1(FSharpFunc<string, FSharpFunc<string, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, string> Invoke(string arg)
        {
          FSharpFunc<string, string> clo = WrappedFunc.Invoke(arg);
          return new StringForwarder1(clo);
        }
      }
      /// <summary>
      /// A string identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc6 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc6()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Forwards a Term to the partial function stored by TermTermCurry5.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder5 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder5(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Curried wrapper over Term -&gt; Term -&gt; string whose second stage is
      /// TermStringForwarder5.
      /// </summary>
      [Serializable]
      internal class TermTermCurry5 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry5(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder5(clo);
        }
      }
      /// <summary>
      /// Returns its argument unchanged.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc7 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc7()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Innermost stage of the three-Term chain: Invoke supplies the third Term and returns the
      /// string.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder6 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder6(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Middle stage of the three-Term chain. It applies the second Term and wraps the rest in
      /// TermStringForwarder6.
      /// </summary>
      [Serializable]
      internal class TermTermCurry6 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry6(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder6(clo);
        }
      }
      /// <summary>
      /// Outer stage for a function taking three Terms. Invoke applies the first Term and returns
      /// TermTermCurry6, so a full call goes through three Invoke calls and three wrapper objects.
      /// </summary>
      [Serializable]
      internal class TermTermStringCurry1 : FSharpFunc<Term, FSharpFunc<Term, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, FSharpFunc<Term, string>>> WrappedFunc;
        internal TermTermStringCurry1(FSharpFunc<Term, FSharpFunc<Term, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, FSharpFunc<Term, string>> Invoke(Term arg)
        {
          // clo still expects two Terms; TermTermCurry6 hands them over one at a time.
          FSharpFunc<Term, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new TermTermCurry6(clo);
        }
      }
      /// <summary>
      /// String identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc8 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc8()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Last stage of the Term -&gt; string -&gt; Term -&gt; string chain; it supplies the final
      /// Term.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder7 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder7(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Middle stage that takes the string argument and wraps the remaining Term step in
      /// TermStringForwarder7.
      /// </summary>
      [Serializable]
      internal class StringTermStringCurry1 : FSharpFunc<string, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, string>> WrappedFunc;
        internal StringTermStringCurry1(FSharpFunc<string, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(string arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder7(clo);
        }
      }
      /// <summary>
      /// Outer stage for a function of a Term, a string and a Term, in that order. The first Term
      /// is applied here, and the string comes next through StringTermStringCurry1.
      /// </summary>
      [Serializable]
      internal class TermStringTermCurry1 : FSharpFunc<Term, FSharpFunc<string, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<string, FSharpFunc<Term, string>>> WrappedFunc;
        internal TermStringTermCurry1(FSharpFunc<Term, FSharpFunc<string, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<Term, string>> Invoke(Term arg)
        {
          FSharpFunc<string, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new StringTermStringCurry1(clo);
        }
      }
      /// <summary>
      /// Returns the string argument unchanged.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc9 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc9()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Final stage for Term -&gt; string -&gt; string; Invoke passes in the string and returns
      /// the result.
      /// </summary>
      [Serializable]
      internal class StringForwarder2 : FSharpFunc<string, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> WrappedFunc;
        internal StringForwarder2(FSharpFunc<string, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(string arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies a Term to a Term -&gt; string -&gt; string function and wraps the partial string
      /// function in StringForwarder2.
      /// </summary>
      [Serializable]
      internal class TermStringCurry1 : FSharpFunc<Term, FSharpFunc<string, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<string, string>> WrappedFunc;
        internal TermStringCurry1(FSharpFunc<Term, FSharpFunc<string, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, string> Invoke(Term arg)
        {
          FSharpFunc<string, string> clo = WrappedFunc.Invoke(arg);
          return new StringForwarder2(clo);
        }
      }
      /// <summary>
      /// A string identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc10 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc10()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Forwards a string to the partial function kept by StringStringCurry2.
      /// </summary>
      [Serializable]
      internal class StringForwarder3 : FSharpFunc<string, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> WrappedFunc;
        internal StringForwarder3(FSharpFunc<string, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(string arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Two-string curried wrapper whose second stage is StringForwarder3.
      /// </summary>
      [Serializable]
      internal class StringStringCurry2 : FSharpFunc<string, FSharpFunc<string, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, string>> WrappedFunc;
        internal StringStringCurry2(FSharpFunc<string, FSharpFunc<string, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, string> Invoke(string arg)
        {
          FSharpFunc<string, string> clo = WrappedFunc.Invoke(arg);
          return new StringForwarder3(clo);
        }
      }
      /// <summary>
      /// Returns its input string.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc11 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc11()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Innermost stage of the Term -&gt; string -&gt; string -&gt; string chain.
      /// </summary>
      [Serializable]
      internal class StringForwarder4 : FSharpFunc<string, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> WrappedFunc;
        internal StringForwarder4(FSharpFunc<string, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(string arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Middle stage: it applies the first string and wraps the rest in StringForwarder4.
      /// </summary>
      [Serializable]
      internal class StringStringCurry3 : FSharpFunc<string, FSharpFunc<string, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, string>> WrappedFunc;
        internal StringStringCurry3(FSharpFunc<string, FSharpFunc<string, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, string> Invoke(string arg)
        {
          FSharpFunc<string, string> clo = WrappedFunc.Invoke(arg);
          return new StringForwarder4(clo);
        }
      }
      /// <summary>
      /// Outer stage for a function of a Term and two strings. Each Invoke peels off one argument,
      /// so the result string appears only after the third call.
      /// </summary>
      [Serializable]
      internal class TermStringStringCurry2 : FSharpFunc<Term, FSharpFunc<string, FSharpFunc<string, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<string, FSharpFunc<string, string>>> WrappedFunc;
        internal TermStringStringCurry2(FSharpFunc<Term, FSharpFunc<string, FSharpFunc<string, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(Term arg)
        {
          FSharpFunc<string, FSharpFunc<string, string>> clo = WrappedFunc.Invoke(arg);
          return new StringStringCurry3(clo);
        }
      }
      /// <summary>
      /// String identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc12 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc12()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Supplies the final Term for the string -&gt; Term -&gt; string chain.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder8 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder8(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies a string argument and wraps the partial Term function in TermStringForwarder8.
      /// </summary>
      [Serializable]
      internal class StringTermStringCurry2 : FSharpFunc<string, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, string>> WrappedFunc;
        internal StringTermStringCurry2(FSharpFunc<string, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(string arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder8(clo);
        }
      }
      /// <summary>
      /// Returns the given string.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc13 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc13()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Last stage of the string -&gt; Term -&gt; Term -&gt; string chain; it supplies the second
      /// Term.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder9 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder9(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies the first Term and wraps the remaining step in TermStringForwarder9.
      /// </summary>
      [Serializable]
      internal class TermTermCurry7 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry7(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder9(clo);
        }
      }
      /// <summary>
      /// Outer stage that takes a string first and then two Terms through TermTermCurry7 and
      /// TermStringForwarder9.
      /// </summary>
      [Serializable]
      internal class StringTermTermStringCurry1 : FSharpFunc<string, FSharpFunc<Term, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, FSharpFunc<Term, string>>> WrappedFunc;
        internal StringTermTermStringCurry1(FSharpFunc<string, FSharpFunc<Term, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, FSharpFunc<Term, string>> Invoke(string arg)
        {
          // clo still needs both Term arguments before it yields a string.
          FSharpFunc<Term, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new TermTermCurry7(clo);
        }
      }
      /// <summary>
      /// A string identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc14 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc14()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Innermost stage of the three-string-then-Term chain; it supplies the Term.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder10 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder10(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies the third string and wraps the Term step in TermStringForwarder10.
      /// </summary>
      [Serializable]
      internal class StringTermStringCurry3 : FSharpFunc<string, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, string>> WrappedFunc;
        internal StringTermStringCurry3(FSharpFunc<string, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(string arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder10(clo);
        }
      }
      /// <summary>
      /// Applies the second string and returns StringTermStringCurry3 for the remaining string and
      /// Term.
      /// </summary>
      [Serializable]
      internal class StringStringTermStringCurry1 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> WrappedFunc;
        internal StringStringTermStringCurry1(FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<Term, string>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new StringTermStringCurry3(clo);
        }
      }
      /// <summary>
      /// Outer stage for string -&gt; string -&gt; string -&gt; Term -&gt; string. A full
      /// application takes four Invoke calls: three strings, then the Term.
      /// </summary>
      [Serializable]
      internal class StringStringStringTermCurry1 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> WrappedFunc;
        internal StringStringStringTermCurry1(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> clo = WrappedFunc.Invoke(arg);
          return new StringStringTermStringCurry1(clo);
        }
      }
      /// <summary>
      /// Returns its argument as is.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc15 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc15()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Final stage of the four-string-then-Term chain; Invoke passes in the Term.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder11 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder11(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Takes the fourth string and wraps the Term step in TermStringForwarder11.
      /// </summary>
      [Serializable]
      internal class StringTermStringCurry4 : FSharpFunc<string, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, string>> WrappedFunc;
        internal StringTermStringCurry4(FSharpFunc<string, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(string arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder11(clo);
        }
      }
      /// <summary>
      /// Takes the third string and returns StringTermStringCurry4.
      /// </summary>
      [Serializable]
      internal class StringStringTermStringCurry2 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> WrappedFunc;
        internal StringStringTermStringCurry2(FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<Term, string>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new StringTermStringCurry4(clo);
        }
      }
      /// <summary>
      /// Takes the second string and returns StringStringTermStringCurry2.
      /// </summary>
      [Serializable]
      internal class StringStringStringTermCurry2 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> WrappedFunc;
        internal StringStringStringTermCurry2(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> clo = WrappedFunc.Invoke(arg);
          return new StringStringTermStringCurry2(clo);
        }
      }
      /// <summary>
      /// Outer stage for a function of four strings and a Term. Each Invoke consumes one argument,
      /// and the string result appears on the fifth call.
      /// </summary>
      [Serializable]
      internal class StringStringStringStringCurry1 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>> WrappedFunc;
        internal StringStringStringStringCurry1(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> Invoke(string arg)
        {
          // clo still expects three strings and a Term.
          FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>> clo = WrappedFunc.Invoke(arg);
          return new StringStringStringTermCurry2(clo);
        }
      }
      /// <summary>
      /// String identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc16 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc16()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Forwards the second Term to the partial function built by TermTermCurry8.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder12 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder12(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Two-Term curried wrapper ending in TermStringForwarder12.
      /// </summary>
      [Serializable]
      internal class TermTermCurry8 : FSharpFunc<Term, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, FSharpFunc<Term, string>> WrappedFunc;
        internal TermTermCurry8(FSharpFunc<Term, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(Term arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder12(clo);
        }
      }
      /// <summary>
      /// Returns the same string it receives.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc17 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc17()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Innermost stage of the three-string chain; Invoke supplies the third string.
      /// </summary>
      [Serializable]
      internal class StringForwarder5 : FSharpFunc<string, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> WrappedFunc;
        internal StringForwarder5(FSharpFunc<string, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(string arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Applies the second string and wraps the last step in StringForwarder5.
      /// </summary>
      [Serializable]
      internal class StringStringCurry4 : FSharpFunc<string, FSharpFunc<string, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, string>> WrappedFunc;
        internal StringStringCurry4(FSharpFunc<string, FSharpFunc<string, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, string> Invoke(string arg)
        {
          FSharpFunc<string, string> clo = WrappedFunc.Invoke(arg);
          return new StringForwarder5(clo);
        }
      }
      /// <summary>
      /// Outer stage for string -&gt; string -&gt; string -&gt; string. For example, with a wrapped
      /// f where f "a" "b" "c" gives "abc", three chained Invoke calls with "a", "b" and "c" give
      /// "abc".
      /// </summary>
      [Serializable]
      internal class StringStringStringCurry2 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> WrappedFunc;
        internal StringStringStringCurry2(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<string, string>> clo = WrappedFunc.Invoke(arg);
          return new StringStringCurry4(clo);
        }
      }
      /// <summary>
      /// A string identity function.
      /// </summary>
      [Serializable]
      internal class IdentityStringFunc18 : FSharpFunc<string, string>
      {
        internal IdentityStringFunc18()
        {
        }

        public override string Invoke(string x)
        {
          return x;
        }
      }
      /// <summary>
      /// Final stage of the string -&gt; string -&gt; Term -&gt; string chain; it supplies the
      /// Term.
      /// </summary>
      [Serializable]
      internal class TermStringForwarder13 : FSharpFunc<Term, string>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Term, string> WrappedFunc;
        internal TermStringForwarder13(FSharpFunc<Term, string> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override string Invoke(Term arg)
        {
          return WrappedFunc.Invoke(arg);
        }
      }
      /// <summary>
      /// Takes the second string and wraps the Term step in TermStringForwarder13.
      /// </summary>
      [Serializable]
      internal class StringTermStringCurry5 : FSharpFunc<string, FSharpFunc<Term, string>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<Term, string>> WrappedFunc;
        internal StringTermStringCurry5(FSharpFunc<string, FSharpFunc<Term, string>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<Term, string> Invoke(string arg)
        {
          FSharpFunc<Term, string> clo = WrappedFunc.Invoke(arg);
          return new TermStringForwarder13(clo);
        }
      }
      /// <summary>
      /// Outer stage for a function of two strings and a Term. It applies the first string and
      /// returns StringTermStringCurry5 for the rest.
      /// </summary>
      [Serializable]
      internal class StringStringTermStringCurry3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>>
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> WrappedFunc;
        internal StringStringTermStringCurry3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<Term, string>>> wrappedFunc)
        {
          this.WrappedFunc = wrappedFunc;
        }

        public override FSharpFunc<string, FSharpFunc<Term, string>> Invoke(string arg)
        {
          FSharpFunc<string, FSharpFunc<Term, string>> clo = WrappedFunc.Invoke(arg);
          return new StringTermStringCurry5(clo);
        }
      }
  }

}
