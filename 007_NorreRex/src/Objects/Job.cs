using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// Manages a Job -- or grouping of requests that sent to the server for processing.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class Job : Interfaces.INamedObject
    {
        public Job()
        {
            // Both lists start empty, so the settings methods and the XML serializer never meet
            // null.
            Requests = new List<AbstractRequest>();
            JobSettings = new List<JobSetting>();
        }

        [XmlAttribute()]
        public string Name { get; set; }
        [XmlAttribute()]
        public string Description { get; set; }
        [XmlAttribute()]
        public NorreRex.Enums.JobTypes JobType { get; set; }
        [XmlArray()]    // The elements in the <JobSettings> array will be serialized as <JobSetting> rather than get a rooting entity of <JobSettingList>
        [XmlArrayItem("JobSetting", typeof(JobSetting))]
        public List<JobSetting> JobSettings { get; set; }

        
        // Inserting the subclasses of AbstractRequest into the array of requests causes those objects
        // to deserialize into their classes -- instead of into the abstract class.
        [XmlArray()]    // The elements in the <Requests> array will be serialized as <Request> rather than get a rooting entity of <AbstractRequest>
        [XmlArrayItem("TileRequest", typeof(TileRequest))]
        [XmlArrayItem("PointRequest", typeof(PointRequest))]
        [XmlArrayItem("AreaRequest", typeof(AreaRequest))]
        [XmlArrayItem("DownloadRequest", typeof(DownloadRequest))]
        [XmlArrayItem("CityRequest", typeof(CityRequest))]
        public List<AbstractRequest> Requests { get; set; }
  

        #region Settings Methods
        public string GetJobSetting(string name)
        {
            return GetJobSetting(JobSettings, name);
        }

        /// <summary>
        /// Returns the default only when the setting is absent; a setting stored with a null value
        /// also gives the default.
        /// </summary>
        public string GetJobSetting(string name, string defaultValue)
        {
            string _setting = GetJobSetting(JobSettings, name);
            if (_setting == null)
                return defaultValue;
            else
                return _setting;
        }

        public void SetJobSetting(string name, string value)
        {
            SetJobSetting(JobSettings, name, value);
        }

        /// <summary>
        /// The match is exact and case-sensitive. With duplicate names the first one wins, and a
        /// missing name gives null.
        /// </summary>
        public static string GetJobSetting(List<JobSetting> settings, string name)
        {
            foreach (JobSetting setting in settings)
            {
                if (setting.Name == name)
                    return setting.Value;
            }

            return null;
        }

        /// <summary>
        /// Updates the first setting with this name, or appends a new one, so calling it never
        /// creates a duplicate.
        /// </summary>
        public static void SetJobSetting(List<JobSetting> settings, string name, string value)
        {
            JobSetting _setting = null;
            foreach (JobSetting setting in settings)
            {
                if (setting.Name == name)
                {
                    _setting = setting;
                    break;
                }
            }

            if (_setting == null)
            {
                _setting = new JobSetting() { Name = name};
                settings.Add(_setting);
            }

            _setting.Value = value;
        }
        #endregion
    }

    /// <summary>
    /// Represents a job file setting by name and value.
    /// </summary>
    [Serializable]
    public class JobSetting
    {
        [XmlAttribute()]
        public string Name { get; set; }
        [XmlAttribute()]
        public string Value { get; set; }
    }
}
