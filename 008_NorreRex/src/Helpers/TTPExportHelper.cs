/*
 * Exports the photo answers of documents into a folder tree on disk and writes XML summary files
 * that are styled by an embedded XSLT stylesheet. Export starts a BackgroundWorker. Its DoWork
 * finds the active document types marked as roots and walks their type-group hierarchy to collect
 * descendant types and their folder and summary-file name expressions. It then counts documents
 * for progress and recurses through document instances, from each root type down through child
 * instances. Each document's folder and summary-file names come from EvaluateExpression,
 * ExportBlob moves its photos into its folder, and its questions are written into the summary
 * opened by its parent document. The progress counters, error flags and photo count are static
 * state shared by these methods and reset at the start of each run.
 */
using NorreRex.Controllers;
using NorreRex.Handlers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Query;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using NorreRex.Enums;
using NorreRex.Converters;
using System.Threading;

namespace NorreRex.Helpers
{
    public static class TTPExportHelper
    {
        /// <summary>
        /// Key looked up in a document type's Identifiers. An active type that carries it becomes a
        /// starting point of the export, and only such types are processed at the top level.
        /// </summary>
        public const string ROOT_BPE_IDENTIFIER = "BPE_ROOT";
        /// <summary>
        /// Key whose value is an expression naming the folder that an instance's photos go into. A
        /// value containing backslashes produces nested folders, with each segment evaluated
        /// separately by GetFolderName.
        /// </summary>
        public const string FOLDER_NAME_IDENTIFIER = "BPE_FOLDER_NAME";
        /// <summary>
        /// Key whose value is an expression naming the summary file written beside a document's
        /// folder. That file lists the document's child documents and their photos.
        /// </summary>
        public const string SUMMARY_FILE_NAME_IDENTIFIER = "BPE_SUMMARY_FILE_NAME";
        /// <summary>
        /// On a question type, this key both marks the question for export and holds the expression
        /// for the photo file name.
        /// </summary>
        public const string FILE_NAME_IDENTIFIER = "BPE_FILE_NAME";
        public const string FILE_HEADER_IDENTIFIER = "BPE_FILE_HEADER";
        public const string FILE_FOOTER_IDENTIFIER = "BPE_FILE_FOOTER";

        /// <summary>
        /// Replaced on each Export call. IncrementProgress also uses it from the worker thread to
        /// report progress.
        /// </summary>
        static BackgroundWorker m_worker = null;
        /// <summary>
        /// Serialises Export calls so that two callers cannot replace m_worker at the same time.
        /// </summary>
        static object m_lock = new object();

        private static string CheckpointRegKey
        {
            get
            {
                return String.Concat("Checkpoint ", MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid);
            }
        }

        public static string ExportPath
        {
            // Resolves the path in order: stored registry value, then the "BPEExportPath" config
            // setting, then a "BPEExport" folder under the party path.
            get
            {
                string path = null;

                object oPath = RegistryHelper.Load("BPE_EXPORT", "ExportPath");
                if (oPath != null)
                {
                    path = oPath.ToString();
                }

                if (path == null)
                {
                    String configPath = Config.GetSettingValue("BPEExportPath");
                    if (configPath != null)
                    {
                        // A relative config value is anchored at the party path, so "Exports"
                        // becomes <party path>\Exports, while a rooted value is used unchanged.
                        if (!Path.IsPathRooted(configPath))
                            path = System.IO.Path.Combine(FileSystem.GetPartyPath(), configPath);
                        else
                            path = configPath;
                    }
                }

                if (path == null)
                {
                    path = System.IO.Path.Combine(FileSystem.GetPartyPath(), "BPEExport");
                }
                // The resolved path is written back on every read, so later reads take the
                // registry branch even if the config setting changes afterwards.
                RegistryHelper.Save("BPE_EXPORT", "ExportPath", path);

                return path;
            }
            set
            {
                // Stored without checks; the next read of the getter returns this value as is.
                RegistryHelper.Save("BPE_EXPORT", "ExportPath", value);
            }
        }

        /// <summary>
        /// Set when any document or blob fails. Such failures are logged and the run goes on, so
        /// this flag is how a partial export is signalled.
        /// </summary>
        public static bool ProcessingErrors { get; private set; }
        /// <summary>
        /// Set only when ExportBlob hits a PathTooLongException, and always together with
        /// ProcessingErrors.
        /// </summary>
        public static bool FileTooLongError { get; private set; }
        /// <summary>
        /// Counts the photos actually moved into the export tree during the current run.
        /// </summary>
        public static int PhotosImported { get; private set; }

        /// <summary>
        /// CheckXsltFile writes this stylesheet out as transform.xslt, and each summary file
        /// references it. Documents and Document elements that contain questions become titled
        /// blocks. Each Question becomes a card with clickable header, footer, Exif and metadata
        /// panels. A Blob with a Filename shows the image linked through its SafeName, with a "P"
        /// overlay unless new is "True". A Blob without a Filename shows R when required is "True"
        /// and O otherwise.
        /// </summary>
        const string XSLT =
        @"<?xml version=""1.0"" encoding=""UTF-8""?>
<xsl:stylesheet version=""1.0""
xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">

    <xsl:output method=""html"" />
	<xsl:strip-space elements=""Blob"" />

