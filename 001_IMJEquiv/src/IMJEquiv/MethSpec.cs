/*
 * Holds a method's name, its parameter names and its body term, and renders them as text. It gives
 * structural equality, hashing and ordering over those three fields. Equals and CompareTo look at
 * name, then parameters, then body, and stop at the first difference. The hash folds the same
 * fields in the reverse order. The plain overloads pass the F# generic comparers to the
 * comparer-taking ones or use each field's own Equals.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace IMJEquiv
{
    /// <summary>
    /// A method specification: its name, parameter names and body term.
    /// </summary>
    [Serializable]
    public sealed class MethSpec : IEquatable<MethSpec>, IStructuralEquatable, IComparable<MethSpec>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The fields are set only by the constructor here. They feed ToString, ordering, hashing
        /// and equality.
        /// </summary>
        internal string name;
        internal FSharpList<string> vars;
        internal Term body;

        public MethSpec(string name, FSharpList<string> vars, Term body)
        {
            this.name = name;
            this.vars = vars;
            this.body = body;
        }

        public string Name
        {
            get { return name; }
        }

        public FSharpList<string> Vars
        {
            get { return vars; }
        }

        public Term Body
        {
            get { return body; }
        }

        public string Show
        {
            get { return ToString(); }
        }

        public override string ToString()
        {
            // Only the body gets a null placeholder. The name and the parameter list are formatted
            // as they are.
            string bodyText = body == null ? "<null>" : body.ToString();
            // The output is the name, a colon, a backslash, the parameter names joined by a space,
            // a dot, then the body. The escaped "\\" in the literal yields a single backslash.
            return string.Format("{0}: \\{1}.{2}", name, List.toStringWithDelims<string>("", " ", "", vars), bodyText);
        }

        public int CompareTo(MethSpec obj)
        {
            // A null argument sorts first. Any other argument goes through the structural overload
            // with the F# generic comparer.
            if (obj == null)
            {
                return 1;
            }
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((MethSpec)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            MethSpec other = (MethSpec)obj;
            if (other == null)
            {
                return 1;
            }

            // Ordinal comparison ignores culture. Because the name is compared first, the
            // parameters and body only break ties between equal names.
            int result = string.CompareOrdinal(name, other.name);
            if (result != 0)
            {
                return result;
            }

            result = vars.CompareTo(other.vars, comp);
            if (result != 0)
            {
                return result;
            }

            // The body decides only when both the names and the parameter lists compare equal.
            return body.CompareTo(other.body, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Seeded with 0, the hash folds in the body, then the parameters, then the name. Each
            // step shifts the running value, so swapping two steps changes the hash.
            int hash = 0;
            hash = -1640531527 + (body.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (vars.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // A null name adds 0. The name's hash ignores comp.
            int nameHash = name != null ? name.GetHashCode() : 0;
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            MethSpec other = obj as MethSpec;
            if (other == null)
            {
                return false;
            }
            // The string check runs first, so a differing name rejects before the list and body
            // comparisons.
            if (!string.Equals(name, other.name))
            {
                return false;
            }
            if (!vars.Equals(other.vars, comp))
            {
                return false;
            }
            return body.Equals(other.body, comp);
        }

        public bool Equals(MethSpec obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!string.Equals(name, obj.name))
            {
                return false;
            }
            // This overload uses each field's own Equals without a comparer. The structural
            // overload above passes comp down instead.
            if (!vars.Equals(obj.vars))
            {
                return false;
            }
            return body.Equals(obj.body);
        }

        public override bool Equals(object obj)
        {
            // A null or a non-MethSpec argument returns false.
            MethSpec other = obj as MethSpec;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
