namespace Smarty
{
    /// <summary>
    /// Smarty lookup field container
    /// </summary>
    public class LookupField
    {
        #region Private Members
        /// <summary>
        /// link private variable
        /// </summary>
        private string _link;
        /// <summary>
        /// display private variable
        /// </summary>
        private string _display;
        /// <summary>
        /// Category filter variable
        /// </summary>
        private string _categoryFilter;
        /// <summary>
        /// Selected flag
        /// </summary>
        private bool _selected;
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="link">Link database value</param>
        /// <param name="display">Displayed value</param>
        /// <param name="categoryFilter">Category filter</param>
        public LookupField(string link, string display, string categoryFilter)
        {
            // Every lookup entry starts unselected. Field.Value and Field.LookupValue are what set
            // Selected later, by matching Link.
            Link = link;
            Display = display;
            CategoryFilter = categoryFilter;
            Selected = false;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="link">Link database value</param>
        /// <param name="display">Displayed value</param>
        public LookupField(string link, string display)
        {
            // Same as the three-argument form, but the category filter is an empty string rather
            // than null, so callers can compare it without a null check.
            Link        = link;
            Display     = display;
            CategoryFilter = string.Empty;
            Selected    = false;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Link public property
        /// </summary>
        public string Link
        { get { return _link;} set { _link = value; } }
        /// <summary>
        /// Display public property
        /// </summary>
        public string Display
        { get { return _display; } set { _display = value; } }
        /// <summary>
        /// CategoryFilter public property
        /// </summary>
        public string CategoryFilter
        { get { return _categoryFilter; } set { _categoryFilter = value; } }
        /// <summary>
        /// Selected public property
        /// </summary>
        public bool Selected
        { get { return _selected; } set { _selected = value; } }
        #endregion
    }
}
