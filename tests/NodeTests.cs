/*
 * Tests the document-level wrappers: the implementation object's factories, doctypes, selector
 * queries on fragments, and HTML element attribute properties. Each test starts from a fresh
 * native document from NewDocument, builds nodes through wrapper calls or Host.Append, and
 * compares what the properties read back. Failures are checked through the DOM error name carried
 * in the GException message.
 */
namespace WebKit.Tests {

	using Xunit;

	public class NodeTests {
		/// <summary>
		/// Each test gets its own native document, so no state carries between tests.
		/// </summary>
		static DOMDocument NewDocument ()
		{
			return Host.New<DOMDocument> (DOMDocument.GType);
		}

		[Fact]
		public void ImplementationMakesDocumentsAndDoctypes ()
		{
			DOMDOMImplementation implementation = NewDocument ().Implementation;
			DOMHTMLDocument report = Assert.IsType<DOMHTMLDocument> (implementation.CreateHtmlDocument ("Report"));
			Assert.Equal ("Report", report.Title);
			DOMDocumentType doctype = implementation.CreateDocumentType ("svg", "-//W3C//DTD SVG 1.1//EN", "svg11.dtd");
			// Passing the doctype attaches it, so the new document's Doctype is that same wrapper.
			DOMDocument svg = implementation.CreateDocument ("http://www.w3.org/2000/svg", "svg", doctype);
			Assert.Same (doctype, svg.Doctype);
			// With a doctype attached the document reports CSS1Compat; removing it later switches
			// to BackCompat.
			Assert.Equal ("CSS1Compat", svg.CompatMode);
			// The root element built from the qualified name "svg" is what the selector finds.
			Assert.Same (svg.DocumentElement, svg.QuerySelector ("svg"));
			Assert.IsType<DOMCSSStyleSheet> (implementation.CreateCssStyleSheet ("main", "screen"));
			Assert.True (implementation.HasFeature ("Core", "2.0"));
			// A known feature with a null version counts as present; an unknown feature, or a
			// known one at version "4.0", does not.
			Assert.True (implementation.HasFeature ("xpath", null));
			Assert.False (implementation.HasFeature ("Teleport", "1.0"));
			Assert.False (implementation.HasFeature ("Core", "4.0"));
			// A space is not allowed in a doctype name.
			Host.Throws ("INVALID_CHARACTER_ERR", () => implementation.CreateDocumentType ("bad name", null, null));
		}

		[Fact]
		public void CreateDocumentChecksItsNameAndDoctype ()
		{
			DOMDOMImplementation implementation = NewDocument ().Implementation;
			// An empty qualified name gives a document with no root element instead of an error.
			Assert.Null (implementation.CreateDocument (null, "", null).DocumentElement);
			DOMDocumentType doctype = implementation.CreateDocumentType ("html", null, null);
			// The first call attaches the doctype, so reusing it in a second document raises
			// WRONG_DOCUMENT_ERR.
			implementation.CreateDocument (null, "html", doctype);
			Host.Throws ("WRONG_DOCUMENT_ERR", () => implementation.CreateDocument (null, "html", doctype));
			// A prefixed name with a null namespace gives NAMESPACE_ERR, while angle brackets give
			// INVALID_CHARACTER_ERR.
			Host.Throws ("NAMESPACE_ERR", () => implementation.CreateDocument (null, "svg:svg", null));
			Host.Throws ("INVALID_CHARACTER_ERR", () => implementation.CreateDocument (null, "<svg>", null));
		}

		[Fact]
		public void DoctypeReadsItsIdsAndLeavesItsDocument ()
		{
			DOMDOMImplementation implementation = NewDocument ().Implementation;
			DOMDocumentType doctype = implementation.CreateDocumentType ("html", "-//W3C//DTD XHTML 1.0 Strict//EN", "xhtml1-strict.dtd");
			DOMDocument doc = implementation.CreateDocument ("http://www.w3.org/1999/xhtml", "html", doctype);
			Assert.Equal ("html", doctype.Name);
			Assert.Equal ("-//W3C//DTD XHTML 1.0 Strict//EN", doctype.PublicId);
			Assert.Equal ("xhtml1-strict.dtd", doctype.SystemId);
			// No internal subset was supplied, so it reads as null.
			Assert.Null (doctype.InternalSubset);
			Assert.IsType<DOMNamedNodeMap> (doctype.Entities);
			Assert.IsType<DOMNamedNodeMap> (doctype.Notations);
			// Detaching the doctype clears the document's Doctype and drops the compat mode to
			// BackCompat.
			doctype.Remove ();
			Assert.Null (doc.Doctype);
			Assert.Equal ("BackCompat", doc.CompatMode);
		}

