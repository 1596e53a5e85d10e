using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// The persistent options of the tools (key and value), as ToolSettingsAccess stores them.
    /// </summary>
    [Serializable]
    public class ToolSettings
    {
        public Dictionary<string, object> Options = new Dictionary<string, object>();
    }
}
