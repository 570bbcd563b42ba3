using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Text;
using System.Drawing;

using NorreRex.Managers;
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.Helpers;

namespace NorreRex.Managers
{
    /// <summary>
    ///     An xml manager for exporting large amounts of objects at once.
    /// </summary>
    internal class TTPExportXmlManager
    {
        protected string m_outputFile;
        protected string m_xsltFile;
        protected string m_trackingFile;
        protected string m_xmlFile;

        protected XmlWriter m_xmlWriter;
        protected bool m_isOpen;

        protected long m_documentCount;

        public TTPExportXmlManager.State OutputState;

        protected Dictionary<Guid, TTPExportTrackedFile> TrackedFiles { get; private set; }
        public Guid DocumentTypeGuid { get; set; }

        public string OutputFile {
            get { return this.m_outputFile; }
            set { this.m_outputFile = value; }
        }

        /// <summary>
        /// Static, so the user cache is shared by every export manager in the process and never
        /// emptied.
        /// </summary>
        protected static Dictionary<Guid, SystemUser> m_cachedUsers;
        protected Dictionary<Guid, SystemUser> CachedUsers
        {
            get
            {
                if (m_cachedUsers == null)
                {
                    m_cachedUsers = new Dictionary<Guid, SystemUser>();
                }

                return m_cachedUsers;
            }
        }

        public TTPExportXmlManager(string outputFile, string _xsltfile, Guid _docTypeGuid)
        {
            m_outputFile = outputFile;
            m_xsltFile = _xsltfile;
            DocumentTypeGuid = _docTypeGuid;
        }

        protected void AddFlag(TTPExportXmlManager.State _flag)
        {
            // OR sets the bit and leaves the others as they are; AND with the complement clears
            // only this bit.
            OutputState = OutputState | (_flag);
        }

        protected void RemoveFlag(TTPExportXmlManager.State _flag)
        {
            OutputState = OutputState & ~(_flag);
        }

        /// <summary>
        /// Bit flags so several nesting levels can be open at once, e.g. Documents, Document and
        /// Questions give 4 | 8 | 16 = 28.
        /// </summary>
        [Flags]
        public enum State
        {
            InDocumentTypesCollection = 1, //0b00000001
            InDocumentType = 2, //0b00000010,
            InDocumentsCollection = 4,// 0b00000100,
            InDocument = 8, //0b00001000,
            InQuestionCollection = 16, //0b00010000
            InQuestion = 32, // 0b00100000

        }

        protected void GenerateHtml()
        {
            var xslt = new XslCompiledTransform();
            // Allows the document() function and embedded script in the stylesheet, and the
            // resolver lets it load referenced files.
            XsltSettings xsltSettings = new XsltSettings(true, true);
            xslt.Load(m_xsltFile, xsltSettings, new XmlUrlResolver());
            xslt.Transform(m_xmlFile, m_outputFile);
        }

        public void Open()
        {
            // Open and Close are idempotent; repeat calls do nothing.
            if (m_isOpen)
                return;

            m_isOpen = true;

            string outputDirectory = Path.GetDirectoryName(m_outputFile);
            // The target folder may not exist yet; CreateDirectory does nothing if it already
            // does.
            Directory.CreateDirectory(outputDirectory);

            // we initially output to XML and then generate the HTML at the end.
            m_xmlFile = Path.Combine(outputDirectory, string.Format("{0}.xml", Path.GetFileNameWithoutExtension(m_outputFile)));
            m_xmlWriter = new XmlTextWriter(m_xmlFile, Encoding.UTF8);
            m_xmlWriter.WriteStartDocument();
        }

        public void Close()
        {
            if (!m_isOpen)
                return;

            m_isOpen = false;

            // WriteEndDocument closes any elements still open, so unmatched Begin calls still give
            // well-formed XML.
            m_xmlWriter.WriteEndDocument();
            m_xmlWriter.Flush();
            m_xmlWriter.Close();

            // With no documents written, no HTML is made, yet the intermediate XML is still
            // deleted.
            if (m_documentCount > 0)
            {
                this.GenerateHtml();
            }

            File.Delete(m_xmlFile); 
        }

        public void BeginDocuments(AbstractDocumentType _docType)
        {
            m_xmlWriter.WriteStartElement("Documents");
            m_xmlWriter.WriteAttributeString("TypeName", _docType.Name);
            AddFlag(TTPExportXmlManager.State.InDocumentsCollection);
        }

        public void EndDocuments()
        {
            if (OutputState.HasFlag(TTPExportXmlManager.State.InDocumentsCollection))
            {
                m_xmlWriter.WriteEndElement();
                RemoveFlag(TTPExportXmlManager.State.InDocumentsCollection);
            }
        }

