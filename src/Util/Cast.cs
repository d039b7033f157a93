namespace TELNERA.Util
{
    public interface IConfiguration
    {
        /// <summary>
        /// The interface sets no rule for a key with no value.
        /// </summary>
        string GetValue(string key);
    }

    /// <summary>
    /// Members count up from Like as 0 to In as 9; reordering them changes any stored number.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// like
        /// </summary>
        Like,
        /// <summary>
        /// like '%'
        /// </summary>
        BeginLike,
        /// <summary>
        /// like ' '%
        /// </summary>
        EndLike,
        /// <summary>
        /// not like
        /// </summary>
        NotLike,
        /// <summary>
        /// ==
        /// </summary>
        Equal,
        /// <summary>
        /// &lt;
        /// </summary>
        Smaller,
        /// <summary>
        /// &lt;=
        /// </summary>
        SmallerEqual,
        /// <summary>
        /// &gt;
        /// </summary>
        More,
        /// <summary>
        /// &gt;=
        /// </summary>
        MoreEqual,
        /// <summary>
        /// in
        /// </summary>
        In
    }
}
