/*
 * A WinForms user control that edits the key/value identifier dictionary of an IKeyedIdentifier in
 * a DevExpress grid. Initialize must run before any handler: it copies the dictionary into a
 * BindingList of DoubleString rows that the grid binds to. Grid edits, the Add and Remove buttons
 * and the common-identifiers dialog write back to that dictionary, in most cases by rebuilding it
 * from the row list in SetIdentifiers. EvaluateIdentifier classifies each row's key, and both the
 * Id cell colouring and the Id cell tooltip use it. ValueChanged is raised after a removal, on
 * editor validation and after an accepted dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DialogResult = System.Windows.Forms.DialogResult;

namespace NorreRex.UI.InterfaceLayer
{
  public partial class ctrlIdentifierTab : UserControl
  {
    #region Constants...

    /// <summary>
    /// Shown as the tooltip for an Id cell when EvaluateIdentifier returns 2, that is, for a key
    /// containing "Reminder".
    /// </summary>
    private const string REMINDER_TOOLTIP = @"Reminder Email format #Reminder where # is the number of days since registration.
The first line will be used as the subject and all subsequent lines will make up the body of the email.
Reference Values:
            __EMAIL__ : Account Owner's Email
            __FNAME__ : Account Owner's First Name
            __LNAME__ : Account Owner's Last Name
            __USERNAME__ : Account Owner's Username
            __VERTICAL__ : Vertical Name
            __REMAINING_DAYS__ : Remaining days before trial is over
            __DAYS_PAST__ : Days since the trial ended
            __ACCOUNT_NAME__ : Account Name
            __CLIENT_NAME__ : Client Name
            __CLIENT_DESCRIPTION__ : Client Description
            __LIBRARY_NAME__ : Library Name
            __LIBRARY_DESCRIPTION__ : Library Description
                ";

    #endregion

    #region Class DoubleString...

    /// <summary>
    /// One grid row. The Guid tells two rows with equal keys apart, so EvaluateIdentifier does not
    /// count a row as its own duplicate.
    /// </summary>
    public class DoubleString
    {
      #region Public Properties...

      public Guid Guid { get; private set; }

      public string Key { get; set; }

      public string Value { get; set; }

      #endregion

      #region Construction...

      public DoubleString()
      {
        // Every row gets a fresh Guid, including rows built from an existing dictionary pair.
        Guid = Guid.NewGuid();
      }

      public DoubleString(KeyValuePair<string, string> _kvp)
        : this()
      {
        Key = _kvp.Key;
        Value = _kvp.Value;
      }

      #endregion
    }

    #endregion

    #region Event Handlers...

    public event EventHandler ValueChanged;

    #endregion

    #region Member Variables...

    /// <summary>
    /// The grid's data source. Indices from GetDataSourceRowIndex point into this list.
    /// </summary>
    private BindingList<DoubleString> m_dataList;
    private IKeyedIdentifier m_identifier;
    
    private GridColumn m_lastColumn;
    private int m_lastRowHandle;
    
    #endregion


    #region Construction...

    public ctrlIdentifierTab()
    {
      InitializeComponent();
    }

    #endregion

    #region Public Methods...

    /// <summary>
    /// A null dictionary is replaced with an empty one, so the later ContainsKey, indexer and
    /// Remove calls have an instance to work on. Rows follow the dictionary's enumeration order.
    /// </summary>
    public void Initialize(IKeyedIdentifier _identifier)
    {
      m_identifier = _identifier;
      m_dataList = new BindingList<DoubleString>();
      if (m_identifier.Identifiers == null)
      {
        m_identifier.Identifiers = new Dictionary<string, string>();
      }

      foreach (KeyValuePair<string, string> kvp in m_identifier.Identifiers)
      {
        m_dataList.Add(new DoubleString(kvp));
      }

      m_gridControl.DataSource = m_dataList;
    }

    #endregion

    #region Event Handlers...

    private void m_cmdAdd_Click(object sender, EventArgs e)
    {
      // The new row has null Key and Value and stays out of the dictionary until a key is entered.
      // Until then EvaluateIdentifier returns 0 for it, so its Id cell is shown red.
      var doubleString = new DoubleString();

      m_dataList.Add(doubleString);
    }

    private void m_cmdRemove_Click(object sender, EventArgs e)
    {
      // With no valid focused row the index is negative, and the range check then skips the
      // removal.
      int index = m_gridView.GetDataSourceRowIndex(m_gridView.FocusedRowHandle);
      if (index >= 0 && index < m_dataList.Count)
      {
        DoubleString doublestring = m_dataList[index];
        m_dataList.RemoveAt(index);

        // A null key is looked up as the empty string, because a Dictionary throws on a null key.
        if (m_identifier.Identifiers.ContainsKey(doublestring.Key ?? string.Empty))
        {
          m_identifier.Identifiers.Remove(doublestring.Key ?? string.Empty);
        }

        OnValueChanged();
      }
    }

    private void m_gridView_LostFocus(object sender, EventArgs e)
    {
    }

    private void m_gridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      // Raised on every validation, even when the cell value did not change.
      OnValueChanged();
    }

    private void OnValueChanged()
    {
      if (ValueChanged != null)
      {
        ValueChanged(this, new EventArgs());
      }
    }

    /// <summary>
    /// Only the Id column is styled: red with white text for a missing key and yellow for a
    /// duplicate. Results 2 and -1 keep the default look.
    /// </summary>
    private void m_gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
      int index = m_gridView.GetDataSourceRowIndex(e.RowHandle);
      DoubleString doublestring = m_dataList[index];

      if (e.Column == m_colId)
      {
        int result = EvaluateIdentifier(doublestring);
        switch (result)
        {
          case 0:
            e.Appearance.BackColor = Color.Red;
            e.Appearance.ForeColor = Color.White;
            break;

          case 1:
            e.Appearance.BackColor = Color.Yellow;
            break;
        }
      }
    }

    /// <summary>
    /// Returns 0 for an empty key, 1 when another row has the same key, 2 when the key contains
    /// "Reminder" (case-sensitive) and -1 otherwise. The checks run in that order, so a duplicated
    /// "3Reminder" gives 1, not 2. Each call scans every row, so colouring n cells costs about n²
    /// comparisons.
    /// </summary>
    private int EvaluateIdentifier(DoubleString identifier)
    {
      
      if (string.IsNullOrEmpty(identifier.Key))
      {
        return 0;
      }

      foreach (DoubleString ds in m_dataList)
      {
        if (ds.Key == identifier.Key && ds.Guid != identifier.Guid)
        {
          return 1;
        }
      }

      if (identifier.Key.Contains("Reminder"))
      {
        return 2;
      }
      
      return -1;
    }

    private void m_txtEditor_EditValueChanged(object sender, EventArgs e)
    {
      // PostEditor pushes the editor text into the bound row first, so SetIdentifiers reads the
      // new value.
      m_gridView.PostEditor();
      SetIdentifiers();

    }

    private void m_memoEditor_Leave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Both memo repository items use this handler. In the Id column, non-empty text becomes the
    /// focused row's Key and the dictionary is rebuilt; empty text leaves the Key as it was. In
    /// other columns the text is written straight into the dictionary under the row's current Key.
    /// Any exception here is logged through TraceFileHelper and does not propagate.
    /// </summary>
    private void m_memoEditor_EditValueChanged(object sender, EventArgs e)
    {
      try
        
      {
        var memoEdit = sender as MemoEdit;
        var doublestring = (DoubleString) m_gridView.GetFocusedRow();
        int focusedDataSourceRowIndex = m_gridView.GetFocusedDataSourceRowIndex();

        // The column is chosen by its caption, so renaming m_colId's caption would send Id edits
        // to the Value branch.
        if (m_gridView.FocusedColumn.Caption.ToUpper() == "ID")
        {
          // The first column has changed.
          if (!string.IsNullOrEmpty((string) memoEdit.EditValue))
          {
            m_dataList[focusedDataSourceRowIndex].Key = memoEdit.EditValue.ToString();
            SetIdentifiers();
          }
        }
        else
        {
          // Any other column.
          m_identifier.Identifiers[doublestring.Key] = (string) memoEdit.EditValue;
        }
      }
      catch (Exception exception)
      {
        TraceFileHelper.Exception(exception);
      }
    }
    #endregion

    /// <summary>
    /// Builds a new dictionary from the rows, skips blank keys and keeps the first row for each
    /// repeated key. For example, rows ("a","1"), ("a","2") and (null,"3") give {a: "1"}.
    /// </summary>
    private void SetIdentifiers()
    {
      m_identifier.Identifiers = new Dictionary<string, string>();
      
      foreach (DoubleString ds in m_dataList)
      {
        if (!string.IsNullOrEmpty(ds.Key))
        {
          if (!m_identifier.Identifiers.ContainsKey(ds.Key))
          {
            m_identifier.Identifiers.Add(ds.Key, ds.Value);
          }  
        }
      }
    }

    private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
      // Acts only when no other tooltip is assigned and the pointer is over the grid.
      if (e.Info == null && e.SelectedControl == m_gridControl)
      {
        var mainView = m_gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        GridHitInfo hitInfo = mainView.CalcHitInfo(e.ControlMousePosition);
        if (hitInfo.InRowCell)
        {
          m_lastColumn = hitInfo.Column;
          m_lastRowHandle = hitInfo.RowHandle;
          
          // Tooltips are set only for Id cells. For result -1 the message stays empty.
          if (hitInfo.Column == m_colId)
          {
            int index = m_gridView.GetDataSourceRowIndex(hitInfo.RowHandle);
            DoubleString doublestring = m_dataList[index];
            int result = EvaluateIdentifier(doublestring);

            var tooltipMessage = string.Empty;
            switch (result)
            {
              case 0:
                tooltipMessage = "Identifier must be set.";
                break;

              case 1:
                tooltipMessage = "Duplicate identifiers will be removed.";
                break;

              case 2:
                tooltipMessage = REMINDER_TOOLTIP;
                break;
            }

            // Row handle plus column names the hovered cell, so moving to another cell gives a
            // different tooltip object.
            string see = hitInfo.RowHandle + " - " + hitInfo.Column;
            e.Info = new ToolTipControlInfo(see, tooltipMessage);
          }
        }
      }
    }

    private void toolTipController1_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
    {
    }


    private void m_btnAddCommon_Click(object sender, EventArgs e)
    {
      // The dialog type follows the identifier's runtime type, tested in the order shown. A Client
      // picks the library or plain variant by IsLibrary.
      AbstractCommonIdentifiersDialog dialog = null;
      if (m_identifier is QuestionType)
      {
        dialog = new CommonTypeDataIdentifiersDialog();
      }
      else if (m_identifier is IDocumentType)
      {
        dialog = new CommonDocTypeDataIdentifiersDialog();
      }
      else if (m_identifier is Client)
      {
        var client = m_identifier as Client;
        if (client.IsLibrary)
        {
          dialog = new CommonLibraryClientIdentifiersDialog();
        }
        else
        {
          dialog = new CommonClientIdentifiersDialog();
        }
      }
      else
      {
        dialog = new CommonGenericIdentifiersDialog();
      }

      if (dialog.ShowDialog(this) == DialogResult.OK)
      {
        foreach (KeyValuePair<string, string> kvp in dialog.Identifiers)
        {
          // Keys already in the dictionary are skipped, but a row whose key was never written to
          // the dictionary can still be added twice. SetIdentifiers then keeps the first.
          if (!m_identifier.Identifiers.ContainsKey(kvp.Key))
          {
            var ds = new DoubleString { Key = kvp.Key, Value = kvp.Value };
            m_dataList.Add(ds);
          }  
          
        }
        SetIdentifiers();

        OnValueChanged();
      }
    }

  }
}