        public void BeginDocument(DataObject _doc, AbstractDocumentType _docType, bool _newDoc)
        {
            // Counted before the early return, so a repeated call inside an open document still
            // counts.
            m_documentCount++;

            // Each Begin opens its missing parents, so callers may start at any level.
            if (!OutputState.HasFlag(TTPExportXmlManager.State.InDocumentsCollection))
            {
                BeginDocuments(_docType);
            }

            // Only one Document element can be open; a second Begin without EndDocument adds
            // nothing.
            if (OutputState.HasFlag(TTPExportXmlManager.State.InDocument))
                return;

            m_xmlWriter.WriteStartElement("Document");
            m_xmlWriter.WriteAttributeString("HasChanges", _newDoc.ToString());
            m_xmlWriter.WriteAttributeString("TypeName", _docType.Name);
            m_xmlWriter.WriteAttributeString("TypeBonIdentifier", _docType.BonIdentifier);
            m_xmlWriter.WriteAttributeString("DocumentType", _docType.GetType().ToString());
            m_xmlWriter.WriteAttributeString("LastModifiedBy", TTPExportHelper.GetUsername(_doc.LastModifiedBySystemUserGuid));
            // Twelve-hour clock with AM/PM, e.g. 14:05 on 3 July 2015 gives "07/03/2015 02:05 PM".
            m_xmlWriter.WriteAttributeString("LastModifiedOn", _doc.LastModifiedDateTime.ToString("MM/dd/yyyy hh:mm tt"));

            AddFlag(TTPExportXmlManager.State.InDocument);
        }

        public void EndDocument()
        {
            if (OutputState.HasFlag(TTPExportXmlManager.State.InDocument))
            {
                m_xmlWriter.WriteEndElement();
                RemoveFlag(TTPExportXmlManager.State.InDocument);
            }
        }

        public void BeginQuestions(DataObject _doc, AbstractDocumentType _docType, bool _newDoc)
        {
            if (!OutputState.HasFlag(TTPExportXmlManager.State.InDocument))
            {
                BeginDocument(_doc, _docType, _newDoc);
            }

            // Unlike BeginDocument, this has no guard: calling it twice opens nested Questions
            // elements.
            m_xmlWriter.WriteStartElement("Questions");

            AddFlag(TTPExportXmlManager.State.InQuestionCollection);
        }

        public void EndQuestions()
        {
            if (OutputState.HasFlag(TTPExportXmlManager.State.InQuestionCollection))
            {
                m_xmlWriter.WriteEndElement();
                RemoveFlag(TTPExportXmlManager.State.InQuestionCollection);
            }
        }

        public void BeginQuestion(Question _question, QuestionType _qt, DataObject _doc, AbstractDocumentType _docType, bool _newDoc)
        {
            if (!OutputState.HasFlag(TTPExportXmlManager.State.InQuestionCollection))
            {
                BeginQuestions(_doc, _docType, _newDoc);
            }

            // No guard against an already open Question, so a second call nests inside the first.
            m_xmlWriter.WriteStartElement("Question");

            m_xmlWriter.WriteAttributeString("Text", _qt.Name);
            m_xmlWriter.WriteAttributeString("BonIdentifier", _qt.BonIdentifier);
            m_xmlWriter.WriteAttributeString("QuestionNumber", _question.QuestionNumber);
            m_xmlWriter.WriteAttributeString("QuestionTypeGuid", _question.QuestionTypeGuid.ToString());

            m_xmlWriter.WriteAttributeString("CreatedOn", _question.CreatedDateTime.ToString("MM/dd/yyyy hh:mm tt"));
            m_xmlWriter.WriteAttributeString("LastModifiedOn", _question.LastModifiedDateTime.ToString("MM/dd/yyyy hh:mm tt"));
            m_xmlWriter.WriteAttributeString("CreatedByDeviceId", _question.CreatedByDeviceId);
            m_xmlWriter.WriteAttributeString("LastModifiedByDeviceId", _question.LastModifiedByDeviceId);
            m_xmlWriter.WriteAttributeString("AnswerSource", _question.AnswerSource.ToString());

            AddFlag(TTPExportXmlManager.State.InQuestion);
        }

        public void EndQuestion()
        {
            if (OutputState.HasFlag(TTPExportXmlManager.State.InQuestion))
            {
                m_xmlWriter.WriteEndElement();
                RemoveFlag(TTPExportXmlManager.State.InQuestion);
            }
        }

        public void AddUser(string _elementName, Guid _userGuid)
        {
            m_xmlWriter.WriteStartElement(_elementName);
            SystemUser user = GetSystemUser(_userGuid);
            
            // An unknown user still gets an element, with the placeholder name and empty other
            // attributes.
            m_xmlWriter.WriteAttributeString("username", user == null ? "<unknown>" : user.Username);
            m_xmlWriter.WriteAttributeString("email", user == null ? string.Empty : user.EmailAddress);
            m_xmlWriter.WriteAttributeString("fullname", user == null ? string.Empty : user.FullNameFirstLast);
            m_xmlWriter.WriteAttributeString("title", user == null ? string.Empty : user.JobTitle);
            m_xmlWriter.WriteAttributeString("name", user == null ? string.Empty : user.Name);
            m_xmlWriter.WriteEndElement();
        }

