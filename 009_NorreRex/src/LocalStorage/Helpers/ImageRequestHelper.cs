using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Objects;
using NorreRex.LocalStorage.DisconnectedAgent;
using System.Data;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.InputMethods;
using System.Drawing;
using NorreRex.Enums;

namespace NorreRex.LocalStorage.Helpers
{
    /// <summary>
    /// Walks a form, form template, client, report output or list entry and queues downloads for
    /// every blob it reaches. Outside cache-build mode the same blob can be queued more than once.
    /// </summary>
    public class ImageRequestHelper : IDisposable
    {
        private readonly BlobRequestDisconnectedAgent m_DisconnectedAgent;
        /// <summary>
        /// Static, so the config value is read on first use and then shared by every instance for
        /// the rest of the process.
        /// </summary>
        private static bool? m_bDownloadOriginalMedia = null;

        /// <summary>
        /// True only while Process handles a form template, client, party, report request or list
        /// entry. It steers SetQueuePriority.
        /// </summary>
        private bool m_bEnqueueingHighPriorityMedia = false;
        /// <summary>
        /// This indicates the number of enqueued blobs in a given account and will be used to determine a low priority
        /// when the media is being cached.  This way, the system will cache by the end user def order rather than the
        /// by the guid order in which the files are created as they are saved into the machine.  This allows for a 
        /// mechanism for the end user to directly control the manner by which a document or DAT is cached by hitting
        /// the "Build Cache" button.
        /// </summary>
        private int m_instanceBlobCount = 0;

        private bool m_bCacheBuilding = false;

        /// <summary>
        /// Stays null until SetForCacheBuilding runs. It is only read while m_bCacheBuilding is
        /// true, which is set in the same call.
        /// </summary>
        private HashSet<Guid> m_addedGuids = null;
        /// <summary>
        /// Sets the instance as in a cache build mode.
        /// </summary>
        public void SetForCacheBuilding()
        {
            // Resetting the counter makes each build number its blobs again from 11 upwards.
            this.m_instanceBlobCount = 0;
            this.m_bCacheBuilding = true;
            this.m_addedGuids = new HashSet<Guid>();
        }

        /// <summary>
        /// Creates a new instance of <see cref="ImageRequestHelper"/>.
        /// </summary>
        /// <param name="_disconnectedAgent">The Image Request Disconnected Agent.</param>
        public ImageRequestHelper(BlobRequestDisconnectedAgent _disconnectedAgent)
        {
            // This helper takes ownership of the agent: Dispose disposes it.
            m_DisconnectedAgent = _disconnectedAgent;
        }

        /// <summary>
        /// Processes an object and create associated media download requests.
        /// </summary>
        /// <param name="_abstractObject">The object to process.</param>
        /// <param name="_party">The end user party</param>
        public void Process(AbstractObject _abstractObject, Party _party)
        {
            Process(null, _abstractObject, _party);
        }

        /// <summary>
        /// Processes an object and create associated media download requests.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_abstractObject">The object to process.</param>
        /// <param name="_party">The end user party</param>
        public void Process(IDbTransaction _transaction, AbstractObject _abstractObject, Party _party)
        {
            try
            {
                // A form template, client, party, report request or list entry is processed as
                // high priority. Anything else, such as a filled-in form, is processed as low
                // priority.
                if ((_abstractObject is IDocumentType) ||
                    (_abstractObject is Client) ||
                    (_abstractObject is Party) ||
                    (_abstractObject is ReportRenderRequest) ||
                    (_abstractObject is ListValue))
                {
                    this.m_bEnqueueingHighPriorityMedia = true;
                }
                else
                {
                    this.m_bEnqueueingHighPriorityMedia = false;
                }

                if (_abstractObject is AbstractAttachableObject)
                {
                    AbstractAttachableObject oAttachableObject = (AbstractAttachableObject)_abstractObject;
                    // Client and party attachments are forced to the top priority before queuing,
                    // whatever priority they already had.
                    if (_abstractObject is Client ||
                        _abstractObject is Party)
                    {
                        if (oAttachableObject.BlobPointers != null)
                        {
                            foreach (BlobPointer blobPointer in oAttachableObject.BlobPointers.Values)
                            {
                                blobPointer.QueuePriority = 100000000;
                            }
                        }
                    }
                    // Attachments are queued before the type-specific walk below, so an object
                    // that is both attachable and a form template gets both passes.
                    this.EnqueueImageRequests(_transaction, this.m_DisconnectedAgent, oAttachableObject.BlobPointers, XmlSerializationHelper.GetPortableTypeName(_abstractObject.GetType()));
                }
                if (_abstractObject is IDocumentType)
                {
                    this.ProcessDocumentType(_transaction, (IDocumentType)_abstractObject);
                    return;
                }
                if (_abstractObject is IDocument)
                {
                    // If media is not skipped for this party, every question is walked. Otherwise
                    // the party's SkipPhotos identifier decides per question in ProcessDocument.
                    if (!DocumentTypeHelper.IsMediaSkipped(_abstractObject as IDocument, _party))
                    {
                        this.ProcessDocument(_transaction, (IDocument)_abstractObject);
                        return;
                    }
                    // A missing party or missing identifier gives null, and ProcessDocument then
                    // walks every question.
                    string skippedBonIds = _party != null && _party.Identifiers.ContainsKey("SkipPhotos") ? _party.Identifiers["SkipPhotos"] : null;
                    ProcessDocument(_transaction, (IDocument)_abstractObject, skippedBonIds);
                    return;
                }
                if (_abstractObject is ReportRenderRequest)
                {
                    this.ProcessReportRenderRequest(_transaction, (ReportRenderRequest)_abstractObject);
                    return;
                }
                if (_abstractObject is ListValue)
                {
                    ProcessListValue(_transaction, (ListValue)_abstractObject);
                }
            }
            finally
            {
                // Clearing the flag here means an exception cannot leave later calls running at
                // high priority.
                this.m_bEnqueueingHighPriorityMedia = false;
            }
        }

