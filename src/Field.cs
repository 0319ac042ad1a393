using System;
using System.Collections.Generic;
using System.Linq;

namespace Smarty
{
    /// <summary>
    /// Field database description
    /// </summary>
    public class Field
    {
        #region Public referral properties
        /// <summary>
        /// General table holding the field
        /// </summary>
        public Table Container { get; set; }
        /// <summary>
        /// Parent field
        /// </summary>
        public Field Parent
        {
            // Looks up CategoryControl as a key in the owning table's Fields, so it must match a
            // field's dictionary key. Returns null when CategoryControl is empty or names no
            // field. Container must be set before reading.
            get
            {
                if (!string.IsNullOrEmpty(CategoryControl) && Container.Fields.ContainsKey(CategoryControl))
                    return Container.Fields[CategoryControl];
                else
                    return null;
            }
        }
        /// <summary>
        /// Child field
        /// </summary>
        public Field Child
        {
            // Returns the first field in the table whose CategoryControl names this field,
            // following the dictionary's enumeration order. If several fields point here, only the
            // first one found is returned. Returns null when none does.
            get
            {
                foreach (Field field in Container.Fields.Values)
                {
                    // The comparison is case-sensitive and ordinal, so the names must match
                    // exactly.
                    if (field.CategoryControl == Name)
                        return field;
                }
                return null;
            }
        }
        #endregion
        #region Private variables
        /// <summary>
        /// Name private variable
        /// </summary>
        private string _name;
        /// <summary>
        /// Label private variable
        /// </summary>
        private string _label;
        /// <summary>
        /// Filename private variable
        /// </summary>
        private string _filename;
        /// <summary>
        /// Arr private variable
        /// </summary>
        private Dictionary<int, string> _arr = new Dictionary<int,string>();
        /// <summary>
        /// LinkPrefix private variable
        /// </summary>
        private string _linkPrefix;
        /// <summary>
        /// LinkNewWindow private variable
        /// </summary>
        private short _linkNewWindow;
        /// <summary>
        /// LinkDisplay private variable
        /// </summary>
        private short _linkDisplay;
        /// <summary>
        /// LinkParam private variable
        /// </summary>
        private string _linkParam;
        /// <summary>
        /// FieldType private variable
        /// </summary>
        private ushort _fieldType;
        /// <summary>
        /// IsRequired private variable
        /// </summary>
        private bool _isRequired;
        /// <summary>
        /// EditFormat private variable
        /// </summary>
        private string _editFormat;
        /// <summary>
        /// ViewFormat private variable
        /// </summary>
        private string _viewFormat;
        /// <summary>
        /// ShowTime private variable
        /// </summary>
        private bool _showTime;
        /// <summary>
        /// FastType private variable
        /// </summary>
        private bool _fastType;
        /// <summary>
        /// UseCategory private variable
        /// </summary>
        private bool _useCategory;
        /// <summary>
        /// CategoryControl private variable
        /// </summary>
        private string _categoryControl;
        /// <summary>
        /// LookupType private variable
        /// </summary>
        private ushort _lookupType;
        /// <summary>
        /// LookupWhere private variable
        /// </summary>
        private string _lookupWhere;
        /// <summary>
        /// LinkField private variable
        /// </summary>
        private string _linkField;
        /// <summary>
        /// LinkFieldType private variable
        /// </summary>
        private ushort _linkFieldType;
        /// <summary>
        /// DisplayField private variable
        /// </summary>
        private string _displayField;
        /// <summary>
        /// LookupTable private variable
        /// </summary>
        private string _lookupTable;
        /// <summary>
        /// Multiselect private variable
        /// </summary>
        private bool _multiselect;
        /// <summary>
        /// LookupFields private variable
        /// </summary>
        private List<LookupField> _lookupFields = new List<LookupField>();
        #endregion
        #region Public properties
        /// <summary>
        /// Name public property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Label public property
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        /// <summary>
        /// Filename public property
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set
            {
                _filename = value;
            }
        }
        /// <summary>
        /// LinkPrefix public property
        /// </summary>
        public string LinkPrefix
        {
            get { return _linkPrefix; }
            set { _linkPrefix = value; }
        }
        /// <summary>
        /// LinkNewWindow public property
        /// </summary>
        public short LinkNewWindow
        {
            get { return _linkNewWindow; }
            set { _linkNewWindow = value; }
        }
        /// <summary>
        /// LinkDisplay public property
        /// </summary>
        public short LinkDisplay
        {
            get { return _linkDisplay; }
            set { _linkDisplay = value; }
        }
        /// <summary>
        /// LinkParam public property
        /// </summary>
        public string LinkParam
        {
            get { return _linkParam; }
            set { _linkParam = value; }
        }
        /// <summary>
        /// FieldType public property
        /// </summary>
        public ushort FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }
        /// <summary>
        /// IsRequired public property
        /// </summary>
        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }
        /// <summary>
        /// EditFormat public property
        /// </summary>
        public string EditFormat
        {
            get { return _editFormat; }
            set { _editFormat = value; }
        }
        /// <summary>
        /// ViewFormat public property
        /// </summary>
        public string ViewFormat
        {
            get { return _viewFormat; }
            set { _viewFormat = value; }
        }
        /// <summary>
        /// ShowTime public property
        /// </summary>
        public bool ShowTime
        {
            get { return _showTime; }
            set { _showTime = value; }
        }
        /// <summary>
        /// FastType public property
        /// </summary>
        public bool FastType
        {
            get { return _fastType; }
            set { _fastType = value; }
        }
        /// <summary>
        /// UseCategory public property
        /// </summary>
        public bool UseCategory
        {
            get { return _useCategory; }
            set { _useCategory = value; }
        }
        /// <summary>
        /// Category Control public property
        /// </summary>
        public string CategoryControl
        {
            get { return _categoryControl; }
            set { _categoryControl = value; }
        }
        /// <summary>
        /// LookupType public property
        /// </summary>
        public ushort LookupType
        {
            get { return _lookupType; }
            set { _lookupType = value; }
        }
        /// <summary>
        /// LookupTable public property
        /// </summary>
        public string LookupTable
        {
            get { return _lookupTable; }
            set { _lookupTable = value; }
        }
        /// <summary>
        /// LookupWhere public property
        /// </summary>
        public string LookupWhere
        {
            get { return _lookupWhere; }
            set { _lookupWhere = value; }
        }
        /// <summary>
        /// LinkField public property
        /// </summary>
        public string LinkField
        {
            get { return _linkField; }
            set { _linkField = value; }
        }
        /// <summary>
        /// LinkFieldType public property
        /// </summary>
        public ushort LinkFieldType
        {
            get { return _linkFieldType; }
            set { _linkFieldType = value; }
        }
        /// <summary>
        /// DisplayField public property
        /// </summary>
        public string DisplayField
        {
            get { return _displayField; }
            set { _displayField = value; }
        }
        /// <summary>
        /// Multiselect public property
        /// </summary>
        public bool Multiselect
        {
            get { return _multiselect; }
            set { _multiselect = value; }
        }
        /// <summary>
        /// ShowThumbnail public property
        /// </summary>
        
        private bool _showThumbnail;
        public bool ShowThumbnail
        {
            get { return _showThumbnail; }
            set { _showThumbnail = value; }
        }
        /// <summary>
        /// Thumbnail public property
        /// </summary>
        
        private string _thumbnail;
        public string Thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }
        /// <summary>
        /// Image width public property
        /// </summary>
        
        private ushort _imageWidth;
        public ushort ImageWidth
        {
            get { return _imageWidth; }
            set { _imageWidth = value; }
        }
        /// <summary>
        /// Image height public property
        /// </summary>
        private ushort _imageHeight;
        public ushort ImageHeight
        {
            get { return _imageHeight; }
            set { _imageHeight = value; }
        }
        /// <summary>
        /// NeedEncode public property
        /// </summary>
        
        private bool _needEncode;
        public bool NeedEncode
        {
            get { return _needEncode; }
            set { _needEncode = value; }
        }
        /// <summary>
        /// GoodName public property
        /// </summary>
        
        private string _goodName;
        public string GoodName
        {
            get { return _goodName; }
            set { _goodName = value; }
        }
        /// <summary>
        /// FullName public property
        /// </summary>
        private string _fullName;
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        /// <summary>
        /// UseRTE public property
        /// </summary>
        
        private bool _useRTE;
        public bool UseRTE
        {
            get { return _useRTE; }
            set { _useRTE = value; }
        }
        /// <summary>
        /// UseTimeStamp public property
        /// </summary>
        
        private bool _useTimeStamp;
        public bool UseTimeStamp
        {
            get { return _useTimeStamp; }
            set { _useTimeStamp = value; }
        }
        /// <summary>
        /// UploadFolder public property
        /// </summary>
        
        private string _uploadFolder;
        public string UploadFolder
        {
            get { return _uploadFolder; }
            set { _uploadFolder = value; }
        }
        /// <summary>
        /// Index public property
        /// </summary>
        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        /// <summary>
        /// DateEditType private variable
        /// </summary>
        
        private int _dateEditType;
        /// <summary>
        /// edit params
        /// </summary>
        private string _editParams;
        /// <summary>
        /// n rows
        /// </summary>
        private int _nRows;
        /// <summary>
        /// n cols
        /// </summary>
        private int _nCols;
        ///<summary>
        /// Field permissions
        /// </summary>
        private bool _fieldPermissions;
        /// <summary>
        /// Create thumbnail
        /// </summary>
        private bool _createThumbnail;
        /// <summary>
        /// thumbnail prefix
        /// </summary>
        private string _thumbnailPrefix;
        /// <summary>
        /// add new item
        /// </summary>
        private bool _addNewItem;
        /// <summary>
        /// advanced add
        /// </summary>
        private bool _advancedAdd;
        /// <summary>
        /// add page
        /// </summary>
        private string _addPage;
        /// <summary>
        /// str size
        /// </summary>
        private int _strSize;
        /// <summary>
        /// Category control Field
        /// </summary>
        private string _categoryControlField;
        /// <summary>
        /// allow to add new
        /// </summary>
        private bool _allowToAdd;

        public int DateEditType
        {
            get { return _dateEditType; }
            set { _dateEditType = value; }
        }
        /// <summary>
        /// EditParams public property
        /// </summary>
        public string EditParams
        {
            get { return _editParams; }
            set { _editParams = value; }
        }
        /// <summary>
        /// NRows public property
        /// </summary>
        public int NRows
        {
            get { return _nRows; }
            set { _nRows = value; }
        }
        /// <summary>
        /// NCols public property
        /// </summary>
        public int NCols
        {
            get { return _nCols; }
            set { _nCols = value; }
        }
        /// <summary>
        /// FieldPermissions public property
        /// </summary>
        public bool FieldPermissions
        {
            get { return _fieldPermissions; }
            set { _fieldPermissions = value; }
        }
        /// <summary>
        /// CreateThumbnail public property
        /// </summary>
        public bool CreateThumbnail
        {
            get { return _createThumbnail; }
            set { _createThumbnail = value; }
        }
        /// <summary>
        /// ThumbnailPrefix public property
        /// </summary>
        public string ThumbnailPrefix
        {
            get { return _thumbnailPrefix; }
            set { _thumbnailPrefix = value; }
        }
        /// <summary>
        /// AddNewItem public property
        /// </summary>
        public bool AddNewItem
        {
            get { return _addNewItem; }
            set { _addNewItem = value; }
        }
        /// <summary>
        /// AdvancedAdd public property
        /// </summary>
        public bool AdvancedAdd
        {
            get { return _advancedAdd; }
            set { _advancedAdd = value; }
        }
        /// <summary>
        /// AddPage public property
        /// </summary>
        public string AddPage
        {
            get { return _addPage; }
            set { _addPage = value; }
        }
        /// <summary>
        /// StrSize public property
        /// </summary>
        public int StrSize
        {
            get { return _strSize; }
            set { _strSize = value; }
        }
        /// <summary>
        /// Arr public property
        /// </summary>
        public Dictionary<int, string> Arr
        {
            get { return _arr; }
            set { _arr = value; }
        }
        /// <summary>
        /// CategoryControlField public property
        /// </summary>
        public string CategoryControlField
        {
            get { return _categoryControlField; }
            set { _categoryControlField = value; }
        }
        /// <summary>
        /// AllowToAdd public property
        /// </summary>
        public bool AllowToAdd
        {
            get { return _allowToAdd; }
            set { _allowToAdd = value; }
        }
        /// <summary>
        /// Lookup fields container ( for select statements)
        /// </summary>
        public List<LookupField> LookupFields
        {
            get { return _lookupFields; }
            set { _lookupFields = value; }
        }

        
        /// <summary>
        /// Reading gives the Display of the last selected entry in list order, or an empty string
        /// when nothing is selected.
        /// </summary>
        public string LookupValue
        {
            get
            {
                string result = string.Empty;
                foreach (LookupField field in _lookupFields)
                {
                    if (field.Selected)
                        result = field.Display;
                }
                return result;
            }
            // Setting only marks the entries whose Link equals the value. It never clears earlier
            // selections, so assigning twice can leave two entries selected.
            set 
            {
                foreach (LookupField field in _lookupFields)
                {
                    // The comparison is ordinal and case-sensitive; a null value matches only
                    // entries with a null Link.
                    if(field.Link == value)
                        field.Selected = true;
                }
            }
        }
        /// <summary>
        /// Thumbnailed
        /// </summary>
        private bool _thumbnailed;
        public bool Thumbnailed
        {
            get { return _thumbnailed; }
            set { _thumbnailed = value; }
        }
        /// <summary>
        /// Thumb field
        /// </summary>
        private string _thumbField;
        public string ThumbField
        {
            get { return _thumbField; }
            set { _thumbField = value; }
        }
        private object _value;

        /// <summary>
        /// The value is stored first, then used to mark matching lookup entries as selected.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // advanced add value
                if (!string.IsNullOrEmpty(LookupTable) && LookupFields.Count > 0 && value != null)
                {
                    LookupFields.ForEach(delegate(LookupField field)
                    {
                        if (field.Link == _value.ToString())
                            field.Selected = true;
                    });
                }
            }
        }

        #endregion
        private bool _required;
        public bool Required
        {
            get { return _required; }
            set { _required = value; }
        }
        
        public string Where{get;set;}
        public bool Unique{get;set;}
        public string OrderBy{get;set;}
        public bool Desc{get;set;}
        public int ControlType{get;set;}
        public bool ShowOnListPage{get;set;}
        public bool IsSearchable{get;set;}
    }
}
