using System.Collections.Generic;

namespace Smarty
{
    /// <summary>
    /// Table in database description
    /// </summary>
    public class Table
    {

        #region Protected members
        /// <summary>
        /// Keyed by field name; Field.Parent and Field.Child resolve category links through these
        /// keys. Replacing the dictionary through the setter does not update each Field.Container.
        /// </summary>
        protected Dictionary<string, Field> _fields = new Dictionary<string, Field>();
        #endregion
        #region Public properties
        public Dictionary<string, Field> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        /// <summary>
        /// Keylink private variable
        /// </summary>
        private string _keylink;
        /// <summary>
        /// DataSourceTable private variable
        /// </summary>
        private string _dataSourceTable;
        /// <summary>
        /// OwnerID private variable
        /// </summary>
        private string _ownerID;
        /// <summary>
        /// NumberOfChars private variable
        /// </summary>
        private int _numberOfChars;
        /// <summary>
        /// TableName private variable
        /// </summary>
        private string _tableName;
        /// <summary>
        /// ShortName private variable
        /// </summary>
        private string _shortName;
        /// <summary>
        /// HasDbData private variable
        /// </summary>
        private bool _hasDbData;
        /// <summary>
        /// Keylink public property
        /// </summary>
        public string Keylink
        {
            get { return _keylink; }
            set { _keylink = value; }
        }
        /// <summary>
        /// DataSourceTable public property
        /// </summary>
        public string DataSourceTable
        {
            get { return _dataSourceTable; }
            set { _dataSourceTable = value; }
        }
        /// <summary>
        /// OwnerID public property
        /// </summary>
        public string OwnerID
        {
            get { return _ownerID; }
            set { _ownerID = value; }
        }
        /// <summary>
        /// NumberOfChars public property
        /// </summary>
        public int NumberOfChars
        {
            get { return _numberOfChars; }
            set { _numberOfChars = value; }
        }
        /// <summary>
        /// TableName public property
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        /// <summary>
        /// ShortName public property
        /// </summary>
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }
        /// <summary>
        /// HasDbData public property
        /// </summary>
        public bool HasDbData
        {
            get { return _hasDbData; }
            set { _hasDbData = value; }
        }
        #endregion
    }
}
