/*
 * Holds one map tile's bitmap together with its screen position, a name and two status flags, all
 * as plain settable properties. The tile owns the bitmap: disposing the tile disposes the bitmap
 * once and clears the reference. A static size shared by every tile comes from GeoHelper's tile
 * width and height.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;

using NorreRex.Helpers;

#endregion

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    public class Tile
        : System.IDisposable
    {
        #region Internal Data Members

        private Bitmap          m_bmpTile              = null;
        private Point           m_ptPosOnScreen        = new Point();
        private bool			m_bLoaded              = false; 
        private bool            m_bImageUnavailable    = false; 
        private string			m_strName; 
        /// <summary>
        /// Set by the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool            m_bDisposed;
	
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the stored bitmap, which is null after Dispose.
        /// </summary>
        public Bitmap Image
        {
            get { return this.m_bmpTile; }	
            set { this.m_bmpTile = value; }
        }

        public Point Position
        {
            get { return this.m_ptPosOnScreen; }
            set { this.m_ptPosOnScreen = value; }
        }

        public bool Loaded
        {
            get { return this.m_bLoaded; }
            set { this.m_bLoaded = value; }
        }

        public bool ImageUnavailable
        {
            get { return this.m_bImageUnavailable; }
            set { this.m_bImageUnavailable = value;	}
        }

        public String Name
        {
            get { return this.m_strName; }
            set { this.m_strName = value; }
        }

        /// <summary>
        /// Built once when the type is initialised and exposed through the static Size property.
        /// </summary>
        private static Size m_szTileSize = new Size( GeoHelper.TILE_WIDTH, GeoHelper.TILE_HEIGHT );

        #endregion

        #region Public Methods

        public Tile(string _strName)
        {
            Name = _strName;
        }

        public Tile()
        {
        }

        public bool Disposed
        {
            get { return m_bDisposed; }
        }

        public void Dispose()
        {
            Dispose( true );
        }

        /// <summary>
        /// Marks the tile disposed even when _bDisposing is false, but releases the bitmap only
        /// when it is true.
        /// </summary>
        private void Dispose( bool _bDisposing ) 
        {
            if( !m_bDisposed )
            {
                m_bDisposed = true;
                if( _bDisposing && m_bmpTile != null )
                {
                    m_bmpTile.Dispose();
                    m_bmpTile = null;
                }
            }
        }


        public static Size Size { get { return m_szTileSize; } }

        #endregion
    }
}
