namespace ZaldeRex
{
    /// <summary>
    /// Lower values are more severe, so "level &lt;= Warning" selects Fatal, Error and Warning.
    /// </summary>
    public enum GridErrorLevel
    {
        /// <summary>
        /// Something that is so bad that will cause an exception
        /// </summary>
        Fatal = 0,
        /// <summary>
        /// If in there is an error
        /// </summary>
        Error = 1,
        /// <summary>
        /// If in there is an warning
        /// </summary>
        Warning = 2,
        /// <summary>
        /// If in there is an information
        /// </summary>
        Info = 3,
        /// <summary>
        /// Things of interest only when debugging
        /// </summary>
        Debug = 4,
        /// <summary>
        /// Things of interest only when deep debugging
        /// </summary>
        Trace = 5,

        // Further values the callers name.
        _Hidden,

        // The callers' names for the same values.
        error = Error,
        Errors = Error,
        warning = Warning,
        INFO = Info,
        Information = Info
    }
}
