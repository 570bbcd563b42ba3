using System;
using System.Windows.Forms;
using NorreRex.UI.PresentationLayer;
using NorreRex.Interfaces;
using NorreRex.UI.InterfaceLayer.DialogBoxes;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    /// <summary>
    /// The first step of a new query: the document type it runs on is picked from the client's
    /// tree, then the query dialog opens on a query of that type. Result and Query are what the
    /// query dialog returned; Cancel at either step leaves Result at Cancel and Query null.
    /// </summary>
    public class frmSelectType : frmSelectDocumentTypeOnly
    {
        public CreateQueryDialogResult Result { get; private set; }
        public NorreRex.Objects.Query Query { get; private set; }

        public frmSelectType()
        {
            Text = "Select the type to query";
            Result = CreateQueryDialogResult.Cancel;
        }

        public new DialogResult ShowDialog(IWin32Window _owner)
        {
            LoadClient(plBaseClientUI.SharedIndexedClient);
            DialogResult result = base.ShowDialog(_owner);
            if (result != DialogResult.OK)
                return result;

            NorreRex.Objects.Query query = new NorreRex.Objects.Query();
            query.ObjectTypeGuids.Add(SelectedBiomeObject.Guid);
            query.SetQueryType(SelectedBiomeObject as IDocumentType);

            using (frmQuery frm = new frmQuery(query, true))
            {
                frm.ShowDialog(_owner);
                Result = frm.Result;
                if (Result != CreateQueryDialogResult.Cancel)
                    Query = frm.Query;
            }
            return result;
        }
    }
}
