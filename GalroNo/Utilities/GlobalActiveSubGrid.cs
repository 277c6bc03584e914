using ZaldeRex;
using LordeRel;

namespace GalroNo;

/// <summary>
/// The sub-grid the user works on, shared by the main window, the map, the side docks and the
/// converters. Setting another one raises ActiveSubGridChanged, whose handlers run one after the
/// other.
/// </summary>
public static class GlobalActiveSubGrid
{
    private static ISubGrid _activeSubGrid;

    public static AsyncEvent<ISubGrid> ActiveSubGridChanged { get; } = new();

    public static ISubGrid ActiveSubGrid
    {
        get => _activeSubGrid;
        set
        {
            if (ReferenceEquals(_activeSubGrid, value)) return;
            _activeSubGrid = value;
            // The map draws the active sub-grid on top and in full colour.
            IreneDraw.ActiveSubGrid = value;
            _ = ActiveSubGridChanged.InvokeAsync(value);
        }
    }
}

/// <summary>
/// An event whose handlers return a task; InvokeAsync awaits them in the order they were added.
/// </summary>
public class AsyncEvent<T>
{
    private readonly List<Func<T, Task>> _handlers = new();

    public event Func<T, Task> OnEventAsync
    {
        add { lock (_handlers) _handlers.Add(value); }
        remove { lock (_handlers) _handlers.Remove(value); }
    }

    public async Task InvokeAsync(T value)
    {
        Func<T, Task>[] handlers;
        lock (_handlers) handlers = _handlers.ToArray();
        foreach (var handler in handlers)
        {
            await handler(value);
        }
    }
}