	<xsl:template match=""/"">
		<html>
	<head>
		<style>
		body {
			font-family: tahoma;
			background-color: #efefef;
		}

		img {
			max-height: 100%;
			max-width: 100%;
		}

		.container {
			width: 100%;
			background-color: #eee;
		}

		.site {
			background-color: #0000ff;
			display: table;
			margin-bottom: 50px;
			width: auto;
		}

		.p-title {
			color: #fff;
			font-size: 60px;
			background-color: #0000ff;
			padding: 10px;
		}

		.form {
			color: gray;
			margin: 10px 10px 40px 10px;
			background-color: #eee;
			display: table;
			width: auto;
		}

		.f-title {
			color: #000;
			font-size: 45px;
			background-color: #eee;
			padding: 10px;
		}

		.thumbnail {
			position: relative;
			text-align: center;
			vertical-align: middle;
			display: table-cell;
			background-color: #333;
			width: 275px;
			height: 250px;
			margin: auto;
		}

		.overlay {
			position: absolute;
			bottom: 0;
			left: 0;
			width: 100%;
			/*height: 100%;*/
			z-index: 10;
			/*background-color: rgba(0,0,0,0.5);*/
		}
		
		.thumbnail-container {
			text-align: center;
			background-color: #333;
			width: 275px;
			height: 440px;
			float: left;
			margin: 5px;
			border: 1px solid #000;
		}
		
		.footer {
			text-align: left;
			padding: 5px;
			color: white;
			font-size: 12px;
			background-color: Black;
			height: 50px;
			overflow: hidden;
		}

		.footer-open {
			height: auto;
			z-index: 10;
			position: absolute;
			width: 265px;
			min-height: 50px;
		}
		
		.header {
			text-align: center;
			padding: 5px;
			color: white;
			font-size: 12px;
			background-color: Black;
			height: 50px;
			overflow: hidden;
		}
		
		.header-open {
			height: auto;
			z-index: 10;
			min-height: 50px;
		}
		
		.wide {
			width: 100%;
		}

		.tall {
			height: 100%;
		}
		
		.missing {
			font-size: 200px;
			color: Red;
		}
		
		.processed {
			font-size: 75px;
			color: Green;
			text-align: right;
		}
		
		.optional {
			font-size: 200px;
			color: Blue;
		}
		
		.meta {
			text-align: left;
			height: 30px;
			background-color: yellow;
			color: black;
			padding-left: 5px;
			padding-top: 5px;
			font-size: 12px;
			overflow: hidden;
		}
		
		.meta-open {
			height: auto;
			z-index: 11;
			position: absolute;
			width: 270px;
			min-height: 30px;
		}
		
		.exif {
			text-align: left;
			height: 30px;
			background-color: #87CEEB;
			color: black;
			padding-left: 5px;
			padding-top: 5px;
			font-size: 12px;
			overflow: hidden;
		}
		
		.exif-open {
			height: auto;
			z-index: 11;
			position: absolute;
			width: 270px;
			min-height: 30px;
		}
		
		.caption {
			width: 100px;
			height: 15px;
			float: left;
		}
		
		.m-title {
			width: 100%;
			font-size: 12px;
			background-color: gray;
			color: white;
		}
		
		.value {
			width: 100%;
			height: 15px;
		    overflow: hidden;
		    text-overflow: ellipsis;
		    white-space: nowrap;
		    display: block;
		}
        .value:hover {
            background: #fff;
            position: relative;
            z-index: 1;
            display: inline-block;
            white-space: normal;
            height: auto;
            min-height: 15px;
            overflow: visible;
        }
		</style>
		<script type=""text/javascript"">
		var lastObj = null;
		
		function resetLastObject(obj, c) {
			if (lastObj != null &amp;&amp; lastObj != obj) {
				if (lastObj.classList.contains('meta-open') )
					lastObj.classList.remove('meta-open');
				
				if (lastObj.classList.contains('footer-open') )
					lastObj.classList.remove('footer-open');
					
				if (lastObj.classList.contains('header-open') )
					lastObj.classList.remove('header-open');
			}
			
			lastObj = obj;
		}
		
