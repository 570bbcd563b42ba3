/*
 * Reports usage totals for each enterprise. Enterprise GUIDs are read from the ENTERPRISE_GUID
 * answer of reference items and passed to the summary DAO. GetAdminSummaries goes through every
 * stored account document and gathers its active child references of the given type. It sums their
 * summaries with GenerateTotalRow and labels the row with the account's EMAIL answer or its GUID.
 * The server-object manager and the DAO are both built once, in the constructor, from the same
 * database configuration.
 */
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.DAOs;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Validator;
using System;
using System.Collections.Generic;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.ServerData.Managers
{
    public class ClientUsageManager : AbstractManager
    {
        private readonly ServerObjectManager m_SOM;
        private readonly ClientUsageSummaryDAO m_summaryDAO;
        public ClientUsageManager( DatabaseConfig _databaseConfig ) : base( _databaseConfig )
        {
            m_SOM = new ServerObjectManager( DBConfig, true );
            m_summaryDAO = new ClientUsageSummaryDAO( DBConfig );
        }

        public List<ClientUsageSummary> GetSummaries( List<Guid> _keysetGuids )
        {
            // An empty key list returns an empty result without calling the DAO.
            if( _keysetGuids.Count == 0 )
                return new List<ClientUsageSummary>();
            else
                return m_summaryDAO.GetSummaries( _keysetGuids );
        }

        /// <summary>
        /// Parses the references for ENTERPRISE_GUID and gets the summaries of those enterprises
        /// </summary>
        public List<ClientUsageSummary> GetSummariesFromAccountEnterpriseReferences( List<Item> _references, ItemType _referenceType )
        {
            var keysetGuids = new List<Guid>();
            foreach( var reference in _references )
            {
                var result = Guid.Empty;
                // Blank answers and strings that do not parse as a GUID are skipped without error;
                // duplicate GUIDs are kept as found.
                var enterpriseGuid = (string)QuestionHelper.FindQuestionAnswerValueByBONIdentifier( _referenceType, reference, "ENTERPRISE_GUID" );
                if( !string.IsNullOrWhiteSpace( enterpriseGuid ) )
                {
                    if( Guid.TryParse( enterpriseGuid, out result ) )
                        keysetGuids.Add( result );
                }
            }

            return GetSummaries( keysetGuids );
        }

        /// <summary>
        /// Gets all summaries for ADMINs only. Reach out to the database and get all document Admin guids then query off that
        /// </summary>
        public List<ClientUsageSummary> GetAdminSummaries( ItemType _accountDocType, ItemType _referenceType )
        {
            var summaries = new List<ClientUsageSummary>();
            // Every stored item of the account document type is visited, and the outer loop does
            // not filter by active state.
            var serverOm = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, _accountDocType.Guid );
            foreach( var so in serverOm )
            {
                var enterprise = ServerObjectManager.GetObject<Item>( so );
                var toRecurse = new List<Item>();
                // Child items are looked up with the account's keyset GUID and GUID. Only the
                // active ones whose type matches the reference type are kept.
                var subOrgs = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, so.KeysetGuid, so.Guid );
                foreach( var subData in subOrgs )
                {
                    var org = ServerObjectManager.GetObject<Item>( subData );
                    if( org.Active && org.TypeGuid == _referenceType.Guid )
                    {
                        toRecurse.Add( org );
                    }
                }

                // An account with no qualifying references produces no row at all, not a row of
                // zeros.
                if( toRecurse.Count > 0 )
                {
                    var singleSummary = GenerateTotalRow( GetSummariesFromAccountEnterpriseReferences( toRecurse, _referenceType ) );
                    // The placeholder name and empty GUID set by GenerateTotalRow are replaced
                    // with the account's own identity.
                    singleSummary.Guid = enterprise.Guid;
                    var name = QuestionHelper.FindQuestionAnswerValueByBONIdentifier( _accountDocType, enterprise, "EMAIL" );
                    if( name != null)
                        singleSummary.Name = name.ToString();  
                    else singleSummary.Name = enterprise.Guid.ToString();
                    summaries.Add( singleSummary );
                }
            }

            return summaries;
        }

        /// <summary>
        /// Sums each counter and size field into a new row named Total with an empty GUID, and an
        /// empty list yields a row of zeros. For example, rows with ItemCount 3 and 5 give
        /// ItemCount 8.
        /// </summary>
        public static ClientUsageSummary GenerateTotalRow( List<ClientUsageSummary> _summaries )
        {
           var ret = new ClientUsageSummary();
            ret.Name = "Total";
            ret.Guid = Guid.Empty;
            foreach( var summary in _summaries )
            {
                ret.ItemCount += summary.ItemCount;
                ret.InspectionCount += summary.InspectionCount;
                ret.FormCount += summary.FormCount;
                ret.BlobCount += summary.BlobCount;
                ret.BlobSize += summary.BlobSize;
                ret.ItemTypeCount += summary.ItemTypeCount;
                ret.InspectionTypeCount += summary.InspectionTypeCount;
                ret.FormTypeCount += summary.FormTypeCount;
                ret.PartyCount += summary.PartyCount;
                ret.SystemUserCount += summary.SystemUserCount;
                ret.ListTypeCount += summary.ListTypeCount;
                ret.ListValueCount += summary.ListValueCount;
            }

            return ret;
        }

        /// <summary>
        /// Converts a byte count to gigabytes of 1024^3 bytes with two decimals, so 1610612736
        /// gives 1.50GB. The number is formatted with the current culture, so the decimal separator
        /// can differ.
        /// </summary>
        public static string GetSizeString( long _size )
        {
            return ( (double)_size / 1024d / 1024d / 1024d ).ToString( "0.00" ) + "GB";
        }
    }
}
