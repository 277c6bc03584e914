/*
 * Holds one network model (sub-grids with their gasbags and workplans, gases, post-its, a
 * build/unbuild stack and several settings objects) and produces a full deep copy of it. DeepClone
 * starts from an empty Grid and fills it step by step. Sub-grids come first, each followed by its
 * own workplans and gasbags. The build/unbuild stack is rebuilt after that, because it looks up
 * the cloned workplans already placed in the new grid. New gas indices are one past the current
 * maximum, and sub-grid colours come from a fixed cycle shared by all instances.
 */
using ZaldeRex.Enums;
using ZaldeRex.CML;
using ZaldeRex.Green;
using ZaldeRex.Model;
using ZaldeRex.Operations;
using ZaldeRex.Sync;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ZaldeRex.Lang;

namespace ZaldeRex
{

    public class Grid : NotifyPropertyChanges, IGrid
    {
        /// <summary>
        /// The new Grid starts with the default settings from its field initialisers, and the last
        /// four steps replace them with clones of this grid's settings; CML and Green settings that
        /// are null here stay null in the copy.
        /// </summary>
        public IGrid DeepClone()
        {
            IGrid destinationGrid = new Grid();

            DeepCloneSubGrids(destinationGrid);
            DeepCloneGases(destinationGrid);
            DeepClonePostIts(destinationGrid);
            // Must follow DeepCloneSubGrids: each stack entry is matched against
            // destinationGrid.Workplans, which stays empty until the sub-grid step has cloned
            // them.
            DeepCloneBuildUnbuildStack(destinationGrid);

            DeepCloneCapacityOptions(destinationGrid);
            DeepCloneCMLSettings(destinationGrid);
            DeepCloneGreenSettings(destinationGrid);
            DeepCloneLargeCustomerDefinition(destinationGrid);

            return destinationGrid;
        }

        /// <summary>
        /// Returns 0 for an empty list, so the first gas gets index 1; gaps are not reused, e.g.
        /// gases with Idx 1 and 4 give a maximum of 4 and a next index of 5.
        /// </summary>
        public int GetMaxGasIdx()
        {
            if (!Gases.Any())
                return 0;

            return Gases.Max(g => g.Idx);
        }

        public int GetNextGasIdx()
        {
            return GetMaxGasIdx() + 1;
        }

        private void DeepCloneSubGrids(IGrid destinationGrid)
        {
            var gasDict = destinationGrid.Gases.ToDictionary(g => g.Idx);

            // For each sub-grid, pairs the gasbags and workplans whose Parent equals it with a
            // clone of that sub-grid, then flattens the nested tuples. The Where filters are lazy
            // and run over this grid's lists when DeepCloneDataForOperations enumerates them.
            // Gasbags and workplans whose parent is not in SubGrids are never copied, and
            // workplans with a null Parent are skipped.
            var subGridWorkplanGasbags = SubGrids.Select(subGrid => (subGrid, gasbagsToClone: Gasbags.Where(g => g.Parent.Equals(subGrid))))
                .Select(a => (a, workplansToClone: Workplans.Where(w => w.Parent != null && w.Parent.Equals(a.subGrid))))
                .Select(a => (a, cloneOfSubGrid: ((SubGrid)a.a.subGrid).DeepClone(destinationGrid, gasDict)))
                .Select(a => (a.a.a.gasbagsToClone, workplansToClone: a.a.workplansToClone, cloneOfSubGrid: a.cloneOfSubGrid));
            
            foreach (var (gasbagsToClone, workplansToClone, cloneOfSubGrid) in subGridWorkplanGasbags)
            {
                destinationGrid.SubGrids.Add(cloneOfSubGrid);

                DeepCloneDataForOperations(destinationGrid, gasbagsToClone, workplansToClone, cloneOfSubGrid);
            }
        }

        private void DeepCloneGases(IGrid destinationGrid)
        {
            // Every entry must be a Gas, or the cast throws; clones are appended in source order.
            foreach (var gas in _gases.Cast<Gas>())
            {
                destinationGrid.Gases.Add(gas.DeepClone());
            }
        }

        private void DeepClonePostIts(IGrid destinationGrid)
        {
            foreach (var postit in _postIts.Cast<PostIt>())
            {
                destinationGrid.PostIts.Add(postit.DeepClone());
            }
        }

