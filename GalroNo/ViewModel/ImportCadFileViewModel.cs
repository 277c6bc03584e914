/*
 * Reads a DWG or DXF file into a private scratch grid, then lists that grid's subgrids as layer
 * choices that all start unselected. On confirmation, only the chosen subgrids move into the
 * target grid passed to the constructor. ReadFile must run before the dialog is confirmed, since
 * Layers stays empty until it does.
 */
using IreneCADImport.DWG;
using IreneCADImport.DXF;
using TelviLia;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GalroNo.ViewModel
{
    public class ImportCADFileViewModel : DialogViewModelBase
    {
        private readonly ZaldeRex.IGrid _grid;
        /// <summary>
        /// Importers fill this grid; only the subgrids the user selects reach _grid.
        /// </summary>
        private readonly ZaldeRex.IGrid _tmpGrid;
        private ObservableCollection<LayerSelect> _layers;
        private readonly IreneServices.IIreneService _ireneService;
        private bool _selectAllLayers;
        private string _fileName;

        public ImportCADFileViewModel(string fileName, ZaldeRex.IGrid grid)
        {
            _grid = grid;
            _fileName = fileName;
            _tmpGrid = new ZaldeRex.Grid();
            Layers = new ObservableCollection<LayerSelect>();
        }

        public async Task<bool> ReadFile(IProgress<string> progress)
        {
            string Extension = System.IO.Path.GetExtension(_fileName);
            bool FileOkay = false;
            // The extension is compared case-insensitively; any other extension reads nothing and
            // returns false.
            switch(Extension?.ToLowerInvariant())
            {
                case ".dwg":
                    FileOkay = DWGImport.IsFileOk(_fileName);
                    if (!FileOkay)
                        break;
                    await DWGImport.ReadGridFromDWGFile(_fileName, _tmpGrid, progress).ConfigureAwait(true);
                    break;
                case ".dxf":
                    FileOkay = DXFImport.IsFileOk(_fileName);
                    if (FileOkay)
                    {
                        await DXFImport.ReadGridFromDxfFileEx(_fileName, _tmpGrid, progress).ConfigureAwait(true);
                    }
                    else
                    {
                        // When the file check fails, the version check decides which message is
                        // reported.
                        if (DXFImport.IsVersionOk(_fileName))
                            progress.Report(String.Format(Properties.Resources.CADIMPORT_FileNotFound, _fileName));
                        else
                            progress.Report(Properties.Resources.CADIMPORT_VersionDXFNotSupported);
                        // Keeps the failure message visible for two seconds before returning
                        // false.
                        await Task.Delay(2000).ConfigureAwait(true);
                    }
                    break;
            }
            // Layers are sorted by NomPresId and added even when the file check failed.
            foreach(var subgrid in _tmpGrid.SubGrids.OrderBy(s => s.NomPresId))
            {
                Layers.Add(new LayerSelect(subgrid,false));
            }
            return FileOkay;
        }
        public ObservableCollection<LayerSelect> Layers
        {
            get => _layers;
            private set => SetProperty(ref _layers, value);
        }

        public bool SelectAllLayers
        {
            get => _selectAllLayers;
            set
            {
                // Pushes the new value to every row; ticking rows one by one afterwards does not
                // change this flag.
                SetProperty(ref _selectAllLayers, value);
                for (int i = 0; i < Layers.Count; i++)
                {
                    Layers[i].Selected = _selectAllLayers;
                }
            }
        }
        protected override void Ok_Executed()
        {
            foreach(var layer in Layers.Where(l => l.Selected))
            {
                SubGridResultExtension.InitializeSubGridResult(_grid, layer.Layer);
                // The object cast forces a reference null test; a layer with no gas gets its own
                // deep copy of the default gas.
                layer.Layer.Gas = (object)layer.Layer.Gas == null ? ZaldeRex.Grid.DefaultGas.DeepClone() : layer.Layer.Gas;
                if (!_grid.Gases.Contains(layer.Layer.Gas))
                {
                    // A gas not yet in the grid gets its index before it is added.
                    layer.Layer.Gas.Idx = ((ZaldeRex.Grid)_grid).GetNextGasIdx();
                    _grid.Gases.Add(layer.Layer.Gas);
                }
                _grid.SubGrids.Add(layer.Layer);
                EnergyTools.UpdateEnergyValues(layer.Layer);
            }
            DialogResultValue = true;
        }
    }
}
