/*
 * Builds report render requests and fills in their parameter values. GenerateEmptyRequest sets the
 * audit fields, the report name, the output MIME type and the blob guid. GenerateFullRequest
 * builds on that: it loads the report blob, reads its parameters, fills the fixed ones, then the
 * dynamic ones, and attaches a generated parameter document type when that type has questions.
 * Once a user completes a document of that type, ApplyParamDocToRequest copies its answers into
 * the parameters whose names match the question identifiers, using empty markers where there is no
 * answer.
 */
using System;
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;

namespace NorreRex.Reporting.Helpers
{
    public static class ReportRequestHelper
    {
        #region Public Functions

        #region Public Constants
        /// <summary>
        /// The day comes before the month, so 5 March 2024 at 14:30:00 becomes "2024-05-03
        /// 14:30:00".
        /// </summary>
        public const string DATE_TIME_PARAM_FORMAT = "yyyy-dd-MM HH:mm:ss";
        /// <summary>
        /// These markers go into a parameter when a question has no usable answer;
        /// GetDefaultParameterValue picks the date form for date-time questions.
        /// </summary>
        public const string PARAMETER_EMPTY = "<[PARAMETER_EMPTY]>";
        public const string DATE_PARAMETER_EMPTY = "1/1/1753";
        #endregion

        /// <summary>
        /// No parameters are loaded here. Device id and UtcNow are read separately for the created
        /// and modified fields, so the two timestamps can differ slightly.
        /// </summary>
        public static ReportRenderRequest GenerateEmptyRequest(BlobPointer _reportPtr, MIMETypes _mimeType, Guid _userGuid, Guid _partyGuid)
        {
            //Copy report name
            var reportname = _reportPtr.Name;
            // Only the extension is dropped, so "Sales.rdl" becomes "Sales"; a name without an
            // extension is kept as it is.
            if (System.IO.Path.HasExtension(reportname))
                reportname = System.IO.Path.GetFileNameWithoutExtension(reportname);

            var request = new ReportRenderRequest
            {
                CreatedByDeviceId = DeviceHelper.GetDeviceID(),
                CreatedBySystemUserGuid = _userGuid,
                CreatedDateTime = DateTime.UtcNow,
                LastModifiedByDeviceId = DeviceHelper.GetDeviceID(),
                LastModifiedBySystemUserGuid = _userGuid,
                LastModifiedDateTime = DateTime.UtcNow,
                ReportMimeType = _mimeType,
                ReportName = reportname,
                ReportBlobGuid = _reportPtr.Guid,
                ParentObjectGuid = _partyGuid
            };
            return request;
        }

        /// <summary>
        /// Throws FileNotFoundException if the blob cannot be loaded, and Exception if its
        /// parameters cannot be parsed; _bAddGridQuestion is passed on to GenerateDocType.
        /// </summary>
        public static ReportRenderRequest GenerateFullRequest(BlobPointer _reportBlob, MIMETypes _outputMIME, Guid _userGuid, Guid _partyGuid, bool _bAddGridQuestion, AbstractDocument _docInstance = null)
        {
            var request = GenerateEmptyRequest(_reportBlob, _outputMIME, _userGuid, _partyGuid);

            //Fill parameters
            var result = MobileCoreController.GetInstance().BlobManager.LoadBlob(_reportBlob, ImageStoreFileType.Original, MediaReferenceType.Path);
            // The parameters below are read from the loaded blob's file location, so the load must
            // succeed first.
            if (!result)
                throw new System.IO.FileNotFoundException("Unable to load report blob to gather parameters.");

            //Gather report details
            request.Parameters = MSReportFileHelper.GetReportParametersFromPath(_reportBlob.DrawingMediaReference.FileLocation);
            // Records whether the report defines a data source named "DocumentsToPullDown".
            request.PulldownDataIncluded = MSReportFileHelper.DataSourceExists(_reportBlob.DrawingMediaReference.FileLocation, "DocumentsToPullDown");

            if (request.Parameters == null)
                throw new System.Exception("Unable to parse report parameters.");

            //Fill doc instance && device info if present
            foreach (var param in request.Parameters)
            {
                // The doc-instance check comes first; when _docInstance is null, doc-instance
                // parameters fall through to the name checks. Each matching parameter sets the
                // same three request fields again.
                if (_docInstance != null && param.IsDocInstanceParam)
                {
                    param.Values = new System.Collections.Generic.List<string>();
                    param.Values.Add(_docInstance.Guid.ToString());

                    request.DocInstanceGuid = _docInstance.Guid;
                    request.DocInstanceRowVer = _docInstance.RowVersion;
                    request.DocInstanceTypeId = BiomeTypeHelper.GetBiomeObjectTypeID(_docInstance.GetType());
                }
                else if (param.Name == "TIMEOFFSET")
                {
                    param.Values = new System.Collections.Generic.List<string>();
                    // This is the local offset in hours at the current time; for example, UTC+5:30
                    // gives "5.5".
                    param.Values.Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours.ToString());
                }
                else if (param.Name == "USERGUID")
                {
                    param.Values = new System.Collections.Generic.List<string>();
                    param.Values.Add(_userGuid.ToString());
                }
                else if (param.Name == "DEVICEID")
                {
                    param.Values = new System.Collections.Generic.List<string>();
                    param.Values.Add(DeviceHelper.GetDeviceID());
                }
            }