        private void DeepCloneCapacityOptions(IGrid destinationGrid)
        {
            // Unlike the CML and Green settings, there is no null check here, so the options must
            // be a non-null CapacityOptions.
            destinationGrid.CapacityOptions = ((CapacityOptions)_capacityOptions).DeepClone();
        }

        private void DeepCloneCMLSettings(IGrid destinationGrid)
        {
            destinationGrid.CMLSettings = ((CML.CML.Settings)_cMLSettings)?.DeepClone(destinationGrid);
        }

        private void DeepCloneGreenSettings(IGrid destinationGrid)
        {
            destinationGrid.GreenSettings = ((Green.Green.Settings)_greenSettings)?.DeepClone(destinationGrid, null, null);
        }

        private void DeepCloneLargeCustomerDefinition(IGrid destinationGrid)
        {
            // Also cast without a null check, so a non-null LargeCustomerDefinition is required.
            destinationGrid.LCdefProfileConsumer = ((LargeCustomerDefinition)_lCdefProfileConsumer).DeepClone(null);
        }

        private void DeepCloneBuildUnbuildStack(IGrid destinationGrid)
        {
            // Already on the stack to preserve order (we will put the stack in a reversed order).
            foreach (BuildUnbuildObject obj in _buildUnbuildStack.Reverse())
            {
                // Enumerating a Stack yields the top first, so Reverse walks from the bottom up,
                // and pushing in that order rebuilds the original order. For example, bottom A and
                // top C enumerate as C,B,A, reverse to A,B,C, and are pushed so C ends on top. The
                // initiator's grandparent Uid is matched to a cloned workplan's sub-grid Uid.
                IWorkplan initiatorClone = destinationGrid.Workplans.Where(w => w.Parent.Uid == obj.Initiator.Parent.Parent.Uid).FirstOrDefault();
                // Entries with no matching cloned workplan are dropped from the copied stack.
                if (initiatorClone != null)
                {
                    // A fresh lookup set is built for every entry from the matched workplan's
                    // sub-grid clone.
                    SubGridDictionaries subGridCloneDictionaries = new SubGridDictionaries(initiatorClone.Parent);
                    destinationGrid.BuildUnbuildStack.Push(obj.DeepClone(initiatorClone, subGridCloneDictionaries));
                }
            }
        }

        private static void DeepCloneDataForOperations(IGrid destinationGrid,
                                                       IEnumerable<Gasbag> gasBagsToClone,
                                                       IEnumerable<IWorkplan> workplansToClone,
                                                       ISubGrid cloneOfSubGrid)
        {
            // One lookup set per sub-grid clone is shared by its workplans and then its gasbags,
            // so both resolve references through the same instance.
            var cloneDictionaries = new SubGridDictionaries(cloneOfSubGrid);
            
            DeepCloneWorkplans(destinationGrid, workplansToClone, cloneOfSubGrid, cloneDictionaries);
            DeepCloneGasbags(destinationGrid, gasBagsToClone, cloneOfSubGrid, cloneDictionaries);
        }

        private static void DeepCloneWorkplans(IGrid destinationGrid,
                                               IEnumerable<IWorkplan> workplansToClone,
                                               ISubGrid cloneOfSubGrid, 
                                               SubGridDictionaries subGridCloneDictionaries)
        {
            foreach (Workplan workplan in workplansToClone.Cast<Workplan>())
            {
                destinationGrid.Workplans.Add(workplan.DeepClone(cloneOfSubGrid, subGridCloneDictionaries));
            }
        }

        private static void DeepCloneGasbags(IGrid destinationGrid, 
                                             IEnumerable<Gasbag> gasBagsToClone,
                                             ISubGrid cloneOfSubGrid,
                                             SubGridDictionaries subGridCloneDictionaries)
        {
            foreach (Gasbag gasbag in gasBagsToClone)
            {
                destinationGrid.Gasbags.Add(gasbag.DeepClone(cloneOfSubGrid, subGridCloneDictionaries));
            }
        }

        /// <summary>
        /// An ObservableCollection, unlike the plain lists below, so adding or removing sub-grids
        /// raises CollectionChanged.
        /// </summary>
        private IList<ISubGrid> _subGrids = new ObservableCollection<ISubGrid>();
        public IList<ISubGrid> SubGrids
        {
            get { return _subGrids; }
            set
            {
                SetProperty(ref _subGrids, value);
            }
        }

