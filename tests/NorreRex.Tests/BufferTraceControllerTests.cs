/*
 * Writes a unique marker through System.Diagnostics.Trace and has the singleton buffer controller
 * dump to a file for an activity. At least one file in that activity's external "Logs" folder must
 * then hold the marker.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NorreRex.Controllers;
using Xunit;

namespace NorreRex.Tests
{
    public class BufferTraceControllerTests
    {
        [Fact]
        public void CrashDumpHoldsTheSessionsTraceLines()
        {
            BufferTraceController controller = BufferTraceController.Instance;
            // A fresh GUID cannot match lines that other tests left in the shared buffer.
            string marker = Guid.NewGuid().ToString();
            Trace.WriteLine(marker);
            var activity = new Android.App.Activity();
            controller.DumpToFile(activity);
            string folder = Path.Combine(activity.GetExternalFilesDir(null).AbsolutePath, "Logs");
            Assert.Contains(Directory.GetFiles(folder), f => File.ReadAllText(f).Contains(marker));
        }
    }
}
