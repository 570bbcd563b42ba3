using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Abstracts an 'Address.'
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class Address : AbstractAttachableObject, ISpatiallyLocated
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Address()
            : base()
        { }

        /// <summary>
        /// Builds a town, state postal line from other Address members.
        /// </summary>
        public string CityStatePostal
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Null parts append as nothing, but the separators are always written; for
                // example, with only City "Boise" set, the result is "Boise,  ".
                sb.Append(City);
                sb.Append(", ");
                sb.Append(State);
                sb.Append(" ");
                sb.Append(PostalCode);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds a complete address string from other Address members.
        /// </summary>
        public string AddressString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Address1);
                // Lines are separated with CRLF.
                sb.Append("\r\n");
                // An Address2 that is null or only whitespace is skipped, so no blank line appears
                // between Address1 and the city line.
                if (Address2 != null && Address2.Trim() != string.Empty)
                {
                    sb.Append(Address2);
                    sb.Append("\r\n");
                }                
                sb.Append(City);
                sb.Append(", ");
                sb.Append(State);
                sb.Append(" ");
                sb.Append(PostalCode);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Null spatial reference
        /// </summary>
        [XmlIgnore]
        public ISpatialObject SpatialObject { get; set; }

        /// <summary>
        /// Address Street Line 1
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// Address Street Line 2
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Address City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Address State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Address Postal Code
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("Address1", Address1);
            qo.Add("Address2", Address2);
            qo.Add("City", City);
            qo.Add("State", State);
            qo.Add("PostalCode", PostalCode);
            qo.Add("Country", Country);
            // SpatialObject is still queued even though it is ignored for XML serialization.
            qo.Add("SpatialObject", SpatialObject);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject.
        /// </summary>
        /// <param name="_queuedObject">queuedObject.TypeName must equal "NorreRex.Objects.Address"</param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // A null queued object leaves the instance unchanged instead of throwing.
            if(_queuedObject != null)
            {
                base.LoadFromQueuedObject(_queuedObject);
                this.Address1 = _queuedObject.GetString("Address1");
                this.Address2 = _queuedObject.GetString("Address2");
                this.City = _queuedObject.GetString("City");
                this.State = _queuedObject.GetString("State");
                this.PostalCode = _queuedObject.GetString("PostalCode");
                this.Country = _queuedObject.GetString("Country");
                this.SpatialObject = _queuedObject.GetSpatialObject("SpatialObject");
            }
        }
    }
}