        public static Gas DefaultGas
        {
            get; set;
        } = new Gas();

        public static LargeCustomerDefinition DefaultLCDefinition { get; } = new LargeCustomerDefinitionBuilder().UseDefaults().Build();

        private IList<IGas> _gases = new List<IGas>();
        public IList<IGas> Gases
        {
            get { return _gases; }
            set
            {
                SetProperty(ref _gases, value);
            }
        }

        private IList<IWorkplan> _workplans = new List<IWorkplan>();
        public IList<IWorkplan> Workplans
        {
            get { return _workplans; }
            set
            {
                SetProperty(ref _workplans, value);
            }
        }

        private IList<IPostIt> _postIts = new List<IPostIt>();
        public IList<IPostIt> PostIts
        {
            get { return _postIts; }
            set
            {
                SetProperty(ref _postIts, value);
            }
        }

        private IList<Gasbag> _gasbags = new List<Gasbag>();
        public IList<Gasbag> Gasbags
        {
            get { return _gasbags; }
            set
            {
                SetProperty(ref _gasbags, value);
            }
        }

        private ICapacityOptions _capacityOptions = new CapacityOptionsBuilder().UseDefaults().Build();
        public ICapacityOptions CapacityOptions
        {
            get { return _capacityOptions; }
            set
            {
                SetProperty(ref _capacityOptions, value);
            }
        }

        private CML.ISettings _cMLSettings = new CML.SettingsBuilder().UseDefaults().Build();
        public CML.ISettings CMLSettings
        {
            get { return _cMLSettings; }
            set
            {
                SetProperty(ref _cMLSettings, value);
            }
        }

        private Green.ISettings _greenSettings = new Green.SettingsBuilder().UseDefaults().Build();
        public Green.ISettings GreenSettings
        {
            get { return _greenSettings; }
            set
            {
                SetProperty(ref _greenSettings, value);
            }
        }

        private ILargeCustomerDefinition _lCdefProfileConsumer = new LargeCustomerDefinitionBuilder().UseDefaults().Build();
        // Only used temporarily when loading Largecustomumers from Proline.
        public ILargeCustomerDefinition LCdefProfileConsumer
        {
            get { return _lCdefProfileConsumer; }
            set
            {
                SetProperty(ref _lCdefProfileConsumer, value);
            }
        }

        /// <summary>
        /// The reference is read-only: callers push and pop on this one instance, and DeepClone
        /// fills the copy's own stack.
        /// </summary>
        private readonly Stack<BuildUnbuildObject> _buildUnbuildStack = new();
        [DisplayName(IreneObjectNames.BuildUnbuildStack)]
        public Stack<BuildUnbuildObject> BuildUnbuildStack => _buildUnbuildStack;
        private static readonly IList<IreneColor> _defaultSubGridColors = new List<IreneColor>()
        {
            new IreneColor(0xFF33B5E5), // Blue
            new IreneColor(0xFFFFBB33), // Orange
            new IreneColor(0xFF9933CC), // Purple
            new IreneColor(0xFF00C851)  // Green
        }.AsReadOnly();
        /// <summary>
        /// Static, so the colour cycle is shared across all grids rather than restarting per grid.
        /// </summary>
        private static int _lastUsedDefaultSubGridColor = 0;
        /// <summary>
        /// Each read advances the counter: the first read gives index 0 (blue), the fourth gives
        /// index 3 (green), and the fifth wraps to 0 again. Because it is a property, even
        /// inspecting it moves the cycle.
        /// </summary>
        public IreneColor GetNextDefaultSubGridColor => _defaultSubGridColors[(_lastUsedDefaultSubGridColor++) % _defaultSubGridColors.Count];

        // Return the instance from the Grid._gases similar to Gas instance.
        // Create a deep clone when it does not exists. Adds the deep clone to the Grid._gases.
        public IGas GetSimilarGas(IGas gas)
        {
            // Matching uses Equals over a copied snapshot of Gases. For example, with gases Idx 1
            // and 2 and no match, the clone gets Idx 3 and is appended, and later calls with an
            // equal gas return that same instance.
            var similarGas = Gases.ToList().Find(g => (g.Equals(gas)));
            if (similarGas == null)
            {
                similarGas = ((Gas)gas).DeepClone();
                similarGas.Idx = GetNextGasIdx();
                Gases.Add(similarGas);
            }

            return similarGas;
        }
    }
}
