using System;
using System.Collections.Generic;

namespace NorreRex.Objects
{
    /// <summary>
    /// The buttons a tenant hides on a device (the value of the UI_SPD_HIDE_BUTTON_AN and
    /// UI_SPD_HIDE_BUTTON_IOS settings). A button is named either by its HideButton name or by one
    /// of its skin paths.
    /// </summary>
    public class HideButtonSet : AbstractObject
    {
        public HideButtonSet()
        {
            Buttons = new List<HideButton>();
        }

        public List<HideButton> Buttons { get; set; }

        /// <summary>
        /// True when a button marked Hide carries this name or skin path.
        /// </summary>
        public bool ShouldHideButton(string _nameOrSkinPath)
        {
            foreach (HideButton button in Buttons)
            {
                if (button.Hide && (button.Name == _nameOrSkinPath || button.SkinPaths.Contains(_nameOrSkinPath)))
                {
                    return true;
                }
            }
            return false;
        }

        #region IQueueSerializable Members

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());
            qo.AddList("Buttons", Buttons);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _qo)
        {
            base.LoadFromQueuedObject(_qo);
            Buttons = _qo.GetList<HideButton>("Buttons");
        }

        #endregion
    }
}
