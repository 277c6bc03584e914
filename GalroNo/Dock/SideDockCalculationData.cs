/*
 * Carries a grid, its drawing surface, a file name and the service together as one object; the
 * constructor fills all four, and each can still be set afterwards.
 */
using ZaldeRex;

using LordeRel;

using IreneServices;

namespace GalroNo.Dock;
public class SideDockCalculationData
    {
    private string _fileName;

    public IGrid Grid { get; set; }

    public IIreneService IreneService { get; set; }

    public string FileName
        {
        get => _fileName;
        set => _fileName = value;
        }

    public IreneDraw IreneVisual { get; set; }

    public SideDockCalculationData(IGrid grid, IreneDraw ireneVisual, string fileName, IIreneService ireneService)
        {
        Grid = grid;
        IreneVisual = ireneVisual;
        FileName = fileName;
        IreneService = ireneService;
        }
    }
