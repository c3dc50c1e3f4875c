/*
 * Exercises DOMDocument: creating and importing nodes, reading and writing its properties, finding
 * elements, selectors, XPath and traversal objects, editing commands, and full-screen and
 * pointer-lock state. Each test starts from a fresh document made by NewDocument. The type checks
 * rely on GetObject choosing the wrapper class from the native GType, so an unexpected class
 * points at the registrations in ObjectManager.
 */
namespace WebKit.Tests {

	using Xunit;

	public class DocumentTests {
		/// <summary>
		/// values are alternating property names and values given to the new document; passing none
		/// gives a bare document.
		/// </summary>
		static DOMDocument NewDocument (params string[] values)
		{
			return Host.New<DOMDocument> (DOMDocument.GType, values);
		}

		[Fact]
		public void CreatesNodes ()
		{
			DOMDocument doc = NewDocument ();
			// The tag picks the wrapper class: td and blockquote have their own, while div is
			// expected to be exactly DOMHTMLElement.
			Assert.IsType<DOMHTMLTableCellElement> (doc.CreateElement ("td"));
			Assert.IsType<DOMHTMLQuoteElement> (doc.CreateElement ("blockquote"));
			Assert.IsType<DOMHTMLElement> (doc.CreateElement ("div"));
			DOMHTMLParagraphElement p = Assert.IsType<DOMHTMLParagraphElement> (doc.CreateElement ("p"));
			p.Align = "center";
			// ImportNode makes a new wrapper for a copy that keeps the attribute, whereas
			// AdoptNode hands back the same wrapper it was given.
			DOMHTMLParagraphElement copy = Assert.IsType<DOMHTMLParagraphElement> (doc.ImportNode (p, true));
			Assert.NotSame (p, copy);
			Assert.Equal ("center", copy.Align);
			Assert.Same (p, doc.AdoptNode (p));
			Assert.IsType<DOMHTMLBodyElement> (doc.CreateElementNs ("http://www.w3.org/1999/xhtml", "body"));
			Assert.IsType<DOMText> (doc.CreateTextNode ("text"));
			Assert.IsType<DOMComment> (doc.CreateComment ("note"));
			Assert.IsType<DOMCDATASection> (doc.CreateCdataSection ("x < y"));
			Assert.IsType<DOMAttr> (doc.CreateAttribute ("lang"));
			Assert.IsType<DOMAttr> (doc.CreateAttributeNs ("urn:x", "x:lang"));
			Assert.IsType<DOMEntityReference> (doc.CreateEntityReference ("nbsp"));
			Assert.IsType<DOMProcessingInstruction> (doc.CreateProcessingInstruction ("xml-stylesheet", "href='a.css'"));
			Assert.IsType<DOMDocumentFragment> (doc.CreateDocumentFragment ());
			Assert.IsType<DOMEvent> (doc.CreateEvent ("mouseevents"));
			Assert.IsType<DOMRange> (doc.CreateRange ());
			Assert.IsType<DOMCSSStyleDeclaration> (doc.CreateCssStyleDeclaration ());
			// Only the resulting type is checked; the numbers are not read back.
			Assert.IsType<DOMTouch> (doc.CreateTouch (doc.DefaultView, doc.Body, 1, 10, 20, 30, 40, 2, 2, 0f, 1f));
			// A name that starts with a digit is rejected, as Program also shows.
			Host.Throws ("INVALID_CHARACTER_ERR", () => doc.CreateElement ("1st"));
		}

