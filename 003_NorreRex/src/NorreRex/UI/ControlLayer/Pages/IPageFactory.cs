/*
 * Contract for creating a page of a given type under a parent object.
 */
using System;
namespace NorreRex.UI.ControlLayer.Pages
{
  public interface IPageFactory
  {
    PageBase CreateInstance(System.Type _type, object _parent);
  }
}