        /// <summary>
        /// Processes a <see cref="IDocumentType"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_docType">The DAT to process.</param>
        private void ProcessDocumentType(IDbTransaction _transaction, IDocumentType _docType)
        {
            if (_docType is ItemType)
            {
                // Only an ItemType has push-pin images.
                this.EnqueueImageRequests(_transaction, this.m_DisconnectedAgent, ((ItemType)_docType).PushPinBlobPointers, "ItemTypePushPin");
            }
            // Top-level question types are walked first, then those inside each group.
            this.ProcessQuestionTypeCollection(_transaction, QuestionHelper.GetAllQuestionTypes(_docType.QuestionTypes));
            foreach (QuestionTypeGroup oQuestionTypeGroup in _docType.QuestionTypeGroups.Values)
            {
                this.ProcessQuestionTypeGroup(_transaction, oQuestionTypeGroup);
            }
        }

        /// <summary>
        /// Processes a <see cref="QuestionTypeGroup"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_questionTypeGroup">The QuestionTypeGroup to process.</param>
        private void ProcessQuestionTypeGroup(IDbTransaction _transaction, QuestionTypeGroup _questionTypeGroup)
        {
            this.EnqueueImageRequests(_transaction, this.m_DisconnectedAgent, _questionTypeGroup.BlobPointers, "QuestionTypeGroup");
            this.ProcessQuestionTypeCollection(_transaction, _questionTypeGroup.AllQuestionTypes);
        }

        /// <summary>
        /// Processes a <see cref="ReportRenderRequest"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_request">The Report Request to process.</param>
        private void ProcessReportRenderRequest(IDbTransaction _transaction, ReportRenderRequest _request)
        {
            // Every non-null report blob gets the top priority before queuing. A null dictionary
            // queues nothing.
            if (_request.RenderedReportBlobs != null)
            {
                foreach (BlobPointer blobPointer in _request.RenderedReportBlobs.Values)
                {
                    if (blobPointer != null)
                    {
                        blobPointer.QueuePriority = 100000000;
                    }
                }
                EnqueueImageRequests(_transaction, m_DisconnectedAgent, _request.RenderedReportBlobs, "ReportRenderRequest");
            }
        }

        /// <summary>
        /// Processes a <see cref="QuestionTypeCollection"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_questionTypes">The QuestionTypeCollection to process.</param>
        private void ProcessQuestionTypeCollection(IDbTransaction _transaction, BiomeDictionary<QuestionType> _questionTypes)
        {
            foreach (QuestionType oQuestionType in _questionTypes.Values)
            {
                this.ProcessQuestionType(_transaction, oQuestionType);
            }
        }

        /// <summary>
        /// Processes a <see cref="QuestionType"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_questionType">The QuestionType to process.</param>
        private void ProcessQuestionType(IDbTransaction _transaction, QuestionType _questionType)
        {
            this.EnqueueImageRequests(_transaction, this.m_DisconnectedAgent, _questionType.BlobPointers, "QuestionType");
            if (_questionType.BiomeDataType != null)
            {
                this.ProcessNormelorDataType(_transaction, _questionType.BiomeDataType);
            }
            // Default answers may hold photo blob pointers, which are queued like answered photos.
            if (_questionType.DefaultAnswers != null && _questionType.DefaultAnswers.Count > 0)
            {
                foreach (Answer oAnswer in _questionType.DefaultAnswers.Values)
                {
                    this.ProcessAnswer(_transaction, oAnswer);
                }
            }
        }

