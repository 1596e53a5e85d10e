// Stand-in for the outside "ModelText" HTML control (ModelText.ModelEditControl.ScrollableControl): a plain control
// that shows an HTML document's text in a read-only text box. It keeps no document tree, so the document has no
// child nodes and its links are not clickable.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ModelText.ModelDom.Nodes;

namespace ModelText.ModelEditControl
{
    public class ScrollableControl : Control
    {
        private readonly RichTextBox _text = new RichTextBox { ReadOnly = true, Dock = DockStyle.Fill };

        public ScrollableControl()
        {
            Controls.Add(_text);
            modelEdit = new ModelEdit(_text);
        }

        public ModelEdit modelEdit { get; private set; }

        public Control editControl
        {
            get { return _text; }
        }

        public Control control
        {
            get { return this; }
        }
    }

    public class ModelEdit : IDomNode, IDomNodeList
    {
        private readonly RichTextBox _text;

        internal ModelEdit(RichTextBox text)
        {
            _text = text;
        }

        public IDomNode domDocument
        {
            get { return this; }
        }

        public string nodeName
        {
            get { return "#document"; }
        }

        public IDomNodeList childNodes
        {
            get { return this; }
        }

        public int count
        {
            get { return 0; }
        }

        public IEnumerable<IDomNode> elements
        {
            get { return new IDomNode[0]; }
        }

        /// <summary>
        /// Shows the document's text.
        /// </summary>
        public void openDocument(TextReader reader)
        {
            _text.Text = HtmlText(reader.ReadToEnd());
        }

        /// <summary>
        /// The text of an HTML document (also of the datasheet's descriptions): the head is left out, line and paragraph
        /// ends become line breaks, the other tags go.
        /// </summary>
        internal static string HtmlText(string html)
        {
            html = Regex.Replace(html, @"<head.*?</head>|<!DOCTYPE[^>]*>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"\s+", " ");
            html = Regex.Replace(html, @"<br\s*/?>|</p>|</div>|</li>|</h\d>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)).Trim();
        }
    }
}
