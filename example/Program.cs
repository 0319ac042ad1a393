/*
 * Reads a template file named on the command line, runs it as a page request inside a hand-built
 * HttpContext whose response writes to the console, and prints the rendered HTML. During the
 * page's load step, a Builder is filled with control texts and a Customers table of six fields. A
 * value dictionary is then collected, and both are handed to a Compiler whose output goes to the
 * response. The builder must be assigned before Run, because build_edit_control tags find their
 * table through it, keyed by the "TableName" value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using Smarty;

namespace Example
{
    /// <summary>
    /// Customer edit page rendered from a template
    /// </summary>
    public class CustomersPage : Page
    {
        #region Private variables
        /// <summary>
        /// Template text
        /// </summary>
        private string _template;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="template">Template text</param>
        public CustomersPage(string template)
        {
            _template = template;
        }
        /// <summary>
        /// Greeting called by the {$event Greeting} tag with the "SnippetParam" value
        /// </summary>
        /// <param name="param">Snippet parameter</param>
        /// <returns></returns>
        public static string Greeting(object param)
        {
            // A null param still yields "Hello, ", because string concatenation treats null as
            // empty.
            return "Hello, " + param;
        }
        /// <summary>
        /// Adds a field to the table it belongs to
        /// </summary>
        /// <param name="table">Table</param>
        /// <param name="field">Field</param>
        private static void AddField(Table table, Field field)
        {
            // Control names its inputs "value_" plus GoodName, so this field's input becomes
            // value_Name.
            field.GoodName  = field.Name;
            // Container ties the field to its table, which lets a CategoryControl name resolve to
            // the parent field.
            field.Container = table;
            table.Fields.Add(field.Name, field);
        }
        /// <summary>
        /// Builds the Customers table, sets the page values and renders the template
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Builder builder = new Builder();
            // Control reads these texts: PLEASE_SELECT heads single lookups and search checkboxes,
            // YES and NO fill the search checkbox, and KEEP, DELETE and UPDATE label the file
            // radios in edit modes.
            builder.PLEASE_SELECT = "Please select";
            builder.YES = "Yes";
            builder.NO = "No";
            builder.KEEP = "Keep";
            builder.DELETE = "Delete";
            builder.UPDATE = "Update";
            Table table = new Table();
            table.TableName = "Customers";
            // The key must equal values["TableName"], because Control looks the table up by that
            // value.
            builder.Tables.Add(table.TableName, table);
            // EditFormat must be an EDIT_FORMAT name, since Control parses it with Enum.Parse, and
            // EditParams is appended unencoded to text inputs.
            AddField(table, new Field { Name = "Name", EditFormat = "EDIT_FORMAT_TEXT_FIELD", EditParams = "maxlength=\"50\"" });
            AddField(table, new Field { Name = "Notes", EditFormat = "EDIT_FORMAT_TEXT_AREA", NRows = 3, NCols = 40 });
            Field country = new Field { Name = "Country", EditFormat = "EDIT_FORMAT_LOOKUP_WIZARD", LookupTable = "Countries" };
            country.LookupFields.Add(new LookupField("DE", "Germany"));
            country.LookupFields.Add(new LookupField("FR", "France"));
            AddField(table, country);
            // With UseCategory set, Control offers only the entries whose CategoryFilter equals
            // the Country field's Value. With "DE" set below, that gives Berlin and Hamburg but
            // not Paris.
            Field city = new Field { Name = "City", EditFormat = "EDIT_FORMAT_LOOKUP_WIZARD", LookupTable = "Cities", UseCategory = true, CategoryControl = "Country" };
            city.LookupFields.Add(new LookupField("1", "Berlin", "DE"));
            city.LookupFields.Add(new LookupField("2", "Hamburg", "DE"));
            city.LookupFields.Add(new LookupField("3", "Paris", "FR"));
            AddField(table, city);
            AddField(table, new Field { Name = "Active", EditFormat = "EDIT_FORMAT_CHECKBOX" });
            AddField(table, new Field { Name = "Contract", EditFormat = "EDIT_FORMAT_DATABASE_FILE" });
            // Set after the fields are built, because the City filter and value_Country both read
            // it.
            country.Value = "DE";

            Dictionary<string, object> values = new Dictionary<string, object>();
            values["TableName"] = table.TableName;
            values["Captions"] = new Dictionary<string, string> { { "title", "Edit customer" } };
            values["Labels"] = new Dictionary<string, string> { { "Name", "Customer name" }, { "Notes", "Notes" },
                { "Country", "Country" }, { "City", "City" }, { "Active", "Active" }, { "Contract", "Contract" } };
            Hashtable messages = new Hashtable();
            messages["SAVE"] = "Save";
            messages["ORDERS"] = "Orders";
            values["MlangMessages"] = messages;
            // The tests expect {$event Name} to call the named public static method on this object
            // with SnippetParam, as Greeting does here.
            values["SnippetObject"] = this;
            values["SnippetParam"] = "Ann";
            values["request"] = Request;
            // When passed as a control value, Control HTML-encodes it, so the angle brackets reach
            // the page as entities.
            values["value_Name"] = "Ann <Smith>";
            values["value_Notes"] = "Pays on time";
            values["value_Country"] = country.Value;
            // "2" selects Hamburg, which is among the entries offered for "DE".
            values["value_City"] = "2";
            // The checkbox is checked for "1" or any casing of "true".
            values["value_Active"] = "true";
            values["value_Contract"] = string.Empty;
            List<Dictionary<string, object>> orders = new List<Dictionary<string, object>>();
            orders.Add(new Dictionary<string, object> { { "number", 1001 }, { "total", "20.50" } });
            orders.Add(new Dictionary<string, object> { { "number", 1002 }, { "total", "7.25" } });
            // Per the section tests, begin and end wrap the output, and the body repeats once per
            // record in data.
            values["orders"] = new Dictionary<string, object> { { "begin", "<ul>\n" }, { "end", "</ul>\n" }, { "data", orders } };
            // A false value makes its section render nothing.
            values["archived"] = false;

            Compiler compiler = new Compiler(values, this);
            compiler.Builder = builder;
            // Run throws ArgumentException on template errors such as an unclosed comment or a
            // mismatched END.
            Response.Write(compiler.Run(_template));
        }
        /// <summary>
        /// Hosts the page with the template file named by the first argument and writes it to the console
        /// </summary>
        /// <param name="args">Template file</param>
        public static void Main(string[] args)
        {
            // The response buffers its output, which Flush below sends to the console.
            HttpResponse response = new HttpResponse(Console.Out);
            // args[0] is required; running with no arguments throws IndexOutOfRangeException here.
            HttpRequest request = new HttpRequest(args[0], "http://localhost/customers.aspx", string.Empty);
            // ProcessRequest runs the page lifecycle, which calls OnLoad and with it the compiler.
            new CustomersPage(File.ReadAllText(args[0])).ProcessRequest(new HttpContext(request, response));
            response.Flush();
        }
    }
}
