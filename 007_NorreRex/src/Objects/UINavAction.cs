using System;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// Contains information related to a navigation action (moving from one UI component to another).
    /// The component to be moved to is identified by the Destination property.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class UINavAction : UIAction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UINavAction()
            : base()
        {
            // Navigation is handled by the UI rather than through DoAction.
            SupportsDoAction = false;
        }

        /// <summary>
        /// Navigation type.  Valid settings are defined in the meConstants library: DOCUMENTSTART->NAVTYPEDOCUMENT and ACTIVITYSTART->NAVTYPEACTIVITY.
        /// </summary>
        public String NavType { get; set; }

        /// <summary>
        /// The GUID of the destination to navigate to.
        /// </summary>
        public String Destination { get; set; }

        /// <summary>
        /// The object used to get the GUID of the destination to navigate to.
        /// </summary>
        public BonExpression DesinationBonExpression { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("NavType", this.NavType);
            qo.Add("Destination", this.Destination);
            qo.Add("DesinationBonExpression", this.DesinationBonExpression);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.NavType = _queuedObject.GetString("NavType");
            this.Destination = _queuedObject.GetString("Destination");
            // An older queued object may have no expression; a default that expects a Guid is
            // created so that DesinationBonExpression is never null after loading.
            BonExpression bonExp = _queuedObject.GetObject<BonExpression>("DesinationBonExpression");
            if (bonExp == null)
            {
                bonExp = new BonExpression();
                bonExp.ExpectedDataType = typeof(Guid);
            }
            this.DesinationBonExpression = bonExp;
        }
    }
}