		function changeClass(obj, c)
		{
			var cssClass = c + '-open';
			if ( obj.classList.contains(cssClass) )
				obj.classList.remove(cssClass);
			else
				obj.classList.add(cssClass);
				
			resetLastObject(obj, cssClass);
		}
		</script>
		</head>
	<body>
		<div class=""container"">
			<xsl:apply-templates/>
		</div>
	</body>
</html>
	</xsl:template>
	<xsl:template match=""Documents[Document/Questions/Question]"">
		<div class=""site"">
			<div class=""p-title""><xsl:value-of select=""@TypeName""/></div>
			<xsl:apply-templates/>
		</div>
	</xsl:template>
	<xsl:template match=""Document[Questions/Question]"">
		<div class=""form"">
			<div class=""f-title""><xsl:value-of select=""@TypeName""/></div>
			<xsl:apply-templates/>
		</div>
	</xsl:template>
	<xsl:template match=""Question"">
        <div class=""thumbnail-Container"">
			<div class=""header"">
				<xsl:attribute name=""onClick"">changeClass(this, 'header');</xsl:attribute>
				<xsl:value-of select=""Blob/Header""/>
			</div>
		    <div class=""thumbnail"">
			    <xsl:apply-templates/>
		    </div>
			<div class=""footer"">
				<xsl:attribute name=""onClick"">changeClass(this, 'footer');</xsl:attribute>
				<xsl:value-of select=""Blob/Footer""/>
			</div>
			<div class=""exif"">
				<xsl:attribute name=""onClick"">changeClass(this, 'exif');</xsl:attribute>
				<xsl:call-template name=""Position"">
					<xsl:with-param name=""context"" select=""Blob/Exif/Position""/>
					<xsl:with-param name=""title"" select=""'Photo Exif'""/>
                    <xsl:with-param name=""date"" select=""Blob/Exif/@datetime""/>
				</xsl:call-template>
			</div>
			<div class=""meta"">
				<xsl:attribute name=""onClick"">changeClass(this, 'meta');</xsl:attribute>
				<div class=""m-title""><xsl:value-of select=""'Metadata'""/></div>
				<br/><br/>
				<xsl:call-template name=""User"">
					<xsl:with-param name=""context"" select=""LastModifiedBy""/>
					<xsl:with-param name=""title"" select=""'Last Modified By'""/>
					<xsl:with-param name=""date"" select=""@LastModifiedOn""/>
				</xsl:call-template>
				<xsl:call-template name=""Position"">
					<xsl:with-param name=""context"" select=""LastModifiedPosition""/>
					<xsl:with-param name=""title"" select=""'Last Modified Position'""/>
				</xsl:call-template>
				<xsl:call-template name=""User"">
					<xsl:with-param name=""context"" select=""CreatedBy""/>
					<xsl:with-param name=""title"" select=""'Created By'""/>
					<xsl:with-param name=""date"" select=""@CreatedOn""/>
				</xsl:call-template>
				<xsl:call-template name=""Position"">
					<xsl:with-param name=""context"" select=""CreatedPosition""/>
					<xsl:with-param name=""title"" select=""'Created Position'""/>
				</xsl:call-template>
			</div>
        </div>
	</xsl:template>
	
	<xsl:template name=""User"">
		<xsl:param name=""context""/>
		<xsl:param name=""title""/>
		<xsl:param name=""date""/>
		<div class=""m-title""><xsl:value-of select=""$title""/></div>
		<div class=""caption"">Date:</div><div class=""value""><xsl:value-of select=""$date""/> UTC</div>
		<div class=""caption"">Username:</div><div class=""value""><xsl:value-of select=""$context/@username""/></div>
		<div class=""caption"">Email:</div><div class=""value""><xsl:value-of select=""$context/@email""/></div>		
		<div class=""caption"">Name:</div><div class=""value""><xsl:value-of select=""$context/@fullname""/></div>
		<div class=""caption"">Title:</div><div class=""value""><xsl:value-of select=""$context/@title""/></div>
	</xsl:template>
	
	<xsl:template name=""Position"">
		<xsl:param name=""context""/>
		<xsl:param name=""title""/>
        <xsl:param name=""date""/>
		<div class=""m-title""><xsl:value-of select=""$title""/></div>
        <div class=""caption"">Date:</div><div class=""value""><xsl:value-of select=""$date""/></div>
		<div class=""caption"">GPS Datasource:</div><div class=""value""><xsl:value-of select=""$context/@datasource""/></div>
		<div class=""caption"">Latitude:</div><div class=""value""><xsl:value-of select=""$context/@lat""/></div>
		<div class=""caption"">Longitude:</div><div class=""value""><xsl:value-of select=""$context/@long""/></div>
        <div class=""caption"">Elevation:</div><div class=""value""><xsl:value-of select=""$context/@elevation""/></div>
		<div class=""caption"">GPS Speed:</div><div class=""value""><xsl:value-of select=""$context/@speed""/></div>
		<div class=""caption"">GPS Heading:</div><div class=""value""><xsl:value-of select=""$context/@heading""/></div>
		<div class=""caption"">GPS Elevation:</div><div class=""value""><xsl:value-of select=""$context/@elevation""/></div>		
		<div class=""caption"">GPS HDOP:</div><div class=""value""><xsl:value-of select=""$context/@hdop""/></div>
		<div class=""caption"">GPS VDOP:</div><div class=""value""><xsl:value-of select=""$context/@vdop""/></div>
		<div class=""caption"">GPS TDOP:</div><div class=""value""><xsl:value-of select=""$context/@tdop""/></div>
		<div class=""caption"">GPS PDOP:</div><div class=""value""><xsl:value-of select=""$context/@pdop""/></div>
		<div class=""caption"">Satellites:</div><div class=""value""><xsl:value-of select=""$context/@satellites""/></div>
	</xsl:template>
	
	<xsl:template match=""Blob[Filename]"">
		<xsl:if test=""not(@new = 'True')"">
			<div class=""overlay processed"">P</div>
		</xsl:if>
		<a target=""_blank"">
			<xsl:attribute name=""href"">file:///<xsl:value-of select=""SafeName""/></xsl:attribute>
			<img>
				<xsl:attribute name=""src"">file:///<xsl:value-of select=""SafeName""/></xsl:attribute>
                <xsl:attribute name=""class"">
                    <xsl:choose>
                        <xsl:when test=""@width > @height"">wide</xsl:when>
                        <xsl:otherwise>tall</xsl:otherwise>
                    </xsl:choose>
                </xsl:attribute>
			</img>
		</a>
	</xsl:template>
	<xsl:template match=""Blob"">
		<div>
			<xsl:attribute name=""class"">
				<xsl:choose>
					<xsl:when test=""@required = 'True'"">missing required</xsl:when>
					<xsl:otherwise>missing optional</xsl:otherwise>
				</xsl:choose>
			</xsl:attribute>
			
