/*
 * Builds a two-step navigation sequence: pDocTypeDDForm flagged true, then pDocLoad flagged false,
 * appended in that order to the inherited step list.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.NavSequences
{
    public class nsAddForm : nsAddDocBase
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public nsAddForm()
        {
            m_lSteps.Add(new SequenceStep(typeof(pDocTypeDDForm), true));
            m_lSteps.Add(new SequenceStep(typeof(pDocLoad), false));
        }
    }
}
