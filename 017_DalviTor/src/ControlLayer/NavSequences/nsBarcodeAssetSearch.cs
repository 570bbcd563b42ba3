/*
 * Builds a two-step sequence: pFindByBarcodeBase then pDocListAsset. Both are created with the
 * single-argument SequenceStep constructor and pass no explicit flag.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;


namespace DalviTor.ControlLayer.NavSequences
{
    public class nsBarcodeAssetSearch : NavSequenceBase
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public nsBarcodeAssetSearch()
        {
            m_lSteps.Add(new SequenceStep(typeof(pFindByBarcodeBase)));
            m_lSteps.Add(new SequenceStep(typeof(pDocListAsset)));
        }
    }
}