			<xsl:choose>
				<xsl:when test=""@required = 'True'"">R</xsl:when>
				<xsl:otherwise>O</xsl:otherwise>
			</xsl:choose>
		</div>
	</xsl:template>
</xsl:stylesheet>
        ";

        /// <summary>
        /// Full path of the stylesheet. CheckXsltFile sets it at the start of each run, before any
        /// summary appender is created with it.
        /// </summary>
        static string XsltFile;

        /// <summary>
        /// Starts a new export on a fresh BackgroundWorker and returns at once. The given handlers
        /// are attached only to that worker. The completion result is true when DoWork finished and
        /// false when it failed outright.
        /// </summary>
        public static void Export(ProgressChangedEventHandler _progressDelegate, RunWorkerCompletedEventHandler _completeDelegate)
        {
            Monitor.Enter(m_lock);

            try
            {
                // A previous worker is asked to cancel and is disposed, so a second call replaces
                // the first worker rather than running beside it.
                if (m_worker != null)
                {
                    if (m_worker.IsBusy)
                        m_worker.CancelAsync();
                    m_worker.Dispose();
                    m_worker = null;
                }
                // Reading ExportPath resolves and saves the path; the folder is created here so
                // the worker can write into it.
                if (!Directory.Exists(ExportPath))
                {
                    Directory.CreateDirectory(ExportPath);
                }
                m_worker = new BackgroundWorker();
                m_worker.WorkerSupportsCancellation = true;
                m_worker.WorkerReportsProgress = true;
                m_worker.DoWork += m_worker_DoWork;
                m_worker.ProgressChanged += _progressDelegate;
                m_worker.RunWorkerCompleted += _completeDelegate;
                m_worker.RunWorkerAsync();
            }
            finally
            {
                // Released in finally so a failure while creating the directory or starting the
                // worker does not leave the lock held.
                Monitor.Exit(m_lock);
            }
        }

        /// <summary>
        /// Progress state shared by DoWork and IncrementProgress. The counts are doubles so their
        /// ratio is not integer division; m_progress is the last percentage reported.
        /// </summary>
        static double m_totalDocCount = -1.0;
        static double m_docProcessCount = 0.0;
        static int m_progress = 0;

        /// <summary>
        /// Runs the whole export on the worker thread. An exception escaping these steps ends the
        /// run with e.Result false. Failures inside a single document are caught lower down and
        /// only set ProcessingErrors.
        /// </summary>
        private static void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                TraceFileHelper.Verbose("Beginning BPE Export");
                // The stylesheet must exist, and XsltFile must be set, before any summary appender
                // is opened.
                CheckXsltFile();

                // Reset so the flags and count describe only this run.
                ProcessingErrors = false;
                FileTooLongError = false;
                PhotosImported = 0;

                // get the list of doc types that are used for export.
                MobileCoreController controller = MobileCoreController.GetInstance();
                BiomeDictionary<IDocumentType> ttpDocTypes = new BiomeDictionary<IDocumentType>();
                BiomeDictionary<IDocumentType> ttpDocTypeRoots = new BiomeDictionary<IDocumentType>();
                Dictionary<Guid, string> docTypeFolderNames = new Dictionary<Guid, string>();
                Dictionary<Guid, string> docTypeSummaryFileNames = new Dictionary<Guid, string>();
                // The lite types are only scanned for the root marker; for each root, the object
                // returned by GetDocTypeGroup is stored instead.
                ttpDocTypes.AddRange(controller.DocTypeManager.GetDocTypesLite<ItemType>());
                ttpDocTypes.AddRange(controller.DocTypeManager.GetDocTypesLite<InspectionType>());
                ttpDocTypes.AddRange(controller.DocTypeManager.GetDocTypesLite<FormType>());

                // find the list of roots
                foreach (AbstractDocumentType dt in ttpDocTypes.Values)
                {
                    // Inactive types are skipped even when marked as roots.
                    if (dt.Active)
                    {
                        if (dt.Identifiers.ContainsKey(TTPExportHelper.ROOT_BPE_IDENTIFIER))
                        {
                            ttpDocTypeRoots.Add((IDocumentType)controller.DocTypeManager.GetDocTypeGroup(dt.Guid));
                        }
                    }
                }

                ttpDocTypes = null;

                // find all the children doc type groups and doc types under doc type roots
                foreach (AbstractDocumentType rootTTPDocType in ttpDocTypeRoots.Values.ToList())
                {
                    // Names are evaluated with no document and with exceptions swallowed. An
                    // expression that fails without "Doc" yields a null entry, which later tells
                    // RecursiveProcessDocInstances to evaluate it per instance. Dictionary.Add
                    // throws on a repeated Guid, and that would fail the whole run.
                    if (rootTTPDocType.Identifiers.ContainsKey(FOLDER_NAME_IDENTIFIER))
                        docTypeFolderNames.Add(rootTTPDocType.Guid, GetFolderName(true, rootTTPDocType));
                    if (rootTTPDocType.Identifiers.ContainsKey(SUMMARY_FILE_NAME_IDENTIFIER))
                        docTypeSummaryFileNames.Add(rootTTPDocType.Guid, GetSummaryFileName(true, rootTTPDocType));
                    RecursiveLoadDocTypes(ttpDocTypeRoots, docTypeFolderNames, docTypeSummaryFileNames, rootTTPDocType.Guid);
                }


