/*
 * Saves a form through the core's DocInstanceManager; any exception is traced and turned into a
 * false result, so callers check the returned bool instead of catching.
 */
using System;
using NorreRex;
using NorreRex.Objects;
using NorreRex.Managers;
using NorreRex.Constants;
using NorreRex.Helpers;

namespace NorreRex.UI.PresentationLayer
{
  public abstract class plFormPersistor : PresentationLayerBase
  {
    public bool PersistForm(Form _form, FormType _formType)
    {
      try
      {
        DocInstanceManager instanceManager = Core.DocInstanceManager;
        instanceManager.Persist(_form, _formType);
      }
      catch (Exception exc)
      {
        TraceFileHelper.Exception(exc);
        return false;
      }

      return true;
    }
  }
}
