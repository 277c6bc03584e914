/*
 * Supplies random numbers through one Random per thread, each seeded from a shared Random under a
 * lock, so threads never share an unsynchronised instance. Each thread's generator is created on
 * its first call. NextNormal uses the polar method, which yields two normal values per accepted
 * pair and caches the second one per thread.
 */
using System;

namespace DalvaNex
{
  public static class RandomGen
  {
    private static Random _global = new Random();
    [ThreadStatic]
    private static Random _local;

    public static int Next()
    {
      Random inst = _local;
      if (inst == null)
      {
        int seed;
        lock (_global) seed = _global.Next();
        _local = inst = new Random(seed);
      }
      return inst.Next();
    }

    public static double NextDouble()
    {
      Random inst = _local;
      if (inst == null)
      {
        int seed;
        lock (_global) seed = _global.Next();
        _local = inst = new Random(seed);
      }
      return inst.NextDouble();
    }

    [ThreadStatic]
    static double rn2 = 0;

    // Polar coordinates.
    public static double NextNormal()
    {
      double x1, x2, w, rn1;

      // Zero marks "nothing cached", so a cached value that happens to be exactly zero is
      // regenerated instead of returned.
      if (rn2 == 0)
      {
        do
        {
          x1 = 2 * NextDouble() - 1;
          x2 = 2 * NextDouble() - 1;
          w = x1 * x1 + x2 * x2;
        } while (w >= 1);
        w = Math.Sqrt((-2 * Math.Log(w)) / w);
        rn1 = x1 * w;
        rn2 = x2 * w;
      }
      else
      {
        rn1 = rn2;
        rn2 = 0;
      }

      return rn1;
    }
  }
}
