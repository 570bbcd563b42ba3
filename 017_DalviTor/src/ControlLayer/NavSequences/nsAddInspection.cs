/*
 * Builds a one-step sequence holding only pDocTypeDDInspection, flagged true; unlike the asset and
 * form sequences, no pDocLoad step follows.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.NavSequences
{
    public class nsAddInspection : nsAddDocBase
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public nsAddInspection()
        {
            m_lSteps.Add(new SequenceStep(typeof(pDocTypeDDInspection), true));
        }
    }
}
