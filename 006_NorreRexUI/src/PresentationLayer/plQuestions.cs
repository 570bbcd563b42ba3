/*
 * Empty class that adds no members to PresentationLayerBase.
 */
namespace NorreRex.UI.PresentationLayer
{
    public class plQuestions : PresentationLayerBase
    {
    }
}
