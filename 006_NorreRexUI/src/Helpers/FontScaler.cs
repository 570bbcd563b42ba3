/*
 * Scales fonts by the factor that GuiUtility.FontScaleFactor supplies, for single fonts and for
 * whole control trees. Every path goes through CreateFont, which multiplies the designer size by
 * ScaleFactor. Scale and ScaleWithoutDispose differ only in whether the old Font is disposed.
 * ScaleFontsInControl uses the non-disposing variant on a control's own font and on the fonts in
 * the templates or styles of four Resco list, tree, grid and combo controls, then recurses into
 * child controls.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.SmartGrid;
using Resco.Controls.AdvancedList;
using Resco.Controls.AdvancedTree;
using Resco.Controls.AdvancedComboBox;

namespace NorreRex.UI.Helpers
{
  // primarni scaler
  public static class FontScaler
  {
    /// <summary>
    /// Returns a constant true, so every method here takes its scaling branch and the unscaled else
    /// branches in CreateFont are never reached as the code stands.
    /// </summary>
    public static bool ScalingRequired { get { return true; } } //provadi se skalovani 
    //tady je soucinitel pro skalovani px=> "SCALE_FACTOR"
    private static float ScaleFactor { get { return (float)GuiUtility.FontScaleFactor; } }
    /// <summary>
    /// universal scale   scale font from designer
    /// </summary>
    /// <param name="_fntTarget"></param>
    public static void Scale(ref Font _fntTarget)
    {
      if (ScalingRequired ) //jestli se ma skalovat
      {
        // The new size is the current size times ScaleFactor; with a factor of 1.5 a 10 pt font
        // becomes 15 pt.
        Font new_font = CreateFont(_fntTarget.Name, _fntTarget.Size, _fntTarget.Style);
        // The old font is disposed before the reference is replaced, so the caller must own it and
        // nothing else may still draw with it.
        _fntTarget.Dispose();
        _fntTarget = new_font;
      }
    }//Scale

    public static void ScaleWithoutDispose(ref Font _fntTarget)
    {
      if (ScalingRequired) //jestli se ma skalovat
      {
        // The old font is left alive for whoever still holds it, such as a control or a template.
        // Each call multiplies the current size again, so scaling the same font twice compounds
        // the factor.
        _fntTarget = CreateFont(_fntTarget.Name, _fntTarget.Size, _fntTarget.Style);
      }
    }//ScaleWithoutDispose

    /// <summary>
    /// Returns a new Font that the caller owns. The size given is the unscaled designer size.
    /// </summary>
    public static Font CreateFont(string _strName, float _nSize,  FontStyle _fsStyle )
    {
      Font new_font;
      if (ScalingRequired) //jestli se ma skalovat
      {
        new_font = new Font(_strName, _nSize * ScaleFactor, _fsStyle);
      }
      else
      {
        new_font = new Font(_strName, _nSize, _fsStyle);
      }
      return new_font;
    }//CreateFont

    /// <summary>
    /// Same rule as the string overload, for a FontFamily instead of a family name.
    /// </summary>
    public static Font CreateFont(FontFamily _fmFamily, float _nSize, FontStyle _fsStyle)
    {
      Font new_font;
      if (ScalingRequired) //jestli se ma skalovat
      {
        new_font = new Font(_fmFamily, _nSize * ScaleFactor, _fsStyle);
      }
      else
      {
        new_font = new Font(_fmFamily, _nSize, _fsStyle);
      }
      return new_font;
    }//CreateFont

    public static void ScaleFontsInControl(Control _ctrlTarget)
    {
      if (ScalingRequired) //jestli se ma skalovat
      {
        Font fnt_new;
        // The control's current font goes through the non-disposing path, because the control may
        // still reference the old Font.
        fnt_new = _ctrlTarget.Font;
        ScaleWithoutDispose (ref fnt_new);
        _ctrlTarget.Font = fnt_new;
        //spec typy 
        if (_ctrlTarget is Resco.Controls.AdvancedList.AdvancedList)
        {
          // The types are fully qualified because each imported Resco namespace declares its own
          // Cell and TextCell, so the short names would be ambiguous. Only text cells carry a
          // TextFont here; other cell kinds are skipped.
          foreach (Resco.Controls.AdvancedList.RowTemplate rt in ((Resco.Controls.AdvancedList.AdvancedList) _ctrlTarget).Templates)
          {
            foreach (Resco.Controls.AdvancedList.Cell cell in rt.CellTemplates)
            {
              if (cell is Resco.Controls.AdvancedList.TextCell)
              {
                fnt_new = ((Resco.Controls.AdvancedList.TextCell) cell).TextFont;
                ScaleWithoutDispose(ref fnt_new); 
                ((Resco.Controls.AdvancedList.TextCell) cell).TextFont = fnt_new;
              }
            }
          }
        }
        else if (_ctrlTarget is Resco.Controls.AdvancedTree.AdvancedTree)
        {
          foreach (Resco.Controls.AdvancedTree.NodeTemplate rt in ((Resco.Controls.AdvancedTree.AdvancedTree) _ctrlTarget).Templates)
          {
            foreach (Resco.Controls.AdvancedTree.Cell cell in rt.CellTemplates)
            {
              if (cell is Resco.Controls.AdvancedTree.TextCell)
              {
                fnt_new = ((Resco.Controls.AdvancedTree.TextCell) cell).TextFont;
                ScaleWithoutDispose(ref fnt_new);
                ((Resco.Controls.AdvancedTree.TextCell) cell).TextFont = fnt_new;
              }
            }
          }
        }
        else if (_ctrlTarget is Resco.Controls.SmartGrid.SmartGrid)
        {
          // SmartGrid keeps its fonts in its Styles collection rather than in cell templates.
          foreach (Resco.Controls.SmartGrid.Style st in ((Resco.Controls.SmartGrid.SmartGrid) _ctrlTarget).Styles)
          {
            fnt_new = st.Font;
            ScaleWithoutDispose(ref fnt_new);
            st.Font =  fnt_new;
          }
        }
        else if (_ctrlTarget is Resco.Controls.AdvancedComboBox.AdvancedComboBox)
        {
          foreach (Resco.Controls.AdvancedComboBox.ItemTemplate rt in ((Resco.Controls.AdvancedComboBox.AdvancedComboBox)_ctrlTarget).Templates)
          {
            foreach (Resco.Controls.AdvancedComboBox.Cell cell in rt.CellTemplates)
            {
              if (cell is Resco.Controls.AdvancedComboBox.TextCell)
              {
                fnt_new = ((Resco.Controls.AdvancedComboBox.TextCell)cell).TextFont;
                ScaleWithoutDispose(ref fnt_new);
                ((Resco.Controls.AdvancedComboBox.TextCell)cell).TextFont = fnt_new;
              }
            }
          }
        }
        // The recursion is depth first, over every child control regardless of type.
        foreach (Control c in  _ctrlTarget.Controls)
        {
          ScaleFontsInControl(c);
        }
      }//if (ScalingRequired)
    }


  }
}
