using System;
using Android.App;
using NorreRex.Controllers;
using NorreRex.Exceptions;
using NorreRex.UI.PresentationLayer;
using NorreRex.Objects;
using NorreRex.Helpers;


using Java.IO;
using NorreRex.Enums;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using Android.Support.V4.App;
namespace DalviTor.PresentationLayer
{
	/// <summary>
	/// Presentation Layer for ViewDocDetailController
    /// @short	Document Detail
	/// </summary>
	public class plDocDetails : PresentationLayerBase
    {
		#region Page Content Methods (Set)
		/// <summary>
		/// Gets the document child count.
		/// </summary>
		/// <param name='_parentGuid'>
		/// The parent document guid.
		/// </param>
		public int GetChildCountByDocumentType(Guid _parentGuid)
		{
			// Counts come from the document type manager for the given parent guid; this method
			// adds no filtering of its own.
			return Core.DocTypeManager.GetChildCountByDocumentType(_parentGuid);
		}

		/// <summary>
		/// Has an empty body, so calling it has no effect.
		/// </summary>
		public static void PopulateQuestionGrid()
		{

		}
        #endregion
    }
}
