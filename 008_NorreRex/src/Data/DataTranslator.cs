/*
 * Shared base for the import and export translators. It holds the queued-object keys that both
 * sides must agree on, and it collects warnings and errors in lists while raising matching events.
 * It also forwards events from nested translators and builds the paths where media and list files
 * sit beside an export file. A translator that creates another one subscribes its Handle*Event
 * methods to the child's events, so listeners on the parent see the child's progress, warnings and
 * errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Data
{

    /*
     * DataTranslator Class
     * ====================================================================================================
     * Base class for all objects that import and export data
     * ====================================================================================================
     */

    public abstract class DataTranslator
    {
        // Common
        protected const string LISTVALUES = "ListValues";
        /// <summary>
        /// Key under which the exporter stores the client guid and the importer reads it back.
        /// </summary>
        protected const string CLIENTGUID = "ClientGuid";

        // DocTypeImporter Contract Only DO NOT change.
        protected const string LISTTYPELOOKUP = "ListTypeLookup";
        /// <summary>
        /// Names entries written by DocTypeExporter and read by DocTypeImporter; changing one means
        /// files already written no longer match.
        /// </summary>
        protected const string LISTVALUELOOKUP = "ListValueLookup";
        protected const string CHILDDOCTYPES = "ChildDocTypes";
        protected const string DOCTYPEGROUP = "DocTypeGroups";

        // BlobPointerExporter Contract Only DO NOT change.
        protected const string BLOBPOINTERS = "AllBlobPointers";


        // PROPERTIES
        // ====================================================================================================

        public event ProgressChangedEventHandler Progress;
        public event EventHandler<StringMessageEventArgs> Error;
        public event EventHandler<StringMessageEventArgs> Warning;

        /// <summary>
        /// Holds every warning raised through OnWarning on this instance; warnings forwarded from
        /// child translators are not added.
        /// </summary>
        public List<string> Warnings
        {
            get;
            set;
        }

        public List<string> Errors
        {
            get;
            set;
        }


        // CONSTRUCTORS
        // ====================================================================================================

        public DataTranslator()
        {
            Warnings = new List<string>();
            Errors = new List<string>();
        }


        // METHODS
        // ====================================================================================================

        protected void OnProgress(int _progress, object _state)
        {
            if (Progress != null)
            {
                Progress(this, new ProgressChangedEventArgs(_progress, _state));
            }
        }

        /// <summary>
        /// The message is a composite format string passed to string.Format, so literal braces must
        /// be doubled or the call throws FormatException.
        /// </summary>
        protected void OnError(string _message, params object[] args)
        {
            string _formattedMessage = string.Format(_message, args);

            if (Error != null)
            {
                Error(this, new StringMessageEventArgs(_formattedMessage));
            }

            Errors.Add(_formattedMessage);
        }

        /// <summary>
        /// Only the exception message is kept; the stack trace and inner exceptions are dropped.
        /// </summary>
        protected void OnError(Exception _ex)
        {
            if (Error != null)
            {
                Error(this, new StringMessageEventArgs(_ex.Message));
            }

            Errors.Add(_ex.Message);
        }
        protected void OnWarning(string _message, params object[] args)
        {
            string _formattedMessage = string.Format(_message, args);

            if (Warning != null)
            {
                Warning(this, new StringMessageEventArgs(_formattedMessage));
            }

            Warnings.Add(_formattedMessage);

        }

        /// <summary>
        /// Re-raises a child's progress with the child as sender.
        /// </summary>
        protected void HandleProgressEvent(object _sender, ProgressChangedEventArgs _eventArgs)
        {
            if (Progress != null)
            {
                Progress(_sender, _eventArgs);
            }
        }


        protected void HandleWarningEvent(object sender, StringMessageEventArgs _message)
        {
            if (Warning != null)
            {
                Warning(sender, _message);
            }
        }

        /// <summary>
        /// Forwarded errors reach listeners but not this instance's Errors list, so a caller must
        /// subscribe to the events to see a child's failures.
        /// </summary>
        protected void HandleErrorEvent(object _sender, StringMessageEventArgs _error)
        {
            if (Error != null)
            {
                Error(_sender, _error);
            }
        }

        protected string GetBlobFileLocation(string _folderLocation, BlobPointer _bp, Guid _fileBlobGuid, ImageStoreFileType  _fileType)
        {
            // The guid parameter names the file, not the pointer's own guid, which lets the
            // importer pass the exported guid. Example: folder C:\out, type Drawing and a guid
            // give C:\out\Media\Drawing_<guid>.<ext>, with the guid in its default hyphenated form
            // and the extension taken from the blob's MIME type.
            return Path.Combine(_folderLocation, "Media", string.Format("{0}_{1}.{2}", _fileType.ToString(), _fileBlobGuid, MIMETypeHelper.MIMETypeToExtension(_bp.MIMEType, "")));
        }

        protected string GetListTypeFileLocation(string _folderLocation, Guid _listTypeGuid)
        {
            // Gives <folder>\Lists\<guid> with no extension.
            return Path.Combine(_folderLocation, "Lists", _listTypeGuid.ToString());
        }

    }
}
