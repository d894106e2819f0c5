using System.Collections.Generic;
using System.Linq;

namespace IMJEquiv {

  /// <summary>
  /// Representation of permutations as maps.
  /// </summary>
  public static class PermModule {

    /// <summary>
    /// Compute all permutations from a list of variables to a list of variables, represented as maps.
    /// </summary>
    /// <param name="xs">list of preimages of the permutations</param>
    /// <param name="ys">list of images of the permutations</param>
    /// <returns>list of permutations</returns>
    public static List<Dictionary<int,int>> perms(List<int> xs, List<int> ys) {
      // The empty mapping is the single mapping from no variables, so this returns one empty map
      // rather than none; the result has |ys|^|xs| maps, e.g. two xs and three ys give 9.
      if (xs.Count == 0) { return new List<Dictionary<int,int>> {new Dictionary<int,int>()}; } else {
        var newList = new List<Dictionary<int,int>>();
        // Each map is copied before adding so sibling results share no state; a repeated variable
        // in xs makes Add throw ArgumentException.
        perms(xs.Skip(1).ToList(),ys).ForEach(p => ys.ForEach(y => { var putpair = new Dictionary<int,int>(p); putpair.Add(xs.ElementAt(0),y); newList.Add(putpair);}));
        return newList;
      };    
    }

    /// <summary>
    /// Compute all surjective permutations from a list of variables to a list of variables, represented as maps.
    /// </summary>
    /// <param name="xs">list of preimages of the permutations</param>
    /// <param name="ys">list of images of the permutations</param>
    /// <returns>list of permutations</returns>
    public static List<Dictionary<int,int>> perms_surj(List<int> xs, List<int> ys) {
      if (xs.Count == 0) {
        // With no sources left, only an empty target list counts as covered, so a non-empty ys
        // yields no maps.
        return ys.Count == 0 ? new List<Dictionary<int,int>> {new Dictionary<int,int>()} : new List<Dictionary<int,int>>();
      } else {
        var newList = new List<Dictionary<int,int>>();
        // The first variable takes each y in turn; the rest then cover either all of ys (y is
        // taken again) or ys without y (y is taken only here), so no map comes twice.
        ys.ForEach(y =>
          perms_surj(xs.Skip(1).ToList(),ys).Concat(perms_surj(xs.Skip(1).ToList(),ys.Where(z => z != y).ToList())).ToList().ForEach(p1 => {
              // Copied per result; as in perms, a repeated source variable makes Add throw.
              var putpair = new Dictionary<int,int>(p1); putpair.Add(xs.ElementAt(0),y); newList.Add(putpair);
          }));
        return newList;
      }
    } 
  }
}
