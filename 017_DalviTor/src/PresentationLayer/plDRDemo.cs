/*
 * Builds BiomeDataRow collections and attaches them through plListViews.Attach, inside a
 * BiomeListAdapter, to a BiomeListView. plDRDemo turns each LoginDemoObject into a row with fixed
 * "demo" text plus its display and client names. plDRMediaFiles keeps only active answers whose
 * value is a BlobPointer and fills cells with the file name, a size and type label, the local
 * modified date, the modifying user, an icon, the pointer, whether the file is stored locally, and
 * the full answer list. When no rows result, an empty-list message is added and the adapter is
 * still attached, and attach exceptions are logged rather than thrown.
 */
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Controllers;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using System.Collections.Generic;
using Android.App;
using NorreRex.UI.PresentationLayer;
using Android.Media;
using System;
using System.Security.Cryptography;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace DalviTor.PresentationLayer
{
	/// <summary>
	/// @short	Presentation layer object for demo logins
	/// @target	Android
	/// </summary>
	internal class plDRDemo
	{
		/// <summary>
		/// Populates the list values.
		/// </summary>
		/// <returns>The list values.</returns>
		public static void PopulateListValues<T>(BiomeListView _listView, List<LoginDemoObject> _listValues, string _emptyListMessage, Activity _activity)
				where T : BiomeRowView
		{
			// Gets one row per demo object, in list order, with no filtering.
			List<BiomeDataRow> dataRowCollection = new List<BiomeDataRow>();
            BiomeListAdapter<T> biomeAdapter;

			foreach (LoginDemoObject item in _listValues)
			{
				dataRowCollection.Add(GetListValueDataRow(item));
			}

            biomeAdapter = new BiomeListAdapter<T>(dataRowCollection);

            // The message is added before attaching, and the adapter is attached even when it
            // holds no rows.
            if (dataRowCollection.Count == 0)
				_listView.AddEmptyListMessage(_emptyListMessage);

            try
            {
                // Set before Attach so that the adapter carries this setting from the start.
                biomeAdapter.DisableImageThreading = true;
                plListViews.Attach(biomeAdapter, _listView, _activity);
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
            }
		}

		private static BiomeDataRow GetListValueDataRow(LoginDemoObject _demoObject)
		{
			BiomeDataRow dataRow = new BiomeDataRow();

			dataRow.Cells.Add("COL_STANDARD_TEXT_1", "demo");
			dataRow.Cells.Add("COL_PROPERTY_1", _demoObject.DisplayName);
			dataRow.Cells.Add("COL_PROPERTY_2", _demoObject.ClientName);

			return dataRow;
		}
	}

    /// <summary>
    /// @short	Presentation Layer to control the builds of the Media File / Answer list.
    /// </summary>
    internal class plDRMediaFiles
    {
        #region Data Methods
        /// <summary>
        /// Populates the file bucket list.
        /// </summary>
        /// <returns>The file bucket list.</returns>
        /// <param name="_listView">List view.</param>
        /// <param name="_lAnswers">L answers.</param>
        public static void PopulateFileBucketList<T>(BiomeListView _listView, List<Answer> _lAnswers, string _emptyListMessage, bool _allowFileDeletion) where T : brvMediaFile
        {
            List<BiomeDataRow> dataRowCollection = new List<BiomeDataRow>();
            BiomeListAdapter<T> biomeAdapter;

            // Answers that GetDataRow rejects get no row, so the row count can be lower than the
            // number of answers.
            foreach (Answer answer in _lAnswers)
            {
                TraceFileHelper.Debug("Answer Populated");
                BiomeDataRow mfDataRow = GetDataRow(answer, _lAnswers, _allowFileDeletion);

                if (mfDataRow != null)
                    dataRowCollection.Add(mfDataRow);
            }

            biomeAdapter = new BiomeListAdapter<T>(dataRowCollection);
            // Rows built here are shown with the FileBucket dialog mode.
            biomeAdapter.DialogMode = BiomeActionDialogEnum.Mode.FileBucket;

            if (dataRowCollection.Count == 0)
                _listView.AddEmptyListMessage(_emptyListMessage);

            try
            {
                // Attaches to the current page instead of an activity supplied by the caller.
                plListViews.Attach(biomeAdapter, _listView, PageController.Instance.CurrentPage);
            }
            catch(Exception exc)
            {
                TraceFileHelper.Exception(exc);
            }
        }

        #region Data Access

        /// <summary>
        /// Gets the data row for an answer.
        /// </summary>
        /// <param name="_answer"></param>
        /// <returns></returns>
        private static BiomeDataRow GetDataRow(Answer _answer, List<Answer> _lAnswers, bool _allowFileDeletion)
        {
            // Only active answers holding a BlobPointer produce a row; any other answer returns
            // null and is skipped by the caller.
            if (_answer.Active && _answer.Value != null && _answer.Value is BlobPointer)
            {
                BiomeDataRow dataRow = new BiomeDataRow();

                BlobPointer bp = (BlobPointer)_answer.Value;
                // Takes the text after the last '.', for example "report.pdf" gives "pdf". With no
                // dot, LastIndexOf returns -1, so the whole name is used.
                string file_type = bp.Name.Substring(bp.Name.LastIndexOf('.') + 1);

                // Actual Answer Text, This displayed the name of the file.
                dataRow.Cells.Add("COL_STANDARD_TEXT_1", bp.Name);

                // File Size / File Type
                double size = 0;
                string unit = BitSizeConverter(bp.Size, ref size);
                // Format arguments: {0} is the size with two decimals, {1} the unit, {3} two
                // spaces and {2} the upper-case type. For example, 1536 bytes of "a.pdf" gives
                // "1.50Kb  -  PDF".
                dataRow.Cells.Add("COL_STANDARD_TEXT_2", string.Format("{0}{1}{3}-{3}{2}", size.ToString("F"), unit, file_type.ToUpper(), "  "));

                // File Date & User
                dataRow.Cells.Add("COL_STANDARD_TEXT_3", System.TimeZone.CurrentTimeZone.ToLocalTime(bp.LastModifiedDateTime).ToLongDateString());
                // Resolves the GUID of the user who last changed the blob into a display name.
                dataRow.Cells.Add("COL_STANDARD_TEXT_4", plUsers.GetUserFullName(bp.LastModifiedBySystemUserGuid));

                // File Icons
                dataRow.Cells.Add("COL_STANDARD_LEFT_IMAGE", plMIMEImage.GetMIMETypeIconSkinPath(bp.MIMEType));

                // Actual Blob Pointer
                dataRow.Cells.Add("BLOB_POINTER", bp);

                // Is the file store locally.
                dataRow.Cells.Add("DOWNLOAD_STATUS", MobileCoreController.GetInstance().BlobManager.FileExsits(bp, ImageStoreFileType.Original));

                // Incase we need to pass the full list.
                dataRow.Cells.Add("FILE_LIST", _lAnswers);
                // These cells give the row view the answer's identity and whether deleting the
                // file is allowed.
                dataRow.Cells.Add("ANSWER_GUID", _answer.Guid);
                dataRow.Cells.Add("ALLOW_DELETE", _allowFileDeletion);
                return dataRow;
            }
            else
                return null;
        }

        /// <summary>
        /// Chooses the largest of 1024³, 1024² or 1024 that does not exceed the length, writes the
        /// length divided by it to _size, and returns the matching unit. For example, 5,242,880
        /// gives 5.0 and "Mb". Lengths below 1024, negative ones included, are returned unscaled as
        /// "Byte".
        /// </summary>
        private static string BitSizeConverter(long _length, ref double _size)
        {
            int power = 0;

            long GIG = 1073741824;
            long MEG = 1048576;
            long KIL = 1024;

            if (_length >= GIG)
            {
                power = 3;

                // Dividing by a double keeps the fraction, so 1536 / 1024.0 gives 1.5 instead of
                // 1.
                double size = (GIG / 1.0);
                _size = _length / size;

            }
            else if (_length >= MEG)
            {
                power = 2;

                double size = (MEG / 1.0);
                _size = _length / size;
            }
            else if (_length >= KIL)
            {
                power = 1;

                double size = (KIL / 1.0);
                _size = _length / size;
            }
            else
            {
                power = 0;
                _size = _length;
            }

            // The power set by the branches above selects the unit, and default covers power 3.
            switch (power)
            {
                case 0:
                    return "Byte";
                case 1:
                    return "Kb";
                case 2:
                    return "Mb";
                default:
                    return "Gb";
            }
        }
        #endregion
        #endregion
    }
}
