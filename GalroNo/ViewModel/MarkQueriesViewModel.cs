using System.Windows.Input;
using GalroNo.Command;
using GalroNo.Utilities;

namespace GalroNo.ViewModel;

/// <summary>
/// Writing a marking query: a double click on one of the properties of the queried type adds its
/// name to the query text.
/// </summary>
public class MarkQueriesViewModel : ViewModelBase
{
    private string? _selectedProperty;

    public MarkQueriesViewModel(IQueryDescriptor query)
    {
        Query = query;
    }

    public IQueryDescriptor Query { get; }

    public IList<string> Properties => Query.PropertyList ?? [];

    public string? SelectedProperty
    {
        get => _selectedProperty;
        set => SetProperty(ref _selectedProperty, value);
    }

    public ICommand PropertiesDoubleClickCommand => new ListBoxPropertiesDoubleClickCommand(this);

    /// <summary>
    /// Appends the selected property to the query, separated by a space.
    /// </summary>
    public void AddProperty()
    {
        if (string.IsNullOrEmpty(SelectedProperty)) return;
        Query.UserQuery = string.IsNullOrWhiteSpace(Query.UserQuery) ? SelectedProperty : Query.UserQuery.TrimEnd() + " " + SelectedProperty;
    }
}
