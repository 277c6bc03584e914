/*
 * Tracks which positive integers are in use as a list of inclusive ranges kept in ascending order,
 * disjoint and non-adjacent. Insert claims a number, or the next one after the last range when
 * none or a taken one is given, and merges neighbours; Remove frees a number, splitting its range
 * if needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{

  class Range
  {
    public int Start;
    public int End;
  }

  class IndexInfo
  {
    List<Range> ranges = new List<Range>();

    public void Clear()
    {
      ranges.Clear();
    }

    /// <summary>
    /// Returns the number actually claimed. Example with [1-3],[7-8]: Insert(2) finds 2 taken,
    /// extends the last range and returns 9; Insert(5) opens a new range [5-5] placed before [7-8].
    /// </summary>
    public int Insert(int n)
    {
      if (ranges.Count == 0)
      {
        Range rr = new Range();
        if (n <= 0) { n = 1; }
        rr.Start = n;
        rr.End = n;
        ranges.Add(rr);
        return n;
      }
      if (n <= 0)
      {
        Range rr = ranges.Last();
        int result = rr.End + 1;
        rr.End = result;
        return result;
      }
      // search for equal or smaller value
      Range r2 = ranges.FindLast(rr => rr.Start <= n);
      if (r2 != null && ranges.Find(rr => rr.End >= n) == r2)
      {
        Range rr = ranges.Last();
        int result = rr.End + 1;
        rr.End = result;
        return result;
      }
      // Search for a greater value
      Range r3 = ranges.Find(rr => rr.Start > n);
      Range r4 = ranges.FindLast(rr => rr.End < n);
      // n fills the gap between two ranges: [1-3],[5-6] plus 4 becomes [1-6].
      if (r3 != null && r3.Start - 1 == n && r4 != null && r4.End + 1 == n)
      {
        r4.End = r3.End;
        ranges.Remove(r3);
      }
      else if (r3 != null && r3.Start - 1 == n)
      {
        r3.Start--;
      }
      else if (r4 != null && r4.End + 1 == n)
      {
        r4.End++;
      }
      else
      {
        Range rr = new Range();
        rr.Start = n;
        rr.End = n;
        if (r3 == null) { ranges.Add(rr); }
        else
        {
          ranges.Insert(ranges.IndexOf(r3), rr);
        }
      }
      return n;
    }

    /// <summary>
    /// Returns false for zero, negatives or a free number. Example: [1-5] minus 3 leaves
    /// [1-2],[4-5].
    /// </summary>
    public bool Remove(int n)
    {
      if (n <= 0) { return false; }
      Range r = ranges.FindLast(rr => rr.Start <= n);
      if (r == null || ranges.Find(rr => rr.End >= n) != r) return false;
      if (r.Start == r.End)
      {
        ranges.Remove(r);
      }
      else if (r.Start == n)
      {
        r.Start++;
      }
      else if (r.End == n)
      {
        r.End--;
      }
      else
      {
        Range rr = new Range();
        rr.Start = r.Start;
        rr.End = n - 1;
        r.Start = n + 1;
        // The new lower part goes before r so the list stays in ascending order.
        ranges.Insert(ranges.IndexOf(r), rr);
      }
      return true;
    }
  }
}
