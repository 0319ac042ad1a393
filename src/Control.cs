using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Smarty
{
    /// <summary>
    /// Edit control of a field, written as HTML for the build_edit_control tag
    /// </summary>
    public class Control
    {
        #region Private variables
        /// <summary>
        /// Field the control edits
        /// </summary>
        private Field _field;
        /// <summary>
        /// Current value of the control
        /// </summary>
        private string _value;
        /// <summary>
        /// Page mode the control is built for
        /// </summary>
        private MODE _mode;
        /// <summary>
        /// Builder with the texts of the control
        /// </summary>
        private Builder _builder;
        /// <summary>
        /// Name and id of the control
        /// </summary>
        private string _name;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="field">Field name in the table named by the "TableName" value</param>
        /// <param name="value">Current value</param>
        /// <param name="second">Second box of a range search</param>
        /// <param name="values">Page values</param>
        /// <param name="request">Page request; no edit format reads it</param>
        /// <param name="builder">Builder holding the tables</param>
        /// <param name="mode">Mode name without its MODE_ prefix, such as edit or search</param>
        public Control(string field, string value, bool second, Dictionary<string, object> values, HttpRequest request, Builder builder, string mode)
        {
            // A missing table or field throws KeyNotFoundException, as Builder.GetFieldIndex does;
            // an unknown mode throws ArgumentException.
            _field      = builder.Tables[(string)values["TableName"]].Fields[field];
            _value      = value;
            _builder    = builder;
            _mode       = (MODE)Enum.Parse(typeof(MODE), "MODE_" + mode, true);
            _name       = (second ? "value1_" : "value_") + _field.GoodName;
        }
        #endregion
        /// <summary>
        /// Builds the HTML control of the field's edit format; EDIT_FORMAT_NONE writes nothing.
        /// </summary>
        /// <returns></returns>
        public string BuildEditControl()
        {
            // EditFormat holds an EDIT_FORMAT name or number
            EDIT_FORMAT format = string.IsNullOrEmpty(_field.EditFormat) ? EDIT_FORMAT.EDIT_FORMAT_NONE
                : (EDIT_FORMAT)Enum.Parse(typeof(EDIT_FORMAT), _field.EditFormat);
            bool search = _mode == MODE.MODE_SEARCH;
            StringBuilder html = new StringBuilder();
            switch (format)
            {
                case EDIT_FORMAT.EDIT_FORMAT_TEXT_AREA:
                    if (search)
                        return Input("text");
                    return string.Format("<textarea name=\"{0}\" id=\"{0}\" rows=\"{1}\" cols=\"{2}\">{3}</textarea>",
                        _name, _field.NRows, _field.NCols, HttpUtility.HtmlEncode(_value));
                case EDIT_FORMAT.EDIT_FORMAT_PASSWORD:
                    return Input(search ? "text" : "password");
                case EDIT_FORMAT.EDIT_FORMAT_TEXT_FIELD:
                case EDIT_FORMAT.EDIT_FORMAT_DATE:
                case EDIT_FORMAT.EDIT_FORMAT_TIME:
                    return Input("text");
                case EDIT_FORMAT.EDIT_FORMAT_HIDDEN:
                    return Input("hidden");
                case EDIT_FORMAT.EDIT_FORMAT_READONLY:
                    return HttpUtility.HtmlEncode(_value) + Input("hidden");
                case EDIT_FORMAT.EDIT_FORMAT_RADIO:
                    foreach (LookupField lookup in _field.LookupFields)
                        html.Append(Radio(_name, lookup.Link, lookup.Display, lookup.Link == _value));
                    return html.ToString();
                case EDIT_FORMAT.EDIT_FORMAT_CHECKBOX:
                    if (!search)
                        return string.Format("<input type=\"checkbox\" name=\"{0}\" id=\"{0}\"{1}>", _name,
                            _value == "1" || string.Equals(_value, "true", StringComparison.OrdinalIgnoreCase) ? " checked" : string.Empty);
                    string[] value = new string[] { _value };
                    html.AppendFormat("<select name=\"{0}\" id=\"{0}\">", _name);
                    html.Append(Option(string.Empty, _builder.PLEASE_SELECT, value));
                    html.Append(Option("on", _builder.YES, value));
                    html.Append(Option("off", _builder.NO, value));
                    return html.Append("</select>").ToString();
                case EDIT_FORMAT.EDIT_FORMAT_LOOKUP_WIZARD:
                    html.AppendFormat("<select name=\"{0}\" id=\"{0}\"{1}>", _name, _field.Multiselect ? " multiple" : string.Empty);
                    string[] selected = _field.Multiselect ? _value.Split(',') : new string[] { _value };
                    if (!_field.Multiselect)
                        html.Append(Option(string.Empty, _builder.PLEASE_SELECT, selected));
                    // With a category only the entries of the parent's current value are offered
                    Field parent = _field.UseCategory ? _field.Parent : null;
                    foreach (LookupField lookup in _field.LookupFields)
                    {
                        if (parent == null || lookup.CategoryFilter == Convert.ToString(parent.Value))
                            html.Append(Option(lookup.Link, lookup.Display, selected));
                    }
                    return html.Append("</select>").ToString();
                case EDIT_FORMAT.EDIT_FORMAT_DATABASE_IMAGE:
                case EDIT_FORMAT.EDIT_FORMAT_DATABASE_FILE:
                case EDIT_FORMAT.EDIT_FORMAT_FILE:
                    if (search)
                        return Input("text");
                    // An edited record keeps, deletes or replaces the file it has
                    if (_mode == MODE.MODE_EDIT || _mode == MODE.MODE_INLINE_EDIT)
                    {
                        string type = "type_" + _field.GoodName;
                        html.Append(Radio(type, "keep", _builder.KEEP, true));
                        html.Append(Radio(type, "delete", _builder.DELETE, false));
                        html.Append(Radio(type, "update", _builder.UPDATE, false));
                    }
                    return html.AppendFormat("<input type=\"file\" name=\"{0}\" id=\"{0}\">", _name).ToString();
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Input of the given type carrying the value, with the field's EditParams when set
        /// </summary>
        /// <param name="type">Input type</param>
        /// <returns></returns>
        private string Input(string type)
        {
            return string.Format("<input type=\"{0}\" name=\"{1}\" id=\"{1}\" value=\"{2}\"{3}>", type, _name, HttpUtility.HtmlEncode(_value),
                string.IsNullOrEmpty(_field.EditParams) ? string.Empty : " " + _field.EditParams);
        }
        /// <summary>
        /// Radio button followed by its text
        /// </summary>
        /// <param name="name">Radio group name</param>
        /// <param name="value">Radio value</param>
        /// <param name="text">Displayed text</param>
        /// <param name="check">Checked flag</param>
        /// <returns></returns>
        private string Radio(string name, string value, string text, bool check)
        {
            return string.Format("<input type=\"radio\" name=\"{0}\" value=\"{1}\"{2}>{3}", name, HttpUtility.HtmlEncode(value),
                check ? " checked" : string.Empty, HttpUtility.HtmlEncode(text));
        }
        /// <summary>
        /// Select option, selected when its value is one of the selected values
        /// </summary>
        /// <param name="value">Option value</param>
        /// <param name="text">Displayed text</param>
        /// <param name="selected">Selected values</param>
        /// <returns></returns>
        private string Option(string value, string text, string[] selected)
        {
            return string.Format("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlEncode(value),
                Array.IndexOf(selected, value) >= 0 ? " selected" : string.Empty, HttpUtility.HtmlEncode(text));
        }
    }
}