		[Fact]
		public void NodeCreationChecksNamesAndData ()
		{
			DOMDocument doc = NewDocument ();
			// An SVG namespace gives an element outside the HTML classes, and a prefix with a null
			// namespace gives NAMESPACE_ERR.
			Assert.IsNotType<DOMHTMLElement> (doc.CreateElementNs ("http://www.w3.org/2000/svg", "svg"));
			Host.Throws ("NAMESPACE_ERR", () => doc.CreateElementNs (null, "svg:rect"));
			// A name with a space is rejected, as is data that contains the section's or the
			// instruction's closing sequence.
			Host.Throws ("INVALID_CHARACTER_ERR", () => doc.CreateAttribute ("a b"));
			Host.Throws ("INVALID_CHARACTER_ERR", () => doc.CreateCdataSection ("a ]]> b"));
			Host.Throws ("INVALID_CHARACTER_ERR", () => doc.CreateProcessingInstruction ("pi", "a ?> b"));
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.CreateEvent ("TeleportEvent"));
			// A null node and a whole document are both refused with NOT_SUPPORTED_ERR.
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.ImportNode (null, false));
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.AdoptNode (NewDocument ()));
		}

		[Fact]
		public void ImportNodeCopiesChildrenOnlyWhenDeep ()
		{
			DOMDocument doc = NewDocument ();
			DOMElement div = doc.CreateElement ("div"), child = doc.CreateElement ("p");
			Host.Set (child, "id", "inner");
			Host.Append (div, child);
			DOMDocumentFragment deep = doc.CreateDocumentFragment (), shallow = doc.CreateDocumentFragment ();
			// Only the deep import keeps the child, so only that fragment finds #inner.
			Host.Append (deep, doc.ImportNode (div, true));
			Host.Append (shallow, doc.ImportNode (div, false));
			Assert.IsType<DOMHTMLParagraphElement> (deep.QuerySelector ("#inner"));
			Assert.Null (shallow.QuerySelector ("#inner"));
		}

		[Fact]
		public void ReadsItsProperties ()
		{
			// The cookie and referrer are seeded when the document is made; the rest are set
			// through the wrapper's setters.
			DOMDocument doc = NewDocument ("cookie", "session=1", "referrer", "https://example.net/");
			doc.Title = "Report";
			doc.Charset = "UTF-8";
			doc.DocumentUri = "https://example.org/a";
			doc.SelectedStylesheetSet = "print";
			doc.XmlVersion = "1.1";
			doc.XmlStandalone = true;
			Assert.Equal ("Report", doc.Title);
			Assert.Equal ("UTF-8", doc.Charset);
			// Setting Charset is expected to show up in CharacterSet and InputEncoding too.
			Assert.Equal ("UTF-8", doc.CharacterSet);
			Assert.Equal ("UTF-8", doc.InputEncoding);
			Assert.Equal ("https://example.org/a", doc.Url);
			// Url follows DocumentUri, and Domain is its host part.
			Assert.Equal ("example.org", doc.Domain);
			Assert.Equal ("session=1", doc.GetCookie ());
			Assert.Equal ("https://example.net/", doc.Referrer);
			Assert.Equal ("print", doc.SelectedStylesheetSet);
			Assert.Equal ("1.1", doc.XmlVersion);
			Assert.True (doc.XmlStandalone);
			Assert.Equal ("BackCompat", doc.CompatMode);
			Assert.Null (doc.Doctype);
			Assert.Null (doc.CurrentScript);
			Assert.IsType<DOMDOMImplementation> (doc.Implementation);
			Assert.IsType<DOMDOMWindow> (doc.DefaultView);
			Assert.IsType<DOMDOMSecurityPolicy> (doc.SecurityPolicy);
			// Reading StyleSheets twice yields one wrapper while the first is alive.
			Assert.Same (doc.StyleSheets, doc.StyleSheets);
			// A rejected XmlVersion leaves the old value, 1.1, in place.
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.XmlVersion = "2.0");
			Assert.Equal ("1.1", doc.XmlVersion);
		}

		[Fact]
		public void VisibilityFollowsTheHostsState ()
		{
			DOMDocument doc = NewDocument ();
			Assert.Equal ("visible", doc.VisibilityState);
			Assert.False (doc.Hidden);
			// A document seeded without a cookie reads an empty string, not null.
			Assert.Equal ("", doc.GetCookie ());
			// Setting visibility_state to hidden flips Hidden and both prefixed variants together.
			Host.Set (doc, "visibility_state", "hidden");
			Assert.True (doc.Hidden);
			Assert.True (doc.WebkitHidden);
			Assert.Equal ("hidden", doc.WebkitVisibilityState);
		}

		[Fact]
		public void FindsElementsInItsTree ()
		{
			DOMDocument doc = NewDocument ();
			Assert.IsType<DOMHTMLHeadElement> (doc.Head);
			Assert.IsType<DOMHTMLElement> (doc.DocumentElement);
			DOMElement intro = doc.CreateElement ("p");
			Host.Set (intro, "id", "intro");
			Host.Append (doc.Body, intro);
			Assert.Same (intro, doc.GetElementById ("intro"));
			Assert.Same (intro, doc.QuerySelector ("#intro"));
			DOMHTMLBodyElement body = (DOMHTMLBodyElement) doc.CreateElement ("body");
			// Once the body is replaced, its old child intro is no longer found by id.
			doc.Body = body;
			Assert.Same (body, doc.Body);
			Assert.Null (doc.GetElementById ("intro"));
			Assert.IsType<DOMNodeList> (doc.GetElementsByTagName ("p"));
			Assert.IsType<DOMNodeList> (doc.GetElementsByTagNameNs ("*", "p"));
			Assert.IsType<DOMNodeList> (doc.GetElementsByClassName ("note"));
			Assert.IsType<DOMNodeList> (doc.GetElementsByName ("q"));
			Assert.IsType<DOMNodeList> (doc.QuerySelectorAll ("p, div"));
			Assert.IsType<DOMHTMLCollection> (doc.Anchors);
			Assert.IsType<DOMHTMLCollection> (doc.Applets);
			Assert.IsType<DOMHTMLCollection> (doc.Forms);
			Assert.IsType<DOMHTMLCollection> (doc.Images);
			Assert.IsType<DOMHTMLCollection> (doc.Links);
			// ElementFromPoint(5, 5) lands on the new body; the selector test checks that negative
			// coordinates give null.
			Assert.Same (body, doc.ElementFromPoint (5, 5));
			Assert.IsType<DOMRange> (doc.CaretRangeFromPoint (5, 5));
			Assert.IsType<DOMCSSStyleDeclaration> (doc.GetOverrideStyle (body, null));
			Assert.IsType<DOMDOMNamedFlowCollection> (doc.WebkitGetNamedFlows ());
			// Only a body-type element may become Body; a p gives HIERARCHY_REQUEST_ERR.
			Host.Throws ("HIERARCHY_REQUEST_ERR", () => doc.Body = (DOMHTMLElement) doc.CreateElement ("p"));
			Host.Throws ("SYNTAX_ERR", () => doc.QuerySelector ("p >"));
		}

		[Fact]
		public void SelectorsMatchTagsIdsAndClasses ()
		{
			DOMDocument doc = NewDocument ();
			DOMElement div = doc.CreateElement ("div"), note = doc.CreateElement ("p");
			// class_name holds space-separated classes, so .wide and .note both match.
			Host.Set (note, "class_name", "note wide");
			Host.Append (doc.Body, div, note);
			Assert.Same (note, doc.QuerySelector ("p.wide"));
			// A selector list matches the first element that fits any branch; span matches nothing
			// here.
			Assert.Same (note, doc.QuerySelector ("span, .note"));
			Assert.Same (div, doc.QuerySelector ("div"));
			// The document element is itself a candidate and comes first for *.
			Assert.Same (doc.DocumentElement, doc.QuerySelector ("*"));
			Assert.Null (doc.QuerySelector ("div.note"));
			Assert.Null (doc.ElementFromPoint (-1, 5));
			Assert.Null (doc.CaretRangeFromPoint (5, -1));
			Host.Throws ("SYNTAX_ERR", () => doc.QuerySelector (""));
			Host.Throws ("SYNTAX_ERR", () => doc.QuerySelectorAll ("p,,div"));
			// Empty selectors, empty branches and the descendant combinator are all rejected with
			// SYNTAX_ERR.
			Host.Throws ("SYNTAX_ERR", () => doc.QuerySelector ("div p"));
		}

		[Fact]
		public void MakesXPathAndTraversalObjects ()
		{
			DOMDocument doc = NewDocument ();
			DOMXPathNSResolver resolver = Assert.IsType<DOMXPathNSResolver> (doc.CreateNsResolver (doc.Body));
			Assert.IsType<DOMXPathExpression> (doc.CreateExpression ("//p[@id='a']", resolver));
			DOMXPathResult result = Assert.IsType<DOMXPathResult> (doc.Evaluate ("//p", doc, resolver, 0, null));
			// Passing an earlier result back to Evaluate is expected to reuse and return that same
			// wrapper.
			Assert.Same (result, doc.Evaluate ("count(//p)", doc, resolver, 1, result));
			Assert.IsType<DOMNodeIterator> (doc.CreateNodeIterator (doc.Body, 0xFFFFFFFF, null, false));
			Assert.IsType<DOMTreeWalker> (doc.CreateTreeWalker (doc.Body, 1, null, false));
			// Malformed or empty expressions give INVALID_EXPRESSION_ERR, and a null root for
			// traversal gives NOT_SUPPORTED_ERR.
			Host.Throws ("INVALID_EXPRESSION_ERR", () => doc.Evaluate ("//p[", doc, null, 0, null));
			Host.Throws ("INVALID_EXPRESSION_ERR", () => doc.CreateExpression ("//p[@id='a]", null));
			Host.Throws ("INVALID_EXPRESSION_ERR", () => doc.CreateExpression ("", null));
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.CreateTreeWalker (null, 1, null, false));
			Host.Throws ("NOT_SUPPORTED_ERR", () => doc.CreateNodeIterator (null, 1, null, false));
		}

		[Fact]
		public void RunsEditingCommands ()
		{
			DOMDocument doc = NewDocument ();
			// Command names ignore case: BOLD turns off the bold that bold turned on, and
			// QueryCommandValue reads "true" while it is on.
			Assert.True (doc.ExecCommand ("bold", false, null));
			Assert.True (doc.QueryCommandState ("bold"));
			Assert.Equal ("true", doc.QueryCommandValue ("Bold"));
			Assert.True (doc.ExecCommand ("BOLD", false, null));
			Assert.False (doc.QueryCommandState ("bold"));
			Assert.True (doc.ExecCommand ("fontName", false, "serif"));
			Assert.Equal ("serif", doc.QueryCommandValue ("fontName"));
			Assert.True (doc.QueryCommandSupported ("italic"));
			Assert.True (doc.QueryCommandEnabled ("foreColor"));
			Assert.False (doc.QueryCommandIndeterm ("bold"));
			// An unknown command fails quietly, returning false or an empty string instead of
			// throwing.
			Assert.False (doc.ExecCommand ("frobnicate", false, null));
			Assert.False (doc.QueryCommandSupported ("frobnicate"));
			Assert.False (doc.QueryCommandEnabled ("frobnicate"));
			Assert.Equal ("", doc.QueryCommandValue ("frobnicate"));
		}

		[Fact]
		public void EntersAndLeavesFullScreenAndPointerLock ()
		{
			// Seeding the flags makes the body the full-screen and pointer-lock element. Each exit
			// call clears only its own state, and WebkitCancelFullScreen is checked after the flag
			// is set again.
			DOMDocument doc = NewDocument ("webkit_is_full_screen", "1", "pointer_locked", "1", "webkit_fullscreen_enabled", "1");
			Assert.True (doc.WebkitIsFullScreen);
			Assert.True (doc.WebkitFullscreenEnabled);
			Assert.False (doc.WebkitFullScreenKeyboardInputAllowed);
			Assert.Same (doc.Body, doc.WebkitFullscreenElement);
			Assert.Same (doc.Body, doc.WebkitCurrentFullScreenElement);
			doc.WebkitExitFullscreen ();
			Assert.False (doc.WebkitIsFullScreen);
			Assert.Null (doc.WebkitFullscreenElement);
			Host.Set (doc, "webkit_is_full_screen", "1");
			doc.WebkitCancelFullScreen ();
			Assert.Null (doc.WebkitCurrentFullScreenElement);
			Assert.Same (doc.Body, doc.WebkitPointerLockElement);
			doc.WebkitExitPointerLock ();
			Assert.Null (doc.WebkitPointerLockElement);
		}
	}
}
