/*
 * Event data that hands handlers a settable list of selected QueryResult items.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer.GridView
{
    public class DocQuerySelectionChangedEventArgs : EventArgs
    {
        public DocQuerySelectionChangedEventArgs()
        {

        }

        /// <summary>
        /// Starts null, because the empty constructor never creates a list.
        /// </summary>
        public List<QueryResult> Selected { get; set; }
    }
}