        /// <summary>
        /// Processes a <see cref="BiomeDataType"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_normelorDataType">The BiomeDataType to process.</param>
        private void ProcessNormelorDataType(IDbTransaction _transaction, BiomeDataType _normelorDataType)
        {
            if (_normelorDataType.InputMethod != null)
            {
                this.ProcessInputMethod(_transaction, _normelorDataType.InputMethod);
            }
        }

        /// <summary>
        /// Processes an <see cref="AbstractInputMethod"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_inputMethod">The input method to process.</param>
        private void ProcessInputMethod(IDbTransaction _transaction, AbstractInputMethod _inputMethod)
        {
            // Only these two input methods carry a blob. Any other input method queues nothing.
            if (_inputMethod is ViewedSinglePhotoInputMethod)
            {
                if (((ViewedSinglePhotoInputMethod)_inputMethod).Blob != null)
                {
                    this.EnqueueImageRequest(_transaction, this.m_DisconnectedAgent, ((ViewedSinglePhotoInputMethod)_inputMethod).Blob, "InputMethod");
                    return;
                }
            }
            else if (((_inputMethod is SummaryInputMethod) && ((SummaryInputMethod)_inputMethod).TableBlobPointer != null))
            {
                this.EnqueueImageRequest(_transaction, this.m_DisconnectedAgent, ((SummaryInputMethod)_inputMethod).TableBlobPointer, "InputMethod");
            }
        }

        /// <summary>
        /// Processes a <see cref="IDocument"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_doc">The document to process.</param>
        private void ProcessDocument(IDbTransaction _transaction, IDocument _doc, string _skippedBonIds = null)
        {
            foreach (Question oQuestion in _doc.AllQuestions.Values)
            {
                // A question is kept when there is no skip list, when its answer is validated, or
                // when this form's BonIdentifier is not in the skip list. The skip-list test does
                // not depend on the question, so for non-validated questions it gives the same
                // result each time.
                if (string.IsNullOrWhiteSpace(_skippedBonIds) || oQuestion.AnswerSource == AnswerSource.Validated || !DocumentTypeHelper.IsMediaSkipped(_doc.BonIdentifier, _skippedBonIds))
                {
                    this.ProcessQuestion(_transaction, oQuestion);
                }
            }
        }

        /// <summary>
        /// Processes a <see cref="Question"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_question">The question to process.</param>
        private void ProcessQuestion(IDbTransaction _transaction, Question _question)
        {
            this.EnqueueImageRequests(_transaction, this.m_DisconnectedAgent, _question.BlobPointers, "Question");
            foreach (Answer oAnswer in _question.Answers.Values)
            {
                this.ProcessAnswer(_transaction, oAnswer);
            }
        }

        /// <summary>
        /// Processes an <see cref="Answer"/>.
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_answer">The answer to process.</param>
        private void ProcessAnswer(IDbTransaction _transaction, Answer _answer)
        {
            // The match is on the exact runtime type, so a value of a type derived from
            // BlobPointer is not queued.
            if (_answer != null && 
                _answer.Value != null &&
                _answer.Value.GetType().Equals(typeof(BlobPointer)))
            {
                BlobPointer oBPointer = (BlobPointer)_answer.Value;
                this.EnqueueImageRequest(_transaction, this.m_DisconnectedAgent, oBPointer, "Photo Answer");
            }
        }

        /// <summary>
        /// Processes a <see cref="ListValue"/>
        /// </summary>
        /// <param name="_transaction">The active transaction.</param>
        /// <param name="_listValue">The list value to process.</param>
        private void ProcessListValue(IDbTransaction _transaction, ListValue _listValue)
        {
            // The list entry is changed in place: a dictionary is created if missing, and the
            // image pointer below is added to it.
            if (_listValue.BlobPointers == null)
            {
                _listValue.BlobPointers = new BlobPointerDictionary();
            }
            // A JPEG pointer is made for ImageGuid unless a pointer with that FileBlobGuid already
            // exists, so repeated calls do not add it twice.
            if (!GuidHelper.IsNullOrEmpty(_listValue.ImageGuid) &&
                !_listValue.BlobPointers.Any(lv => lv.Value.FileBlobGuid == _listValue.ImageGuid.Value))
            {
                _listValue.BlobPointers.add(new BlobPointer(MIMETypes.JPEG)
                {
                    Active = true, // For the purposes of downloading...
                    FileBlobGuid = _listValue.ImageGuid.Value,
                    AutoDownload = true
                });
            }

            foreach (BlobPointer blobPointer in _listValue.BlobPointers.Values)
            {
                EnqueueImageRequest(_transaction, m_DisconnectedAgent, blobPointer, "List Value Image");
            }

            // A list entry is also handled as an answer, so a BlobPointer held as its Value is
            // queued too.
            this.ProcessAnswer(_transaction, _listValue);
        }

