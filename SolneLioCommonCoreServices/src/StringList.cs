using System.Collections.Generic;

namespace SolneLio.Common.CoreServices
{
    /// <summary>
    /// class to handle an array of strings
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class StringList : System.Collections.Generic.List<string>
    {
        /// <summary>
        /// Starts empty and follows List&lt;string&gt; rules, so duplicates and nulls keep their
        /// insertion order.
        /// </summary>
        public StringList()
            : base()
        {

        }
    }
}
