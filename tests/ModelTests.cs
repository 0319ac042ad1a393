/*
 * Checks the model classes directly. The cases cover field index lookup through Builder, parent
 * and child links resolved from CategoryControl, and how Value and LookupValue mark and read
 * lookup entries.
 */
using System.Collections.Generic;
using Xunit;

namespace Smarty.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Each field's Container is set before it is added, matching how the page code wires
        /// fields.
        /// </summary>
        private static Table TableOf(params Field[] fields)
        {
            Table table = new Table();
            foreach (Field field in fields)
            {
                field.Container = table;
                table.Fields[field.Name] = field;
            }
            return table;
        }

        [Fact]
        public void GetFieldIndexGivesTheIndexOfANamedField()
        {
            Builder builder = new Builder();
            builder.Tables["Customers"] = TableOf(new Field { Name = "Name", Index = 3 });
            // Returns the field's Index, not its position in the table.
            Assert.Equal(3, builder.GetFieldIndex("Customers", "Name"));
            // Both an unknown field and an unknown table throw KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => builder.GetFieldIndex("Customers", "Zip"));
            Assert.Throws<KeyNotFoundException>(() => builder.GetFieldIndex("Orders", "Name"));
        }

        [Fact]
        public void CategoryControlLinksParentAndChild()
        {
            Field country = new Field { Name = "Country" };
            Field state = new Field { Name = "State", CategoryControl = "Country" };
            Field city = new Field { Name = "City", CategoryControl = "State" };
            // The fields are added child first, yet the links below resolve both ways.
            TableOf(city, state, country);
            Assert.Same(country, state.Parent);
            Assert.Same(city, state.Child);
            Assert.Null(country.Parent);
            Assert.Null(city.Child);
        }

        [Fact]
        public void ValueAndLookupValueSelectMatchingEntries()
        {
            Field field = new Field { Name = "Country", LookupTable = "Countries" };
            field.LookupFields.Add(new LookupField("DE", "Germany"));
            field.LookupFields.Add(new LookupField("FR", "France"));
            field.LookupFields.Add(new LookupField("IT", "Italy"));
            // With no Value set, LookupValue is empty.
            Assert.Equal(string.Empty, field.LookupValue);
            field.Value = "FR";
            Assert.Equal("France", field.LookupValue);
            // Setting LookupValue to "DE" marks the first entry selected while LookupValue still
            // reads "France".
            field.LookupValue = "DE";
            Assert.Equal("France", field.LookupValue);
            Assert.True(field.LookupFields[0].Selected);
            Assert.False(field.LookupFields[2].Selected);
        }
    }
}
