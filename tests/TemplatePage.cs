using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Web;
using System.Web.UI;

namespace Smarty.Tests
{
    /// <summary>
    /// Page that renders a template while its request is processed, as a hosting page does
    /// </summary>
    internal class TemplatePage : Page
    {
        private string _template;
        private Dictionary<string, object> _values;
        private Builder _builder;
        private string _output;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Compiler compiler = new Compiler(_values, this);
            compiler.Builder = _builder;
            _output = compiler.Run(_template);
        }

        /// <summary>
        /// Processes a page that renders the template; an error of the compiler is thrown as it is
        /// </summary>
        public static string Render(string template, Dictionary<string, object> values, Builder builder = null)
        {
            TemplatePage page = new TemplatePage { _template = template, _values = values, _builder = builder };
            HttpRequest request = new HttpRequest("page.aspx", "http://localhost/page.aspx", string.Empty);
            try
            {
                page.ProcessRequest(new HttpContext(request, new HttpResponse(TextWriter.Null)));
            }
            catch (HttpUnhandledException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return page._output;
        }
    }
}
