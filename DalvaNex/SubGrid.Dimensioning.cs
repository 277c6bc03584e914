/*
 * Sizes the diameters of designable pipelines in a subgrid so that node pressures stay at or above
 * the minimal pressure, and also exposes the subgrid's lists and settings. DesignCalculation
 * drives the design. It backs up the chosen pipes, checks that the largest design size gives a
 * solution, then restarts them small or at their original size and grows diameters with repeated
 * hydraulic recalculations (CapV4) until PressureOk holds, optionally repeating the check with
 * each station closed in turn. InitUSL and IncreaseZ share per-node scratch values (lu, pu, zu)
 * that mark which pipe on each route should grow. The changed pipes stay in _designPipelines until
 * AcceptDimensioning or DeclineDimensioning ends the design, and RequestStopDimensioning sets a
 * flag that is checked between phases.
 */
using System;
using DalvaNex.Properties;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
  public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
  {
    #region public static IEnumerable<List<T>> Perm<T>(List<T> ll, int n)
    /// <summary>
    /// Generate a permutation of 'n' choices from the list of entities given in 'll'
    /// </summary>
    /// <typeparam name="T">Type parameter, can be anything (string, double, Pipelines etc.)</typeparam>
    /// <param name="ll">List to generate a permutation from</param>
    /// <param name="n">number of chosen elements</param>
    /// <returns></returns>
    public static IEnumerable<List<T>> Perm<T>(List<T> ll, int n)
    {
      // An empty source yields no sequence at all, even when n is 0.
      if (ll.Count == 0)
      {
        yield break;
      }

      // Yields every length-n tuple over ll with repetition, ll.Count^n in all, counting like an
      // odometer whose fastest digit is index 0. For ll = {A, B} and n = 2 the order is [A,A],
      // [B,A], [A,B], [B,B]. The same list instance is yielded and then mutated, so a caller that
      // keeps results must copy each one before moving on.
      var rl = Enumerable.Repeat(ll.First(), n).ToList();

      while (true)
      {
        yield return rl;
        // With n 0 the single empty tuple is the only result.
        if (n == 0)
        {
          yield break;
        }

        // Advances the odometer: the first position not holding the last element steps to its
        // successor, and positions already at the last element wrap to the first element and carry
        // to the next position.
        for (var a = 0; a < n; a++)
        {
          if (!rl[a].Equals(ll.Last()))
          {
            // The successor is found through IndexOf, that is, after the first occurrence of the
            // current value in ll.
            rl[a] = ll[ll.IndexOf(rl[a]) + 1];
            break;
          }

          rl[a] = ll.First();
          // A carry out of the highest position means every combination has been produced.
          if (a == (n - 1))
          {
            yield break;
          }
        }
      }
    }
    #endregion

    #region public void RequestStopDimensioning()
    public void RequestStopDimensioning()
    {
      // Only sets the flag; DesignCalculation checks it between its phases, then calls Cleanup and
      // returns Aborted. DesignCalculation clears the flag on entry, so a request made before a
      // run starts has no effect.
      _stopDimensioning = true;
    }
    #endregion
    #region public List<Pipeline> DesignPipelines {get;}
    public List<Pipeline> DesignPipelines
    {
      get
      {
        // Null when no design is pending: DesignCalculation fills it, and AcceptDimensioning,
        // RestoreToOriginal and Cleanup set it to null.
        return _designPipelines;
      }
    }
    #endregion
    #region private bool PressureOk(Pressure pmin, bool useFence)
    /// <summary>
    /// Is the pressure in the subgrid OK?
    /// minimum pressure restriction may use ViewInterface Fence inside or
    /// whole SubGrid
    /// </summary>
    /// <returns>bool</returns>
    private bool PressureOk(Pressure pmin, bool useFence)
    {
      // Fails when any counted node has Restdruk below pmin; a node counts only when its n is not
      // negative and its np is positive. With useFence set but no valid fence, the whole subgrid
      // is checked.
      if (useFence && ViewInterface.FenceValid)
      {
        // Only the nodes that qt.FindAll returns for the fence polygon are checked.
        return !qt.FindAll(ViewInterface.FenceAsPointD()).Any(k => k.Restdruk < pmin && k.n >= 0 && k.np > 0);
      }
      else
      {
        return !qt.Any(k => k.Restdruk < pmin && k.n >= 0 && k.np > 0);
      }
    }
    #endregion

    #region public int RestoreToOriginal()
    public int RestoreToOriginal()
    {
      // Returns the number of pipelines restored, or 0 when no design is pending. Afterwards
      // DesignPipelines is null, so a second call returns 0.
      if (_designPipelines == null)
      {
        return 0;
      }

      foreach (Pipeline pp in _designPipelines)
      {
        // Each pipe's RestoreForDesign is called before the list is dropped.
        pp.RestoreForDesign();
      }

      Int32 n = _designPipelines.Count;

      _designPipelines.Clear();
      _designPipelines = null;

      return n;
    }
    #endregion
    #region public int AcceptDimensioning()
    public int AcceptDimensioning()
    {
      // Keeps the designed diameters: each pipe's AcceptDesign is called, then the list is dropped
      // and its former count returned; 0 when nothing was pending.
      if (_designPipelines == null)
      {
        return 0;
      }

      foreach (Pipeline pp in _designPipelines)
      {
        pp.AcceptDesign();
      }

      Int32 n = _designPipelines.Count;
      _designPipelines.Clear();
      _designPipelines = null;

      return n;
    }
    #endregion
    #region public int DeclineDimensioning()
    public int DeclineDimensioning()
    {
      // Declining is the same as restoring every design pipeline and reports the same count.
      return RestoreToOriginal();
    }
    #endregion

    #region public void BackupBeforeDesign()
    public void BackupBeforeDesign()
    {
      // With _designPipelines null this foreach throws; DesignCalculation calls it right after
      // filling the list and before SetMaxDiameter changes any pipe.
      foreach (Pipeline p in _designPipelines)
      {
        p.BackupForDesign();
      }
    }
    #endregion
    #region private void InitUSL(double Accuracy)
    private void InitUSL(double Accuracy)
    {
      // Clears every node's scratch route data: lu (the chosen pipe), pu (its loss in Pa per m)
      // and zu (the growth factor that IncreaseZ sets later).
      foreach (knp k in qt)
      {
        k.lu = null;
        k.pu = 0;
        k.zu = 0;
      }

      double dpp = 0;
      // Pipes whose |dp2| is below Accuracy percent of the difference between the nominal and
      // minimal Pa2 values are ignored; with Accuracy 1 the cut is 1% of that difference.
      double ucut = 0.01 * Accuracy * (NominalPressure.Pa2 - minimalPressure.Pa2);
      foreach (Pipeline pp in Pipelines)
      {
        if (pp.flow.m3h == 0 || Math.Abs(pp.dp2) < ucut)
        {
          continue;
        }

        // The node recorded is knp1 for positive flow and knp2 otherwise, i.e. the end the flow
        // leaves from (EnlargeDiametersInTree treats knp1 as upstream for positive flow).
        // Following lu from a node therefore walks along the flow.
        var kk = pp.flow.m3h > 0 ? pp.knp1 : pp.knp2;
        // A zero-length pipe gets 1e99, so it wins its node's comparison.
        dpp = pp.length.m == 0 ? 1e99 : pp.PressureLossInUnit(Pressure.ePressureUnit.Pa, Length.eLengthUnit.m);
        // Each node keeps only the pipe with the largest positive loss per metre; pu starts at 0,
        // so a pipe with no loss is never recorded.
        if (dpp > kk.pu)
        {
          kk.pu = dpp;
          kk.lu = pp;
        }
      }
    }
    #endregion
    #region private void IncreaseZ(knp kk, MaterialDiameter md, Pressure pmin, int Optie, bool AllInDesign)
    private void IncreaseZ(knp kk, MaterialDiameter md, Pressure pmin, int Optie, bool AllInDesign)
    {
      // Walks the lu chain from kk to its end. Designable pipes (AllInDesign, or original state
      // Design) that are not yet at md add their length to L; all other pipes add their drop, loss
      // per metre times length, to dp.
      double L = 0;
      double dp = 0;

      knp kindex = kk;
      while (kindex.lu != null)
      {
        if ((AllInDesign || kindex.lu.OriginalState == Pipeline.eState.Design) && kindex.lu.material != md)
        {
          L += kindex.lu.length.m;
        }
        else
        {
          dp += kindex.lu.PressureLossInUnit(Pressure.ePressureUnit.Pa, Length.eLengthUnit.m) * kindex.lu.length.m; // Assume known part will have 'new' diameter
        }

        // Steps to the far end of the pipe in the flow direction; the walk stops at the first node
        // with no recorded pipe.
        kindex = kindex.lu.flow.m3h < 0 ? kindex.lu.knp1 : kindex.lu.knp2;
      }

      if (L == 0)
      {
        return; // could not find design pipe in this route
      }

      // Turns the margin at the chain's last node, less the drop over the fixed pipes, into an
      // allowed loss per metre for the growable length. For example, Restdruk 5000 Pa, pmin 3000
      // Pa, a fixed drop of 1000 Pa and L of 100 m give 10 Pa/m.
      dp = (kindex.Restdruk.Pa - pmin.Pa - dp) / L; // Pressure difference in knp relative to minimum value divided by unknown pipe length
      if (dp <= 0)
      {
        return; // hydraulic solution apparantly not found by FindZ
      }

      kindex = kk;
      double zmax;
      switch (Optie)
      {
        case 0:
        default:
          // Option 0 marks every growable pipe on the chain. zu becomes the fifth root of the
          // pipe's loss per metre over the allowed value, kept as the maximum over all routes
          // through that node. For example, pu 320 Pa/m against 10 Pa/m gives 32^0.2 = 2; callers
          // treat zu above 1 as needing a larger diameter.
          while (kindex.lu != null)
          {
            if (AllInDesign || kindex.lu.OriginalState == Pipeline.eState.Design)
            {
              if (kindex.pu != 0 && kindex.lu.material != md)
              {
                zmax = Math.Pow(kindex.pu / dp, 0.2);
                if (zmax > kindex.zu)
                {
                  kindex.zu = zmax;
                }
              }
            }

            kindex = kindex.lu.flow.m3h < 0 ? kindex.lu.knp1 : kindex.lu.knp2;
          }

          break;
        case 1:
          // Option 1 marks only the growable pipe with the largest loss per metre on the chain, so
          // each pass enlarges one pipe per low-pressure route.
          knp ku = null; //  Find pipe with maximum pressure loss (?)
          double ddp = 0;
          while (kindex.lu != null)
          {
            if (AllInDesign || kindex.lu.OriginalState == Pipeline.eState.Design)
            {
              if (kindex.pu != 0 && kindex.lu.material != md)
              {
                if (kindex.pu > ddp)
                {
                  ddp = kindex.pu;
                  ku = kindex;
                }
              }
            }

            kindex = kindex.lu.flow.m3h < 0 ? kindex.lu.knp1 : kindex.lu.knp2;
          }

          if (ku != null)
          {
            zmax = Math.Pow(ku.pu / dp, 0.2);
            if (zmax > ku.zu)
            {
              ku.zu = zmax;
            }
          }

          break;
      }
    }
    #endregion
    #region public eDesignResult DesignCalculation(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile, ref int Lsteps)
    public eDesignResult DesignCalculation(
      CapacityOptions capaOptions,
      DesignOptions designOptions,
      List<Station> Sinks,
      StreamWriter LogFile,
      ref int Lsteps)
    {
      // Clears any old stop request and the step counter; Lsteps ends as the total of diameter
      // steps taken by all phases.
      _stopDimensioning = false;
      Lsteps = 0;

      List<MaterialDiameter> tube_sizes = GetDesignMaterials();
      // Materials come sorted by diameter, so First is the smallest and Last the largest design
      // size; this return happens before any pipe is touched.
      if (tube_sizes.Count == 0)
      {
        return eDesignResult.NoDesignDiameters;
      }

      if (_stopDimensioning)
      {
        Cleanup();
        return eDesignResult.Aborted;
      }

      if (!designOptions.AllInDesign)
      {
        // Without AllInDesign only pipes in state Design are sized, so at least one such pipe must
        // exist.
        if (!Pipelines.Exists(pp => pp.state == Pipeline.eState.Design))
        {
          return eDesignResult.NoDesignPipes;
        }
      }

      if (_stopDimensioning)
      {
        Cleanup();
        return eDesignResult.Aborted;
      }

      // for standard design of Pipes with state==Design these are the max choices
      MaterialDiameter mdf = tube_sizes.First();
      MaterialDiameter mdl = tube_sizes.Last();
      // Materialised with ToList because SetMaxDiameter switches these pipes to InService; a lazy
      // query run again afterwards would select a different set.
      _designPipelines = GetDesignPipelines(designOptions.AllInDesign).ToList();

      if (designOptions.UseFence)
      {
        var countFenced = _designPipelines.Count();
        // Counts the pipes with both end coordinates inside the fence. When some lie outside, the
        // user is only warned, and _designPipelines still holds every pipe.
        var fenced = _designPipelines.Where(pipe => pipe.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) && pipe.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()));
        var countActuallyInFence = fenced.Count();
        if ((countFenced - countActuallyInFence) != 0)
        {
          MessageBox.Show(Messages.SubgridDesign01, Messages.SubgridDesign02, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }

      BackupBeforeDesign();

      // step 1
      SetMaxDiameter(mdl);
      // Step 1 checks feasibility: if every design pipe at the largest design size still leaves a
      // counted node below minimal pressure, the design stops with NoSolution.
      InitializeCalculatedPin();

      if (!CalculateWithMaxDiameters(capaOptions, designOptions, Sinks, LogFile))
      {
        Cleanup();
        return eDesignResult.NoSolution;
      }

      if (_stopDimensioning)
      {
        Cleanup();
        return eDesignResult.Aborted;
      }

      // Step 2 restarts from the smallest design size or from each pipe's original diameter.
      // EnlargeDiameters may then raise diameters in one pass when MaxFirst is set.
      SetMinDiameter(designOptions.InitSmall, mdf);

      Lsteps += EnlargeDiameters(capaOptions, designOptions, Sinks, tube_sizes, mdl, LogFile);

      if (_stopDimensioning)
      {
        Cleanup();
        return eDesignResult.Aborted;
      }

      // Step 3 grows pipes on failing routes. When a pass changes nothing, the tree search and
      // then the one-by-one search take over, and the design fails only if pressure is still low
      // after both.
      if (!RefineCalculation(capaOptions, designOptions, Sinks, LogFile, tube_sizes, mdl, ref Lsteps))
      {
        var Lsteps4Else = EnlargeDiametersInTree(capaOptions, designOptions.UseFence, Sinks, LogFile, tube_sizes, mdl, designOptions.DesignTemperature);
        if (!PressureOk(minimalPressure, designOptions.UseFence))
        {
          Lsteps4Else += EnlargeDiametersOneByOne(capaOptions, designOptions.UseFence, Sinks, LogFile, tube_sizes, mdl, designOptions.DesignTemperature);
        }

        if (!PressureOk(minimalPressure, designOptions.UseFence))
        {
          Cleanup();
          return eDesignResult.NoSolution;
        }

        Lsteps += Lsteps4Else;
      }

      // Calculate for N-1 if requested
      if (_stopDimensioning)
      {
        Cleanup();
        return eDesignResult.Aborted;
      }

      // The N-1 check requires the design to hold with each qualifying station closed in turn.
      if (designOptions.NminOne)
      {
        if (!CalculateNminOne(capaOptions, designOptions, Sinks, LogFile, tube_sizes, mdl, ref Lsteps))
        {
          Cleanup();
          return eDesignResult.NoN1Solution;
        }
        if (_stopDimensioning)
        {
          Cleanup();
          return eDesignResult.Aborted;
        }
      }

      // SetMaxDiameter put the pipes InService for the calculations; here they go back to Design
      // and stay in _designPipelines until the design is accepted or declined.
      RestoreDesignPipelines();

      return eDesignResult.DesignOk;
    }
    #endregion
    #region private void Cleanup()
    private void Cleanup()
    {
      // Clears the stop flag and restores every pending design pipeline, leaving _designPipelines
      // null.
      _stopDimensioning = false;

      // if existing, restore to original state
      if (_designPipelines != null)
      {
        RestoreToOriginal();
      }
    }
    #endregion
    #region private void RestoreDesignPipelines()
    private void RestoreDesignPipelines()
    {
      foreach (Pipeline pp in _designPipelines)
      {
        pp.state = Pipeline.eState.Design;
      }
    }
    #endregion
    #region private bool CalculateNminOne(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, ref int Lsteps)
    /// <summary>
    /// Determines whether a station is closed (one by one)
    /// Performs an inner loop until solution found since the design may back-influence initial station closure in a sink-like way
    /// </summary>
    /// <returns></returns>
    private bool CalculateNminOne(
      CapacityOptions capaOptions,
      DesignOptions designOptions,
      List<Station> Sinks,
      StreamWriter LogFile,
      List<MaterialDiameter> DesignMaterials,
      MaterialDiameter mdl,
      ref int Lsteps)
    {
      // With external demand, the whole grid's capacity is recalculated at the N-1 temperature;
      // the day temperature and UseAllSubgrids are put back afterwards.
      if (capaOptions.UseExternalDemand)
      {
        var kelv = capaOptions.DayTemperature.Kelvin;
        capaOptions.DayTemperature.Kelvin = designOptions.NminOneTemperature.Kelvin;
        var useAllSubgrids = capaOptions.UseAllSubgrids;
        capaOptions.UseAllSubgrids = true;
        Parent.CapacityCalculation(LogFile, DateTime.MinValue, false);
        capaOptions.DayTemperature.Kelvin = kelv;
        capaOptions.UseAllSubgrids = useAllSubgrids;
      }

      // sort stations on capacity
      List<Station> stns = Stations
        .Where(s => s.State != Station.eStationState.closed && (s.qmax.m3h == 0 || s.qmax > designOptions.NminOneFlow))
        .OrderByDescending(s => s.qmax.m3h)
        .ToList();

      // Stations are handled from largest qmax down. A station with qmax 0 is included whatever
      // NminOneFlow is, as is any station whose qmax is above NminOneFlow.
      foreach (Station s in stns)
      {
        Int32 n = 0;
        // Closes one station at a time. The first CapV4 for it starts fresh (hyd_init true), and
        // later passes reuse the previous solution.
        s.State = Station.eStationState.closed;
        Boolean hyd_init = true;
        Int32 i = 0; // only for logging
        do
        {
          CapV4(capaOptions, null, Sinks, hyd_init, hyd_init, DateTime.MinValue, designOptions.NminOneTemperature);
          hyd_init = false;
          InitUSL(capaOptions.Accuracy);
          foreach (knp k in qt)
          {
            if (k.Restdruk < minimalPressure)
            {
              // Option 1 enlarges only the steepest growable pipe per failing route in each pass.
              IncreaseZ(k, mdl, minimalPressure, 1, designOptions.AllInDesign);
            }
          }

          n = 0;
          foreach (knp k in qt)
          {
            // Only pipes in the design list grow, and only where zu exceeds 1; n counts the
            // diameter steps made in this pass.
            if (k.lu != null && k.zu > 1 && _designPipelines.Contains(k.lu))
            {
              n += k.lu.IncreaseDiam(DesignMaterials); // Only Design pipelines are changed
            }
          }

          DesignInfo = string.Format(Messages.SubGrid34, s.Code, i, n);
          if (LogFile != null)
          {
            LogFile.WriteLine(DesignInfo);
          }

          i++;
          Lsteps += n;
        }
        while (n != 0 && !PressureOk(minimalPressure, designOptions.UseFence));
        // The loop ends when pressure is OK or a pass made no change; in the latter case the
        // general algorithms get a chance before the N-1 design is declared failed.
        if (n == 0 && !PressureOk(minimalPressure, designOptions.UseFence))
        {
          var n_else = EnlargeDiametersInTree(capaOptions, designOptions.UseFence, Sinks, LogFile, DesignMaterials, mdl, designOptions.NminOneTemperature);
          if (!PressureOk(minimalPressure, designOptions.UseFence))
          {
            n_else += EnlargeDiametersOneByOne(capaOptions, designOptions.UseFence, Sinks, LogFile, DesignMaterials, mdl, designOptions.NminOneTemperature);
          }

          if (!PressureOk(minimalPressure, designOptions.UseFence))
          {
            s.State = Station.eStationState.open; // Restore design to original state for all NOT just changed pipes: must be before RestoreToOriginal()
            return false;
          }

          Lsteps += n_else;
        } // pressure still too low, try to enlarge with general purpose algorithm

        // Each station is reopened before the next one is closed. Diameters grown for one station
        // stay in place for the following stations.
        s.State = Station.eStationState.open;
        if (LogFile != null)
        {
          LogFile.Flush();
        }
      }

      DesignInfo = Messages.SubGrid35;
      // Ends with a fresh calculation at the normal design temperature, with every station open.
      CapV4(capaOptions, null, Sinks, true, true, DateTime.MinValue, designOptions.DesignTemperature);
      return true;
    }
    #endregion
    #region private int EnlargeDiametersInTree(CapacityOptions capaOptions, bool useFence, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, Temperature DayTemperature)
    private int EnlargeDiametersInTree(CapacityOptions capaOptions, bool useFence, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl,
      Temperature DayTemperature)
    {
      var n = 0;
      // Repeatedly finds the worst node and enlarges one pipe feeding it, recalculating after each
      // step; returns the number of steps.
      DesignInfo = string.Format(Messages.SubGrid39);
      if (LogFile != null)
      {
        LogFile.WriteLine(DesignInfo);
      }

      while (!PressureOk(minimalPressure, useFence))
      {
        // The worst node is searched over all nodes, ignoring useFence. Candidates are nodes below
        // minimal pressure whose n is not negative and whose np is positive.
        knp k0 = null;
        var dpmin = _minimalPressure.Pa;
        foreach (var k in qt)
        {
          if (k.Restdruk.Pa < dpmin && k.n >= 0 && k.np > 0)
          {
            k0 = k;
            dpmin = k.Restdruk.Pa;
          }
        }

        if (k0 == null)
        {
          return n;
        }

        // Traverse tree from lowest node upstream and create list of pipes and nodes in the branch
        var lp = new List<Pipeline>();
        // Breadth-first walk against the flow. From each queued node, the pipes whose flow enters
        // it (knp1 with negative flow, knp2 with positive flow) are collected and their other end
        // is queued. Each pipe is taken once, so the walk ends.
        var lk = new List<knp> {k0};
        while (lk.Count > 0)
        {
          k0 = lk.First();
          foreach (Pipeline pp in k0.lp)
          {
            if (pp.knp1 == k0)
            {
              if (pp.flow.m3s < 0 && !lp.Contains(pp))
              {
                lp.Add(pp);
                if (!lk.Contains(pp.knp2))
                {
                  lk.Add(pp.knp2);
                }
              }
            }
            else
            {
              if (pp.flow.m3s > 0 && !lp.Contains(pp))
              {
                lp.Add(pp);
                if (!lk.Contains(pp.knp1))
                {
                  lk.Add(pp.knp1);
                }
              }
            }
          }

          lk.Remove(k0);
        }

        // Only pipes in the design list and below the largest size can grow; other pipes in the
        // branch keep their diameter.
        lp.RemoveAll(pp => pp.material == mdl || !_designPipelines.Contains(pp));

        // order pipes in the branch on correction-dP * L
        if (lp.Count > 0)
        {
          // Pipes are ranked by drop over their full length (loss per unit times length), largest
          // first. Only that one pipe grows by one step before the network is recalculated without
          // reinitialisation.
          lp.Sort((a, b) => (b.PressureLossInUnit(Pressure.defaultUnit, Length.defaultUnit) * b.length.GetValueInUnit(Length.defaultUnit)).CompareTo(a.PressureLossInUnit(Pressure.defaultUnit, Length.defaultUnit) * a.length.GetValueInUnit(Length.defaultUnit))); // Sort descending
          lp.First().IncreaseDiam(DesignMaterials);

          CapV4(capaOptions, null, Sinks, false, false, DateTime.MinValue, DayTemperature);
          n++;
          DesignInfo = string.Format(Messages.SubGrid39) + "(" + n + ")";
        } // end of if
        else
        {
          // Nothing in the branch can grow, so a further pass would find the same node; stops with
          // the count so far.
          return n;
        }
      } // next while
      return n;
    }
    #endregion
    #region private int EnlargeDiametersOneByOne(CapacityOptions capaOptions, bool useFence, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, Temperature DayTemperature)
    private int EnlargeDiametersOneByOne(CapacityOptions capaOptions, bool useFence, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl,
      Temperature DayTemperature)
    {
      var n = 0;
      DesignInfo = String.Format(Messages.SubGrid33);

      if (LogFile != null)
      {
        LogFile.WriteLine(DesignInfo);
      }

      // Candidates are fixed at the start as the design pipes not yet at the largest size; a pipe
      // leaves the list once it reaches mdl.
      var lp = _designPipelines.Where(p => p.material != mdl).ToList();
      while (!PressureOk(minimalPressure, useFence))
      {
        if (lp.Count == 0)
        {
          // Returns -1 instead of a count when every candidate is at the largest size and pressure
          // is still low.
          return -1;
        }

        // Unlike the tree search, ranking is by absolute loss per unit length over all candidates.
        // It is redone after each recalculation because flows change.
        lp.Sort((a, b) => Math.Abs(b.PressureLossInUnit(Pressure.defaultUnit, Length.defaultUnit)).CompareTo(Math.Abs(a.PressureLossInUnit(Pressure.defaultUnit, Length.defaultUnit))));
        Pipeline p1 = lp.First();
        p1.IncreaseDiam(DesignMaterials);
        if (p1.material == mdl)
        {
          lp.RemoveAt(0);
        }

        CapV4(capaOptions, null, Sinks, false, false, DateTime.MinValue, DayTemperature);
        n++;
        DesignInfo = String.Format(Messages.SubGrid33) + "(" + n + ")";
      }

      return n;
    }
    #endregion
    #region private bool RefineCalculation(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, ref int Lsteps)
    private bool RefineCalculation(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl,
      ref int Lsteps)
    {
      // Starts from the current diameters with a calculation that is not reinitialised, at
      // capaOptions.DayTemperature, which CalculateWithMaxDiameters set to the design temperature.
      DesignInfo = Messages.SubGrid31;
      CapV4(capaOptions, null, Sinks, false, false, DateTime.MinValue, capaOptions.DayTemperature);
      Int32 i = 1;
      // Each pass recomputes routes, marks growable pipes on routes from low nodes with option 0,
      // grows each marked design pipe and recalculates. It returns true once pressure is OK,
      // including when it already is before the first pass.
      while (!PressureOk(minimalPressure, designOptions.UseFence))
      {
        InitUSL(capaOptions.Accuracy);
        Int32 n = 0;
        foreach (knp k in qt)
        {
          if (k.Restdruk < minimalPressure)
          {
            IncreaseZ(k, mdl, minimalPressure, 0, designOptions.AllInDesign); // Try finding local solution that solves unit problem
          }
        }

        foreach (knp k in qt)
        {
          if (k.lu != null && k.zu > 1 && _designPipelines.Contains(k.lu))
          {
            n += k.lu.IncreaseDiam(DesignMaterials); // Only Design pipelines are changed
          }
        }

        if (n == 0)
        {
          // A pass with no diameter change means this method is stuck; the caller then tries the
          // general algorithms.
          return false;
        }

        // i starts at 1 and is raised before logging, so the first logged pass is number 2.
        i++;
        DesignInfo = string.Format(Messages.SubGrid32, i, n);
        if (LogFile != null)
        {
          LogFile.WriteLine(DesignInfo);
        }

        CapV4(capaOptions, null, Sinks, false, false, DateTime.MinValue, capaOptions.DayTemperature);
        Lsteps += n;
      }
      return true;
    }
    #endregion
    #region private bool CalculateWithMaxDiameters(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile)
    private bool CalculateWithMaxDiameters(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, StreamWriter LogFile)
    {
      DesignInfo = Messages.SubGrid29;
      // DayTemperature stays set to the design temperature after this returns; later phases pass
      // capaOptions.DayTemperature to CapV4 and so run at that temperature.
      capaOptions.DayTemperature = designOptions.DesignTemperature.Clone();
      if (capaOptions.UseExternalDemand)
      {
        var useAllSubgrids = capaOptions.UseAllSubgrids;
        capaOptions.UseAllSubgrids = true;
        // External demand is calculated through the parent grid over all subgrids, with
        // UseAllSubgrids put back afterwards.
        Parent.CapacityCalculation(LogFile, DateTime.MinValue, false);
        capaOptions.UseAllSubgrids = useAllSubgrids;
      }
      else
      {
        CapV4(capaOptions, LogFile, Sinks, true, true, DateTime.MinValue, capaOptions.DayTemperature);
      }

      return PressureOk(minimalPressure, designOptions.UseFence);
    }
    #endregion
    #region private int EnlargeDiameters(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, StreamWriter LogFile)
    private int EnlargeDiameters(CapacityOptions capaOptions, DesignOptions designOptions, List<Station> Sinks, List<MaterialDiameter> DesignMaterials, MaterialDiameter mdl, StreamWriter LogFile)
    {
      var n = 0;
      // With MaxFirst 0 or less nothing changes, and 0 is logged and returned.
      if (designOptions.MaxFirst > 0)
      {
        DesignInfo = Messages.SubGrid30;
        CapV4(capaOptions, null, Sinks, true, true, DateTime.MinValue, capaOptions.DayTemperature);
        InitUSL(capaOptions.Accuracy);
        foreach (knp k in qt)
        {
          // Unlike RefineCalculation, every node's route is evaluated, not only the low ones,
          // which gives a first zu estimate everywhere.
          IncreaseZ(k, mdl, minimalPressure, 0, designOptions.AllInDesign); // Try finding local solution that is too 'generous' for the time being
        }

        foreach (knp k in qt)
        {
          if (k.lu != null && _designPipelines.Contains(k.lu))
          {
            // IncreaseDiamMax receives zu and MaxFirst for every design pipe that is some node's
            // lu, including pipes whose zu is 0 or at most 1; the return values add to the step
            // count.
            n += k.lu.IncreaseDiamMax(k.zu, designOptions.MaxFirst, DesignMaterials); // Only Design pipelines are changed
          }
        }
      }

      if (LogFile != null)
      {
        LogFile.WriteLine(string.Format(Messages.SubGrid20, n));
      }

      return n;
    }
    #endregion
    #region private void SetMinDiameter(bool initializeToSmall, MaterialDiameter mdf)
    private void SetMinDiameter(bool initializeToSmall, MaterialDiameter mdf)
    {
      // With initializeToSmall every design pipe starts at the smallest design size; otherwise
      // each starts at its original diameter.
      if (initializeToSmall)
      {
        foreach (Pipeline p in _designPipelines)
        {
          p.material = mdf;
        }
      }
      else
      {
        foreach (Pipeline p in _designPipelines)
        {
          p.SetToOriginalDiameter();
        }
      }
    }
    #endregion
    #region private void SetMaxDiameter(MaterialDiameter mdl)
    private void SetMaxDiameter(MaterialDiameter mdl)
    {
      foreach (Pipeline p in _designPipelines)
      {
        // Every design pipe gets the largest size and state InService; RestoreDesignPipelines sets
        // the state back to Design when the design succeeds.
        p.material = mdl;
        p.state = Pipeline.eState.InService;
      }
    }
    #endregion
    #region private List<MaterialDiameter> GetDesignMaterials()
    /// <summary>
    /// This is a design will use these materialdiameters and order them from small to large
    /// </summary>
    /// <returns></returns>
    private List<MaterialDiameter> GetDesignMaterials()
    {
      // Callers rely on the ascending order, taking First as the smallest and Last as the largest
      // design size.
      List<MaterialDiameter> tube_sizes = materials
        .Where(md => md.ForDesign).OrderBy(md => md.diameter).ToList();
      return tube_sizes;
    }
    #endregion
    #region private IEnumerable<Pipeline> GetDesignPipelines(bool designAll)
    /// <summary>
    /// Return a collection pipelines to be designed, when required includes the projected ones 
    /// Special design, after commissioning earlier design, initially made states can be restored
    /// </summary>
    /// <param name="designAll"></param>
    /// <returns></returns>
    private IEnumerable<Pipeline> GetDesignPipelines(bool designAll)
    {
      // With designAll, every in-service and design pipe is included, plus projected pipes when
      // the parent's capacity options use them; otherwise only pipes in state Design. The result
      // is lazy and reflects pipe states at the time it is enumerated.
      if (designAll)
      {
        if (Parent.CapacityOptions.UseProjected)
        {
          return _pipelines.Where(p => p.state == Pipeline.eState.InService || p.state == Pipeline.eState.Design || p.state == Pipeline.eState.Projected);
        }
        else
        {
          return _pipelines.Where(p => p.state == Pipeline.eState.InService || p.state == Pipeline.eState.Design);
        }
      }
      else
      {
        return _pipelines.Where(p => p.state == Pipeline.eState.Design);
      }
    }
    #endregion
    #region ...
    public Grid Parent
    {
      get
      {
        return _parent;
      }
      set
      {
        _parent = value;
      }
    }
    public RectangleD Bounds
    {
      get
      {
        return _bounds;
      }
      set
      {
        // Bounds only grow. An empty value is ignored, an empty current value is replaced, and a
        // value not already contained is merged by union; for example, (0,0)-(10,10) with
        // (5,5)-(20,20) becomes (0,0)-(20,20).
        if (!value.IsEmpty)
        {
          if (!_bounds.IsEmpty)
          {
            if (!_bounds.Contains(value))
            {
              _bounds = RectangleD.Union(_bounds, value);
            }
          }
          else
          {
            _bounds = value;
          }
        }

        // The parent is told to reset its bounds on every set, even when nothing changed.
        if (_parent != null)
        {
          _parent.ResetBounds();
        }
      }
    }
    #endregion ...
    #region public List<object[]> StationsQmaxn1
    public List<object[]> StationsQmaxn1
    {
      get
      {
        return _stationQmaxn1;
      }
      set
      {
        _stationQmaxn1 = value;
      }
    }
    #endregion
    #region public List<SmallCustomerDefinition> smallCustomerDefinitions
    public List<SmallCustomerDefinition> smallCustomerDefinitions
    {
      get
      {
        return _smallCustomerDefinitions;
      }
      set
      {
        _smallCustomerDefinitions = value;
      }
    }
    #endregion
    #region public List<LargeCustomerDefinition> largeCustomerDefinitions
    // this needs to be done this way for calculations and import and export and (re)classification
    public List<LargeCustomerDefinition> largeCustomerDefinitions
    {
      get
      {
        return _largeCustomerDefinitions;
      }
      set
      {
        _largeCustomerDefinitions = value;
      }
    }
    #endregion
    #region public IEnumerable<LargeCustomerDefinition> LargeCustDefAsset()
    /// <summary>
    /// Returns a concatenation of LargeCustDef for Consumers also in a Supergrid and the assets in this Subgrid
    /// Combined in an IEnumerable to iterate trough customers from the supergrid twice 
    /// So this concatenation is not stored
    /// Used in mapAnalysis, the visual effect customer count expand on customer type 
    /// </summary>
    /// <returns>empty when nothing defined</returns>
    public IEnumerable<LargeCustomerDefinition> LargeCustDefAsset()
    {
      // The result always starts with the parent's LCdefProfileConsumer, followed by this
      // subgrid's definitions sorted by name. Because it is lazy, each enumeration reads the
      // current list.
      LargeCustomerDefinition[] LCdefLeegC = {Parent.LCdefProfileConsumer};
      return LCdefLeegC.Concat(_largeCustomerDefinitions.OrderBy(lc => lc.name));
    }
    #endregion
    #region public List<Regulator> regulators
    public List<Regulator> regulators
    {
      get
      {
        return _regulators;
      }
      set
      {
        _regulators = value;
      }
    }
    #endregion
    #region public List<DebietProfile> DebietProfiles
    public List<DebietProfile> DebietProfiles
    {
      get
      {
        return _debietProfiles;
      }
      set
      {
        _debietProfiles = value;
      }
    }
    #endregion
    #region public List<DrukProfile> DrukProfiles
    public List<DrukProfile> DrukProfiles
    {
      get
      {
        return _drukProfiles;
      }
      set
      {
        _drukProfiles = value;
      }
    }
    #endregion
    #region public int MinProfileDaysCount
    public int MinProfileDaysCount
    {
      get
      {
        // Smallest number of days over all flow profiles, for example 365 for profiles of 365 and
        // 366 days; 0 when there are none.
        if (_debietProfiles.Count > 0)
        {
          return _debietProfiles.Min(pr => pr.Days.Count);
        }
        else
        {
          return 0;
        }
      }
    }
    #endregion

    #region public List<YearTemperature> yearTemperatures
    public List<YearTemperature> yearTemperatures
    {
      get
      {
        return _yearTemperatures;
      }
    }
    #endregion
    #region public YearTemperature ActiveYearTemperature
    // the active one (can be only one)
    public YearTemperature ActiveYearTemperature
    {
      get
      {
        // The first year temperature marked Active, or null when none is.
        return _yearTemperatures.Find(yt => yt.Active);
      }
    }
    #endregion

    #region public string Municipality
    public string Municipality
    {
      get
      {
        return _municipality;
      }
      set
      {
        _municipality = value;
      }
    }
    #endregion
    #region public string NomPresId
    public string NomPresId
    {
      get
      {
        return _nomPresId;
      }
      set
      {
        _nomPresId = value;
      }
    }
    #endregion
    #region public Pressure NominalPressure
    public Pressure NominalPressure
    {
      get
      {
        return _nominalPressure;
      }
    }
    #endregion
    #region public Pressure minimalPressure
    public Pressure minimalPressure
    {
      get
      {
        return _minimalPressure;
      }
    }
    #endregion

    public List<Pipeline> Pipelines
    {
      get
      {
        return _pipelines;
      }
    }

    public void ResetThemeNodeStrings()
    {
      // Empties both theme node strings on every pipeline of this subgrid.
      foreach (var pipeline in Pipelines)
      {
        pipeline.ThemeNodeString1 = string.Empty;
        pipeline.ThemeNodeString2 = string.Empty;
      }
    }
  }
}