            // Runs after the fixed values above have been set on the parameters.
            ReportRequestDocumentHelper.FillDynamicParameters(request);

            //Create ephemeral doc type to return
            var paramDocType = ReportRequestDocumentHelper.GenerateDocType(request, _bAddGridQuestion);
            // If there are no questions, ParameterDocType is left as it was.
            if (paramDocType.QuestionTypes.Count > 0)
            {
                request.ParameterDocType = paramDocType;
            }

            return request;
        }

        private static String GetDefaultParameterValue(QuestionType _questionType)
        {
            if (_questionType.BiomeDataType.InputMethod is DateTimeInputMethod)
            {
                return DATE_PARAMETER_EMPTY;
            }
            
            return PARAMETER_EMPTY;
        }
        
        /// <summary>
        /// If the document is not Complete, returns OperatorCancelled and leaves every parameter
        /// untouched. A parameter whose name matches no question type keeps its existing values.
        /// </summary>
        public static NorreRex.Objects.Constants.Status ApplyParamDocToRequest(ReportRenderRequest _request, AbstractDocumentType _docType, AbstractDocument _doc)
        {
            if (_doc.Status != NorreRex.Objects.Constants.Status.Complete)
                return NorreRex.Objects.Constants.Status.OperatorCancelled;

            //Make a BiomeDictionary of questions using the QTG as the alternative ID
            var reportQuestions = _doc.AllQuestions;
            // This index lets answered questions be looked up by question type guid below.
            reportQuestions.SetAlternativeKeyIndex("QuestionTypeGuid");

            //Let's start by grabbing all the values contained in the document
            foreach(var qt in _docType.AllQuestionTypes.Values)
            {
                //Fix up our AnswerValueType for picklists
                var avt = AnswerValueTypes.ValueText;
                // Picklist answers are turned into strings from the answer's value object instead
                // of its text.
                if (qt.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                    avt = AnswerValueTypes.ValueObject;

                //Go through our params looking for matching QT names
                foreach (var param in _request.Parameters)
                {
                    // Because of the break statements, only the first parameter with a matching
                    // name is filled for each question type.
                    if (param.Name != qt.BonIdentifier)
                        continue;

                    // Any values already set, for example by GenerateFullRequest, are replaced.
                    param.Values = new System.Collections.Generic.List<string>();
                    if (reportQuestions.ContainsAlternativeKey(qt.Guid))
                    {
                        var answerQs = reportQuestions.GetByAlternativeKey(qt.Guid);

                        //No answer exists, let's apply default value if the question is pickist s.t. we look more reasonable, otherwise leave empty
                        if(answerQs.Answers.Values.Count == 0)
                        {
                            // An unanswered picklist with static values gets its first value by
                            // sequence. The loop below then adds nothing, so the parameter ends up
                            // with exactly one value.
                            if(qt.BiomeDataType.InputMethod is AbstractPickListInputMethod picklist && picklist.StaticListValues != null && picklist.StaticListValues.Count > 0)
                            {
                                var lvValues = picklist.StaticListValues.GetListSortedBySequence();
                                param.Values.Add(QuestionAnswerHelper.GetAnswerString(qt.BiomeDataType, lvValues.First(), avt));
                            }
                            else
                            {
                                param.Values.Add(GetDefaultParameterValue(qt));
                            }
                        }

                        // Each answer adds one value, so a question with several answers gives a
                        // multi-valued parameter.
                        foreach(var ans in answerQs.Answers.Values)
                        {
                            //Handle Empty Param if Null Object as Reporting Services does not pass back empty strings
                            if(ans.Value == null)
                            {
                                // A null answer value gets the empty marker instead.
                                param.Values.Add(GetDefaultParameterValue(qt));
                            }    
                            //In the case of datetime, a formatted string is expected
                            else if(qt.BiomeDataType.InputMethod is DateTimeInputMethod &&  ans.Value is DateTime dt)
                            {
                                // A date-time answer is formatted with DATE_TIME_PARAM_FORMAT.
                                param.Values.Add(dt.ToString(DATE_TIME_PARAM_FORMAT));
                            }
                            //Otherwise grab the string representation
                            else
                            {                               
                                param.Values.Add(QuestionAnswerHelper.GetAnswerString(qt.BiomeDataType, ans, avt));
                            }
                        }

                        // Once the parameter is filled, the search stops. Code below this point
                        // runs only when the question type has no question in the document, and
                        // the parameter then gets a single default marker.
                        break;
                    }

                    //Question isn't in the doc, put in the empty marker
                    param.Values.Add(GetDefaultParameterValue(qt));
                    break;
                }
            }


            // Reached only for a Complete document, after every question type has been matched.
            return NorreRex.Objects.Constants.Status.Complete;
        }
        #endregion
    }
}
