/*
 * Adds a Clone that builds a new instance and fills it through the base CopyTo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvaNex
{
    public class DebietProfile : Profile
    {
        public DebietProfile Clone()
        {
            DebietProfile dp = new DebietProfile();
            this.CopyTo(dp);

            return dp;
        }
    }
}
