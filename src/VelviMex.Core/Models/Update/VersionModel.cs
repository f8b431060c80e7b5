/*
 * Carries version identifiers as strings, along with a string dictionary for extra values.
 */
using System.Collections.Generic;

namespace VelviMex.Core.Models.Update
{
    public class VersionModel
    {
        /// <summary>
        /// The dictionary is created here, so AdditionalData is non-null unless a caller assigns
        /// null to it.
        /// </summary>
        public VersionModel()
        {
            AdditionalData = new Dictionary<string, string>();
        }

        public string Version { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string DatabaseVersion { get; set; }
        public Dictionary<string, string> AdditionalData { get; set; }
    }
}
