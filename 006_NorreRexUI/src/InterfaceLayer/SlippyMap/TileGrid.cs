/*
 * Holds map tiles as a list of columns, each column a list of tiles from north to south, so
 * this[x][y] addresses column x, row y. The grid grows or shrinks one row or column at a time at
 * any edge, and removed tiles are disposed. New tiles can be auto-named with the quad key next to
 * the current edge tile. Named tiles are pushed onto the shared loading queue when one was
 * supplied.
 */
using System.Collections.Generic;
using System.Linq;

using NorreRex.Enums;
using NorreRex.Helpers;

using _LT = NorreRex.UI.InterfaceLayer.SlippyMap;
namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
	/// <summary>
	/// This is our custom-designed grid class to appropriately hold our yummy tiles.
	/// </summary>
	public class TileGrid : List<List<Tile>>
	{
		/// <summary>
		/// When this is null, new tiles are never queued for loading.
		/// </summary>
		private Queue<Tile> m_qLoadingQueue;

		#region Constructors
		public TileGrid()
		{
			m_qLoadingQueue = null;
		}

		public TileGrid(Queue<Tile> _qLoadingQueue)
		{
			m_qLoadingQueue = _qLoadingQueue;
		}
		#endregion

		#region Properties
		// width is columns
		public int TotalGridWidth
		{
			// The outer count is the column count, so 4 columns of 256-pixel-wide tiles would give
			// 1024.
			get { return Count * Tile.Size.Width; }
		}

		// height is rows
		public int TotalGridHeight
		{
			get
			{
				// Guards this[0] on a grid that has no columns.
				if (Count == 0)
				{
					return 0;
				}
				return this[0].Count * Tile.Size.Height;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Column _nX and row _nY must already exist; the new tile replaces whatever was in that
		/// slot.
		/// </summary>
		public Tile CreateAndAddTile(string _strTileName, int _nX, int _nY)
		{
			Tile tResult = new Tile(_strTileName);
			this[_nX][_nY] = tResult;
			if (m_qLoadingQueue != null)
			{
				m_qLoadingQueue.Enqueue(tResult);
			}
			return tResult;
		}

		public void AddRow(MapDirection _mdSide)
		{
			AddRow(_mdSide, false);
		}

		/// <summary>
		/// Adds one tile to every column: North inserts it at index 0 and any other direction
		/// appends it. With auto-naming, each name comes from that column's current first or last
		/// tile.
		/// </summary>
		public void AddRow(MapDirection _mdSide, bool _bAutoName)
		{
			string strQuadKeyToUse = "";

			Tile tIter;
			foreach (List<Tile> list in this)
			{
				tIter = new Tile();

				if (_bAutoName)
				{					
					if (_mdSide == MapDirection.North)
					{
						strQuadKeyToUse = list[0].Name;
					}
					else
					{
						strQuadKeyToUse = list.Last().Name;
					}

					tIter.Name = GeoHelper.GetAdjacentQuadKey(strQuadKeyToUse, _mdSide);
					// A tile whose adjacent key comes back null or empty stays out of the loading
					// queue.
					if (tIter.Name != null && tIter.Name != "" && m_qLoadingQueue != null)
					{
						m_qLoadingQueue.Enqueue(tIter);
					}
				}

				if (_mdSide == MapDirection.North)
				{
					list.Insert(0, tIter);
				}
				else
				{
					list.Add(tIter);
				}
			}
		}

		/// <summary>
		/// Each column must hold at least one tile, and every removed tile is disposed.
		/// </summary>
		public void RemoveRow(MapDirection _mdSide)
		{
			Tile tIter;
			foreach (List<Tile> list in this)
			{
				tIter = null;

				if (_mdSide == MapDirection.North)
				{
					tIter = list[0];
					list.RemoveAt(0);
				}
				else
				{
					tIter = list.Last();
					list.RemoveAt(list.Count - 1);
				}

				tIter.Dispose();
			}
		}

		public void AddColumn(MapDirection _mdSide)
		{
			AddColumn(_mdSide, false);
		}

		public void AddColumn(MapDirection _mdSide, bool _bAutoName)
		{
			// add a new List<Tile> to this
			int nColumnCount = this.First().Count;
			// Each new column gets as many tiles as the first existing column; First throws if the
			// grid has no columns.
			List<Tile> lstColumn = new List<Tile>();

			string strQuadKeyToUse = "";
			for (int i = 0; i < nColumnCount ; ++i)
			{
				Tile tIter = new Tile();
				if (_bAutoName)
				{
					if (_mdSide == MapDirection.West)
					{
						strQuadKeyToUse = this[0][i].Name;
					}
					else
					{
						strQuadKeyToUse = this.Last()[i].Name;
					}

					tIter.Name = GeoHelper.GetAdjacentQuadKey(strQuadKeyToUse, _mdSide);
					if (tIter.Name != null && tIter.Name != "" && m_qLoadingQueue != null)
					{
						m_qLoadingQueue.Enqueue(tIter);
					}
				}

				lstColumn.Add(tIter);
			}

			// West inserts the column at index 0 and any other direction appends it.
			if (_mdSide == MapDirection.West)
			{
				this.Insert(0, lstColumn);
			}
			else
			{
				this.Add(lstColumn);
			}
		}

		public void RemoveColumn(MapDirection _mdSide)
		{
			List<Tile> lstColumn;

			if (_mdSide == MapDirection.West)
			{
				lstColumn = this[0];
				this.RemoveAt(0);
			}
			else
			{
				lstColumn = this.Last();
				this.RemoveAt(this.Count - 1);
			}

			foreach (Tile tile in lstColumn)
			{
				tile.Dispose();
			}
		}

		public void ExpandGrid()
		{
			ExpandGrid(false);
		}

		public void ExpandGrid(bool _bAutoName)
		{
			// Rows are added before columns so the new columns match the grown height. For a 3x3
			// grid, the two AddRow calls make each column 5 tall. Each AddColumn then builds 5
			// tiles named from the edge column's tiles, corners included, giving 5x5.
			AddRow(MapDirection.North, _bAutoName);
			AddRow(MapDirection.South, _bAutoName);
			AddColumn(MapDirection.West, _bAutoName);
			AddColumn(MapDirection.East, _bAutoName);
			return;
		}
		#endregion
	}
}
