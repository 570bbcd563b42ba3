/*
 * Builds the navigation state for opening a document's details page. The state uses a slide-right
 * animation, carries a parameter dictionary with the document, type and parent identifiers, and
 * picks a details page type from the document kind.
 */
using System;

using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.Enums;

using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.ControlLayer.Factories
{
    public static class PageStateFactory
    {
        public static PageState GetDetailsPageState(Guid? _parentGuid, Guid _docGuid, Guid _docTypeGuid, DocTypeEnum _type)
        {
            PageState state = new PageState();
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.RIGHT);            

            PageParameterDictionary pars = new PageParameterDictionary();
            pars.Add("DOCUMENT_GUID", _docGuid);
            pars.Add("DOCUMENT_TYPE_GUID", _docTypeGuid);
            // The parent identifier is nullable and is stored even when null, so the key is
            // present for a document without a parent.
            pars.Add("PARENT_DOCUMENT_GUID", _parentGuid);                       
            state.PageParameters = pars;

            //Assets
            if (_type == DocTypeEnum.Asset)
                state.PageType = typeof(pDocDetailsAsset);

            //Inspections
            if (_type == DocTypeEnum.Inspection)
                state.PageType = typeof(pDocDetailsInspection);

            //Forms
            if (_type == DocTypeEnum.Form)
                state.PageType = typeof(pDocDetailsForm);

            // Only Asset, Inspection and Form assign PageType here; any other kind returns the
            // state with PageType as the constructor left it.
            return state;
        }
    }
}
