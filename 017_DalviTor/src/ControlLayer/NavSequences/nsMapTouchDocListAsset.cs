/*
 * Defines a two-step navigation sequence: a map-touch input page, then the asset document list
 * page, added as steps in that order.
 */
using DalviTor.InterfaceLayer.Pages.Input;
using DalviTor.InterfaceLayer.Pages;
using NorreRex.UI.ControlLayer.Pages;


namespace DalviTor.ControlLayer.NavSequences
{
    public class nsMapTouchDocListAsset : NavSequenceBase
    {
        public nsMapTouchDocListAsset() : base()
        {
            m_lSteps.Add(new SequenceStep(typeof(pInputMapTouch)));
            m_lSteps.Add(new SequenceStep(typeof(pDocListAsset)));
        }
    }
}
