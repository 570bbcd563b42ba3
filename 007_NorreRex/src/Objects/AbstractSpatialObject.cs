using System.Linq;

namespace NorreRex.Objects
{
    /// <summary>
    /// This is the abstract object that can be derived from to create biome objects with Geometry properties.
    /// </summary>
    public abstract class AbstractSpatialObject:NorreRex.Interfaces.ISpatialObject
    {
        #region ISpatialObject Members
        /// <summary>
        /// Gets the geometry in Text format. (Ex.: POLYGON ((1 1,1 5,5 5,5 1,1 1)) )
        /// </summary>
        /// <returns>The shape in Text format.</returns>
        public abstract string GetGeometryText();

        /// <summary>
        /// Parses the geometry text. (Ex.: ParseGeometryText("POLYGON ((1 1,1 5,5 5,5 1,1 1))"); )
        /// </summary>
        /// <param name="_geometryText">The _geometry text.</param>
        public abstract void ParseGeometryText(string _geometryText);

        #endregion
    }
}