        /// <summary>
        /// Enqueues a "Low Priority" Image Request into the disconnected agent.  
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_disconnectedAgent">The disconnected agent.</param>
        /// <param name="_blobPointers">The collection of blob pointers.</param>
        /// <param name="_source">
        /// The source of the image request.  This is used for logging purposes only 
        /// and does not need to be absolutely accurate.
        /// </param>
        private void EnqueueImageRequests(IDbTransaction _transaction, BlobRequestDisconnectedAgent _disconnectedAgent, BlobPointerDictionary _blobPointers, string _source)
        {
            if (_blobPointers != null)
            {
                foreach (BlobPointer blobPointer in _blobPointers.Values)
                {
                    EnqueueImageRequest(_transaction, _disconnectedAgent, blobPointer, _source);
                }
            }
        }

        /// <summary>
        /// Enqueues a Image Request into the disconnected agent.
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_disconnectedAgent">The disconnected agent.</param>
        /// <param name="_blobPointer">The blob pointer.</param>
        /// <param name="_source">
        /// The source of the image request.  This is used for logging purposes only 
        /// and does not need to be absolutely accurate.
        /// </param>
        private void EnqueueImageRequest(IDbTransaction _transaction, BlobRequestDisconnectedAgent _disconnectedAgent, BlobPointer _blobPointer, string _source)
        {
            // Read lazily on first enqueue. The default is false when the setting is absent.
            if (!m_bDownloadOriginalMedia.HasValue)
            {
                m_bDownloadOriginalMedia = Config.GetBoolean("DownloadOriginalMedia", false);
            }
            // Duplicate checks apply only in cache-build mode, keyed by FileBlobGuid.
            if (m_bCacheBuilding)
            {
                if (m_addedGuids.Contains(_blobPointer.FileBlobGuid))
                {
                    TraceFileHelper.Verbose("FileBlobGuid {0} has already been enqueued, skipping.", _blobPointer.FileBlobGuid);
                    return;

                }
                // The guid is recorded before the CacheData check. During a build, a CacheData
                // pointer is therefore never queued, and later pointers with the same guid are
                // skipped too.
                m_addedGuids.Add(_blobPointer.FileBlobGuid);
                if (_blobPointer.CacheData)
                {
                    return;
                }
            }
            // The priority is set even when nothing is queued afterwards, so in cache-build mode
            // inactive pointers still use up a counter value.
            SetQueuePriority(_blobPointer);
            // An inactive pointer is never queued. An active one is queued if it auto-downloads,
            // if all media is downloaded, or during a cache build.
            if (_blobPointer.Active &&
                (_blobPointer.AutoDownload || DownloadHelper.DownloadAllMedia || m_bCacheBuilding))
            {
                // An empty guid is skipped without any log message.
                if (_blobPointer.FileBlobGuid != Guid.Empty)
                {
                    // The JPEG request is always sent first. The original file is requested as
                    // well only when DownloadOriginalMedia is on and the pointer is not CacheData.
                    _disconnectedAgent.GetBlob(_transaction, _blobPointer.FileBlobGuid, ImageStoreFileType.Original, _blobPointer.QueuePriority, _blobPointer.AutoDownload, _blobPointer.CacheData);
                    if (m_bDownloadOriginalMedia.Value && !_blobPointer.CacheData)
                    {
                        _disconnectedAgent.GetBlob(_transaction, _blobPointer.FileBlobGuid, ImageStoreFileType.Original, _blobPointer.QueuePriority, _blobPointer.AutoDownload, _blobPointer.CacheData);
                    }
                }
            }
            else if (!_blobPointer.Active)
            {
                TraceFileHelper.Warning(string.Format("Inactive Blob Guid, skipping. (BlobGuid - {0})", _blobPointer.Guid));
            }
        }

        /// <summary>
        /// Default priority 10 becomes 100000000 while high-priority media is queued. Other
        /// explicit values are kept. For low-priority media during a cache build, priority follows
        /// visiting order: the first three blobs get 11, 12 and 13, so the walk order becomes the
        /// download order.
        /// </summary>
        private void SetQueuePriority(BlobPointer _blobPointer)
        {
            // Only the default value 10 is raised. A priority set earlier, such as the client or
            // report override, is left as it is.
            if (m_bEnqueueingHighPriorityMedia && _blobPointer.QueuePriority == 10)
            {
                _blobPointer.QueuePriority = 100000000;
            }
            // This overwrites any existing priority, including a raised one, but only for
            // low-priority media.
            if (!m_bEnqueueingHighPriorityMedia && m_bCacheBuilding)
            {
                this.m_instanceBlobCount++;
                _blobPointer.QueuePriority = 10 + this.m_instanceBlobCount;
            }
        }

        /// <summary>
        /// Disposes the resources.
        /// </summary>
        public void Dispose()
        {
            if (m_DisconnectedAgent != null)
            {
                m_DisconnectedAgent.Dispose();
            }
        }
    }
}