        public void AddPosition(string _elementName, Position _position)
        {
            m_xmlWriter.WriteStartElement(_elementName);           

            // A null position still writes every attribute, empty, so the stylesheet always finds
            // the same shape.
            m_xmlWriter.WriteAttributeString("datasource", _position == null ? string.Empty : _position.DataSource.ToString());
            m_xmlWriter.WriteAttributeString("elevation", _position == null ? string.Empty : _position.Elevation.ToString());
            m_xmlWriter.WriteAttributeString("heading", _position == null ? string.Empty : _position.Heading.ToString());
            m_xmlWriter.WriteAttributeString("hdop", _position == null ? string.Empty : _position.HorizontalDilutionOfPrecision.ToString());
            m_xmlWriter.WriteAttributeString("lat", _position == null ? string.Empty : _position.Latitude.ToString());
            m_xmlWriter.WriteAttributeString("long", _position == null ? string.Empty : _position.Longitude.ToString());
            m_xmlWriter.WriteAttributeString("satellites", _position == null ? string.Empty : _position.NumberOfSatellites.ToString());
            m_xmlWriter.WriteAttributeString("pdop", _position == null ? string.Empty : _position.PositionDilutionOfPrecision.ToString());
            m_xmlWriter.WriteAttributeString("speed", _position == null ? string.Empty : _position.Speed.ToString());
            m_xmlWriter.WriteAttributeString("tdop", _position == null ? string.Empty : _position.TimeDilutionOfPrecision.ToString());
            m_xmlWriter.WriteAttributeString("vdop", _position == null ? string.Empty : _position.VerticalDilutionOfPrecision.ToString());          
           
            m_xmlWriter.WriteEndElement();
        }

        public void AddBlob(string _path, bool _isNew, AbstractDocument _doc, AbstractDocumentType _docType, QuestionType _qt, BlobPointer _bp)
        {
            m_xmlWriter.WriteStartElement("Blob");

            // Size and new flag are written only when there is a file; attributes must come before
            // child elements.
            if (!string.IsNullOrEmpty(_path))
            {
                Size imageSize = ImageHelper.GetImageSize(_path);
                m_xmlWriter.WriteAttributeString("width", imageSize.Width.ToString());
                m_xmlWriter.WriteAttributeString("height", imageSize.Height.ToString());
                m_xmlWriter.WriteAttributeString("new", _isNew.ToString());
            }

            m_xmlWriter.WriteAttributeString("required", _qt.Required.ToString());

            m_xmlWriter.WriteStartElement("Exif");
            // Without a blob pointer or EXIF time the attribute is empty rather than left out.
            m_xmlWriter.WriteAttributeString("datetime", _bp == null ? string.Empty : (_bp.ExifDateTime.HasValue ? _bp.ExifDateTime.ToString() : string.Empty));
            m_xmlWriter.WriteAttributeString("position-source", _bp == null ? string.Empty : _bp.ExifPositionSource.ToString());
            AddPosition("Position", _bp == null ? null : _bp.ExifPosition);
            m_xmlWriter.WriteEndElement();

            if (!string.IsNullOrEmpty(_path))
            {
                m_xmlWriter.WriteElementString("FullPath", _path);
                m_xmlWriter.WriteElementString("Filename", Path.GetFileName(_path));
                // '#' would be read as a URL fragment in the HTML link, so it is percent-encoded.
                m_xmlWriter.WriteElementString("SafeName", _path.Replace("#", "%23")); // picture filenames may contain a '#'.
            }

            // Header and footer are always written, empty when the question type defines no
            // expression.
            m_xmlWriter.WriteElementString("Header", _qt.Identifiers.ContainsKey("BPE_FILE_HEADER") ? TTPExportHelper.EvaluateExpression(_doc, _docType, _qt.Identifiers["BPE_FILE_HEADER"], false) : string.Empty);
            m_xmlWriter.WriteElementString("Footer", _qt.Identifiers.ContainsKey("BPE_FILE_FOOTER") ? TTPExportHelper.EvaluateExpression(_doc, _docType, _qt.Identifiers["BPE_FILE_FOOTER"], false) : string.Empty);

            m_xmlWriter.WriteEndElement();
        }

        private SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            if (this.CachedUsers.ContainsKey(_systemUserGuid))
            {
                return this.CachedUsers[_systemUserGuid];
            }
            else
            {
                MobileCoreController mcc = MobileCoreController.GetInstance();
                SystemUser user = mcc.PartyManager.GetSystemUser(_systemUserGuid);

                // Null results are cached too, so a missing user is looked up only once and then
                // reported as unknown.
                this.CachedUsers.Add(_systemUserGuid, user);

                return user;
            }
        }

    }
}
