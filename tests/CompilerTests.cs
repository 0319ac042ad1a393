/*
 * Checks the Compiler through TemplatePage.Render, which runs it during a page request and
 * rethrows its errors unwrapped. The cases cover variable lookup, comments, sections, and the
 * caption, message, label and event tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace Smarty.Tests
{
    public class CompilerTests
    {
        /// <summary>
        /// Must be public and static, because {$event Greet} calls it on the SnippetObject with
        /// SnippetParam.
        /// </summary>
        public static string Greet(object name)
        {
            return "Hi " + name;
        }

        [Fact]
        public void VariablesTakePageValuesThenRecordValuesAndProperties()
        {
            // The record's own "name" loses to the page value, while "id" exists only in the
            // record.
            List<Hashtable> records = new List<Hashtable> { new Hashtable { { "name", "Record" }, { "id", 7 } } };
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "name", "Ann" },
                { "when", new DateTime(2020, 5, 17) },
                { "rows", new Dictionary<string, object> { { "data", records } } },
            };
            // {123} is not a tag and passes through unchanged, and $when.Month reads a property of
            // the value.
            Assert.Equal("Ann 5 {123} [7 Ann]",
                TemplatePage.Render("{$name} {$when.Month} {123} {BEGIN rows}[{$id} {$name}]{END rows}", values));
        }

        [Fact]
        public void CommentsAreDroppedAndAnUnclosedOneNamesItsLineAndColumn()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // The comment is removed but the newline after it stays.
            Assert.Equal("a\nb", TemplatePage.Render("a/* {$x} */\nb", values));
            ArgumentException error = Assert.Throws<ArgumentException>(() => TemplatePage.Render("ab\ncd/* x", values));
            // The position "(2, 2)" comes from the opening that follows "cd" on the second line.
            Assert.Contains("(2, 2)", error.Message);
            // The star of its own opening does not close a comment
            Assert.Throws<ArgumentException>(() => TemplatePage.Render("a /*/ b", values));
        }

        [Fact]
        public void SectionsRenderOnceSkipOrRepeatOverTheirData()
        {
            List<Dictionary<string, object>> records = new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "begin", "<li>" }, { "end", "</li>" }, { "n", 1 } },
                new Dictionary<string, object> { { "n", 2 } },
            };
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "shown", "yes" },
                { "hidden", false },
                { "list", new Dictionary<string, object> { { "begin", "<ul>" }, { "end", "</ul>" }, { "data", records } } },
            };
            // Only the first record has begin and end, so only its output is wrapped. The false
            // section and the missing one both render nothing.
            Assert.Equal("S<ul><li>1</li>2</ul>",
                TemplatePage.Render("{BEGIN shown}S{END shown}{BEGIN hidden}H{END hidden}{BEGIN none}N{END none}{BEGIN list}{$n}{END list}", values));
            // An END whose name differs from its BEGIN throws.
            Assert.Throws<ArgumentException>(() => TemplatePage.Render("{BEGIN shown}S{END other}", values));
        }

        [Fact]
        public void MethodTagsReadCaptionsMessagesLabelsAndEvents()
        {
            Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "Captions", new Dictionary<string, string> { { "title", "Title" } } },
                { "MlangMessages", new Hashtable { { "hi", "Hello" } } },
                { "Labels", new Dictionary<string, string> { { "Name", "Full name" } } },
                { "SnippetObject", new CompilerTests() },
                { "SnippetParam", "Ann" },
            };
            // Both mlang_message forms print the message, a missing key prints nothing, and the
            // label tag looks up Labels by field name.
            Assert.Equal("Title|Hello|Hello||Full name|Hi Ann",
                TemplatePage.Render("{$caption title}|{$mlang_message hi}|{mlang_message hi}|{mlang_message gone}|{$label Customers Name}|{$event Greet}", values));
        }
    }
}
