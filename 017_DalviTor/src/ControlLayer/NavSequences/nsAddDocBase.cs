/*
 * Abstract common base for the add sequences; its constructor adds no steps itself.
 */
using NorreRex.UI.ControlLayer.Pages;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.NavSequences
{
    public abstract class nsAddDocBase : NavSequenceBase
    {
        public nsAddDocBase()
        {
        }
    }    
}
