/*
 * Converts between an internal Answer and a flat, serialisable facade form in both directions. The
 * constructor flattens an Answer and turns list-value references into their Bon identifiers
 * through the data provider. Convert rebuilds an Answer by looking those identifiers up again in
 * the given list types and converts the text Value to the expected type.
 */
using System;

using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

using Newtonsoft.Json;

namespace NorreRex.Objects.Facades
{
    [Serializable]
    public class FacadeAnswer
    {
        public Int32 SequenceNumber { get; set; }

        public String UnitOfMeasureValueBonId { get; set; }

        public String UnitOfMeasureValue { get; set; }

        public String ExtendedValue { get; set; }

        public String ReportInfo { get; set; }

        public String ExternalIdentifier { get; set; }

        public String Value { get; set; }

        public FacadeAnswer()
        {
        }

        /// <summary>
        /// The unit-of-measure guid is resolved through the data provider; if the provider returns
        /// no list value, UnitOfMeasureValueBonId stays null instead of failing.
        /// </summary>
        public FacadeAnswer( Answer _answer, IClientDataProvider _dataProvider, FacadeOptions _options )
            : this()
        {
            this.SequenceNumber = _answer.SequenceNumber;

            if( _answer.UnitOfMeasureValueGuid.HasValue == true )
            {
                ListValue lv = _dataProvider.GetListValue( _answer.UnitOfMeasureValueGuid.Value );

                if( lv != null )
                {
                    this.UnitOfMeasureValueBonId = lv.BonIdentifier;
                }
            }

            this.UnitOfMeasureValue = _answer.UnitOfMeasureValue;

            this.ExtendedValue = HandleObjectResult( _answer.ExtendedValue, _options );

            this.ReportInfo = _answer.ReportInfo;

            this.ExternalIdentifier = _answer.ExternalIdentifier;

            // A ListValue answer is exported by its BonIdentifier, which is the value Convert
            // later uses to find the list value again. Any other answer exports Value as text.
            if( _answer is ListValue )
            {
                this.Value = _answer.BonIdentifier;
            }
            else
            {
                this.Value = this.HandleObjectResult( _answer.Value, _options );
            }
        }

        /// <summary>
        /// Blob pointers are checked first and delegated. Null stays null rather than becoming
        /// text, and anything else uses its ToString, so the integer 42 becomes "42".
        /// </summary>
        public String HandleObjectResult( Object _obj, FacadeOptions _options )
        {
            if( _obj is BlobPointer )
            {
                return HandleBlobPointer( _obj as BlobPointer, _options );
            }
            else if( _obj == null )
            {
                return null;
            }

            return _obj.ToString();
        }


        private String HandleBlobPointer( BlobPointer _blobPointer, FacadeOptions _options )
        {
            if ( String.IsNullOrEmpty( _options.MediaFileLocation ) == false )
            {
                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// With a list type guid, Convert first tries to resolve this.Value as a Bon identifier in
        /// that list. When found, it returns the stored ListValue itself, so SequenceNumber, unit
        /// of measure and the other fields of this facade are not applied to it. With no match, it
        /// fills a new ListValue with ListTypeGuid set, the same way it fills a plain Answer.
        /// _parentGuid is not read.
        /// </summary>
        public Answer Convert( Guid _parentGuid, Guid? _unitOfMeasureListTypeGuid, Guid? _listTypeGuid, Type _expectedDataType, IClientDataProvider _dataProvider )
        {
            Answer answer = new Answer();

            if( _listTypeGuid.HasValue == true )
            {
                answer = new ListValue()
                {
                    ListTypeGuid = _listTypeGuid,
                };

                // matchup/get list type
                ListValue lv = FacadeHelper.GetListValueByBonId( _dataProvider, _listTypeGuid.Value, this.Value );

                if( lv != null )
                {
                    // we are done here
                    return lv;
                }
            }

            answer.SequenceNumber = this.SequenceNumber;

            // get uom
            if( _unitOfMeasureListTypeGuid.HasValue == true )
            {
                // The unit's Bon identifier is mapped back to a guid only when a unit-of-measure
                // list type is given; otherwise the guid stays unset.
                answer.UnitOfMeasureValueGuid = FacadeHelper.GetListValueGuidByBonId(
                    _dataProvider,
                    _unitOfMeasureListTypeGuid.Value,
                    this.UnitOfMeasureValueBonId );
            }

            answer.UnitOfMeasureValue = this.UnitOfMeasureValue;

            answer.ExtendedValue = this.ExtendedValue;

            answer.ReportInfo = this.ReportInfo;

            answer.ExternalIdentifier = this.ExternalIdentifier;

            answer.Value = TypeHelper.ConvertToType( this.Value, _expectedDataType, null );

            return answer;
        }
    }
}
