/*
 * Base for report runners that turn a report generation workflow step and a target Guid into a
 * report string; disposing only clears the stored step.
 */
namespace NorreRex.Reporting.Workers
{
using System;
using NorreRex.Objects.InputMethods.Workflow;

public abstract class AbstractReportRunnerWorker : IDisposable
{
    public abstract string GetReport(ReportGenerationWorkflowStep _workflowStep, Guid _target);

    public ReportGenerationWorkflowStep WorkflowStep { get; set; }

    public void Dispose()
    {
        WorkflowStep = null;
    }
}
} // end namespace
