/*
 * Wraps a side-dock panel. The constructor builds a SideDockViewModel holding an empty Prop0Data
 * and then a SideDockUserControl bound to it. The public methods forward to that view model and
 * pass the same undo/redo instance, so edits made in the dock share one history.
 */
using Dratetor.Services;
using irenewpf.ViewModel;
using Lanriren.UndoRedo;
using System.Windows;

namespace irenewpf.Dock;

public class SideDock : ViewModelBase
{
	#region Fields

	private readonly UndoRedo _undoRedo;
	private FrameworkElement _dockContent;
	private SideDockViewModel _dockControl;

	#endregion Fields

	#region Properties

	public string DockName { get; set; }

	public void RefreshSideDock()
	{
		DockControl.RefreshSideDock(_undoRedo);
	}

	public void ReloadSideDock()
	{
		DockControl.ReloadSideDock(_undoRedo);
	}

	public FrameworkElement DockContent
	{
		get => _dockContent;
		set => SetProperty(ref _dockContent, value);
	}

	public SideDockViewModel DockControl
	{
		get => _dockControl;
		set => SetProperty(ref _dockControl, value);
	}

	#endregion Properties

	#region Constructors

	public SideDock(string dockName, DockSide dockSide, UndoRedo undoRedo, IIreneService ireneService)
	{
		DockName = dockName;
		_undoRedo = undoRedo;
		// DockControl must exist before DockContent is built, because the user control receives
		// it.
		DockControl = new SideDockViewModel(new Prop0Data(), dockSide, _undoRedo, ireneService);
		DockContent = new SideDockUserControl(DockControl);

		// The handler is attached to a static event, so it runs for every visual deletion in the
		// application.
		DeleteVisualCommand.VisualDeleted += UpdateOnDeletion;
	}

	#endregion Constructors

	#region Methods

	private void UpdateOnDeletion()
	{
		// Only property docks are reset to an empty Prop0Data after a deletion; other docks keep
		// their content.
		if (DockControl.IsPropertyDock)
		{
			DockControl.SetPropView(new Prop0Data(), _undoRedo);
		}
	}

	public void SwitchPropertiesView()
	{
		DockControl.SwitchView();
	}

	public void OpenProperties()
	{
		DockControl.OpenDock();
	}

	public void SetDockView(object data)
	{
		DockControl.SetPropView(data, _undoRedo);
	}

	public void ResetDockView()
	{
		DockControl.SetPropView(new Prop0Data(), _undoRedo);
		// Besides clearing the view, this marks the dock status as false.
		DockControl.DockStatus = false;
	}

	public void SetDockButtonVisibility(string visibility, bool lockVisibility = true)
	{
		DockControl.DockButtonVisibility = visibility;
		DockControl.LockDockButtonVisibility = lockVisibility;
	}

	#endregion Methods
}

public class Prop0Data : ZaldeRex.IIreneObject
{
	public string Name { get; set; }
	public string Code { get; set; }
	/// <summary>
	/// Falls back to Code when Name has length 0.
	/// </summary>
	public string NameOrCode => Name.Length > 0 ? Name : Code;
	public ZaldeRex.GeoPointD Position { get; set; }
}

public class CalculationData
{
	public string Test { get; set; }
}
