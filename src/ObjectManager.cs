/*
 * Builds the table that maps each native GType to the wrapper class standing for it, so that
 * native pointers come back as typed wrappers. Initialize passes each pair to GLib.GType.Register,
 * which fills a lookup in both directions. GLib.Object.GetObject goes from a native object's GType
 * to a class, and CreateNativeObject goes from a wrapper's class to the GType it must create. A
 * native type missing from the table is not an error: GetObject climbs its parent types until one
 * is registered. If Initialize has not run, that climb can end at GLib.Object, and a cast such as
 * Program's to DOMDocument then fails.
 */
namespace GtkSharp.WebkitGtkSharp {

	/// <summary>
	/// Ties each wrapper class to its native GType, so that GLib.Object.GetObject hands back the
	/// right class for a native object. Every wrapper's static constructor calls Initialize.
	/// </summary>
	public class ObjectManager {

		/// <summary>
		/// Process-wide and never reset, so the list runs once per process. Register overwrites
		/// entries, so a repeat would only redo the same work.
		/// </summary>
		static bool initialized = false;

		/// <summary>
		/// Idempotent: every call after the first returns at once.
		/// </summary>
		public static void Initialize ()
		{
			if (initialized)
				return;

			// The flag is set before any registration. A call to Initialize made while the list
			// runs, for instance from a static constructor reached by reading a GType below, then
			// returns instead of starting the list again.
			initialized = true;
			// Each line reads a class's native GType and records the pair both ways. If a GType
			// appeared on two lines, the native-to-class lookup would keep only the later class.
			GLib.GType.Register (WebKit.DOMAttr.GType, typeof (WebKit.DOMAttr));
			GLib.GType.Register (WebKit.DOMBatteryManager.GType, typeof (WebKit.DOMBatteryManager));
			GLib.GType.Register (WebKit.DOMCDATASection.GType, typeof (WebKit.DOMCDATASection));
			GLib.GType.Register (WebKit.DOMCSSStyleDeclaration.GType, typeof (WebKit.DOMCSSStyleDeclaration));
			GLib.GType.Register (WebKit.DOMCSSStyleSheet.GType, typeof (WebKit.DOMCSSStyleSheet));
			GLib.GType.Register (WebKit.DOMComment.GType, typeof (WebKit.DOMComment));
			GLib.GType.Register (WebKit.DOMDOMApplicationCache.GType, typeof (WebKit.DOMDOMApplicationCache));
			GLib.GType.Register (WebKit.DOMDOMImplementation.GType, typeof (WebKit.DOMDOMImplementation));
			GLib.GType.Register (WebKit.DOMDOMMimeType.GType, typeof (WebKit.DOMDOMMimeType));
			GLib.GType.Register (WebKit.DOMDOMMimeTypeArray.GType, typeof (WebKit.DOMDOMMimeTypeArray));
			GLib.GType.Register (WebKit.DOMDOMNamedFlowCollection.GType, typeof (WebKit.DOMDOMNamedFlowCollection));
			GLib.GType.Register (WebKit.DOMDOMPlugin.GType, typeof (WebKit.DOMDOMPlugin));
			GLib.GType.Register (WebKit.DOMDOMPluginArray.GType, typeof (WebKit.DOMDOMPluginArray));
			GLib.GType.Register (WebKit.DOMDOMSecurityPolicy.GType, typeof (WebKit.DOMDOMSecurityPolicy));
			GLib.GType.Register (WebKit.DOMDOMWindow.GType, typeof (WebKit.DOMDOMWindow));
			// Program casts GetObject's result for a new document pointer to DOMDocument, and that
			// cast relies on this pair. Without it, the climb through parent GTypes would stop at
			// some registered parent or at GLib.Object.
			GLib.GType.Register (WebKit.DOMDocument.GType, typeof (WebKit.DOMDocument));
			GLib.GType.Register (WebKit.DOMDocumentFragment.GType, typeof (WebKit.DOMDocumentFragment));
			GLib.GType.Register (WebKit.DOMDocumentType.GType, typeof (WebKit.DOMDocumentType));
			GLib.GType.Register (WebKit.DOMElement.GType, typeof (WebKit.DOMElement));
			GLib.GType.Register (WebKit.DOMEntityReference.GType, typeof (WebKit.DOMEntityReference));
			GLib.GType.Register (WebKit.DOMEvent.GType, typeof (WebKit.DOMEvent));
			GLib.GType.Register (WebKit.DOMGamepadList.GType, typeof (WebKit.DOMGamepadList));
			GLib.GType.Register (WebKit.DOMGeolocation.GType, typeof (WebKit.DOMGeolocation));
			GLib.GType.Register (WebKit.DOMHTMLBRElement.GType, typeof (WebKit.DOMHTMLBRElement));
			GLib.GType.Register (WebKit.DOMHTMLBaseFontElement.GType, typeof (WebKit.DOMHTMLBaseFontElement));
			GLib.GType.Register (WebKit.DOMHTMLBodyElement.GType, typeof (WebKit.DOMHTMLBodyElement));
			GLib.GType.Register (WebKit.DOMHTMLCollection.GType, typeof (WebKit.DOMHTMLCollection));
			GLib.GType.Register (WebKit.DOMHTMLDocument.GType, typeof (WebKit.DOMHTMLDocument));
			// An element whose own GType is not listed, but which derives from this one, comes
			// back from GetObject as a DOMHTMLElement.
			GLib.GType.Register (WebKit.DOMHTMLElement.GType, typeof (WebKit.DOMHTMLElement));
			GLib.GType.Register (WebKit.DOMHTMLHeadElement.GType, typeof (WebKit.DOMHTMLHeadElement));
			GLib.GType.Register (WebKit.DOMHTMLParagraphElement.GType, typeof (WebKit.DOMHTMLParagraphElement));
			GLib.GType.Register (WebKit.DOMHTMLParamElement.GType, typeof (WebKit.DOMHTMLParamElement));
			GLib.GType.Register (WebKit.DOMHTMLPreElement.GType, typeof (WebKit.DOMHTMLPreElement));
			GLib.GType.Register (WebKit.DOMHTMLQuoteElement.GType, typeof (WebKit.DOMHTMLQuoteElement));
			GLib.GType.Register (WebKit.DOMHTMLScriptElement.GType, typeof (WebKit.DOMHTMLScriptElement));
			GLib.GType.Register (WebKit.DOMHTMLTableCellElement.GType, typeof (WebKit.DOMHTMLTableCellElement));
			GLib.GType.Register (WebKit.DOMMediaController.GType, typeof (WebKit.DOMMediaController));
			GLib.GType.Register (WebKit.DOMMediaError.GType, typeof (WebKit.DOMMediaError));
			GLib.GType.Register (WebKit.DOMMediaList.GType, typeof (WebKit.DOMMediaList));
			GLib.GType.Register (WebKit.DOMMediaQueryList.GType, typeof (WebKit.DOMMediaQueryList));
			GLib.GType.Register (WebKit.DOMMessagePort.GType, typeof (WebKit.DOMMessagePort));
			GLib.GType.Register (WebKit.DOMNamedNodeMap.GType, typeof (WebKit.DOMNamedNodeMap));
			GLib.GType.Register (WebKit.DOMNavigator.GType, typeof (WebKit.DOMNavigator));
			GLib.GType.Register (WebKit.DOMNode.GType, typeof (WebKit.DOMNode));
			GLib.GType.Register (WebKit.DOMNodeFilter.GType, typeof (WebKit.DOMNodeFilter));
			GLib.GType.Register (WebKit.DOMNodeIterator.GType, typeof (WebKit.DOMNodeIterator));
			GLib.GType.Register (WebKit.DOMNodeList.GType, typeof (WebKit.DOMNodeList));
			// Native types whose nearest registered ancestor is this GType get a DOMObject
			// wrapper. GLib.Object, registered by GLib.GType's static constructor, is the last
			// stop of that climb for any GObject type.
			GLib.GType.Register (WebKit.DOMObject.GType, typeof (WebKit.DOMObject));
			GLib.GType.Register (WebKit.DOMProcessingInstruction.GType, typeof (WebKit.DOMProcessingInstruction));
			GLib.GType.Register (WebKit.DOMRange.GType, typeof (WebKit.DOMRange));
			GLib.GType.Register (WebKit.DOMStorageQuota.GType, typeof (WebKit.DOMStorageQuota));
			GLib.GType.Register (WebKit.DOMStyleSheetList.GType, typeof (WebKit.DOMStyleSheetList));
			GLib.GType.Register (WebKit.DOMText.GType, typeof (WebKit.DOMText));
			GLib.GType.Register (WebKit.DOMTextTrack.GType, typeof (WebKit.DOMTextTrack));
			GLib.GType.Register (WebKit.DOMTextTrackCue.GType, typeof (WebKit.DOMTextTrackCue));
			GLib.GType.Register (WebKit.DOMTextTrackCueList.GType, typeof (WebKit.DOMTextTrackCueList));
			GLib.GType.Register (WebKit.DOMTextTrackList.GType, typeof (WebKit.DOMTextTrackList));
			GLib.GType.Register (WebKit.DOMTimeRanges.GType, typeof (WebKit.DOMTimeRanges));
			GLib.GType.Register (WebKit.DOMTouch.GType, typeof (WebKit.DOMTouch));
			GLib.GType.Register (WebKit.DOMTreeWalker.GType, typeof (WebKit.DOMTreeWalker));
			GLib.GType.Register (WebKit.DOMXPathExpression.GType, typeof (WebKit.DOMXPathExpression));
			GLib.GType.Register (WebKit.DOMXPathNSResolver.GType, typeof (WebKit.DOMXPathNSResolver));
			GLib.GType.Register (WebKit.DOMXPathResult.GType, typeof (WebKit.DOMXPathResult));
			// The classes from here on take part in the same lookup. The browser tests compare
			// these wrappers by identity, which also relies on GetObject returning the wrapper
			// already recorded for a pointer.
			GLib.GType.Register (WebKit.NetworkRequest.GType, typeof (WebKit.NetworkRequest));
			GLib.GType.Register (WebKit.SecurityOrigin.GType, typeof (WebKit.SecurityOrigin));
			GLib.GType.Register (WebKit.WebDataSource.GType, typeof (WebKit.WebDataSource));
			GLib.GType.Register (WebKit.WebDatabase.GType, typeof (WebKit.WebDatabase));
			GLib.GType.Register (WebKit.WebFrame.GType, typeof (WebKit.WebFrame));
			GLib.GType.Register (WebKit.WebResource.GType, typeof (WebKit.WebResource));
		}
	}
}
