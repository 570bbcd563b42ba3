/*
 * Abstract base whose private fields hold an input name, a validation object and controls for
 * creation, validation and editing.
 */
using System.Windows.Forms;

namespace NorreRex.UI.Objects.InputType
{
  public abstract class AbstractSubInputTypes
  {
    private string mInputName;
    private Control mAIFCreationControl;
    private Control mAIFEditControl;
    private Control mAIFValidationCreationControl;
    private object mValidationObject;
    private Control mDesktopEditControl;
    private Control mMobileEditControl;

    protected AbstractSubInputTypes()
    {
    }
  }
}
