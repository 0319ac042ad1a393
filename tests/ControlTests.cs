/*
 * Renders build_edit_control tags against one Customers table and compares the HTML with exact
 * strings. Render fills a Builder with control texts and nine fields covering most edit formats,
 * plus lookup entries and a category link. It then passes the template and a value dictionary to
 * TemplatePage.Render, so every control goes through Control.BuildEditControl. The cases cover
 * edit mode for each format, the changes made by search and add modes, and the exceptions thrown
 * for a missing value, field or mode.
 */
using System.Collections.Generic;
using Xunit;

namespace Smarty.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Builds fresh objects on each call, so no test sees another's field values.
        /// </summary>
        private static string Render(string template)
        {
            // These texts appear verbatim in the expected Please-select options, search checkbox
            // choices and file radios.
            Builder builder = new Builder { PLEASE_SELECT = "Select", YES = "Yes", NO = "No", KEEP = "Keep", DELETE = "Delete", UPDATE = "Update" };
            Table table = new Table();
            builder.Tables["Customers"] = table;
            // Id has no EditFormat, so Control treats it as EDIT_FORMAT_NONE and writes nothing.
            // Notes uses a number string, which Enum.Parse accepts as well as a name.
            Field[] fields =
            {
                new Field { Name = "Name", EditFormat = "EDIT_FORMAT_TEXT_FIELD", EditParams = "size=\"5\"" },
                new Field { Name = "Notes", EditFormat = "2", NRows = 3, NCols = 40 },
                new Field { Name = "Country", EditFormat = "EDIT_FORMAT_RADIO", LookupTable = "Countries" },
                new Field { Name = "City", EditFormat = "EDIT_FORMAT_LOOKUP_WIZARD", UseCategory = true, CategoryControl = "Country" },
                new Field { Name = "Tags", EditFormat = "EDIT_FORMAT_LOOKUP_WIZARD", Multiselect = true },
                new Field { Name = "Active", EditFormat = "EDIT_FORMAT_CHECKBOX" },
                new Field { Name = "Photo", EditFormat = "EDIT_FORMAT_DATABASE_IMAGE" },
                new Field { Name = "Code", EditFormat = "EDIT_FORMAT_READONLY" },
                new Field { Name = "Id" },
            };
            foreach (Field field in fields)
            {
                // Control names inputs "value_" plus GoodName, so value_Name, value_Notes and so
                // on.
                field.GoodName = field.Name;
                // Without Container, City's CategoryControl could not resolve to the Country
                // field.
                field.Container = table;
                table.Fields[field.Name] = field;
            }
            fields[2].LookupFields.Add(new LookupField("DE", "Germany"));
            fields[2].LookupFields.Add(new LookupField("FR", "France"));
            // With Country at "DE", City offers Berlin only; Paris carries the "FR" filter.
            fields[2].Value = "DE";
            fields[3].LookupFields.Add(new LookupField("1", "Berlin", "DE"));
            fields[3].LookupFields.Add(new LookupField("3", "Paris", "FR"));
            fields[4].LookupFields.Add(new LookupField("a", "A"));
            fields[4].LookupFields.Add(new LookupField("b", "B"));
            fields[4].LookupFields.Add(new LookupField("c", "C"));
            // The quote and angle bracket in "name" show up as a&lt;&quot;b, proving every place a
            // value is written is HTML-encoded.
            Dictionary<string, object> values = new Dictionary<string, object> { { "TableName", "Customers" }, { "name", "a<\"b" } };
            return TemplatePage.Render(template, values, builder);
        }

        [Fact]
        public void EditModeWritesTheControlOfEachFormat()
        {
            // value=$name takes the page value, the quoted value keeps its space, and "a,c" is
            // split on commas for the multiselect field. "True" checks the box because the
            // comparison ignores case.
            string html = Render(
                "{build_edit_control field=Name mode=edit value=$name}\n" +
                "{build_edit_control field=Notes mode=edit value=\"two words\"}\n" +
                "{build_edit_control field=Country mode=edit value=DE}\n" +
                "{build_edit_control field=City mode=edit value=1}\n" +
                "{build_edit_control field=Tags mode=edit value=a,c}\n" +
                "{build_edit_control field=Active mode=edit value=True}\n" +
                "{build_edit_control field=Photo mode=edit value=x}\n" +
                "{build_edit_control field=Code mode=edit value=$name}\n" +
                "{build_edit_control field=Id mode=edit value=1}.");
            // The multiselect has no Please-select option, the image field shows keep already
            // checked, and the read-only field writes its text before a hidden input.
            Assert.Equal(
                "<input type=\"text\" name=\"value_Name\" id=\"value_Name\" value=\"a&lt;&quot;b\" size=\"5\">\n" +
                "<textarea name=\"value_Notes\" id=\"value_Notes\" rows=\"3\" cols=\"40\">two words</textarea>\n" +
                "<input type=\"radio\" name=\"value_Country\" value=\"DE\" checked>Germany<input type=\"radio\" name=\"value_Country\" value=\"FR\">France\n" +
                "<select name=\"value_City\" id=\"value_City\"><option value=\"\">Select</option><option value=\"1\" selected>Berlin</option></select>\n" +
                "<select name=\"value_Tags\" id=\"value_Tags\" multiple><option value=\"a\" selected>A</option><option value=\"b\">B</option><option value=\"c\" selected>C</option></select>\n" +
                "<input type=\"checkbox\" name=\"value_Active\" id=\"value_Active\" checked>\n" +
                "<input type=\"radio\" name=\"type_Photo\" value=\"keep\" checked>Keep<input type=\"radio\" name=\"type_Photo\" value=\"delete\">Delete" +
                "<input type=\"radio\" name=\"type_Photo\" value=\"update\">Update<input type=\"file\" name=\"value_Photo\" id=\"value_Photo\">\n" +
                "a&lt;&quot;b<input type=\"hidden\" name=\"value_Code\" id=\"value_Code\" value=\"a&lt;&quot;b\">\n" +
                ".", html);
        }

        [Fact]
        public void SearchAndAddModesChangeTheControl()
        {
            // second=true switches the prefix to value1_. The mode name is matched without regard
            // to case, so ADD parses, and it writes no keep/delete/update radios because it is
            // neither edit mode.
            string html = Render(
                "{build_edit_control field=Active mode=search value=on second=true}\n" +
                "{build_edit_control field=Notes mode=search value=n}\n" +
                "{build_edit_control field=Photo mode=ADD value=x}");
            // In search mode the checkbox becomes a select with on and off, and the text area
            // becomes a plain text input.
            Assert.Equal(
                "<select name=\"value1_Active\" id=\"value1_Active\"><option value=\"\">Select</option><option value=\"on\" selected>Yes</option><option value=\"off\">No</option></select>\n" +
                "<input type=\"text\" name=\"value_Notes\" id=\"value_Notes\" value=\"n\">\n" +
                "<input type=\"file\" name=\"value_Photo\" id=\"value_Photo\">", html);
        }

        [Fact]
        public void MissingParameterFieldOrModeThrows()
        {
            // The tag without a value parameter is expected to throw ArgumentException.
            Assert.Throws<System.ArgumentException>(() => Render("{build_edit_control field=Name mode=edit}"));
            // Zip is not in the table, so the field lookup in Control's constructor throws.
            Assert.Throws<KeyNotFoundException>(() => Render("{build_edit_control field=Zip mode=edit value=1}"));
            // MODE_browse is not a MODE member, so Enum.Parse throws.
            Assert.Throws<System.ArgumentException>(() => Render("{build_edit_control field=Name mode=browse value=1}"));
        }
    }
}