                // The dictionary now holds the roots plus every active descendant type, so the
                // total counts documents of all types in the tree.
                m_totalDocCount = 0.0;
                m_progress = 0;
                m_docProcessCount = 0.0;

                foreach (AbstractDocumentType rootTTPDocType in ttpDocTypeRoots.Values)
                {
                    m_totalDocCount += controller.DocInstanceManager.GetDocumentCountByTypeGuid(rootTTPDocType.Guid);
                }

                // The guard keeps IncrementProgress from dividing by zero. With no documents
                // nothing is processed and the result is still true.
                if (m_totalDocCount > 0.0)
                {
                    // go to each root doc type and recursively process the documents that meet the criteria
                    foreach (AbstractDocumentType rootTTPDocType in ttpDocTypeRoots.Values)
                    {
                        // Descendant types share the dictionary, so this check keeps the top-level
                        // pass to roots; descendants are reached through instance recursion.
                        if (rootTTPDocType.Identifiers.ContainsKey(ROOT_BPE_IDENTIFIER))
                        {
                            // At the root level there is no parent instance and no parent
                            // appender. Root documents get folders and photos, but their questions
                            // are not written into any summary; their own summary appender
                            // receives their children.
                            RecursiveProcessDocInstances(ExportPath, ttpDocTypeRoots, docTypeFolderNames, docTypeSummaryFileNames, rootTTPDocType, Guid.Empty, null);
                        }
                    }
                }