		[Fact]
		public void FragmentQueriesItsChildren ()
		{
			DOMDocument doc = NewDocument ();
			DOMDocumentFragment fragment = doc.CreateDocumentFragment ();
			DOMElement p = doc.CreateElement ("p");
			// Host.Append inserts the child natively, without going through a wrapper method.
			Host.Append (fragment, p);
			Assert.Same (p, fragment.QuerySelector ("p"));
			Assert.Null (fragment.QuerySelector ("table"));
			Assert.IsType<DOMNodeList> (fragment.QuerySelectorAll ("p"));
			// An empty selector and the unknown pseudo-class ":first" both raise SYNTAX_ERR.
			Host.Throws ("SYNTAX_ERR", () => fragment.QuerySelector (""));
			Host.Throws ("SYNTAX_ERR", () => fragment.QuerySelectorAll ("p:first"));
		}

		[Fact]
		public void HtmlElementAttributesRoundTrip ()
		{
			DOMDocument doc = NewDocument ();
			// CreateElement returns the HTML wrapper class for the tag, which lets the cast
			// succeed.
			DOMHTMLBRElement br = (DOMHTMLBRElement) doc.CreateElement ("br");
			br.Clear = "all";
			Assert.Equal ("all", br.Clear);
			DOMHTMLBaseFontElement font = (DOMHTMLBaseFontElement) doc.CreateElement ("basefont");
			font.Color = "red";
			font.Face = "serif";
			font.Size = 5;
			Assert.Equal (("red", "serif", 5L), (font.Color, font.Face, font.Size));
			// The fresh document already has a body; the as-cast gives null otherwise, and the
			// next line would then throw.
			DOMHTMLBodyElement body = doc.Body as DOMHTMLBodyElement;
			body.ALink = "#f00";
			body.Background = "bg.png";
			body.BgColor = "white";
			body.Link = "#00f";
			body.Text = "black";
			body.VLink = "#808";
			Assert.Equal (("#f00", "bg.png", "white", "#00f", "black", "#808"), (body.ALink, body.Background, body.BgColor, body.Link, body.Text, body.VLink));
			DOMHTMLParamElement param = (DOMHTMLParamElement) doc.CreateElement ("param");
			param.Name = "autoplay";
			param.Value = "true";
			param.ValueType = "data";
			Assert.Equal (("autoplay", "true", "data"), (param.Name, param.Value, param.ValueType));
			DOMHTMLPreElement pre = (DOMHTMLPreElement) doc.CreateElement ("pre");
			pre.Width = 80;
			pre.Wrap = true;
			Assert.Equal ((80L, true), (pre.Width, pre.Wrap));
			DOMHTMLQuoteElement q = (DOMHTMLQuoteElement) doc.CreateElement ("q");
			q.Cite = "https://example.org/source";
			Assert.Equal ("https://example.org/source", q.Cite);
		}

		[Fact]
		public void TableCellAttributesRoundTrip ()
		{
			DOMDocument doc = NewDocument ();
			DOMHTMLTableCellElement cell = (DOMHTMLTableCellElement) doc.CreateElement ("td");
			// Spans default to 1, and CellIndex is -1 while the cell has no row.
			Assert.Equal ((1L, 1L, -1L), (cell.ColSpan, cell.RowSpan, cell.CellIndex));
			cell.Abbr = "Total";
			cell.Align = "right";
			cell.Axis = "sums";
			cell.BgColor = "grey";
			cell.Ch = ".";
			cell.ChOff = "2";
			cell.ColSpan = 3;
			cell.Headers = "h1 h2";
			cell.Height = "20";
			cell.NoWrap = true;
			cell.RowSpan = 2;
			cell.Scope = "row";
			cell.VAlign = "top";
			cell.Width = "40";
			Assert.Equal (("Total", "right", "sums", "grey", ".", "2", 3L), (cell.Abbr, cell.Align, cell.Axis, cell.BgColor, cell.Ch, cell.ChOff, cell.ColSpan));
			Assert.Equal (("h1 h2", "20", true, 2L, "row", "top", "40"), (cell.Headers, cell.Height, cell.NoWrap, cell.RowSpan, cell.Scope, cell.VAlign, cell.Width));
			DOMHTMLElement row = (DOMHTMLElement) doc.CreateElement ("tr");
			DOMHTMLTableCellElement second = (DOMHTMLTableCellElement) doc.CreateElement ("th");
			// Once in a row, CellIndex is the position among the row's cells: the td is 0 and the
			// th is 1.
			Host.Append (row, cell, second);
			Assert.Equal (0L, cell.CellIndex);
			Assert.Equal (1L, second.CellIndex);
		}
	}
}
