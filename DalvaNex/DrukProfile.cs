/*
 * Adds a Clone that returns a new instance filled from this one by the base CopyTo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvaNex
{
    public class DrukProfile:Profile
    {
        public DrukProfile Clone()
        {
            DrukProfile dp = new DrukProfile();
            this.CopyTo(dp);

            return dp;
        }
    }
}
