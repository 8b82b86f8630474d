using System;
using System.Collections.Generic;

namespace MeldaBex.Utilities.Comparers
{
  /// <summary>
  /// Natural order of the items' texts: runs of digits compare as numbers, so "Level 2" comes
  /// before "Level 10"; the rest compares character by character.
  /// </summary>
  public class AlphanumComparatorFast<T> : IComparer<T>
  {
    private readonly bool ignoreCase;

    public AlphanumComparatorFast(bool ignoreCase)
    {
      this.ignoreCase = ignoreCase;
    }

    public int Compare(T x, T y)
    {
      string a = x?.ToString() ?? "";
      string b = y?.ToString() ?? "";
      int i = 0, j = 0;
      while (i < a.Length && j < b.Length)
      {
        if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
        {
          int si = i, sj = j;
          while (i < a.Length && char.IsDigit(a[i])) i++;
          while (j < b.Length && char.IsDigit(b[j])) j++;
          string na = a.Substring(si, i - si).TrimStart('0');
          string nb = b.Substring(sj, j - sj).TrimStart('0');
          int result = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
          if (result != 0) return result;
        }
        else
        {
          int result = string.Compare(a[i].ToString(), b[j].ToString(), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
          if (result != 0) return result;
          i++;
          j++;
        }
      }
      return (a.Length - i).CompareTo(b.Length - j);
    }
  }
}
