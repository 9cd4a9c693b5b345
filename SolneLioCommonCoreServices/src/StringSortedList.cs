using System.Collections.Generic;

namespace SolneLio.Common.CoreServices
{
    /// <summary>
    /// class to handle a sorted list of string-to-string
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class StringSortedList : System.Collections.Generic.SortedList<string, string>
    {
        /// <summary>
        /// Keys stay sorted by the default string comparer, and adding a key that is already
        /// present throws.
        /// </summary>
        public StringSortedList()
            : base()
        {

        }
    }
}
