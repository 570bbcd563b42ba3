/*
 * Record SuiteManager keeps for each launched instance; InstanceGuid is the key for release, and
 * FileName is used for single-instance matching of assembly launches.
 */
using System;
using System.Drawing;
using System.Threading;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    public class RunningApplication
    {
        public string ApplicationName { get; set; }
        public Guid InstanceGuid { get; set; }
        public string FileName { get; set; }
        public Thread ApplicationThread { get; set; }
        public ISuiteApplication SuiteApplication { get; set; }
        public Image ApplicationTrayImage { get; set; }
    }
}
