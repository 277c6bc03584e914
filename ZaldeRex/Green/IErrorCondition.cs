/*
 * An indexed, identified error condition with the stations and profile consumers it involves; its
 * lists are get-only, so callers fill the existing ones.
 */
using System.Collections.Generic;

namespace ZaldeRex.Green
{
    public interface IErrorCondition
    {
        int Idx { get; set; }

        string Id { get; set; }

        bool Active { get; set; }

        IList<IStation> Stations { get; }

        IList<IProfileConsumer> Consumers { get; }

        IList<IStation> StationMOPs { get; }

        IList<IProfileConsumer> CustomerMOPs { get; }
    }
}
