using System.Collections.Generic;

namespace Febucci.UI
{
    /// <summary>
    /// Helper class for storing parameters
    /// </summary>
    public struct TypewriterAction
    {
        public string actionID;
        /// <summary>
        /// Holds the parameters that belong to the action named by actionID.
        /// </summary>
        public List<string> parameters;
    }
}
