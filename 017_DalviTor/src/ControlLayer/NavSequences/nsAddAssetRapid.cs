/*
 * Appends the same two steps as nsAddAsset to the inherited step list: pDocTypeDDAsset with flag
 * true, then pDocLoad with flag false.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.NavSequences
{
    public class nsAddAssetRapid : nsAddDocBase
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public nsAddAssetRapid()
        {
            m_lSteps.Add(new SequenceStep(typeof(pDocTypeDDAsset), true));
            m_lSteps.Add(new SequenceStep(typeof(pDocLoad), false));
        }
    }
}
