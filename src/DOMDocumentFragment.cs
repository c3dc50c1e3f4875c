/*
 * Wraps a native WebKit DOM document fragment, a DOMNode subtype, and adds selector queries over
 * its contents. QuerySelector and QuerySelectorAll copy the selector string into native memory and
 * call the native query. They wrap the result as a DOMElement or DOMNodeList, free the copy, and
 * then throw a GLib.GException if the native side reported an error. The ABI descriptors reuse the
 * DOMNode fields unchanged.
 */
namespace WebKit {

	using System;
	using System.Runtime.InteropServices;
	using GLib;
	using GtkSharp;

	public partial class DOMDocumentFragment : WebKit.DOMNode {
		/// <summary>
		/// Built lazily from DOMNode's class fields rather than DOMObject's, matching this type's
		/// base class.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (WebKit.DOMNode.class_abi.Fields);
				return _class_abi;
			}
		}

		static DOMDocumentFragment ()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize ();
		}

		public DOMDocumentFragment(IntPtr raw) : base(raw) {}

		/// <summary>
		/// For subclasses: begins with a zero handle, then CreateNativeObject creates the native
		/// instance with no construct properties.
		/// </summary>
		protected DOMDocumentFragment() : base (IntPtr.Zero)
		{
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_fragment_get_type();

		/// <summary>
		/// Resolved here but used by the GType property further down; both are set up during the
		/// same type initialization.
		/// </summary>
		private static d_webkit_dom_document_fragment_get_type webkit_dom_document_fragment_get_type = FuncLoader.LoadFunction<d_webkit_dom_document_fragment_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_fragment_get_type"));

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct(WebKit.DOMNode.abi_info.Fields);

				return _abi_info;
			}
		}

		public static new GLib.GType GType {
			get {
				IntPtr raw_ret = webkit_dom_document_fragment_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_document_fragment_query_selector(IntPtr raw, IntPtr selectors, out IntPtr error);

		static d_webkit_dom_document_fragment_query_selector webkit_dom_document_fragment_query_selector = FuncLoader.LoadFunction<d_webkit_dom_document_fragment_query_selector>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_fragment_query_selector"));

		public WebKit.DOMElement QuerySelector(string selectors) {
			IntPtr native_selectors = GLib.Marshaller.StringToPtrGStrdup (selectors);
			IntPtr error = IntPtr.Zero;
			// The selector text is interpreted natively; a rejected selector comes back through
			// error, which is thrown only after the native copy is freed.
			WebKit.DOMElement result = GLib.Object.GetObject(webkit_dom_document_fragment_query_selector(Handle, native_selectors, out error)) as WebKit.DOMElement;
			GLib.Marshaller.Free (native_selectors);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
			return result;
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_document_fragment_query_selector_all(IntPtr raw, IntPtr selectors, out IntPtr error);

		static d_webkit_dom_document_fragment_query_selector_all webkit_dom_document_fragment_query_selector_all = FuncLoader.LoadFunction<d_webkit_dom_document_fragment_query_selector_all>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_fragment_query_selector_all"));

		public WebKit.DOMNodeList QuerySelectorAll(string selectors) {
			IntPtr native_selectors = GLib.Marshaller.StringToPtrGStrdup (selectors);
			IntPtr error = IntPtr.Zero;
			// Follows the same flow as QuerySelector, but wraps the result as a DOMNodeList
			// instead of a single element.
			WebKit.DOMNodeList result = GLib.Object.GetObject(webkit_dom_document_fragment_query_selector_all(Handle, native_selectors, out error)) as WebKit.DOMNodeList;
			GLib.Marshaller.Free (native_selectors);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
			return result;
		}

		// End of the ABI representation.
	}
}
