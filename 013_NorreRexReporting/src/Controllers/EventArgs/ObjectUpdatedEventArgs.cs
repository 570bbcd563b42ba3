/*
 * Event data for an updated object plus a details string; the details-only constructor leaves
 * ObjectUpdated null, so handlers must allow for a missing object.
 */
using NorreRex.Objects;
using NorreRex.Reporting.Controllers;
using NorreRex.Reporting.DAOs;
using System;

namespace NorreRex.Reporting.Controllers.EventArgs
{
    public class ObjectUpdatedEventArgs : System.EventArgs
    {
        public AbstractObject ObjectUpdated;

        public string UpdateDetails;

        public ObjectUpdatedEventArgs(string updateDetails) { this.UpdateDetails = updateDetails; }

        public ObjectUpdatedEventArgs(AbstractObject objectUpdated, string updateDetails)
        {
            ObjectUpdated = objectUpdated;
            this.UpdateDetails = updateDetails;
        }
    }
}
