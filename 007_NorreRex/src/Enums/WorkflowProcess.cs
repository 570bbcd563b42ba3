/*
 * Workflow step kinds numbered 0 to 22 with no member for 11, so a value of 11 is undefined; None
 * is 22, not zero, so a default value means UserInterface.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Enums
{
    [Serializable]
    public enum WorkflowProcess
    {
        UserInterface = 0,
        Persist = 1,
        RunReport = 2,
        FileOperation = 3,
        Email = 4,
        Instantiate = 5,
        DirectoryOperation = 6,
        IntegrationOperation = 7,
        BuildCache = 8,
        EvaluateForWorkflow = 9,
        Custom = 10,
        BuildIncrementalCache = 12,
        BlobPersist = 13,
        List = 14,
        ReportingMediaRequest = 15,
        ReportRender = 16,
        Archive = 17,
        CreateUser = 18,
        Director = 19,
        AssemblyWorker = 20,
        ReportAssemblyWorker = 21,
        None = 22,
    }
}
