/*
 * Fills a parameter grid with the question types that documents can be filtered by, and builds a
 * starter set of queries for document type groups. PopulateFilterableQuestionTypes creates a
 * four-column DataTable and adds rows for the document type's own questions when asked, then for
 * the static document questions, each list sorted by sequence. It then binds the table to the
 * grid. AddFilterableAssetParameterRows decides for each question whether it gets a row, and
 * GenerateStandardQueries is static and uses no instance state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Enums;
using NorreRex.Controllers;
using System.Collections;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.Factories;
using DevExpress.XtraGrid;
using NorreRex.UI.PresentationLayer;

namespace NorreRex.UI.PresentationLayer
{
    public class plCreateDocQueries : PresentationLayerBase
    {
        /// <summary>
        /// Whether GPS questions get rows; each PopulateFilterableQuestionTypes call sets it before
        /// any rows are added.
        /// </summary>
        private bool m_bShowPosition;

        public void PopulateFilterableQuestionTypes(GridControl _gcParameters, AbstractDocumentType _itAssetType, bool _bShowDynamicProps, bool _bShowPosition, bool _showMultipick)
        {
            m_bShowPosition = _bShowPosition;

            DataTable dtAssetParameters = new DataTable("Inspection Params");
            dtAssetParameters.Columns.Add("Question Name");
            dtAssetParameters.Columns.Add("Answer Type");
            dtAssetParameters.Columns.Add("Sub Type");
            // TAG holds the QuestionType itself, so a selected row maps back to its question.
            dtAssetParameters.Columns.Add("TAG", typeof(object));

            // Dynamic questions are added first, so they come before the static ones. A null type
            // or a false flag lists only static questions.
            if (_itAssetType != null && _bShowDynamicProps == true)
            {
                IOrderedEnumerable<QuestionType> lQtps = _itAssetType.AllQuestionTypes.GetListSortedBySequence<QuestionType>();

                this.AddFilterableAssetParameterRows(_gcParameters, lQtps, dtAssetParameters, _showMultipick);
            }

            // The static question set is added whatever the other arguments are.
            IOrderedEnumerable<QuestionType> lStaticQtps = StaticQuestionTypeHelper.GetDocStaticQuestionTypes(true, true, true, false).GetListSortedBySequence<QuestionType>();

            this.AddFilterableAssetParameterRows(_gcParameters, lStaticQtps, dtAssetParameters, _showMultipick);

            // Each call binds a new table, so rows from earlier calls are not kept.
            _gcParameters.DataSource = dtAssetParameters;
        }

        private void AddFilterableAssetParameterRows(GridControl _gcParameters, System.Collections.Generic.IEnumerable<QuestionType> _eQuestionTypes, DataTable m_dtAssetParameters, bool _showMultipick)
        {
            foreach (QuestionType qt in _eQuestionTypes)
            {
                AbstractInputMethod abIM = qt.BiomeDataType.InputMethod;

                // A question gets a row only if it is active, queryable and not stored as a
                // BlobPointer. It must also not be a multi-pick list unless _showMultipick is
                // true, not any signature input, and not GPS unless m_bShowPosition is true.
                if (qt.Active && qt.Queryable && (!(qt.BiomeDataType.DataType.Type == typeof(BlobPointer))))
                {
                    if (_showMultipick == true || ((abIM is MultiPickListInputMethod) == false))
                    {
                        if (((abIM is SingleSignatureInputMethod) == false) &&
                            ((abIM is SingleSignatureOnGraphicInputMethod) == false) &&
                            ((abIM is MultiSignatureInputMethod) == false) &&
                            ((abIM is MultiSignatureOnGraphicInputMethod) == false))
                        {
                            if ((abIM is GPSInputMethod) == false || m_bShowPosition == true)
                            {
                                DataRow row = m_dtAssetParameters.NewRow();
                                row["Question Name"] = qt.Name;
                                // The answer type and subtype shown come from the input method,
                                // not from the question.
                                row["Answer Type"] = abIM.AnswerType;
                                row["Sub Type"] = abIM.AnswerSubType;
                                row["TAG"] = qt;
                                m_dtAssetParameters.Rows.Add(row);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one query per active document type group. Item maps to ItemType, Inspection maps to
        /// InspectionType, and every other value maps to FormType. The queries are not stored here.
        /// </summary>
        public static List<NorreRex.Objects.Query> GenerateStandardQueries(QueryTypes _type)
        {
            List<NorreRex.Objects.Query> list = new List<NorreRex.Objects.Query>();
            BiomeDictionary<DataObject> collection = null;

            switch (_type)
            {
                
                case QueryTypes.Item:
                    collection = Core.DocTypeManager.GetDocTypeGroupsUltraLite<ItemType>();
                    break;
                case QueryTypes.Inspection:
                    collection = Core.DocTypeManager.GetDocTypeGroupsUltraLite<InspectionType>();
                    break;
                default:
                    collection = Core.DocTypeManager.GetDocTypeGroupsUltraLite<FormType>();
                    break;
            }
            foreach (DataObject obj in collection.Values)
            {
                // Inactive groups are skipped. Each active group becomes one query that targets
                // its InternalObjectGuid and carries its name.
                if (obj.Active)
                {
                    NorreRex.Objects.Query query = new NorreRex.Objects.Query();
                    query.ObjectTypeGuids.Add(obj.InternalObjectGuid);
                    query.Name = obj.Name;
                    query.CreatedDateTime = DateTime.UtcNow;
                    query.CreatedByDeviceId = DeviceHelper.GetDeviceID();
                    // Every generated query gets Guid.Empty, a UTC creation time and this device's
                    // ID.
                    query.Guid = Guid.Empty;
                    list.Add(query);
                }
            }

            return list;
        }
    }
}
