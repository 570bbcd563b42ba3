/*
 * Builds a two-step navigation sequence: pDocTypeDDAsset flagged true, then pDocLoad flagged
 * false, appended in that order to the inherited step list.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.NavSequences
{
    public class nsAddAsset : nsAddDocBase
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public nsAddAsset()
        {
            m_lSteps.Add(new SequenceStep(typeof(pDocTypeDDAsset), true));
            m_lSteps.Add(new SequenceStep(typeof(pDocLoad), false));
        }
    }
}
