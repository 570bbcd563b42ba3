namespace NorreRex.Objects
{
    using System;
    using System.Collections.Generic;
    using NorreRex.Controllers;
    using NorreRex.Helpers;
    using NorreRex.Objects.InputMethods;

    /// <summary>
    /// Updates the pick list for a value type input method. The pick list is
    /// a dynamic report that returns list values which are then set as the static
    /// list values of the input method instance.
    /// </summary>
    [Serializable]
    public class FillDependantReportListAction : UIAction
    {
        /// <summary>
        /// Delegate to reference an instance of the ConnectorWS web service
        /// </summary>
        public delegate BiomeDictionary<ListValue> PerformWebServiceCall(ReportDynamicParameter _parameter);

        /// <summary>
        /// Delegate used to start the loading dialog.  Will not work on the server (no UI).
        /// </summary>
        public delegate void LoadingDialogDelegate();

        /// <summary>
        /// Web service call to the ConnectorWS service (client-side code only)
        /// </summary>
        public FillDependantReportListAction.PerformWebServiceCall WebCallDelegate;

        /// <summary>
        /// Start the loading dialog (client-side code only).
        /// </summary>
        public static FillDependantReportListAction.LoadingDialogDelegate StartLoading;

        /// <summary>
        /// The question to hold the value that 'drives' the dynamic report (parent question).
        /// </summary>
        public Guid ParentQuestionTypeGuid { get; set; }

        /// <summary>
        /// The question to hold the list values from the report
        /// </summary>
        public Guid TargetQuestionTypeGuid { get; set; }

        /// <summary>
        /// Stop the loading dialog (minimze the UI)
        /// </summary>
        public static FillDependantReportListAction.LoadingDialogDelegate StopLoading;

        /// <summary>
        /// The report used to populate the pick list with values.
        /// </summary>
        public ReportDynamicParameter ReportParam { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FillDependantReportListAction()
            : base()
        {
            // The action only does work when a WebCallDelegate has been assigned, which is done on
            // the client side.
            this.SupportsDoAction=true;
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="_controller"></param>
        /// <param name="_result"></param>
        public override void DoAction(AbstractDocumentController _controller, DocumentProcessResult _result)
        {
            // With no delegate, or if either question is not currently viewable, the action does
            // nothing and no loading dialog is shown.
            if (this.WebCallDelegate != null)
            {
                if (_controller.ViewableQuestions.ContainsAlternativeKey(this.ParentQuestionTypeGuid))
                {
                    if (_controller.ViewableQuestionTypes.ContainsKey(this.TargetQuestionTypeGuid))
                    {
                        try
                        {
                            // The loading hooks are static, so they apply to every instance and
                            // may be absent, for example where there is no UI.
                            if(FillDependantReportListAction.StartLoading != null)
                            {
                                FillDependantReportListAction.StartLoading.Invoke();
                            }

                            Question question = _controller.ViewableQuestions.GetByAlternativeKey(this.ParentQuestionTypeGuid);

                            List<KeyValuePair<string, string>> replacements = new List<KeyValuePair<string, string>>();
                            // Single quotes are doubled so that each answer can be placed inside
                            // quoted list items; for example O'Neil becomes 'O''Neil'.
                            replacements.Add(new KeyValuePair<string, string>("'", "''"));
                            // Every answer is wrapped as '{0}', and the items are joined with ",
                            // ".
                            string value = QuestionAnswerHelper.GetExtendedValuesToString(question.Answers, "'{0}', ", ", ", replacements);

                            QuestionType targetQuestionType = _controller.ViewableQuestionTypes[this.TargetQuestionTypeGuid];

                            // The report is skipped when the parent has no answer or when the
                            // target does not take a pick list.
                            if (!String.IsNullOrEmpty(value) && targetQuestionType.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                            {
                                // A copy is made through a queue round trip, so injecting the
                                // value does not change the stored ReportParam.
                                ReportDynamicParameter rdp = QueuedObject.GetObject<ReportDynamicParameter>(this.ReportParam.GetQueuedObject());
                                rdp.InjectDependantValue(value);
                                BiomeDictionary<ListValue> staticListValues = WebCallDelegate(rdp);
                                ((AbstractPickListInputMethod)targetQuestionType.BiomeDataType.InputMethod).StaticListValues = staticListValues;
                            }
                        }
                        finally
                        {
                            // The dialog is closed in finally, so it is dismissed even when the
                            // lookup or web call throws.
                            if(FillDependantReportListAction.StopLoading != null)
                            {
                                FillDependantReportListAction.StopLoading.Invoke();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            // TargetQuestionTypeGuid is not queued here, so after a reload it is Guid.Empty.
            qo.Add("ParentQuestionTypeGuid", this.ParentQuestionTypeGuid);
            qo.Add("ReportParam", this.ReportParam);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.ParentQuestionTypeGuid = _queuedObject.GetGuid("ParentQuestionTypeGuid");
            this.ReportParam = _queuedObject.GetObject<ReportDynamicParameter>("ReportParam");
        }
    }
}
