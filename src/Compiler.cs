using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Reflection;
using System.Web.UI;

namespace Smarty
{
    /// <summary>
    /// Smarty compiler for templates
    /// </summary>
    public class Compiler
    {
        #region Variables definitions
        /// <summary>
        /// Compiler output variable
        /// </summary>
        private StringBuilder _output;
        /// <summary>
        /// Compiler variables
        /// </summary>
        private Dictionary<string, object> _values;
        /// <summary>
        /// Compiler stack
        /// </summary>
        private Stack _stack;
        /// <summary>
        /// Page
        /// </summary>
        private Page _page;
        /// <summary>
        /// Variable definitions
        /// </summary>
        internal static Regex VariableTag = new Regex(@"\G\$[A-Za-z0-9_.]+\}", RegexOptions.Compiled);
        /// <summary>
        /// Method definitions with $ in the beginning
        /// </summary>
        internal static Regex MethodTag = new Regex(@"\G\$([A-Za-z0-9_.]+\s+)+[A-Za-z0-9_.]+\}", RegexOptions.Compiled);
        /// <summary>
        /// Method definitions without $ in the beginning
        /// </summary>
        internal static Regex BareMethodTag = new Regex(@"\G([A-Za-z0-9_.]+\s+)+[A-Za-z0-9_.]+\}", RegexOptions.Compiled);
        /// <summary>
        /// Variable definitions
        /// </summary>
        internal static Regex Variable = new Regex(@"\$[A-Za-z0-9_.]+", RegexOptions.Compiled);
        /// <summary>
        /// Method definitions
        /// </summary>
        internal static Regex Method = new Regex(@"\$([A-Za-z0-9_.]+\s+)+[A-Za-z0-9_.]+", RegexOptions.Compiled);
        /// <summary>
        /// Method definitions without $ in the beginning
        /// </summary>
        internal static Regex BareMethod = new Regex(@"([A-Za-z0-9_.]+\s+)+[A-Za-z0-9_.]+", RegexOptions.Compiled);
        /// <summary>
        /// Build edit control tag: name=value pairs, each value bare or in double quotes
        /// </summary>
        internal static Regex BuildEditControlTag = new Regex(@"\Gbuild_edit_control(\s+(?<name>[A-Za-z0-9_]+)=(""(?<value>[^""]*)""|(?<value>[^\s}""]+)))*\s*\}", RegexOptions.Compiled);
        /// <summary>
        /// Begin tag
        /// </summary>
        internal static string BeginTag = "BEGIN";
        /// <summary>
        /// End tag
        /// </summary>
        internal static string EndTag = "END";
        /// <summary>
        /// Start bracket
        /// </summary>
        internal static char StartBracket = '{';
        /// <summary>
        /// End bracket
        /// </summary>
        internal static char EndBracket = '}';
        /// <summary>
        /// Start comment
        /// </summary>
        internal static string StartComment = "/*";
        /// <summary>
        /// End comment
        /// </summary>
        internal static string EndComment = "*/";
        /// <summary>
        /// Builder private variable
        /// </summary>
        private Builder _builder;
        #endregion
        /// <summary>
        /// Builder component
        /// </summary>
        public Builder Builder
        {
            get { return _builder; }
            set { _builder = value; }
        }
        /// <summary>
        /// Typical for .NET environments Page Request property
        /// </summary>
        public HttpRequest Request { get { return _page.Request; } }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values">Compiler variable container</param>
        /// <param name="page">Page</param>
        public Compiler(Dictionary<string, object> values, Page page)
        {
            _values = values;
            _page   = page;
            _stack  = new Stack();
        }
        /// <summary>
        /// Renders the template and returns the output
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string Run(string input)
        {
            // Output is reset on each call, so one Compiler can render several templates in turn.
            // The stack is not reset here.
            _output = new StringBuilder();
            // start parsing process
            Parse(input);
            // return result
            return _output.ToString();
        }
        /// <summary>
        /// Parsing input
        /// </summary>
        /// <param name="input">Input string</param>
        private void Parse(string input)
        {
            // loop through all 
            for (int n = 0 ; n < input.Length ; n++)
            {
                // if this is comment -just skip it
                if(input.Substring(n).StartsWith(StartComment))
                    n = ProcessComment(input, n);
                // this is a tag mark
                else if ( input[n] == StartBracket)
                {
                    // try to process this tag
                    int i = ProcessToken(input, n);
                    // if i == n then we probably dealing with tag like '{123}' -
                    // we need to bypass it
                    if(i == n)
                        _output.Append(input[n]);
                    else
                        n = i;
                }
                else
                    _output.Append(input[n]);
            }
        }

        
        /// <summary>
        /// Process Comment
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ProcessComment(string input, int index)
        {
            return CrackComment(input, index) - 1;
        }
        /// <summary>
        /// Crack comment
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int CrackComment(string input, int index)
        {
            // end of comment? 
            int end = input.IndexOf(EndComment, index + StartComment.Length);
            if(end < 0)
                throw new ArgumentException
                    (
                    string.Format
                    ("Compile error at ({0}, {1}) : No closing bracket found",
                     GetLineNumber(input, index), GetColumnNumber(input, index)));
            // fix end
            end += EndComment.Length;
            return end;
        }
        /// <summary>
        /// Get Line Number
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetLineNumber(string input, int index)
        {
            // Line is 1-based: the number of newlines before the index plus one. For "ab\ncd" at
            // index 4 this gives 2.
            return input.Substring(0, index).Split('\n').Length;
        }
        /// <summary>
        /// Get Column Number
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetColumnNumber(string input, int index)
        {
            string[] lines = input.Substring(0, index).Split('\n');
            // Column is 0-based: the count of characters after the last newline before the index.
            // For "ab\ncd" at index 4 this gives 1.
            return lines[lines.Length - 1].Length;
        }
        /// <summary>
        /// Process Token
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ProcessToken(string input, int index)
        {
            // check for begin
            int i = input.IndexOf(BeginTag, index);
            // A section is recognised only when BEGIN directly follows the '{'; "{ BEGIN" is not a
            // section.
            if(i == index + 1)
                return ProcessBegin(input, index);
            // if there is no $ - it can't be a variable
            Match match = VariableTag.Match(input, index + 1);
            // The order of these checks matters. A variable tag has no whitespace, so it is tried
            // before the method forms, and the $-prefixed method form is tried before the bare
            // one.
            if(match.Success)
                return ProcessVariable(index + 1, match);
            match = MethodTag.Match(input, index + 1);
            if(match.Success)
                return ProcessMethod(index + 1, match);
            match = BareMethodTag.Match(input, index + 1);
            if(match.Success)
                return ProcessMethod(index + 1, match);
            match = BuildEditControlTag.Match(input, index + 1);
            if(match.Success)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                for (int p = 0 ; p < match.Groups["name"].Captures.Count ; p++)
                    parameters[match.Groups["name"].Captures[p].Value] = match.Groups["value"].Captures[p].Value;
                ProcessBuildEditControl(index + 1, match, parameters);
                return index + match.Length;
            }
            // Returning the same index tells Parse to emit the '{' literally and carry on with the
            // next character.
            return index;
        }
        /// <summary>
        /// Get variable value
        /// </summary>
        /// <param name="name">Variable name</param>
        /// <returns></returns>
        private object GetVar(string name)
        {
            object res;
            // Page-level values take precedence over record values. The stack enumerates from the
            // top down, so the innermost repeated record is searched first.
            if (!_values.TryGetValue(name, out res))
            {
                foreach (object o in _stack)
                {
                    IDictionary dict = o as IDictionary;
                    if (dict != null && dict.Contains(name))
                    {
                        res = dict[name];
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Get Caption string value
        /// </summary>
        /// <param name="name">String name</param>
        /// <returns></returns>
        private string GetCaption(string name)
        {
            object res;
            if (_values.TryGetValue("Captions", out res))
            {
                Dictionary<string, string> captions = (Dictionary<string, string>)res;
                // Needs a "Captions" entry of type Dictionary<string, string>. If that entry
                // exists, a missing caption name throws KeyNotFoundException rather than giving an
                // empty string.
                return captions[name];
            }
            return string.Empty;
        }
        /// <summary>
        /// Get m language string value
        /// </summary>
        /// <param name="message">Message name</param>
        /// <returns></returns>
        private object GetMlangMessage(string message)
        {
            object res;
            if (_values.TryGetValue("MlangMessages", out res))
            {
                Hashtable messages = (Hashtable)res;
                // Needs a Hashtable; a missing message key yields null, which ExecuteMlangMessage
                // turns into an empty string.
                return messages[message];
            }
            return "";
        }
        /// <summary>
        /// Get label value
        /// </summary>
        /// <param name="table"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        private string GetLabel(string table, string label)
        {
            object res;
            if (_values.TryGetValue("Labels", out res))
            {
                Dictionary<string, string> labels = (Dictionary<string, string>)res;
                if (labels != null)
                {
                    // The lookup uses only the label name; a label missing from an existing
                    // "Labels" dictionary throws KeyNotFoundException.
                    return labels[label];
                }
            }
            return string.Empty;
        }

        
        /// <summary>
        /// Process Begin - implements main functionality - such as edit template, tables, records processing etc.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private int ProcessBegin(string input, int index)
        {
            string name     = string.Empty;
            string body     = string.Empty;
            // Position of the closing '}' of the END tag; Parse's loop increment moves past it.
            int sectionEnd  = -1;
            // Crack section pieces
            CrackSection(input, index, out name, out body, out sectionEnd);
            // get real value
            object value    = GetVar(name);
            // if value is null - just return sectionEnd;
            if(value == null)
                return sectionEnd;
            // if value is false - just return sectionEnd;
            if (value is bool && !(bool)value)
                return sectionEnd;
            // default 
            object begin    = null;
            object end      = null;
            object data     = null;
            // A dictionary with a "data" list repeats the body once per item. Any other value, or
            // a dictionary without a list, renders the body once. Optional "begin" and "end" text
            // wraps the output in both cases.
            IDictionary map = value as IDictionary;
            IList list      = null;
            // try to parse as IDictionary
            if (map != null)
            {
                begin   = map["begin"];
                end     = map["end"];
                data    = map["data"];
                list    = data as IList;
            }
            // if we didnt have ilist - just parse begin
            if (list == null)
            {
                ParseBegin(body, begin, end);
            }
            else 
            {
                // parse foreach if ilist reference exists
                ParseForEach(body, begin, end, list, name);
            }
            return sectionEnd;
        
        }
        /// <summary>
        /// Parse for each records
        /// </summary>
        /// <param name="body"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="list"></param>
        /// <param name="sectionName"></param>
        private void ParseForEach(string body, object begin, object end, IList list, string sectionName)
        {
            if(begin != null)
                _output.Append(begin.ToString());
            for (int i = 0 ; i < list.Count ; i++)
            {
                IDictionary map = list[i] as IDictionary;
                // Each record may carry its own "begin" and "end" text, written around that
                // record's output.
                if (map != null && map.Contains("begin"))
                    _output.Append(map["begin"].ToString());
                // Pushing the record lets GetVar resolve the record's keys inside the body. The
                // pop must follow the parse so that nested sections see the right record.
                _stack.Push(list[i]);
                try
                {
                    Parse(body);
                }
                finally
                {
                    _stack.Pop();
                }
                if (map != null && map.Contains("end"))
                    _output.Append(map["end"].ToString());
            }
            if(end != null)
                _output.Append(end.ToString());
        }
        /// <summary>
        /// Parse begin operator
        /// </summary>
        /// <param name="body"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        private void ParseBegin(string body, object begin, object end)
        {
            if (begin != null)
                _output.Append(begin.ToString());
            //parse 
            Parse(body);
            //and end
            if (end != null)
                _output.Append(end.ToString());
        }
        /// <summary>
        /// Crack Section 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="body"></param>
        /// <param name="sectionEndPos"></param>
        private void CrackSection(string input, int index, out string name, out string body, out int sectionEndPos)
        {
            // Check string 
            if(string.IsNullOrEmpty(input))
                throw new ArgumentException("input");
            // get beginning section tag End bracket '}' position
            int beginEnd = input.IndexOf(EndBracket, index);
            // if error
            if(beginEnd < 0)
            {
                // Searches from the '{' of the BEGIN tag, so this finds the '}' that closes it.
                throw new ArgumentException("Compile error: No closing bracket found");
            }
            // get section name
            string sectionName = input.Substring(index + BeginTag.Length + 1, beginEnd - index -  BeginTag.Length - 1).Trim();
            if(string.IsNullOrEmpty(sectionName))
                throw new ArgumentNullException("sectionName");
            name = sectionName;
            // Get end section tag position
            int endTagPos = input.IndexOf(EndTag + " " + sectionName + "}", beginEnd);
            if(endTagPos < 0)
                throw new ArgumentException("Compile error: No closing tag");
            // Get body
            body = input.Substring(beginEnd + 1, endTagPos - beginEnd - 2);
            // Get section end tag
            int sectionEnd = input.IndexOf(EndBracket, endTagPos + 1);
            if(sectionEnd < 0)
                throw new ArgumentNullException("body");
            sectionEndPos = sectionEnd;
        }

        /// <summary>
        /// Build Edit Control
        /// </summary>
        /// <param name="index"></param>
        /// <param name="match"></param>
        /// <param name="parameters"></param>
        private void ProcessBuildEditControl(int index, Match match, Dictionary<string, string> parameters)
        {

            string control;
            // All three parameters are required; "value" has its $variables replaced before the
            // control is built.
            if (parameters.ContainsKey("field") && parameters.ContainsKey("mode") && parameters.ContainsKey("value"))
            {
                string fieldName = parameters["field"];
                string fieldMode = parameters["mode"];
                string fieldValue = AssignVariables(parameters["value"]);
                bool second = false;
                // bool.Parse accepts only "True" or "False" in any case and throws on anything
                // else.
                if (parameters.ContainsKey("second"))
                    second = bool.Parse(parameters["second"]);
                Control c = new Control(fieldName, fieldValue, second, _values, Request, _builder, fieldMode);
                control = c.BuildEditControl();
            }
            else
                throw new ArgumentException("field");
            // append to output
            _output.Append(control);
        }
        /// <summary>
        /// Get Property Value
        /// </summary>
        /// <param name="name">Property name</param>
        /// <returns></returns>
        private string GetPropertyValue(string name)
        {
            // split
            string[] split = name.Split(new char[] { '.' });
            // parse
            string varName = split[0].Trim();
            // Only "name.Property" is read; any further segments are ignored. Values are taken
            // only from the page-level values, never from the record stack, so record fields
            // cannot be read this way.
            string propName = split[1].Trim();
            // if not contains - return
            object o = null;
            if (!_values.TryGetValue(varName, out o))
                return string.Empty;
            // try to get property
            PropertyInfo pi = o.GetType().GetProperty(propName);
            // if null - return;
            if (pi == null)
                return string.Empty;
            // The property is resolved on the runtime type of the stored object by its
            // case-sensitive public name.
            object value = pi.GetValue(o, null);
            return value.ToString();
        }
        private string AssignVariables(string expression)
        {
            // enum items
            for (Match match = Variable.Match(expression); match.Success; match = match.NextMatch())
            {
                // get value
                string name = match.Value.Substring(1);
                // check for properties
                if (expression.Contains("."))
                {
                    expression = expression.Replace(match.Value, GetPropertyValue(name));
                }
                else
                {
                    // get variable value
                    object val = GetVar(name);
                    if (val != null)
                        expression = expression.Replace(match.Value, val.ToString());
                    else
                        expression = expression.Replace(match.Value, string.Empty);
                }
            }
            return expression;
        }
        /// <summary>
        /// Execute methods
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private string ExecuteMethod(string expression)
        {
            Match match = Method.Match(expression);
            if (match.Success)
            {
                // The first word selects the action and the following words are its arguments. For
                // "$label t x", the table is "t" and the label is "x".
                string body = match.Value.Substring(1);
                string[] array = body.Split(' ');
                if (array != null && array.Length > 0)
                {
                    if (array[0] == "caption")
                    {
                        expression = ExecuteCaption(array[1]);
                    }
                    if (array[0] == "mlang_message")
                    {
                        expression = ExecuteMlangMessage(array[1]);
                    }
                    if (array[0] == "label")
                    {
                        expression = ExecuteLabel(array[1], array[2]);
                    }
                    if (array[0] == "event")
                    {
                        expression = ExecuteEvent(array[1]);
                    }
                }
            }
            else
            {
                // The form without $ handles only mlang_message. For other words the text is
                // returned unchanged, without its braces.
                match = BareMethod.Match(expression);
                if (match.Success)
                {
                    string body = match.Value;
                    string[] array = body.Split(' ');
                    if (array != null && array.Length > 0)
                    {
                        if (array[0] == "mlang_message")
                        {
                            expression = ExecuteMlangMessage(array[1]);
                        }
                    }
                }
            }
            // An unrecognised method name returns the tag text without its braces.
            return expression;
        }
        /// <summary>
        /// Execute event
        /// </summary>
        /// <param name="param">Event parameter</param>
        /// <returns></returns>
        private string ExecuteEvent(string param)
        {
            object obj;
            // Both "SnippetObject" and "SnippetParam" must be present. Otherwise the tag renders
            // as an empty string.
            if (_values.TryGetValue("SnippetObject", out obj))
            {
                object objParam;
                if (_values.TryGetValue("SnippetParam", out objParam))
                {
                    MethodInfo m = obj.GetType().GetMethod(param);
                    if (m != null)
                    {
                        // Invoked with no instance, so the named public method must be static on
                        // the snippet object's type and take one parameter.
                        object methodResult = m.Invoke(null, new object[] { objParam });
                        if (methodResult != null)
                            return methodResult.ToString();
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Execute m language message wrapper
        /// </summary>
        /// <param name="message">message</param>
        /// <returns></returns>
        private string ExecuteMlangMessage(string message)
        {
            object o = GetMlangMessage(message);
            if (o != null)
                return o.ToString();
            else
                return string.Empty;
        }
        /// <summary>
        /// Execute caption text
        /// </summary>
        /// <param name="caption">Caption</param>
        /// <returns></returns>
        private string ExecuteCaption(string caption)
        {
            object o = GetCaption(caption);
            if (o != null)
                return o.ToString();
            else
                return string.Empty;
        }
        /// <summary>
        /// Execute Label
        /// </summary>
        /// <param name="table"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        private string ExecuteLabel(string table, string label)
        {
            object o = GetLabel(table, label);
            if (o != null)
                return o.ToString();
            else
                return string.Empty;
        }

        #region Parse implementation


        /// <summary>
        /// process variable - take its value and put to the output string - just that
        /// </summary>
        /// <param name="index">Index of the current character in the filtered template</param>
        /// <param name="match"></param>
        /// <returns></returns>
        private int ProcessVariable(int index, Match match)
        {
            // Only the trailing '}' is present here, because the match starts after the '{'.
            string varName = match.Value.Trim(new char[] { '{', '}' });
            // append   
            _output.Append(AssignVariables(varName));
            // fix index
            return index + match.Length - 1;
        }
        /// <summary>
        /// Process method
        /// </summary>
        /// <param name="index"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        private int ProcessMethod(int index, Match match)
        {
            string methodString = match.Value.Trim(new char[] { '{', '}' });
            // append   
            _output.Append(ExecuteMethod(methodString));
            // fix index
            return index + match.Length - 1;
        }

        #endregion
    }
}