                TraceFileHelper.Verbose("BPE Export Complete");
                e.Result = true;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("BPE Export Failed on DoWork.");
                TraceFileHelper.Exception(ex);
                e.Result = false;
            }
        }

        /// <summary>
        /// An existing file is kept as is, so changes to the XSLT constant only reach installations
        /// where transform.xslt is absent.
        /// </summary>
        private static void CheckXsltFile()
        {
            XsltFile = System.IO.Path.Combine(FileSystem.GetConfigPath(), "transform.xslt");
            if (!File.Exists(XsltFile))
            {
                File.WriteAllText(XsltFile, XSLT);
            }
        }

        /// <summary>
        /// Depth-first walk of the type-group tree under _parentGuid. Plain DocumentTypeGroup
        /// entries act only as containers and are descended into but not added. Other active
        /// entries are added as document types together with their name expressions. An inactive
        /// entry skips its whole subtree.
        /// </summary>
        static void RecursiveLoadDocTypes(
            BiomeDictionary<IDocumentType> _ttpDocTypes,
            Dictionary<Guid, string> _docTypeFolderNames,
            Dictionary<Guid, string> _docTypeSummaryFileNames,
            Guid _parentGuid)
        {
            MobileCoreController controller = MobileCoreController.GetInstance();
            BiomeDictionary<IDocumentTypeGroup> docTypeGroups = controller.DocTypeManager.GetDocTypeGroups(_parentGuid);
            foreach (IDocumentTypeGroup docGroup in docTypeGroups.Values)
            {
                if (docGroup.Active)
                {
                    if (!(docGroup is DocumentTypeGroup))
                    {
                        // As for roots, names are evaluated without a document and with exceptions
                        // eaten, so a null entry means the name is evaluated per instance.
                        if (((AbstractDocumentType)docGroup).Identifiers.ContainsKey(FOLDER_NAME_IDENTIFIER))
                            _docTypeFolderNames.Add(docGroup.Guid, GetFolderName(true, (AbstractDocumentType)docGroup));
                        _ttpDocTypes.Add((IDocumentType)docGroup);
                        if (((AbstractDocumentType)docGroup).Identifiers.ContainsKey(SUMMARY_FILE_NAME_IDENTIFIER))
                            _docTypeSummaryFileNames.Add(docGroup.Guid, GetSummaryFileName(true, (AbstractDocumentType)docGroup));
                    }
                    RecursiveLoadDocTypes(_ttpDocTypes, _docTypeFolderNames, _docTypeSummaryFileNames, docGroup.Guid);
                }
            }
        }

        /// <summary>
        /// Called once per instance and reports only when the integer percentage rises, which caps
        /// ProgressChanged at about 100 events. For example, with 200 documents the 2nd gives 1.0
        /// and reports 1, and the 3rd gives 1.5, truncated to 1, so nothing is reported.
        /// </summary>
        private static void IncrementProgress()
        {
            m_docProcessCount++;
            int prog = (int)((m_docProcessCount / m_totalDocCount) * 100.0);
            if (prog > m_progress)
            {
                m_progress = prog;
                m_worker.ReportProgress(m_progress);
            }
        }

        /// <summary>
        /// With _docType set, processes every instance of that type; with null, processes the child
        /// instances of _parentInstanceGuid. Each instance's photo questions go into
        /// _parentAppender, the summary opened by its parent document. Its photos land in its
        /// folder, and its own summary appender is passed down to its children.
        /// </summary>
        static void RecursiveProcessDocInstances(
            string _currentPath,
            BiomeDictionary<IDocumentType> _ttpDocTypes,
            Dictionary<Guid, string> _docTypeFolderNames,
            Dictionary<Guid, string> _docTypeSummaryFileNames,
            AbstractDocumentType _docType,
            Guid _parentInstanceGuid,
            TTPExportXmlManager _parentAppender)
        {
            MobileCoreController controller = MobileCoreController.GetInstance();
            BiomeDictionary<DataObject> instances = new BiomeDictionary<DataObject>();
            if (_docType != null)
            {
                // The kind of type picks the generic class used to load instances, and any type
                // other than ItemType or InspectionType is loaded as Form.
                if (_docType is ItemType)
                {
                    instances = controller.DocInstanceManager.GetDocumentsUltraLiteByTypeGuid<Item>(_docType.Guid);
                }
                else if (_docType is InspectionType)
                {
                    instances = controller.DocInstanceManager.GetDocumentsUltraLiteByTypeGuid<Inspection>(_docType.Guid);
                }
                else
                {
                    instances = controller.DocInstanceManager.GetDocumentsUltraLiteByTypeGuid<Form>(_docType.Guid);
                }
            }
            else
            {
                instances.AddRange(controller.DocInstanceManager.GetDocumentsUltraLite(_parentInstanceGuid));
            }

            // Oldest first by DateTimeStamp, so summary entries follow time order.
            foreach (DataObject doc in instances.Values.OrderBy(d => d.DateTimeStamp))
            {
                // Counted before the Active check and before anything can fail, so progress
                // advances for every instance.
                IncrementProgress();
                try
                {
                    if (doc.Active)
                    {
                        // Looked up inside the try, so a type missing from the collected
                        // dictionary is logged for this document only.
                        AbstractDocumentType docType = (AbstractDocumentType)_ttpDocTypes[doc.InternalObjectTypeGuid];

                        AbstractDocument fullDoc = null;
                        BiomeDictionary<Question> answers = null;
                        string instanceFolderPath = _currentPath;

                        string summaryFilePath = null;
                        TTPExportXmlManager summaryAppender = null;

                        // A non-null stored name is appended directly. A null entry means
                        // evaluating with the full document and with exceptions thrown, so a
                        // failing expression skips this document through the catch. A type with no
                        // entry keeps the parent's path.
                        if (_docTypeFolderNames.ContainsKey(docType.Guid))
                        {
                            if (_docTypeFolderNames[docType.Guid] != null)
                            {
                                instanceFolderPath = Path.Combine(instanceFolderPath, _docTypeFolderNames[docType.Guid]);
                            }
                            else
                            {
                                fullDoc = controller.DocInstanceManager.GetDocument(doc.Guid);
                                instanceFolderPath = Path.Combine(instanceFolderPath, GetFolderName(false, docType, fullDoc));
                            }
                        }

                        if (_docTypeSummaryFileNames.ContainsKey(docType.Guid))
                        {
                            if (_docTypeSummaryFileNames[docType.Guid] != null)
                            {
                                // The summary sits in the parent of the instance folder, beside
                                // it. For example, path C:\Exp with folder name Site1 gives
                                // instance folder C:\Exp\Site1, and summary name sum.xml gives
                                // C:\Exp\sum.xml. Without a folder name the summary goes one level
                                // above the current path.
                                summaryFilePath = Path.Combine(Directory.GetParent(instanceFolderPath).FullName, _docTypeSummaryFileNames[docType.Guid]);
                            }
                            else
                            {
                                if (fullDoc == null)
                                    fullDoc = controller.DocInstanceManager.GetDocument(doc.Guid);
                                summaryFilePath = Path.Combine(Directory.GetParent(instanceFolderPath).FullName, GetSummaryFileName(false, docType, fullDoc));
                            }
                        }

                        // The full document is always needed below for its answers and for
                        // expression evaluation.
                        if (fullDoc == null)
                        {
                            fullDoc = controller.DocInstanceManager.GetDocument(doc.Guid);
                        }

                        // An old summary is removed so the appender starts a new file. File.Exists
                        // returns false for a null path, so types without a summary skip this.
                        if (File.Exists(summaryFilePath))
                        {
                            File.Delete(summaryFilePath);
                        }
                        // Opened before the questions and kept open through the recursion so child
                        // documents can append to it; BeginDocuments here is paired with
                        // EndDocuments after the recursion.
                        if (!String.IsNullOrEmpty(summaryFilePath))
                        {
                            summaryAppender = new TTPExportXmlManager(summaryFilePath, XsltFile, docType.Guid);
                            summaryAppender.Open();
                            summaryAppender.BeginDocuments(docType);
                        }

                        bool newDoc = true;
                        // Sequence order decides the order of entries in the parent summary.
                        foreach (QuestionType qt in docType.AllQuestionTypesCached.Values.OrderBy(qt => qt.SequenceNumber))
                        {
                            // Only active question types carrying the file-name identifier are
                            // exported, and BeginDocument is issued on the parent appender for
                            // each such type.
                            if (qt.Active && qt.Identifiers.ContainsKey(FILE_NAME_IDENTIFIER))
                            {
                                if (_parentAppender != null)
                                    _parentAppender.BeginDocument(doc, docType, newDoc);

                                // Answers are loaded once per document and indexed by question
                                // type Guid for the lookup below.
                                if (answers == null)
                                {
                                    answers = fullDoc.AllQuestions;
                                    answers.SetAlternativeKeyIndex("QuestionTypeGuid", false);
                                }

                                Question q = answers.GetByAlternativeKey(qt.Guid);
                                // The question must exist on this document and be a photo
                                // question; otherwise nothing more is written for this question
                                // type.
                                if (q != null && QuestionHelper.IsPhotoQuestion(qt))
                                {
                                    if (_parentAppender != null)
                                        _parentAppender.BeginQuestion(q, qt, doc, docType, newDoc);

                                    if (_parentAppender != null)
                                    {
                                        _parentAppender.AddUser("CreatedBy", q.CreatedBySystemUserGuid);
                                        _parentAppender.AddUser("LastModifiedBy", q.LastModifiedBySystemUserGuid);
                                        _parentAppender.AddPosition("CreatedPosition", q.CreatedPosition);
                                        _parentAppender.AddPosition("LastModifiedPosition", q.LastModifiedPosition);
                                    }

                                    // Without a blob answer, a blob with an empty name and false
                                    // is added, which the stylesheet renders as an R or O marker.
                                    if (QuestionHelper.HasBlobAnswer(q))
                                        ExportBlob(instanceFolderPath, docType, fullDoc, qt, q, _parentAppender, newDoc);
                                    else
                                        if (_parentAppender != null)
                                            _parentAppender.AddBlob(String.Empty, false, fullDoc, docType, qt, null);

                                    if (_parentAppender != null)
                                        _parentAppender.EndQuestion();
                                }
                            }
                        }
                        // The document's entry in the parent summary is closed before descending,
                        // because children write into this document's own summary instead.
                        if (_parentAppender != null)
                        {
                            _parentAppender.EndQuestions();
                            _parentAppender.EndDocument();
                        }
                        // Children use this instance's folder as their base path and this
                        // document's summary appender. When that appender is null, their questions
                        // are not listed anywhere.
                        RecursiveProcessDocInstances(instanceFolderPath, _ttpDocTypes, _docTypeFolderNames, _docTypeSummaryFileNames, null, doc.Guid, summaryAppender);

                        // Closed only after every descendant has written into it.
                        if (summaryAppender != null)
                        {
                            summaryAppender.EndDocuments();
                            summaryAppender.Close();
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A failure affects only this instance and its subtree; the loop goes on with
                    // the next sibling.
                    TraceFileHelper.Exception("BPE Export Failed on RecursiveProcessDocInstances on parent {0}, instance {1}.", _parentInstanceGuid, doc.Guid);
                    TraceFileHelper.Exception(ex);
                    ProcessingErrors = true;
                }
            }
        }

        /// <summary>
        /// Returns whatever PartyManager gives for the Guid, including null when it finds no user.
        /// </summary>
        internal static SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            MobileCoreController controller = MobileCoreController.GetInstance();
            SystemUser su = controller.PartyManager.GetSystemUser(_systemUserGuid);
            return su;
        }

        /// <summary>
        /// Falls back to a fixed placeholder string when no user is found for the Guid.
        /// </summary>
        internal static string GetUsername(Guid _systemUserGuid)
        {
            MobileCoreController controller = MobileCoreController.GetInstance();
            SystemUser su = controller.PartyManager.GetSystemUser(_systemUserGuid);
            if (su != null)
                return su.Username;
            return "<unkown>";
        }

        /// <summary>
        /// Returns null when the identifier is absent, or when evaluation fails and _bEatExceptions
        /// is true; otherwise the failure is logged and rethrown. _doc is null while types are
        /// collected and set during per-instance evaluation.
        /// </summary>
        static string GetFolderName(bool _bEatExceptions, AbstractDocumentType _docType, AbstractDocument _doc = null)
        {
            if (_docType.Identifiers.ContainsKey(FOLDER_NAME_IDENTIFIER))
            {
                string path = null;
                String identifier = _docType.Identifiers[FOLDER_NAME_IDENTIFIER];
                try
                {
                    // A backslash-free value is evaluated and made a valid file name as a whole.
                    // Otherwise each segment is evaluated and cleaned separately, then re-joined
                    // with backslashes, so the separators survive the cleaning.
                    if (!identifier.Contains("\\"))
                        path = FileSystem.MakeValidFTPFileName(EvaluateExpression(_doc, _docType, _docType.Identifiers[FOLDER_NAME_IDENTIFIER]));
                    else
                    {
                        String[] pathItems = identifier.Split('\\');
                        path = String.Join("\\", pathItems.Select(p => FileSystem.MakeValidFTPFileName(EvaluateExpression(_doc, _docType, p))));
                    }

                    return path;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    if (!_bEatExceptions)
                        throw;
                }
            }
            return null;
        }

        /// <summary>
        /// With _bEatExceptions true, EvaluateExpression returns null instead of throwing. With
        /// false, evaluation errors propagate straight out, and cleaning errors are logged with the
        /// type's name and BonIdentifier before being rethrown.
        /// </summary>
        static string GetSummaryFileName(bool _bEatExceptions, AbstractDocumentType _docType, AbstractDocument _doc = null)
        {
            if (_docType.Identifiers.ContainsKey(SUMMARY_FILE_NAME_IDENTIFIER))
            {
                string filename = EvaluateExpression(_doc, _docType, _docType.Identifiers[SUMMARY_FILE_NAME_IDENTIFIER], !_bEatExceptions);
                try
                {
                    return FileSystem.MakeValidFTPFileName(filename);
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception("GetSummaryFileName failed in DocType {0} BonId: {1}, reason: {2}", _docType.Name, _docType.BonIdentifier, ex.Message);
                    TraceFileHelper.Exception(ex);
                    if (!_bEatExceptions)
                        throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Moves each active image answer of the question into _path under the name from the
        /// question type's expression, then lists it in _appender when one is given. Any exception
        /// ends the remaining answers of this question but not the document.
        /// </summary>
        static void ExportBlob(string _path, AbstractDocumentType _docType, AbstractDocument _doc, QuestionType _qt, Question _q, TTPExportXmlManager _appender, bool _newDoc)
        {
            try
            {
                if (_qt.Identifiers.ContainsKey(FILE_NAME_IDENTIFIER))
                {
                    MobileCoreController controller = MobileCoreController.GetInstance();
                    string fileNameRoot = FileSystem.MakeValidFTPFileName(EvaluateExpression(_doc, _docType, _qt.Identifiers[FILE_NAME_IDENTIFIER]));
                    string fileName = null;
                    // Numbers files per image answer. For example, a root of photo.jpg gives
                    // photo.jpg, photo_2.jpg, photo_3.jpg, and a root of photo gives photo,
                    // photo_2 and so on before the extension is added.
                    int fileCounter = 1;
                    foreach (Answer a in _q.Answers.Values)
                    {
                        if (a.Active && a.Value is BlobPointer && MIMETypeHelper.IsImageMIMEType(((BlobPointer)a.Value).MIMEType))
                        {
                            // Created only when an image answer is present, so questions without
                            // images leave no empty folder.
                            Directory.CreateDirectory(_path);
                            if (fileCounter > 1)
                            {
                                fileName = Path.Combine(_path, String.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(fileNameRoot), fileCounter, Path.GetExtension(fileNameRoot)));
                            }
                            else
                            {
                                fileName = Path.Combine(_path, fileNameRoot);
                            }

                            BlobPointer bp = a.Value as BlobPointer;
                            // Loads the original image into a file referenced by path. On false
                            // the answer is skipped, but the counter still advances, so later
                            // files keep their positions.
                            if (controller.BlobManager.LoadBlob(bp, ImageStoreFileType.Original, MediaReferenceType.Path))
                            {
                                try
                                {
                                    // Adds an extension from the MIME type when the name has none,
                                    // with an empty string as the fallback.
                                    if (!Path.HasExtension(fileName))
                                    {
                                        fileName = String.Format("{0}.{1}", fileName, MIMETypeHelper.MIMETypeToExtension(bp.MIMEType, ""));
                                    }

                                    // Replaces a file from an earlier export of the same name.
                                    if (File.Exists(fileName))
                                    {
                                        File.Delete(fileName);
                                    }
                                    // A move rather than a copy, so the loaded file is consumed.
                                    // The finally clears FileLocation so the pointer no longer
                                    // refers to that path, even when the move fails.
                                    File.Move(bp.DrawingMediaReference.FileLocation, fileName);
                                    PhotosImported++;
                                    if (_appender != null)
                                        _appender.AddBlob(fileName, true, _doc, _docType, _qt, bp);
                                }
                                finally
                                {
                                    bp.DrawingMediaReference.FileLocation = null;
                                }
                            }

                            fileCounter++;
                        }
                    }
                }
            }
            catch (PathTooLongException ex)
            {
                TraceFileHelper.Exception("BPE Export Failed on ExportBlob on Doc {0} Question {1} DocType BID {2} QuestionType BID {3}.", _doc.Guid, _q.Guid, _docType.BonIdentifier, _qt.BonIdentifier);
                TraceFileHelper.Exception(ex);
                ProcessingErrors = true;
                FileTooLongError = true;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("BPE Export Failed on ExportBlob on Doc {0} Question {1} DocType BID {2} QuestionType BID {3}.", _doc.Guid, _q.Guid, _docType.BonIdentifier, _qt.BonIdentifier);
                TraceFileHelper.Exception(ex);
                ProcessingErrors = true;
            }
        }

        /// <summary>
        /// Evaluates the expression for a string result with two in-memory references: the document
        /// type under its own BonIdentifier and, when given, the document under "Doc". Any failure
        /// is rethrown unless _throwError is false, in which case null is returned.
        /// </summary>
        public static string EvaluateExpression(AbstractDocument _doc, AbstractDocumentType _docType, string _expression, bool _throwError = true)
        {
            try
            {
                MobileCoreController controller = MobileCoreController.GetInstance();
                BONHandler handler = new BONHandler(new LocalClientDataProvider(controller));
                BonExpression exp = new BonExpression() { ExpectedDataType = typeof(string), InMemoryReferences = new Dictionary<string, IBiomeObject>(), Expression = _expression };
                exp.InMemoryReferences.Add(_docType.BonIdentifier, _docType);
                if (_doc != null)
                    exp.InMemoryReferences.Add("Doc", _doc);
                return (string)handler.Evaluate(exp, false);
            }
            catch (Exception)
            {
                if (_throwError)
                    throw;
                return null;
            }
        }
    }
}
