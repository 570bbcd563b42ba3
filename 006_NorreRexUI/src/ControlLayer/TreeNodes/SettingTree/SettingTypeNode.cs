/*
 * A tree node for one setting type has a checkbox. Its starting state comes from the node's
 * inherited and direct settings of that type. Later checkbox changes become a new Setting that is
 * sent to listeners. The constructor scans IndirectSettings first and then DirectSettings, so a
 * direct value overwrites the inherited state. ChangeCheckBoxStatus, reached through
 * RequiredSettingChangedDelegate, builds the setting with GetSettingAnswer and raises
 * OnNodeChanged before EventSettingsChanged. GetDirectNodeSetting and GetNodeSettingsType read
 * values back from SNode and from the cached setting types.
 */
using System;
using System.Drawing;
using Telerik.WinControls.UI;

namespace NorreRex.UI.ControlLayer.TreeNodes.SettingTree
{
    public class SettingTypeNode : SimpleNode
    {
        #region Constructor(s)
        public SettingTypeNode(NorreRex.Objects.Node _node, NorreRex.Objects.SettingType _settingType)
            : base(_node)
        {
            SettingType = _settingType;

            // Binds the stored delegate to ChangeCheckBoxStatus, so invoking it with a checkbox
            // state builds and reports the matching setting.
            RequiredSettingChangedDelegate = new CheckBoxStatusHasChanged(this.ChangeCheckBoxStatus);
            // The cast yields null when the node is not a SettingNode. In that case both setting
            // scans below are skipped and the checkbox keeps its base state.
            SNode = _node as NorreRex.Objects.SettingNode;
            NodeTextColor = Color.Black;
            this.BApp = _node.NodeObject as NorreRex.Objects.BiomeApplication;
            // When the node carries a BiomeApplication, its description becomes the text and the
            // tooltip.
            if (this.BApp != null)
            {
                this.Text = BApp.Description;
                base.ToolTipText = BApp.Description;
            }
            // setToSettingsType receives the application description (or the base text), because
            // Text is replaced by the setting type's description only on the next step. Swapping
            // these lines would pass the setting type's description instead.
            NorreRex.UI.Helpers.NodeTypeHelper.setToSettingsType(this, this.Text);

            this.Text = _settingType.Description;
            isNodeWithCheckBox = true;

            if (SNode != null)
            {
                // Inherited settings are matched by SettingTypeGuid. Each match sets
                // IndirectSetting and an inherited checkbox state, so when several match, the last
                // one enumerated wins.
                foreach(NorreRex.Objects.Setting _setting in SNode.IndirectSettings.Values)
                {
                    if (_setting.SettingTypeGuid == _settingType.Guid)
                    {
                        IndirectSetting = _setting;
                        // Only the first value of the setting is read. It is compared with
                        // Tristate.True by its string form, so any other non-null value counts as
                        // not allowed.
                        NorreRex.Objects.Answer answer = _setting.SettingValues.GetList()[0] as NorreRex.Objects.Answer;
                        // A null answer value leaves the checkbox and bAllowedFromInheritance as
                        // they were.
                        if (answer.Value != null)
                        {
                            if (answer.Value.ToString() == NorreRex.Enums.Tristate.True.ToString())
                            {
                                bAllowedFromInheritance = true;
                                SetCheckBoxState(NorreRex.UI.Enums.CheckBoxesTypes.INHERITEDCHECKED);
                            }
                            else
                            {
                                bAllowedFromInheritance = false;
                                SetCheckBoxState(NorreRex.UI.Enums.CheckBoxesTypes.INHERITEDEMPTY);
                            }
                        }
                    }
                }
                // This scan runs after the inherited one, so a direct value of the same type
                // overrides it. For example, inherited True followed by direct False ends with
                // DESELECTED and bAllowedFromInheritance false.
                foreach (NorreRex.Objects.Setting _setting in SNode.DirectSettings.Values)
                {
                    DirectSetting = _setting;
                    if (_setting.SettingTypeGuid == _settingType.Guid)
                    {
                        // GetList()[0] needs every matched setting to hold at least one value.
                        NorreRex.Objects.Answer answer = _setting.SettingValues.GetList()[0] as NorreRex.Objects.Answer;
                        if (answer.Value != null)
                        {
                            if (answer.Value.ToString() == NorreRex.Enums.Tristate.True.ToString())
                            {
                                SetCheckBoxState(NorreRex.UI.Enums.CheckBoxesTypes.GRANTEDCHECKED);
                                bAllowedFromInheritance = true;
                            }
                            else
                            {
                                SetCheckBoxState(NorreRex.UI.Enums.CheckBoxesTypes.DESELECTED);
                                bAllowedFromInheritance = false;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Properties
        public NorreRex.Objects.BiomeApplication BApp { get; set; }

        private NorreRex.Objects.SettingNode SNode { get; set; }

        private NorreRex.Objects.Setting IndirectSetting { get; set; }

        private NorreRex.Objects.Setting DirectSetting { get; set; }

        private NorreRex.Objects.SettingType SettingType { get; set; }
        #endregion

        #region Delegate Declaration(s)
        public delegate void CheckBoxStatusHasChanged(NorreRex.UI.Enums.CheckBoxesTypes _checkBoxStatus);
        #endregion

        #region Event Delegate(s)
        public delegate void SettingChangedHandler(object _sender, NorreRex.UI.ControlLayer.EventArgs.SettingChangedEventArgs _e);
        public event SettingChangedHandler EventSettingsChanged;
        #endregion

        #region Public Method(s)
        /// <summary>
        /// Builds a fresh active Setting for this node's type from the chosen state. GRANTEDCHECKED
        /// maps to a Tristate.True answer and DESELECTED to Tristate.False. Any other state, such
        /// as INHERITEDCHECKED, leaves the setting null in the event args.
        /// </summary>
        public void ChangeCheckBoxStatus(NorreRex.UI.Enums.CheckBoxesTypes _checkBoxStatus)
        {
            NorreRex.Objects.Setting setting = new NorreRex.Objects.Setting(this.SettingType);
            setting.Active = true;

            setting.SettingTypeGuid = this.SettingType.Guid;            
            switch (_checkBoxStatus)
            {
                case NorreRex.UI.Enums.CheckBoxesTypes.GRANTEDCHECKED:
                    NorreRex.Objects.Answer _answer = NorreRex.UI.ControlLayer.TreeNodes.SettingTree.SettingTypeNode.GetSettingAnswer(NorreRex.Enums.Tristate.True);
                    setting.SettingValues.Add(_answer);
                    break;

                case NorreRex.UI.Enums.CheckBoxesTypes.DESELECTED:                   
                    NorreRex.Objects.Answer _answer1 = NorreRex.UI.ControlLayer.TreeNodes.SettingTree.SettingTypeNode.GetSettingAnswer(NorreRex.Enums.Tristate.False);
                    setting.SettingValues.Add(_answer1);
                    break;
                default:
                    setting = null;
                    break;
            }
            
            // The general node-changed notification fires before the setting-specific event,
            // whatever the state.
            OnNodeChanged(this, new System.EventArgs());

            OnEventNodeSettingsChanged(this, new NorreRex.UI.ControlLayer.EventArgs.SettingChangedEventArgs(SettingType, setting));
        }
        #endregion

        #region Private Method(s)
        private void OnEventNodeSettingsChanged(SettingTypeNode _node, NorreRex.UI.ControlLayer.EventArgs.SettingChangedEventArgs _args)
        {
            // With no subscribers the event field is null, and invoking it would throw a
            // NullReferenceException.
            if (EventSettingsChanged != null)
            {
                EventSettingsChanged(_node, _args);
            }
        }
        #endregion

        #region Static Method(s)
        /// <summary>
        /// Builds an active Answer that carries only the given value, with every other field set to
        /// empty, null or zero. The constructor later reads these tristate values back by comparing
        /// their string form with Tristate.True.
        /// </summary>
        private static NorreRex.Objects.Answer GetSettingAnswer(object _value)
        {
            NorreRex.Objects.Answer answer = new NorreRex.Objects.Answer();
            answer.Active = true;
            answer.Description = "";
            answer.QuestionGuid = null;
            answer.SequenceNumber = 0;
            answer.UnitOfMeasureValueGuid = null;
            answer.Value = _value;
            answer.ExtendedValue = null;
            return answer;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the first direct setting whose ToString contains FEAT_RUN_APP and also stores it
        /// in DirectSetting. Returns null when no setting matches or the list is empty.
        /// </summary>
        public NorreRex.Objects.Setting GetDirectNodeSetting()
        {
            if (SNode.DirectSettings.Count > 0)
            {

                for (int i = 0; i < SNode.DirectSettings.GetList().Count; i++)
                {
                    if (SNode.DirectSettings.GetList()[i].ToString().IndexOf("FEAT_RUN_APP") != -1) //Only runapp is supported at moment
                    {
                        DirectSetting = (NorreRex.Objects.Setting)SNode.DirectSettings.GetList()[i];
                        return DirectSetting;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the type of IndirectSetting in the setting types cached by the
        /// MobileCoreController instance. Returns null when there is no inherited setting or when
        /// its type guid is not in the cache.
        /// </summary>
        public NorreRex.Objects.SettingType GetNodeSettingsType()
        {
            NorreRex.Objects.BiomeDictionary<NorreRex.Objects.SettingType> settingTypes = NorreRex.Controllers.MobileCoreController.GetInstance().MemoryCachedObjects.SettingTypes;
            if (IndirectSetting != null)
            {
                if(settingTypes.ContainsKey(IndirectSetting.SettingTypeGuid))
                {
                    NorreRex.Objects.SettingType settingType = (NorreRex.Objects.SettingType) settingTypes[IndirectSetting.SettingTypeGuid];
                    return settingType;
                }
            }
            return null;
        }

        #endregion
    }

}
