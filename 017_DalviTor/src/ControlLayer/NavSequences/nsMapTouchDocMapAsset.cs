/*
 * Defines a two-step navigation sequence: a map-touch input page, then the asset document map
 * page, added as steps in that order.
 */
using NorreRex.UI.ControlLayer.Pages;

using DalviTor.InterfaceLayer.Pages;
using DalviTor.InterfaceLayer.Pages.Input;


namespace DalviTor.ControlLayer.NavSequences
{
    public class nsMapTouchDocMapAsset : NavSequenceBase
    {
        public nsMapTouchDocMapAsset() : base()
        {
            m_lSteps.Add(new SequenceStep(typeof(pInputMapTouch)));
            m_lSteps.Add(new SequenceStep(typeof(pDocMapAsset)));
        }
    }
}
