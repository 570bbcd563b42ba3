/*
 * Declares the record shapes that the AWS SDK's DynamoDB object persistence model maps to and from
 * table items: an account, a per-document usage record and a user, each keyed by the property
 * marked as hash key. Nested object lists and Boolean flags are written through the DynamoHelper
 * converters instead of the SDK's own mapping. A new nested-list or Boolean property needs the
 * same converter attribute to be stored the same way. The account adds in-memory lookups that walk
 * its embedded users and their vertical entries; nothing else here holds logic.
 */
using System;
using System.Collections.Generic;

using Amazon.DynamoDBv2.DataModel;

using NorreRex.Helpers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Account item whose hash key is Guid. Its users and verticals are embedded in the same item
    /// as converted lists, so they are read and written together with the account rather than as
    /// separate items.
    /// </summary>
    public class APAccount
    {
        [DynamoDBHashKey]
        public String Guid { get; set; }

        [DynamoDBProperty]
        public String Name { get; set; }

        [DynamoDBProperty]
        public String OwnerIdentifier { get; set; }

        [DynamoDBProperty]
        public String OwnerEmail { get; set; }

        /// <summary>
        /// Nothing here initialises this list, so it stays null until it is assigned or loaded.
        /// </summary>
        [DynamoDBProperty(Converter = typeof(DynamoHelper.ListConverter<AccountVertical>))]
        public List<AccountVertical> Verticals { get; set; }

        [DynamoDBProperty(Converter = typeof(DynamoHelper.ListConverter<AccountUser>))]
        public List<AccountUser> Users { get; set; }

        /// <summary>
        /// Booleans on this and the nested records go through DynamoHelper.BoolConverter; a new
        /// flag without that attribute would fall back to the SDK's default handling.
        /// </summary>
        [DynamoDBProperty(Converter = typeof(DynamoHelper.BoolConverter))]
        public Boolean BillingInfoSet { get; set; }

        [DynamoDBProperty]
        public String BillingAccountNumber { get; set; }

        [DynamoDBProperty]
        public DateTime CreatedDateTime { get; set; }

        [DynamoDBProperty]
        public String CreatedBy { get; set; }

        [DynamoDBProperty]
        public DateTime LastModifiedDateTime { get; set; }

        [DynamoDBProperty]
        public String LastModifiedBy { get; set; }

        /// <summary>
        /// Nullable, unlike CreatedDateTime and LastModifiedDateTime, so an account can carry no
        /// trial expiry (and, below, no suspension time) at all.
        /// </summary>
        [DynamoDBProperty]
        public DateTime? TrialExpiration { get; set; }

        [DynamoDBProperty]
        public String Status { get; set; }

        [DynamoDBProperty]
        public String SuspendReason { get; set; }

        [DynamoDBProperty]
        public DateTime? SuspensionDateTime { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter) )]
        public Boolean OnTrial { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter) )]
        public Boolean Discard { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter) )]
        public Boolean EulaAccepted { get; set; }

        [DynamoDBProperty]
        public DateTime? LatestBillableUsage { get; set; }

        /// <summary>
        /// Linear scan of Users that returns the first entry whose ExternalIdentifier equals the
        /// argument ignoring case, using the current culture's comparison; for example "AbC" finds
        /// a user stored as "abc". It returns null when Users is null or nothing matches.
        /// String.Compare treats two nulls as equal, so a null argument returns the first user
        /// whose ExternalIdentifier is null. If entries differ only by case, the earlier one in the
        /// list wins.
        /// </summary>
        public AccountUser GetUser( String _externalId )
        {
            // Users stays null until assigned, so the scan is skipped rather than throwing.
            if( this.Users != null )
            {
                foreach( AccountUser user in this.Users)
                {
                    if( String.Compare( user.ExternalIdentifier, _externalId, true ) == 0)
                    {
                        return user;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Two-step lookup: it finds the user by external id, then that user's vertical entry by
        /// guid. It returns null if either step finds nothing, so callers cannot tell which one
        /// missed.
        /// </summary>
        public AccountUserVertical GetUserVertical( String _userExtId, String _vertGuid )
        {
            AccountUser user = this.GetUser( _userExtId );

            if ( user != null )
            {
                return user.GetVertical( _vertGuid );
            }

            return null;
        }


        #region classes

        /// <summary>
        /// Vertical entry embedded in an account's Verticals list; it has no hash key of its own
        /// and exists only inside the account item.
        /// </summary>
        public class AccountVertical
        {
            [DynamoDBProperty]
            public String ClientName { get; set; }

            [DynamoDBProperty]
            public String Guid { get; set; }

            [DynamoDBProperty]
            public String KeysetGuid { get; set; }

            [DynamoDBProperty]
            public String VerticalTags { get; set; }

            [DynamoDBProperty]
            public String PackageTags { get; set; }

            [DynamoDBProperty]
            public String Name { get; set; }

            [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter ) )]
            public Boolean Active { get; set; }

            [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter ) )]
            public Boolean BillingInfoSet { get; set; }
        }


        /// <summary>
        /// A user's membership in one account, embedded in Users. ExternalIdentifier is what
        /// GetUser matches on, and it has the same property name as APUser's hash key.
        /// InviteDateTime is kept as a string, not a DateTime.
        /// </summary>
        public class AccountUser
        {
            [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter ) )]
            public Boolean Admin { get; set; }

            [DynamoDBProperty]
            public String ExternalIdentifier { get; set; }

            [DynamoDBProperty( Converter = typeof( DynamoHelper.ListConverter<AccountUserVertical>) )]
            public List<AccountUserVertical> Verticals { get; set; }

            [DynamoDBProperty]
            public String InviteIdentifier { get; set; }

            [DynamoDBProperty]
            public String InviteDateTime { get; set; }

            /// <summary>
            /// Same pattern as GetUser: a case-insensitive scan of this user's Verticals by Guid,
            /// where the first match wins. It returns null when the list is null or has no match.
            /// </summary>
            public AccountUserVertical GetVertical( String _guid )
            {
                if( this.Verticals != null )
                {
                    foreach( AccountUserVertical vert in this.Verticals )
                    {
                        if( String.Compare( vert.Guid, _guid, true ) == 0 )
                        {
                            return vert;
                        }
                    }
                }

                return null;
            }
        }


        /// <summary>
        /// Ties a membership to one vertical through Guid, the value GetVertical compares against,
        /// together with a party identifier.
        /// </summary>
        public class AccountUserVertical
        {
            [DynamoDBProperty]
            public String Guid { get; set; }

            [DynamoDBProperty]
            public String PartyIdentifier { get; set; }
        }

        #endregion
    }


    /// <summary>
    /// Standalone item keyed by its own Guid. The account, keyset, vertical and document-type guids
    /// are held as plain strings, so these rows relate to accounts only by value, not by embedding.
    /// RowVersion is a string here as well.
    /// </summary>
    public class APDocInstanceUsage
    {
        [DynamoDBHashKey]
        public String Guid { get; set; }

        [DynamoDBProperty]
        public String ParentGuid { get; set; }

        [DynamoDBProperty]
        public String AccountGuid { get; set; }

        [DynamoDBProperty]
        public String KeysetGuid { get; set; }

        [DynamoDBProperty]
        public String VerticalGuid { get; set; }

        [DynamoDBProperty]
        public String VerticalName { get; set; }

        [DynamoDBProperty]
        public String DocTypeGuid { get; set; }

        [DynamoDBProperty]
        public DateTime CreatedDateTime { get; set; }

        [DynamoDBProperty]
        public String CreatedBy { get; set; }

        [DynamoDBProperty]
        public String CreatedByDevice { get; set; }

        [DynamoDBProperty]
        public DateTime LastModifiedDateTime { get; set; }

        [DynamoDBProperty]
        public String LastModifiedBy { get; set; }

        [DynamoDBProperty]
        public String LastModifiedByDevice { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter ) )]
        public Boolean Active { get; set; }

        [DynamoDBProperty]
        public String RowVersion { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor1 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor2 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor3 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor4 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor5 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor6 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor7 { get; set; }

        [DynamoDBProperty]
        public String ObjectDescriptor8 { get; set; }
    }

    /// <summary>
    /// User item keyed by ExternalIdentifier rather than a Guid. Its invites and keyset access
    /// entries are embedded lists that use the same list converter as the account record.
    /// </summary>
    public class APUser
    {
        [DynamoDBHashKey]
        public String ExternalIdentifier { get; set; }

        [DynamoDBProperty]
        public String Username { get; set; }

        [DynamoDBProperty]
        public String FirstName { get; set; }

        [DynamoDBProperty]
        public String LastName { get; set; }

        [DynamoDBProperty]
        public String Email { get; set; }

        [DynamoDBProperty]
        public String Phone { get; set; }

        [DynamoDBProperty]
        public DateTime CreatedDateTime { get; set; }

        [DynamoDBProperty]
        public String CreatedBy { get; set; }

        [DynamoDBProperty]
        public DateTime LastModifiedDateTime { get; set; }

        [DynamoDBProperty]
        public String LastModifiedBy { get; set; }

        [DynamoDBProperty]
        public String InviteIdentifier { get; set; }

        [DynamoDBProperty]
        public String InviteAccountGuid { get; set; }

        [DynamoDBProperty]
        public String IdentityProvider { get; set; }

        [DynamoDBProperty]
        public String ProviderIdentifier { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.ListConverter<APAccountInvites>) )]
        public List<APAccountInvites> AccountInvites { get; set; }

        [DynamoDBProperty( Converter = typeof( DynamoHelper.ListConverter<APKeysetAccess>) )]
        public List<APKeysetAccess> KeysetAccessReference { get; set; }

        #region classes

        /// <summary>
        /// Entry in KeysetAccessReference that pairs a keyset guid with a party guid and has its
        /// own Active flag.
        /// </summary>
        public class APKeysetAccess
        {
            [DynamoDBProperty]
            public String KeysetGuid { get; set; }

            [DynamoDBProperty]
            public String PartyGuid { get; set; }

            [DynamoDBProperty( Converter = typeof( DynamoHelper.BoolConverter ) )]
            public Boolean Active { get; set; }
        }

        public class APAccountInvites
        {
            [DynamoDBProperty]
            public String Guid { get; set; }
        }

        #endregion
    }
}
