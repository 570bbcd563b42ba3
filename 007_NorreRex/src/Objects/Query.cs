/*
 * Holds the settings of a document query (filters, sorts, object type Guids, parent and
 * single-object Guids, row limit and display flags) and turns them into SQL text fragments.
 * GetWhere builds a full WHERE clause for the local store. GetServerWhere builds an AND-prefixed
 * condition in which position filters become geography intersection tests. GetOrder and
 * GetExtendedSelect produce the ORDER BY clause and extra select columns from the sort list.
 * GetWhere hands QueryBonHandler to each filter, and RequiresBonHandler reports whether any filter
 * value is a BonExpression. GetQueuedObject and LoadFromQueuedObject carry the settings through a
 * QueuedObject key by key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using NorreRex.Handlers;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRootAttribute(Namespace = "http://fieldapp.example/")]
    public class Query : AbstractNamedObject, ISequenceObject
    {
        /// <summary>
        /// Backing lists for the three collection properties. Their getters recreate an empty list
        /// whenever the field is null, so a null assigned through a setter or a load never reaches
        /// callers.
        /// </summary>
        private List<Guid> m_ObjectTypeGuids;
        private List<Sort> m_SortCriteria;
        private List<Filter> m_FilterCriteria;
        #region Construction
        /// <summary>
        /// Defaults to 1000, and LoadFromQueuedObject overwrites it only when the payload has a
        /// RowLimit key.
        /// </summary>
        public int RowLimit { get; set; }
        public Query()
        {
            // False joins the filter conditions with AND; true joins them with OR.
            Inclusive = false;
            Guid = Guid.NewGuid();
            SortCriteria = new List<Sort>();
            FilterCriteria = new List<Filter>();
            ObjectTypeGuids = new List<Guid>();
            AllowNoFilter = true;
            AffectInstanceData = true;
            UseAggregateColumns = true;
            ShowChildCount = QueryChildCount.ShowLeft;
            ShowMetadata = QueryMetadata.ShowLeft;
            ShowViewNotViewed = QueryViewed.Hidden;
            RowLimit = 1000;
            RelatedAssetQuestionGuid = Guid.Empty;
        }
        #endregion

        #region Propreties
        public Guid RelatedAssetQuestionGuid { get; set; }
        public int SequenceNumber { get; set; }
        public Guid? ParentQueryGuid { get; set; }
        /// <summary>
        /// Applies only between filter conditions; in GetWhere and GetServerWhere the object-type
        /// and parent conditions are always joined with AND after the grouped filters.
        /// </summary>
        public bool Inclusive { get; set; }
        public Guid? ParentObjectGuid { get; set; }
        /// <summary>
        /// When this holds a non-empty Guid, GetWhere and GetServerWhere ignore every other
        /// criterion and return a single Guid match.
        /// </summary>
        public Guid? ObjectGuid { get; set; }
        public QueryTypes QueryType { get; set; }
        public bool AllowNoFilter { get; set; }
        public string GridLayout { get; set; }
        public bool UseAggregateColumns { get; set; }
        /// <summary>
        /// GetWhere turns this into an IN list only for Inspection queries with at least one Guid
        /// or All queries with at least two; GetServerWhere never reads it.
        /// </summary>
        public List<Guid> ObjectTypeGuids
        {
            get
            {
                if (m_ObjectTypeGuids == null)
                {
                    m_ObjectTypeGuids = new List<Guid>();
                }
                return m_ObjectTypeGuids;
            }
            set
            {
                m_ObjectTypeGuids = value;
            }
        }
        public List<Sort> SortCriteria
        {
            get
            {
                if (m_SortCriteria == null)
                {
                    m_SortCriteria = new List<Sort>();
                }
                return m_SortCriteria;
            }
            set
            {
                m_SortCriteria = value;
            }
        }
        public List<Filter> FilterCriteria
        {
            get
            {
                if (m_FilterCriteria == null)
                {
                    m_FilterCriteria = new List<Filter>();
                }
                return m_FilterCriteria;
            }
            set
            {
                m_FilterCriteria = value;
            }
        }
        public QueryMetadata ShowMetadata { get; set; }
        public QueryViewed ShowViewNotViewed { get; set; }
        public QueryChildCount ShowChildCount { get; set; }
        
        public String ServerIndexQuery { get; set; }

        public bool RunOnServer { get; set; }
        public bool AffectInstanceData { get; set; }
        /// <summary>
        /// GetWhere passes this to each filter's GetFilter, while GetServerWhere passes null
        /// instead.
        /// </summary>
        public BONHandler QueryBonHandler { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Sets the Query Type based on the doc type supplied
        /// </summary>
        /// <param name="_docType">The type document that is being queried</param>
        public void SetQueryType(IDocumentType _docType=null)
        {
            //Use Query Types to decide how to query.
            if (_docType is ItemType)
            {
                QueryType = QueryTypes.Item;
            }
            else if (_docType is InspectionType)
            {
                QueryType = QueryTypes.Inspection;
            }
            else if (_docType is FormType)
            {
                QueryType = QueryTypes.Form;
            }
            else
            {
                // Also reached for null, since the is test is false for null, so calling with no
                // argument sets All.
                QueryType = QueryTypes.All;
            }
        }
        /// <summary>
        /// Scans every value of every filter and stops at the first one whose Value is a
        /// BonExpression. Filters with null Values are skipped, and an empty filter list gives
        /// false.
        /// </summary>
        public bool RequiresBonHandler()
        {
            if (FilterCriteria != null)
            {
                foreach (Filter filter in FilterCriteria)
                {
                    if (filter.Values != null)
                    {
                        foreach (Answer answer in filter.Values)
                        {
                            if (answer.Value is BonExpression)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        
        public string GetWhere()
        {
            // A single-object lookup short-circuits, so filters, type and parent conditions are
            // not added.
            if (!GuidHelper.IsNullOrEmpty(ObjectGuid))
            {
                return "WHERE Guid = '" + ObjectGuid.Value.ToString() + "'";
            }

            StringBuilder wherePieces = new StringBuilder();
            foreach (Filter filter in FilterCriteria)
            {
                // Position filters are left out of the local clause; only GetServerWhere turns
                // them into a spatial test.
                if (filter.FilterOn.Guid != GuidConstants.DOC_SP_POSITION)
                {
                    string f = filter.GetFilter(QueryBonHandler);

                    // A null filter result adds nothing, not even a separator.
                    if (f != null)
                    {
                        wherePieces.Append(f);
                        if (Inclusive)
                        {
                            wherePieces.Append(" OR ");
                        }
                        else
                        {
                            wherePieces.Append(" AND ");
                        }
                    }
                }
            }
            // Strips the separator left after the last filter: " OR " is 4 characters and " AND "
            // is 5. For filters A and B with Inclusive false the builder holds "A AND B AND " and
            // becomes "A AND B".
            if (Inclusive && wherePieces.Length >= 4)
            {//Decrement from here for the OR
                wherePieces.Remove(wherePieces.Length - 4, 4);
            }
            else if (!Inclusive && wherePieces.Length >= 5)
            {//Decrement from here for the AND
                wherePieces.Remove(wherePieces.Length - 5, 5);
            }
            // The parentheses keep OR-joined filters together so the later AND conditions apply to
            // the whole group, as in "(A OR B) AND ".
            if (wherePieces.Length > 0)
            {
                wherePieces.Insert(0, "(");
                wherePieces.Append(") AND ");
            }
            // && binds tighter than ||, so this is true for Inspection with one or more type Guids
            // or for All with two or more. Item and Form queries never get the IN list.
            if (QueryType == QueryTypes.Inspection && ObjectTypeGuids.Count > 0 || QueryType == QueryTypes.All && ObjectTypeGuids.Count > 1)
            {//Include InternalObjectTypeGuids if there is more than one or if this is an inspection query
                wherePieces.Append("InternalObjectTypeGuid IN (");
                foreach (Guid typeGuid in ObjectTypeGuids)
                {
                    wherePieces.Append("'" + typeGuid.ToString() + "', ");
                }
                // Drops the ", " after the last Guid before the list is closed.
                wherePieces.Remove(wherePieces.Length - 2, 2);
                wherePieces.Append(") AND ");
            }

            if (!GuidHelper.IsNullOrEmpty(ParentObjectGuid))
            {
                wherePieces.Append("ParentGuid = '");
                wherePieces.Append(ParentObjectGuid.Value.ToString());
                wherePieces.Append("' AND ");
            }
            // Every piece appended since the filters ends in " AND ", so this strips the last one.
            // Filters A and B with Inclusive false, type Guids g1 and g2 on an All query and no
            // parent give "WHERE (A AND B) AND InternalObjectTypeGuid IN ('g1', 'g2')".
            if (wherePieces.Length >= 5)
            {
                wherePieces.Remove(wherePieces.Length - 5, 5);
            }
            // An empty builder means no conditions, so the method returns an empty string rather
            // than a bare WHERE.
            if (wherePieces.Length > 0)
            {
                return "WHERE " + wherePieces;
            }
            else
                return "";
        }

        /// <summary>
        /// Server-side variant of GetWhere. It passes null to GetFilter, converts position filters
        /// with GetGeoBoxStatement and adds no object-type list. It returns text starting with AND
        /// instead of WHERE, so the caller appends it after an existing condition. The ObjectGuid
        /// case still returns a complete WHERE clause.
        /// </summary>
        public string GetServerWhere()
        {
            if (!GuidHelper.IsNullOrEmpty(ObjectGuid))
            {
                return "WHERE Guid = '" + ObjectGuid.Value.ToString() + "'";
            }

            StringBuilder wherePieces = new StringBuilder();
            foreach (Filter filter in FilterCriteria)
            {
                String f;
                // Position filters become a Geom intersection test instead of a column comparison.
                if (filter.FilterOn.Guid == GuidConstants.DOC_SP_POSITION)
                {
                    f = GetGeoBoxStatement(filter);
                }
                else
                {
                    f = filter.GetFilter(null);
                }
                if (f != null)
                {
                    wherePieces.Append(f);
                    if (Inclusive)
                    {
                        wherePieces.Append(" OR ");
                    }
                    else
                    {
                        wherePieces.Append(" AND ");
                    }
                }
            }

            if (Inclusive && wherePieces.Length >= 4)
            {//Decrement from here for the OR
                wherePieces.Remove(wherePieces.Length - 4, 4);
            }
            else if (!Inclusive && wherePieces.Length >= 5)
            {//Decrement from here for the AND
                wherePieces.Remove(wherePieces.Length - 5, 5);
            }
            if (wherePieces.Length > 0)
            {
                // For a single filter X and no parent, the builder goes from "X AND " to "X", then
                // to "AND (X) AND ", and ends as "AND (X)" after the last trim.
                wherePieces.Insert(0, "AND (");
                wherePieces.Append(") AND ");
            }
            if (!GuidHelper.IsNullOrEmpty(ParentObjectGuid))
            {
                wherePieces.Append("ParentGuid = '");
                wherePieces.Append(ParentObjectGuid.Value.ToString());
                wherePieces.Append("' AND ");



            }
            // Removes the trailing " AND " left by the filter group or the parent condition.
            if (wherePieces.Length >= 5)
            {
                wherePieces.Remove(wherePieces.Length - 5, 5);
            }
            if (wherePieces.Length > 0)
            {
                return wherePieces.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Uses only the first filter value. When that value is a GeoBox, its geometry text is
        /// wrapped in a SQL Server geography STIntersects test with SRID 4326 (WGS 84 coordinates),
        /// which equals 1 for rows whose Geom overlaps the box. Any other case returns an empty
        /// string.
        /// </summary>
        private static string GetGeoBoxStatement(Filter _filter)
        {
            if (_filter.Values.Count > 0 && _filter.Values[0].Value is GeoBox)
            {
                GeoBox box = (_filter.Values[0].Value as GeoBox);
                if (box != null)
                {
                    return String.Format(" Geom.STIntersects(geography::STGeomFromText('{0}', 4326))=1 ", box.GetGeometryText());
                }
            }
            return "";
        }

        /// <summary>
        /// Joins every non-empty sort statement with commas and drops the final comma. Sorts "Name
        /// ASC" and "Date DESC" give " ORDER BY Name ASC,Date DESC", and no usable sorts give an
        /// empty string. The leading space lets the result be appended directly to a query.
        /// </summary>
        public string GetOrder()
        {
            StringBuilder orderPieces = new StringBuilder();

            foreach (Sort sort in SortCriteria)
            {
                string sortstmt = sort.GetSort();
                if (!string.IsNullOrEmpty(sortstmt))
                {
                    orderPieces.Append(sortstmt);
                    orderPieces.Append(",");
                }
            }

            if (orderPieces.Length > 1)
            {
                orderPieces.Remove(orderPieces.Length - 1, 1);
            }

            if (orderPieces.Length > 0)
            {
                return " ORDER BY " + orderPieces;
            }

            return "";
        }
        /// <summary>
        /// Builds extra select columns from the sort list, each preceded by a comma so the text can
        /// follow an existing column list, for example ",colA,colB". Sorts on a StaticQuestionType
        /// are skipped, and no columns give an empty string.
        /// </summary>
        public string GetExtendedSelect()
        {
            StringBuilder orderPieces = new StringBuilder();

            foreach (Sort sort in SortCriteria)
            {
                if (sort.SortOn.GetType() != typeof(StaticQuestionType))
                {
                    string sortstmt = sort.GetSortColumn();
                    if (!string.IsNullOrEmpty(sortstmt))
                    {
                        orderPieces.Append(",");
                        orderPieces.Append(sortstmt);
                    }
                }
            }

            return orderPieces.ToString();
        }

        /// <summary>
        /// Follows the first sort's SortOn, BiomeDataType and DataType, and returns null when the
        /// sort list is empty or any link is null.
        /// </summary>
        public BiomeType GetPrimarySortType()
        {
            if (SortCriteria.Count > 0)
            {
                Sort sort = SortCriteria[0];
                if (sort.SortOn != null)
                {
                    if (sort.SortOn.BiomeDataType != null)
                    {
                        if (sort.SortOn.BiomeDataType.DataType != null)
                        {
                            return sort.SortOn.BiomeDataType.DataType;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first sort's column, or null when there are no sorts.
        /// </summary>
        public string GetPrimarySortColumn()
        {
            if (SortCriteria.Count > 0)
            {
                return SortCriteria[0].GetSortColumn();
            }
            return null;
        }
        /// <summary>
        /// Merges another query's criteria into this one. Object type Guids are added only if not
        /// already present, while filters and sorts are appended in order without duplicate checks,
        /// so this query's existing first sort stays primary.
        /// </summary>
        public void Append(Query _query)
        {
            //Add ObjectTypes
            foreach (Guid objectTypeGuid in _query.ObjectTypeGuids)
            {
                if (!ObjectTypeGuids.Contains(objectTypeGuid))
                {
                    ObjectTypeGuids.Add(objectTypeGuid);
                }
            }

            //Add FilterCriteria
            foreach (Filter filter in _query.FilterCriteria)
            {
                FilterCriteria.Add(filter);
            }

            //Add SortCriteria
            foreach (Sort sort in _query.SortCriteria)
            {
                SortCriteria.Add(sort);
            }

        }

        #endregion

        #region Serialization
        /// <summary>
        /// Writes the settings under fixed keys that LoadFromQueuedObject reads back.
        /// RelatedAssetQuestionGuid, AllowNoFilter, RunOnServer and QueryBonHandler are not
        /// written, so they do not travel through the QueuedObject.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();

            //Set the type.
            queuedObject.SetTypeName(GetType());

            queuedObject.Add("QueryType", QueryType);
            queuedObject.Add("Inclusive", Inclusive);
            queuedObject.Add("ParentQueryGuid", ParentQueryGuid);
            queuedObject.AddList<Guid>("ObjectTypeGuids", ObjectTypeGuids);
            queuedObject.AddList<Sort>("SortCriteria", SortCriteria);
            queuedObject.AddList<Filter>("FilterCriteria", FilterCriteria);
            queuedObject.Add("ParentObjectGuid", ParentObjectGuid);
            queuedObject.Add("ObjectGuid", ObjectGuid);
            queuedObject.Add("GridLayout", GridLayout);
            queuedObject.Add("ServerIndexQuery", this.ServerIndexQuery);
            queuedObject.Add("UseAggregateColumns", UseAggregateColumns);
            queuedObject.Add("ShowMetadata", ShowMetadata);
            queuedObject.Add("ShowViewNotViewed", ShowViewNotViewed);
            queuedObject.Add("ShowChildCount", ShowChildCount);
            queuedObject.Add("AffectInstanceData", AffectInstanceData);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("RowLimit", RowLimit);
            
            return queuedObject;
        }
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // The first eight keys are read without a presence check. The later ones are guarded
            // by ContainsKey, so a payload missing them leaves the current values, which on a new
            // object are the constructor defaults.
            base.LoadFromQueuedObject(_queuedObject);

            QueryType = _queuedObject.GetEnum<QueryTypes>("QueryType");
            Inclusive = _queuedObject.GetBool("Inclusive");
            ParentQueryGuid = _queuedObject.GetNullableGuid("ParentQueryGuid");
            // If GetList yields null, the lazy getters still hand out an empty list.
            ObjectTypeGuids = _queuedObject.GetList<Guid>("ObjectTypeGuids");
            SortCriteria = _queuedObject.GetList<Sort>("SortCriteria");
            FilterCriteria = _queuedObject.GetList<Filter>("FilterCriteria");
            ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
            ObjectGuid = _queuedObject.GetNullableGuid("ObjectGuid");

            if (_queuedObject.ContainsKey("GridLayout"))
            {
                GridLayout = _queuedObject.GetString("GridLayout");
            }
            if (_queuedObject.ContainsKey("UseAggregateColumns"))
            {
                UseAggregateColumns = _queuedObject.GetBool("UseAggregateColumns");
            }

            if (_queuedObject.ContainsKey("ShowMetadata"))
            {
                ShowMetadata = _queuedObject.GetEnum<QueryMetadata>("ShowMetadata");
            }
            if (_queuedObject.ContainsKey("ShowViewNotViewed"))
            {
                ShowViewNotViewed = _queuedObject.GetEnum<QueryViewed>("ShowViewNotViewed");
            }
            if (_queuedObject.ContainsKey("ShowChildCount"))
            {
                ShowChildCount = _queuedObject.GetEnum<QueryChildCount>("ShowChildCount");
            }
            if (_queuedObject.ContainsKey("AffectInstanceData"))
            {
                AffectInstanceData = _queuedObject.GetBool("AffectInstanceData");
            }

            if (_queuedObject.ContainsKey("ServerIndexQuery"))
            {
                this.ServerIndexQuery = _queuedObject.GetString("ServerIndexQuery");
            }
            if (_queuedObject.ContainsKey("RowLimit"))
            {
                RowLimit = _queuedObject.GetInt("RowLimit", 1000);
            }
            // Read without a ContainsKey guard, with 0 passed as the fallback.
            SequenceNumber = _queuedObject.GetInt("SequenceNumber", 0);
        }
        #endregion

    }
}
