/*
 * Resizes a row's alignable cells to their final dimensions and pushes later cells down to make
 * room. It then stretches a leading frame cell and the row to enclose them.
 */
using System;
using System.Linq;
using Resco.Controls.AdvancedList;
using NorreRex.UI.Helpers;
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
	public class tmpAutoAlign: RowTemplate
	{
		public void SetVerticalAlignment(bool _bFooterSpace)
		{
			if (this.CellTemplates.Count <= 1) return;

			// Each ICellAlignable cell keeps its old width. Its height change shifts every later
			// cell that overlaps the new bounds, plus all cells after that one, so a cell can move
			// more than once.
			for (int i = 0; i < CellTemplates.Count; i++)
			{
				Cell cTmp = CellTemplates[i];
				if (ReflectionHelper.ImplementsInterface(cTmp.GetType(), typeof(ICellAlignable)))
				{
					System.Drawing.Rectangle orig = cTmp.Bounds;
					int nWidth = orig.Width;
					System.Drawing.Rectangle newPos = ((ICellAlignable)cTmp).GetFinalDimensions();
					newPos.Width = nWidth;
					int nOffsetY = newPos.Height - cTmp.Bounds.Height;
					for (int j = i+1; j < CellTemplates.Count; j++)
					{
						Cell oTmp = CellTemplates[j];
						if (oTmp.Bounds.IntersectsWith(newPos))
						{
							oTmp.Bounds = new System.Drawing.Rectangle(oTmp.Bounds.X, oTmp.Bounds.Y + nOffsetY, oTmp.Bounds.Width, oTmp.Bounds.Height);
							for (int k = j + 1; k < CellTemplates.Count; k++) //everything under
							{
								CellTemplates[k].Bounds = new System.Drawing.Rectangle(CellTemplates[k].Bounds.X, CellTemplates[k].Bounds.Y + nOffsetY, CellTemplates[k].Bounds.Width, CellTemplates[k].Bounds.Height);
							}
						}
					}
					cTmp.Bounds = newPos;					
				}
			}
			// When the first cell is a cellFrame, it is extended to the last cell's bottom plus 12
			// scaled pixels. The row then adds 20 or 12 more, depending on _bFooterSpace.
			if (this.CellTemplates[0].GetType() == typeof(cellFrame))
			{
				System.Drawing.Rectangle newPos = this.CellTemplates[0].Bounds;
				newPos.Height = this.CellTemplates[CellTemplates.Count - 1].Bounds.Bottom - this.CellTemplates[0].Bounds.Top;
				newPos.Height += GuiUtility.ScaledInt(12);
                this.CellTemplates[0].Bounds = newPos;
				this.Height = newPos.Bottom;
				if (_bFooterSpace == true)
				{
					this.Height += GuiUtility.ScaledInt(20);
				}
				else
				{
					this.Height += GuiUtility.ScaledInt(12);
				}

			}
		}
	}
}
