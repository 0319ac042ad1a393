using System;
using System.Collections.Generic;

namespace Smarty
{
    /// <summary>
    /// Main build container
    /// </summary>
    public class Builder
    {
        #region Private variables
        /// <summary>
        /// Tables collection
        /// </summary>
        private Dictionary<string, Table> _tables = new Dictionary<string, Table>();
        private Dictionary<string, Table> _subSonicTables = new Dictionary<string, Table>();
        /// <summary>
        /// database type variable
        /// </summary>
        private string _databaseType;
        /// <summary>
        /// used rte variable
        /// </summary>
        private string _rteType;
        /// <summary>
        /// Long binary val
        /// </summary>
        public string LONG_BINARY;
        /// <summary>
        /// no val
        /// </summary>
        public string NO;
        /// <summary>
        /// yes val
        /// </summary>
        public string YES;
        /// <summary>
        /// close window val 
        /// </summary>
        public string CLOSE_WINDOW;
        /// <summary>
        /// more val
        /// </summary>
        public string MORE;
        /// <summary>
        /// pick up date
        /// </summary>
        public string PICKUP_DATE;
        /// <summary>
        /// Add new
        /// </summary>
        public string ADD_NEW;
        /// <summary>
        /// please select
        /// </summary>
        public string PLEASE_SELECT;
        /// <summary>
        /// file
        /// </summary>
        public string FILENAME;
        /// <summary>
        /// keep
        /// </summary>
        public string KEEP;
        /// <summary>
        /// delete
        /// </summary>
        public string DELETE;
        /// <summary>
        /// update
        /// </summary>
        public string UPDATE;
        /// <summary>
        /// error happened
        /// </summary>
        public string ERR_HAPPENED;
        public string TECH_INFO;
        public string ERR_DESC;
        public string URL;
        public string SQL_QUERY;
        #endregion
        #region Public properties
        public Dictionary<string, Table> Tables
        {
            get { return _tables; }
            set { _tables = value; }
        }
        public Dictionary<string, Table> SubSonicTables
        {
            get { return _subSonicTables; }
            set { _subSonicTables = value; }
        }
       
        /// <summary>
        /// DatabaseType public property
        /// </summary>
        public string DatabaseType
        {
            get { return _databaseType; }
            set { _databaseType = value; }
        }
        /// <summary>
        /// RteType public property
        /// </summary>
        public string RteType
        {
            get { return _rteType; }
            set { _rteType = value; }
        }
        #endregion
        /// <summary>
        /// Resolves the table by its Tables key, then the field by its Fields key. Throws
        /// KeyNotFoundException if either name is missing.
        /// </summary>
        public int GetFieldIndex(string table, string field)
        {
            return Tables[table].Fields[field].Index;
        }
    }
}
