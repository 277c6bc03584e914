/*
 * Serves as the public entry point for a pipe-network grid. It loads grids and workplans from XML,
 * optionally validating them against an XSD first, and it saves and checks grids. It also runs the
 * capacity calculation behind a licence check and filters the results of each subgrid. Calculation
 * first gives every subgrid a result object through CreateResultDictionary, then hands off to
 * CapacityCalc or, with workplans, to Operations. The filters run afterwards on those result
 * objects: they prune MainResults to low-pressure pipelines tied to active workplan closures and
 * clear station and consumer results. The static license field is shared by all calls and is
 * replaced only through SetLicense.
 */
using ZaldeRex;
using ZaldeRex.Operations;
using IreneLicensing;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace TelviLia
{
	public static class TelviLia
	{
		/// <summary>
		/// Reads the version from the executing assembly's name, which is the assembly containing
		/// this class.
		/// </summary>
		public static String VersionAsString()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		public static Version Version()
		{
			return Assembly.GetExecutingAssembly().GetName().Version;
		}


		/// <summary>
		/// Shared licence consulted by CheckLicense. It starts as a default-constructed License,
		/// and each SetLicense call replaces it for all later calculations.
		/// </summary>
		internal static License license = new License();

		/// <summary>
		/// Selects the branch in ApplyFilter. Test and OnlyPipesLowPbyWorkplans share one path and
		/// OnlyPipesLowPbySingleWorkplan has its own. The rest go through the per-subgrid switch,
		/// where NoFilter and OnlyPipes remove no pipelines.
		/// </summary>
		public enum eFilterOption

		{
			NoFilter = 0,
			OnlyPipes = 1,
			OnlyPipesLowP = 2,
			OnlyPipesNotC = 3,
			OnlyPipesLowPbyWorkplans = 4,
			OnlyPipesLowPbySingleWorkplan = 5,
			Test = 6,
		}

		public static void SetLicense(Stream str)
		{
			license = new License(str);
		}

		/// <summary>
		/// If validation fails, the out grid is the new empty Grid rather than null, and the
		/// failures are in errors. Validation consumes xr, so the grid is read a second time from
		/// xr.BaseURI, which must name a location XmlReader.Create can open.
		/// </summary>
		public static void Load(XmlReader xr, String xsdFile, ConcurrentQueue<IGridError> errors, out IGrid grid)
		{
			grid = new Grid();
			if (new XMLValidate(xsdFile).Validate(xr, errors) != 0)
				return;

			using (XmlReader reader = XmlReader.Create(xr.BaseURI, XmlImport.Settings))
			{
				XmlImport.ReadGrid(reader, grid);
			}
		}

		/// <summary>
		/// Skips schema validation and reopens the document from xr.BaseURI. Any exception while
		/// creating or reading gives a null grid instead of propagating.
		/// </summary>
		public static void Load(XmlReader xr, out IGrid grid)
		{
			try
			{
				grid = new Grid();
				using (XmlReader reader = XmlReader.Create(xr.BaseURI, XmlImport.Settings))
				{
					XmlImport.ReadGrid(reader, grid);
				}
			}
			catch (Exception)
			{
				grid = null;
			}

		}

		/// <summary>
		/// Returns early when validation reports a nonzero result. Otherwise a fresh reader on
		/// xr.BaseURI fills a WorkplanData parented to grid, and its workplans are appended to
		/// grid.Workplans.
		/// </summary>
		public static void LoadWorkplans(IGrid grid, XmlReader xr, String xsdFile, ConcurrentQueue<IGridError> errors)
		{
			if (new XMLValidate(xsdFile).Validate(xr, errors) != 0)
				return;

			IWorkplanData wpd = new WorkplanData() { Parent = grid };
			using (XmlReader reader = XmlReader.Create(xr.BaseURI, XmlImport.Settings))
			{
				XmlImport.ReadWorkplanData(reader, wpd);
			}

			LoadWorkplans(grid, wpd);
		}

		/// <summary>
		/// Appends each workplan to grid.Workplans as it is; workplans already present are kept.
		/// </summary>
		public static void LoadWorkplans(IGrid grid, IWorkplanData wpd)
		{
			foreach (IWorkplan wp in wpd.Workplans)
				grid.Workplans.Add(wp);
		}

		/// <summary>
		/// Uses XSDVersion.version53 when the caller gives no version.
		/// </summary>
		public static void Save(IGrid grid, XmlWriter xw)
		{
			Save(grid, xw, XSDVersion.version53);
		}

		public static void Save(IGrid grid, XmlWriter xw, XSDVersion xsdversion)
		{
			XmlExport.SaveGrid(grid, xw, xsdversion);
			// Flushes so the written XML reaches the underlying output before the caller goes on
			// with the writer.
			xw.Flush();
		}

		public static void SaveWorkplans(IGrid grid, XmlWriter xw)
		{
			// Name comes from the first subgrid's Municipality and is null when the grid has no
			// subgrids. Timestamp is local time at save.
			WorkplanData wpd = new WorkplanData()
			{
				Parent = grid,
				Timestamp = DateTime.Now,
				Comments = "Produced by dll version" + Version().ToString(),
				Name = grid.SubGrids.FirstOrDefault()?.Municipality
			};

			foreach (IWorkplan wp in grid.Workplans)
				wpd.Workplans.Add(wp);

			XMLExportOperations.Save(xw, wpd);
			xw.Flush();
		}

		/// <summary>
		/// Grid checks run on every call, with the third argument fixed to true. Workplan checks
		/// run only when requested and the grid has at least one workplan.
		/// </summary>
		public static void Validate(IGrid grid, bool full, bool workplans, ConcurrentQueue<IGridError> errors)
		{
			Validator.CheckGrid(grid, full, true, errors);

			if (workplans)
				if (grid.Workplans != null && grid.Workplans.Count > 0)
				{
					Validator.CheckWorkplans(grid, errors);
				}
		}


		#region Grid Filter

		/// <summary>
		/// dict_results holds each subgrid's existing Result, or a newly created one when Result is
		/// null, and filtering removes entries from those result objects. nomPresId limits the
		/// output to one nominal pressure id. wp0 matters only for OnlyPipesLowPbySingleWorkplan.
		/// </summary>
		public static void ApplyFilter(IGrid grid, out IDictionary<ISubGrid, ISubGridResult> dict_results, eFilterOption filteroption, IWorkplan wp0 = null, string nomPresId = null)
		{
			dict_results = grid.SubGrids.ToDictionary(sg => sg, sg => sg.Result ?? ((SubGrid)sg).CreateSubGridResult());

			if (filteroption == eFilterOption.Test || filteroption == eFilterOption.OnlyPipesLowPbyWorkplans)
			{
				ApplyFilterLowPbyWorkplans(grid, dict_results, nomPresId);
				return;
			}
			else if (filteroption == eFilterOption.OnlyPipesLowPbySingleWorkplan)
			{
				ApplyFilterLowPbySingleWorkplan(grid, dict_results, wp0, nomPresId);
				return;
			}

			else
				foreach (var result in dict_results)
				{
					// Converts the tolerance from metres to millimetres to match
					// Conversion.Distance_mm; for example, 0.05 m gives 50 mm.
					double tol_mm = 1e3 * grid.CapacityOptions.ConnectivityTolerance_m;
					ISubGrid sg = result.Key;
					// Station and consumer results are cleared for every subgrid on this path,
					// NoFilter included.
					result.Value.StationResults.Clear();
					result.Value.NodeConsumerResults.Clear();
					result.Value.ProfileConsumerResults.Clear();

					// Subgrids with another nominal pressure id lose all pipeline results; the
					// comparison is exact and case-sensitive.
					if (nomPresId != null && sg.NomPresId != nomPresId)
					{
						result.Value.MainResults.Clear();
						continue;
					}

					switch (filteroption)
					{
						case eFilterOption.OnlyPipes: // Om denna används ska inget undertryckssök görar - enbart trycklinjer
						default:
							break;

						case eFilterOption.OnlyPipesLowP: // alla med tryck under gränsvärdet
							// Keeps a pipeline only if at least one end pressure is at or below
							// the subgrid minimum. Keys go to a list first because the dictionary
							// changes while removing.
							foreach (var p in result.Value.MainResults.Where(mr => mr.Value.P1_Pa > sg.MinimalPressure_Pa && mr.Value.P2_Pa > sg.MinimalPressure_Pa).Select(mr => mr.Key).ToList())
								result.Value.MainResults.Remove(p);
							break;

						case eFilterOption.OnlyPipesNotC:
							// Sök alla med tryck under gränsvärdet eller med konsumenter med lågt tryck
							HashSet<IPipeline> hspipes = new HashSet<IPipeline>();
							// Seeds are the pipelines whose P1 is at or below the minimum of their
							// own parent subgrid.
							foreach (var p in result.Value.MainResults.Where(mr => mr.Value.P1_Pa <= mr.Key.Calc.Parent.MinimalPressure_Pa).Select(mr => mr.Key))
								hspipes.Add(p);

							// Refers to the same set object as hspipes, so the growth below
							// changes both.
							HashSet<IPipeline> hspipesconnected = hspipes;
							if (hspipesconnected.Count == 0)
							{
								result.Value.MainResults.Clear();
								continue;
							}

							// Maps each closure point active at the calculation DateTime to the
							// workplan that owns it.
							var gbpdict = Operations.ActiveClosures(grid.Workplans, grid.CapacityOptions.DateTime);

							// With fewer than two distinct workplans, no pipe can reach the
							// two-workplan count required at the end, so the subgrid is emptied
							// early.
							if (gbpdict.Values.Distinct().Count() <= 1)
							{
								result.Value.MainResults.Clear();
								continue;
							}

							// Keeps only seeds with at least one end within tol_mm of some closure
							// point. With a 50 mm tolerance, an end 30 mm from a closure keeps the
							// pipe, while ends at 60 mm and 80 mm drop it.
							hspipesconnected.RemoveWhere(p => gbpdict.Keys.All(gp => Conversion.Distance_mm(gp, p.Coordinates.First()) > tol_mm && Conversion.Distance_mm(gp, p.Coordinates.Last()) > tol_mm));

							// Utöka med alla som är kopplade via nod eller mikroslinga utan avstängning är funnen, maximera antalet rörsträckor
							bool checkComplete = false;
							// Grows the set to every pipeline reachable through shared nodes,
							// repeating until a pass adds nothing. Afterwards every neighbour of a
							// member is itself a member, which the dict_p2wp0 lookups below rely
							// on.
							while (!checkComplete)
							{
								checkComplete = true;
								foreach (var p in hspipesconnected.ToList())
								{
									foreach (var ppa in p.Calc.Node1.lp)
									{
										if (hspipesconnected.Add(ppa))
											checkComplete = false;
									}

									foreach (var ppa in p.Calc.Node2.lp)
									{
										if (hspipesconnected.Add(ppa))
											checkComplete = false;
									}
								}
							}

							// Each pipe starts with the workplans whose closure key equals one of
							// its end coordinates exactly. Unlike the tolerance test above, this
							// is a plain dictionary lookup.
							Dictionary<IPipeline, HashSet<IWorkplan>> dict_p2wp0 = hspipesconnected.ToDictionary(p => p, p => new HashSet<IWorkplan>());
							foreach (var p in hspipesconnected)
							{
								if (gbpdict.TryGetValue(p.Coordinates.First(), out IWorkplan wp))
									dict_p2wp0[p].Add(wp);

								if (gbpdict.TryGetValue(p.Coordinates.Last(), out IWorkplan wp1))
									dict_p2wp0[p].Add(wp1);

							}
							checkComplete = false;

							// Spreads workplan sets across neighbours until a full pass grows no
							// set, so every pipe in a connected group ends with the union of the
							// group's workplans.
							while (!checkComplete)
							{
								checkComplete = true;
								foreach (var p in hspipesconnected)
								{
									var cb = dict_p2wp0[p].Count();
									foreach (var ppa in p.Calc.Node1.lp)
									{
										dict_p2wp0[p].UnionWith(dict_p2wp0[ppa]);
									}

									foreach (var ppa in p.Calc.Node2.lp)
									{
										dict_p2wp0[p].UnionWith(dict_p2wp0[ppa]);
									}

									if (cb != dict_p2wp0[p].Count)
										checkComplete = false;
								}
							}

							// A pipe survives only if it is in the grown set, its group touches at
							// least two distinct workplans, and its pressures are not both valid
							// and above the minimum. For example, a pipe with P1 below the minimum
							// in a group touching workplans A and B stays.
							foreach (var p in result.Value.MainResults.Keys.ToList())
							{
								if (!hspipesconnected.Contains(p) || dict_p2wp0[p].Count < 2)
									result.Value.MainResults.Remove(p);

								if (p.Calc.P1_Pa != Constants.InvalidPressure && p.Calc.P2_Pa != Constants.InvalidPressure && p.Calc.P1_Pa > p.Calc.Parent.MinimalPressure_Pa && p.Calc.P2_Pa > p.Calc.Parent.MinimalPressure_Pa)
									result.Value.MainResults.Remove(p);
							}

							break;
					}
				}
		}

		/// <summary>
		/// Groups candidate pipelines into connected sections and keeps the sections tied to a
		/// single workplan, or to wp0 when it is given. The kept pipelines then replace
		/// MainResults.
		/// </summary>
		private static void ApplyFilterLowPbySingleWorkplan(IGrid grid, IDictionary<ISubGrid, ISubGridResult> dict_results, IWorkplan wp0 = null, string nomPresId = null)
		{
			// Göra ett urval av rörsträckor som översta sträcka och som är bakom en avstängd arbetsplan
			HashSet<IPipeline> hspipes = CreateHashSetOfPipelinesFromResult(dict_results, nomPresId);
			Dictionary<knp, IStation> inputnodes = CreateDictionaryFromStationResult(dict_results);

			HashSet<HashSet<IPipeline>> lhspp = new HashSet<HashSet<IPipeline>>();

			// Pipes lacking either node are skipped, and the rest are handled in order of
			// descending P1.
			foreach (var p in hspipes.Where(x => x.Calc.Node1 != null && x.Calc.Node2 != null).OrderByDescending(x => x.Calc.P1_Pa))
			{
				// hc is the set of pipelines meeting p at either node, plus those across a
				// station. p joins whichever existing sections contain one of them.
				HashSet<IPipeline> hc = new HashSet<IPipeline>(p.Calc.Node1.lp);
				hc.UnionWith(p.Calc.Node2.lp);
				AddPiplinesFromStations(inputnodes, p, hc);
				MergeSections(lhspp, p, hc);
			}

			RemoveSectionsWhereAllPipelinesHasSufficientPressure(lhspp);

			Dictionary<HashSet<IPipeline>, List<IWorkplan>> wpdict = AssignWorkplansToSection(grid, lhspp);

			// Drops sections with no nearby active closure and sections touched by more than one
			// workplan. Every list left holds one workplan, possibly repeated, so First() below
			// always finds an element.
			lhspp.RemoveWhere(x => wpdict[x].Count == 0 || wpdict[x].Distinct().Count() > 1);	// Främst rensa de som har avstängningar i fler sektioner
			// A section with a single closure entry is dropped when that workplan has more than
			// one active closure in total.
			lhspp.RemoveWhere(x => wpdict[x].Count == 1 && Operations.ActiveClosures(wpdict[x].First(), grid.CapacityOptions.DateTime).Count > 1);


			// A null wp0, for example from an unknown code in the string overload of
			// CalculateFilter, keeps every section.
			if (wp0 != null)
				lhspp.RemoveWhere(x => wpdict[x].First() != wp0);	// Lämna endast de som har korrekt arbetsplan

			RemovePipelinesWithSufficientPressure(lhspp);

			UpdateDictionaryWithResults(dict_results, lhspp);
		}

		/// <summary>
		/// Uses the same sectioning as the single-workplan filter but keeps different sections. It
		/// keeps those reached by two or more distinct workplans, and single-entry sections whose
		/// workplan does not have exactly one active closure.
		/// </summary>
		private static void ApplyFilterLowPbyWorkplans(IGrid grid, IDictionary<ISubGrid, ISubGridResult> dict_results, string nomPresId = null)
		{
			// Göra ett urval av rörsträckor som översta sträcka och som är bakom en avstängd arbetsplan
			HashSet<IPipeline> hspipes = CreateHashSetOfPipelinesFromResult(dict_results, nomPresId);
			// Stays null when nomPresId is given. It is only read under the same condition, so
			// station links are then not followed.
			Dictionary<knp, IStation> inputnodes = null;

			if (nomPresId == null) // Anta att endast en nommorpunkt används, utan stationer, då görs inte denna sökning
			{
				inputnodes = CreateDictionaryFromStationResult(dict_results);
			}

			HashSet<HashSet<IPipeline>> lhspp = new HashSet<HashSet<IPipeline>>();

			foreach (var p in hspipes.Where(x => x.Calc.Node1 != null && x.Calc.Node2 != null).OrderByDescending(x => x.Calc.P1_Pa))
			{
				HashSet<IPipeline> hc = new HashSet<IPipeline>(p.Calc.Node1.lp);
				hc.UnionWith(p.Calc.Node2.lp);
				if (nomPresId == null)
					AddPiplinesFromStations(inputnodes, p, hc);
				MergeSections(lhspp, p, hc);
			}

			RemoveSectionsWhereAllPipelinesHasSufficientPressure(lhspp);

			Dictionary<HashSet<IPipeline>, List<IWorkplan>> wpdict = AssignWorkplansToSection(grid, lhspp);

			lhspp.RemoveWhere(x => wpdict[x].Count == 0);
			// For example, lists [W] (W having one active closure) and [W, W] are dropped, while
			// [W, V] stays.
			lhspp.RemoveWhere(x => wpdict[x].Count == 1 && Operations.ActiveClosures(wpdict[x].First(), grid.CapacityOptions.DateTime).Count == 1);
			lhspp.RemoveWhere(x => wpdict[x].Distinct().Count() == 1 && wpdict[x].Count > 1);

			RemovePipelinesWithSufficientPressure(lhspp);

			UpdateDictionaryWithResults(dict_results, lhspp);
		}

		/// <summary>
		/// With a nominal pressure id, only subgrids whose NomPresId matches exactly contribute
		/// pipelines.
		/// </summary>
		private static HashSet<IPipeline> CreateHashSetOfPipelinesFromResult(IDictionary<ISubGrid, ISubGridResult> dict_results, string nomPresId)
		{
			HashSet<IPipeline> hspipes = new HashSet<IPipeline>();
			if (nomPresId == null)
				foreach (var p in dict_results.Values.SelectMany(sgResult => sgResult.MainResults.Keys))
				{
					hspipes.Add(p);
				}
			else
				foreach (var p in dict_results.Where(kv => kv.Key.NomPresId == nomPresId).SelectMany(kv => kv.Value.MainResults.Keys))
				{
					hspipes.Add(p);
				}

			return hspipes;
		}

		/// <summary>
		/// Maps each station's NodeIn to the station; when two stations share a NodeIn, the later
		/// one enumerated wins.
		/// </summary>
		private static Dictionary<knp, IStation> CreateDictionaryFromStationResult(IDictionary<ISubGrid, ISubGridResult> dict_results)
		{
			Dictionary<knp, IStation> inputnodes = new Dictionary<knp, IStation>();

			foreach (var sv in dict_results.SelectMany(kv => kv.Value.StationResults.Where(sv => sv.Value.NodeIn != null)))
			{
				inputnodes[sv.Value.NodeIn] = sv.Key;
			}

			return inputnodes;
		}

		/// <summary>
		/// Adds the pipes on the other side of a station so that both sides fall into one section.
		/// A node carrying a station contributes the pipes at that station's NodeIn, and a node
		/// that is some station's NodeIn contributes the pipes at that station's Node.
		/// </summary>
		private static void AddPiplinesFromStations(Dictionary<knp, IStation> inputnodes, IPipeline p, HashSet<IPipeline> hc)
		{
			if (p.Calc.Node1.station?.Calc.NodeIn != null)
				hc.UnionWith(p.Calc.Node1.station?.Calc.NodeIn.lp);

			if (p.Calc.Node2.station?.Calc.NodeIn != null)
				hc.UnionWith(p.Calc.Node2.station?.Calc.NodeIn.lp);

			if (inputnodes.TryGetValue(p.Calc.Node1, out IStation station) && station.Calc.Node != null)
				hc.UnionWith(station.Calc.Node.lp);

			if (inputnodes.TryGetValue(p.Calc.Node2, out station) && station.Calc.Node != null)
				hc.UnionWith(station.Calc.Node.lp);

		}

		/// <summary>
		/// For example, chain A–B–C processed as A, C, B: A and C each start a section, then B's
		/// neighbours overlap both, so the sections merge into {A, B, C}. Each pipe is added once,
		/// so it ends up in at most one section.
		/// </summary>
		private static void MergeSections(HashSet<HashSet<IPipeline>> lhspp, IPipeline p, HashSet<IPipeline> hc)
		{
			// Inner sets use reference equality, since HashSet does not override Equals. Sections
			// can therefore change while stored in lhspp and can later serve as dictionary keys.
			HashSet<HashSet<IPipeline>> hspp = new HashSet<HashSet<IPipeline>>(lhspp.Where(x => x.Overlaps(hc)));
			if (hspp.Count == 0) // Ny sektion
				lhspp.Add(new HashSet<IPipeline> { p });
			else if (hspp.Count == 1) // Lägg till i sektion med överlapp
				hspp.First().Add(p);
			else // Slå ihop sektioner med överlapp (dessa har kopplingar som inte går genom denna rörsträcka)
			{
				var hs = hspp.First();
				hs.Add(p);
				foreach (var hspa in hspp.Skip(1))
				{
					hs.UnionWith(hspa);
					lhspp.Remove(hspa);
				}
			}
		}

		/// <summary>
		/// Every active closure adds its workplan to each section that has a pipe end strictly
		/// closer than tol_mm. A workplan with two closure points near the same section is listed
		/// twice, which is why callers compare Count with Distinct().Count().
		/// </summary>
		private static Dictionary<HashSet<IPipeline>, List<IWorkplan>> AssignWorkplansToSection(IGrid grid, HashSet<HashSet<IPipeline>> lhspp)
		{
			Dictionary<HashSet<IPipeline>, List<IWorkplan>> wpdict = lhspp.ToDictionary(x => x, x => new List<IWorkplan>());
			double tol_mm = 1e3 * grid.CapacityOptions.ConnectivityTolerance_m;
			foreach (var kv in Operations.ActiveClosures(grid.Workplans, grid.CapacityOptions.DateTime))
			{
				foreach (var hspp in lhspp)
				{
					if (hspp.Any(x => Conversion.Distance_mm(kv.Key, x.Coordinates.First()) < tol_mm || Conversion.Distance_mm(kv.Key, x.Coordinates.Last()) < tol_mm))
						wpdict[hspp].Add(kv.Value);
				}
			}

			return wpdict;
		}

		/// <summary>
		/// A section is removed only when every pipe in it has both pressures valid and above its
		/// subgrid minimum. A single pipe with an invalid pressure keeps the whole section.
		/// </summary>
		private static void RemoveSectionsWhereAllPipelinesHasSufficientPressure(HashSet<HashSet<IPipeline>> lhspp)
		{
			// Rensa ut de arbetsplaner som inte har tillräckligt lågt tryck i alla rör	
			lhspp.RemoveWhere(x => x.All(px => px.Calc.P1_Pa != Constants.InvalidPressure && px.Calc.P1_Pa > px.Calc.Parent.MinimalPressure_Pa && px.Calc.P2_Pa != Constants.InvalidPressure && px.Calc.P2_Pa > px.Calc.Parent.MinimalPressure_Pa));
		}

		private static void RemovePipelinesWithSufficientPressure(HashSet<HashSet<IPipeline>> lhspp)
		{
			// Rensa ut de röratsräckor som inte har tillräckligt lågt tryck
			foreach (HashSet<IPipeline> hsp in lhspp)
			{
				// After this pass, each section holds only pipes with a low or invalid pressure at
				// one end at least.
				hsp.RemoveWhere(px => px.Calc.P1_Pa != Constants.InvalidPressure && px.Calc.P1_Pa > px.Calc.Parent.MinimalPressure_Pa && px.Calc.P2_Pa != Constants.InvalidPressure && px.Calc.P2_Pa > px.Calc.Parent.MinimalPressure_Pa);
			}
		}

		/// <summary>
		/// Rebuilds MainResults from scratch, adding each kept pipe under its parent subgrid with
		/// its Calc as the value. The parent must be a key of dict_results, and since each pipe
		/// lies in one section at most, Add never meets a duplicate.
		/// </summary>
		private static void UpdateDictionaryWithResults(IDictionary<ISubGrid, ISubGridResult> dict_results, HashSet<HashSet<IPipeline>> lhspp)
		{
			foreach (var kv in dict_results)
				kv.Value.MainResults.Clear();

			foreach (var hsp in lhspp)
				foreach (var p in hsp)
				{
					dict_results[p.Calc.Parent].MainResults.Add(p, p.Calc);
				}

			foreach (var result in dict_results.Values)
			{
				result.StationResults.Clear();
				result.NodeConsumerResults.Clear();
				result.ProfileConsumerResults.Clear();
			}
		}

		/// <summary>
		/// Returns -1 when the licence refuses, otherwise the calculator's result. The workplan
		/// calculation needs both the flag and a non-null Workplans list; otherwise the plain
		/// capacity calculation runs.
		/// </summary>
		public static int Calculate(IGrid grid, bool workplans, ConcurrentQueue<IGridError> errors, CalculationInfo calculationInfo = null, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10)
		{
			if (!CheckLicense(grid, workplans))
				return -1;

			CreateResultDictionary(grid);

			int calculation_result = 0;
			if (workplans && grid.Workplans != null)
			{
				calculation_result = Operations.CalcGrid(grid, grid.CapacityOptions, null, errors, Constants.DefaultCapacityFactor, calculationInfo, itertotalMax, iterInnerMax, iterStationStateMax, 20);
			}
			else
			{
				calculation_result = CapacityCalc.CalcGrid(grid, grid.CapacityOptions, null, true, errors, calculationInfo);
			}

			return calculation_result;
		}

		public static int Calculate(XmlReader xr, ConcurrentQueue<IGridError> errors, out IGrid grid, CalculationInfo calculationInfo = null, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10)
		{
			// Reads without schema validation and calculates without workplans; exceptions from
			// reading reach the caller.
			grid = new Grid();
			XmlImport.ReadGrid(xr, grid);

			return Calculate(grid, false, errors, calculationInfo, itertotalMax, iterInnerMax, iterStationStateMax);
		}

		public static int Calculate(XmlReader xr, ConcurrentQueue<IGridError> errors, out IDictionary<ISubGrid, ISubGridResult> dict_results, CalculationInfo calculationInfo = null, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10)
		{
			IGrid grid = null;
			int calculation_result = Calculate(xr, errors, out grid, calculationInfo, itertotalMax, iterInnerMax, iterStationStateMax);
			// Pairs each subgrid with its Result, even when the calculation returned -1, in which
			// case CreateResultDictionary has not run.
			dict_results = grid.SubGrids.ToDictionary(x => x, x => x.Result);
			return calculation_result;
		}

		public static int CalculateFilter(IGrid grid, bool workplan, ConcurrentQueue<IGridError> errors, out IDictionary<ISubGrid, ISubGridResult> dict_results, eFilterOption filteroption, CalculationInfo calculationInfo, IWorkplan wp = null, string nomPressId = null, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10)
		{
			// Filtering runs whatever this returns, so callers should check the code before using
			// dict_results.
			int calculation_result = Calculate(grid, workplan, errors, calculationInfo, itertotalMax, iterInnerMax, iterStationStateMax);

			ApplyFilter(grid, out dict_results, filteroption, wp, nomPressId);
			return calculation_result;
		}
		public static int CalculateFilter(IGrid grid, bool workplan, ConcurrentQueue<IGridError> errors, out IDictionary<ISubGrid, ISubGridResult> dict_results, eFilterOption filteroption, CalculationInfo calculationInfo, string workplanid, string nomPressId = null, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10)
		{
			// Picks the first workplan whose Code equals workplanid, or null if none matches. A
			// null here means the single-workplan filter applies no workplan restriction.
			IWorkplan wp = grid.Workplans.FirstOrDefault(x => x.Code == workplanid);
			int calculation_result = CalculateFilter(grid, workplan, errors, out dict_results, filteroption, calculationInfo, wp, nomPressId, itertotalMax, iterInnerMax, iterStationStateMax);

			return calculation_result;
		}

		#endregion

		/// <summary>
		/// Limits come from the total pipe and station counts across all subgrids and the number of
		/// subgrids. Workplan calculations also need the Operations licence flag. A refusal, also
		/// one the licence throws as LicenseException, gives false.
		/// </summary>
		public static bool CheckLicense(IGrid grid, bool workplans)
		{
			try
			{
				if (!license.CanStartCapacityCalculation(grid.SubGrids.Select(x => x.Pipelines.Count).Sum(), grid.SubGrids.Select(x => x.Stations.Count).Sum(), grid.SubGrids.Count))
					return false;
			}
			catch (LicenseException)
			{
				return false;
			}

			if (workplans && !license.Operations)
				return false;

			return true;
		}

		/// <summary>
		/// Fills defaultGrid in place when one is given. Returns null on validation failure or any
		/// exception, leaving errors and progress as the only record of why.
		/// </summary>
		public async static Task<IGrid> LoadAsync(Uri fileUri, String xsdFile, ConcurrentQueue<IGridError> errors, IProgress<String> progress, IGrid defaultGrid = null /* Skapa en templatebaserad default grid */)
		{
			// Function du kan använda att ladda filen, validera mot xsd filen, hämta grid från default templat och ladda in filen mot default gridet
			try
			{
				progress?.Report(Properties.Messages.XMLLoad01);
				IGrid grid = defaultGrid ?? new Grid();

				// ConfigureAwait(false) lets the rest of the method continue on a thread-pool
				// thread instead of the caller's context.
				if (await new XMLValidate(xsdFile).ValidateAsync(fileUri, errors, progress).ConfigureAwait(false) != 0)
					return null;

				using (XmlReader reader = XmlReader.Create(fileUri.AbsoluteUri, XmlImport.SettingsAsync))
				{
					await XmlImport.ReadGridAsync(reader, grid, progress).ConfigureAwait(false);
				}
				return grid;
			}
			catch (Exception)
			{
				return null;
			}

		}

		public async static Task LoadWorkplansAsync(IGrid grid, Uri fileUri, String xsdFile, ConcurrentQueue<IGridError> errors)
		{
			// Unlike LoadAsync, only validation is asynchronous here: reading uses the synchronous
			// settings, and exceptions reach the caller.
			if (await new XMLValidate(xsdFile).ValidateAsync(fileUri, errors, null) != 0)
				return;

			IWorkplanData wpd = new WorkplanData() { Parent = grid };
			using (XmlReader reader = XmlReader.Create(fileUri.AbsoluteUri, XmlImport.Settings))
			{
				XmlImport.ReadWorkplanData(reader, wpd);
			}

			LoadWorkplans(grid, wpd);
		}

		public static void SaveAsTemplate(IGrid grid, XmlWriter xw, XSDVersion xsdversion)
		{
			XmlExport.SaveAsTemplate(grid, xw, xsdversion);
			xw.Flush();
		}

		public static void SaveWithoutResults(IGrid grid, XmlWriter xw, XSDVersion xsdversion)
		{
			XmlExport.SaveWithoutResults(grid, xw, xsdversion);
			xw.Flush();
		}

		/// <summary>
		/// Writes a standalone Grid element that contains only subGrid, carrying a full document's
		/// namespace declarations and schema location plus the XSD version as text. The writer is
		/// neither created nor closed here.
		/// </summary>
		internal static void WriteSubGridForHash(ISubGrid subGrid, XmlWriter writer, XSDVersion xsdVersion, IGrid grid)
		{
			writer.WriteStartElement("Grid");
			writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
			writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
			writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IUF_XML.xsd");
			writer.WriteElementString("Version", xsdVersion.ToString());

			writer.WriteStartElement("SubGrid");
			XmlExport.WriteSubGrid(writer, xsdVersion, grid, subGrid, false, false);
			writer.WriteEndElement(); //SubGrid

			writer.WriteEndElement(); //Grid
		}

		/// <summary>
		/// Checks the licence without workplans. Cancellation is tested before and after result
		/// preparation, throwing OperationCanceledException, and the token is then handed to
		/// CapacityCalc.CalcGrid.
		/// </summary>
		public static int Calculate(IGrid grid, ISubGrid activeSubGrid, ConcurrentQueue<IGridError> errors, IProgress<String> progress, CancellationToken cancellationToken, int itertotalMax = 5000, int iterInnerMax = 2000, int iterStationStateMax = 10, int maxPressureLoops = 20)
		{
			if (!CheckLicense(grid, false))
				return -1;

			cancellationToken.ThrowIfCancellationRequested();

			CreateResultDictionary(grid);

			cancellationToken.ThrowIfCancellationRequested();

			return CapacityCalc.CalcGrid(grid, grid.CapacityOptions, activeSubGrid, true, errors, progress, cancellationToken, itertotalMax, iterInnerMax, iterStationStateMax, maxPressureLoops);
		}

		/// <summary>
		/// Gives every subgrid a Result, keeping existing ones and storing newly created ones, so
		/// the dictionary and the subgrids refer to the same objects. Qtree is then reset on each
		/// result before CapacityCalc.UpdateGridResults runs.
		/// </summary>
		public static void CreateResultDictionary(IGrid grid)
		{
			IDictionary<ISubGrid, ISubGridResult> results = grid.SubGrids.ToDictionary(sg => sg, sg => sg.Result ?? ((SubGrid)sg).CreateSubGridResult());

			foreach (var sg in grid.SubGrids)
			{
				if (sg.Result == null)
					sg.Result = results[sg];
			}

			// Rensa bort eventuellt kvarvarande Qtree
			foreach (var result in results.Values)
			{
				result.Qtree = null;
			}

			CapacityCalc.UpdateGridResults(grid, results);
		}

		/// <summary>
		/// Does nothing for a null, empty or whitespace id. Otherwise it clears MainResults of
		/// subgrids whose NomPresId differs, ignoring case, unlike the exact comparison in
		/// ApplyFilter.
		/// </summary>
		private static void KeepMainResultsForNominalPressure(IDictionary<ISubGrid, ISubGridResult> dict_results, string nomPresId)
		{
			if (string.IsNullOrWhiteSpace(nomPresId))
				return;

			foreach (var kv in dict_results.Where(x => string.Compare(x.Key.NomPresId, nomPresId, true) != 0))
				kv.Value.MainResults.Clear();
		}
	}
}
