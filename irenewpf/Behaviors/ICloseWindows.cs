/*
 * Exposes a parameterless Close event and a CanClose check.
 */
using System;

namespace irenewpf.Behaviors
{
    public interface ICloseWindows
    {
        event Action Close;
        bool CanClose();
    }
}
