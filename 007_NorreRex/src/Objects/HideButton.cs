/*
 * Named button that holds a description, a list of skin paths and a Hide flag. Its queue
 * serialization adds these fields on top of the AbstractObject base. The parameterless constructor
 * keeps SkinPaths non-null so that DisplaySkinPaths has a list to join.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    public class HideButton : AbstractObject, INamedObject
    {
        public HideButton()
        {
            SkinPaths = new List<string>();
        }

        /// <summary>
        /// Chains to the three-argument constructor first, so Hide is set after the name,
        /// description and paths.
        /// </summary>
        public HideButton(bool _hide, string _name, string _description, params string[] _skinPaths) : this(_name, _description, _skinPaths)
        {
            Hide = _hide;
        }

        public HideButton(string _name, string _description, params string[] _skinPaths)
        {
            Name = _name;
            Description = _description;
            // Copies the params array into a new list; passing null explicitly makes the List
            // constructor throw ArgumentNullException.
            SkinPaths = new List<string>(_skinPaths);
        }

        #region INamedObject Members

        public string Name { get; set; }

        #endregion INamedObject Members

        public string Description { get; set; }

        public List<string> SkinPaths { get; set; }

        public bool Hide { get; set; }

        public string DisplaySkinPaths => String.Join(", ", SkinPaths);

        #region IQueueSerializable Members

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());
            qo.Add("Name", Name);
            qo.Add("Description", Description);
            qo.AddList("SkinPaths", SkinPaths);
            qo.Add("Hide", Hide);
            return qo;
        }

        /// <summary>
        /// The base loads first, matching the write order, and then the same keys that
        /// GetQueuedObject writes are read back.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _qo)
        {
            base.LoadFromQueuedObject(_qo);
            Name = _qo.GetString("Name");
            Description = _qo.GetString("Description");
            SkinPaths = _qo.GetList<string>("SkinPaths");
            Hide = _qo.GetBool("Hide");
        }

        #endregion
    }
}
