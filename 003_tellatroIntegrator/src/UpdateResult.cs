/*
 * Result of an update as a Rows array of UpdateInfo entries. The getter returns a copy, the setter
 * replaces the contents, and AddUpdatInfo appends one entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace
namespace tellatro.Integrator
{
    [XmlRoot("UpdateResult")]
    public class UpdateResult
    {
        private List<UpdateInfo> updateInfo = new List<UpdateInfo>();

        public UpdateResult()
        {
        }

        [XmlArray("Rows")]
        public UpdateInfo[] UpdateInfo
        {
            get => updateInfo.ToArray();
            set
            {
                updateInfo.Clear();
                updateInfo.AddRange(value);
            }
        }

        public void AddUpdatInfo(UpdateInfo uInfo)
        {
            updateInfo.Add(uInfo);
        }
    }
}
