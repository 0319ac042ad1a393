/*
 * Declares the integer-backed enumerations in the Smarty namespace for page modes, edit and
 * display formats, date editing, field data types, control types, add modes and editor types.
 * Every member has an explicit value, so reordering members does not change what they convert to
 * or from as int.
 */
namespace Smarty
{
	/// <summary>
	/// Values run 0 through 10 with no gaps, so any int in that range casts to a named member.
	/// </summary>
	public enum MODE
	{
		MODE_ADD            = 0,
		MODE_EDIT           = 1,
		MODE_SEARCH         = 2,
		MODE_LIST           = 3,
		MODE_PRINT          = 4,
		MODE_VIEW           = 5,
		MODE_INLINE_ADD     = 6,
		MODE_INLINE_EDIT    = 7,
		MODE_EXPORT     	= 8,
		MODE_LIST_SIMPLE = 9,
		MODE_LIST_LOOKUP = 10,
	}
	
	public enum EDIT_FORMAT
	{
		EDIT_FORMAT_NONE          = 0,
		EDIT_FORMAT_TEXT_FIELD    = 1,
		EDIT_FORMAT_TEXT_AREA     = 2,
		EDIT_FORMAT_PASSWORD      = 3,
		EDIT_FORMAT_DATE          = 4,
		EDIT_FORMAT_TIME          = 5,
		EDIT_FORMAT_RADIO         = 6,
		EDIT_FORMAT_CHECKBOX      = 7,
		EDIT_FORMAT_DATABASE_IMAGE			= 8,
		EDIT_FORMAT_DATABASE_FILE			= 9,
		EDIT_FORMAT_FILE                    = 10,
		EDIT_FORMAT_LOOKUP_WIZARD           = 11,
		EDIT_FORMAT_HIDDEN                  = 12,
		EDIT_FORMAT_READONLY                = 13,

	}
	
	public enum EDIT_DATE_FORMAT
	{
		EDIT_DATE_SIMPLE		= 0,
		/// <summary>
		/// The jump from 0 to 11 means a cast such as (EDIT_DATE_FORMAT)1 gives a value with no
		/// name, and Enum.IsDefined returns false for it.
		/// </summary>
		EDIT_DATE_SIMPLE_DP		= 11,
		EDIT_DATE_DD			= 12,
		EDIT_DATE_DD_DP			= 13,
	}

	public enum FORMAT
	{
		FORMAT_NONE             = 0,
		FORMAT_DATE_SHORT       = 1,
		FORMAT_DATE_LONG        = 2,
		FORMAT_DATE_TIME        = 3,
		FORMAT_TIME             = 4,
		FORMAT_CURRENCY         = 5,
		FORMAT_PERCENT          = 6,
		FORMAT_HYPERLINK        = 7,
		FORMAT_EMAILHYPERLINK   = 8,
		FORMAT_FILE_IMAGE       = 9,
		FORMAT_DATABASE_IMAGE   = 10,
		FORMAT_DATABASE_FILE    = 11,
		FORMAT_FILE             = 12,
		FORMAT_LOOKUP_WIZARD    = 13,
		FORMAT_PHONE_NUMBER     = 14,
		FORMAT_NUMBER           = 15,
		FORMAT_HTML             = 16,
		FORMAT_CHECKBOX         = 17,

		/// <summary>
		/// This keeps the 0 to 18 run unbroken after the blank line, so 18 is the highest named
		/// value.
		/// </summary>
		FORMAT_CUSTOM          = 18
	}

	/// <summary>
	/// Values run 0 through 17 with no gaps, and the numbers differ from the member order of
	/// System.TypeCode.
	/// </summary>
	public enum FIELD_TYPE
	{
		BINARY			= 0,
		VAR_BINARY		= 1,
		LONG_VAR_BINARY = 2,
		DATE            = 3,
		TIME_STAMP      = 4,
		STRING          = 5,
		BOOLEAN         = 6,
		DECIMAL         = 7,
		INT32           = 8,
		UINT32          = 9,
		UINT16          = 10,
		INT16           = 11,
		BYTE            = 12,
		CURRENCY        = 13,
		GUID            = 14,
		INT64           = 15,
		UINT64			= 16,
		VAR_NUMERIC		= 17,
	}

	public enum CONTROL_TYPE
	{
		LCT_DROPDOWN    = 0,
		LCT_AJAX        = 1,
		LCT_LIST        = 2
	}
	
	public enum ADD_MODE
	{
		ADD_SIMPLE      = 0,
		ADD_INLINE      = 1,
		ADD_ONTHEFLY    = 2
	}

	public enum RTE_TYPE
	{
		RTE_BASIC		= 0,
		RTE_FCK			= 1,
		RTE_INNOVA		= 2,
		RTE_PLAIN		= 3
	}
}
