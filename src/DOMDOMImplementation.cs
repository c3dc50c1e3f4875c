/*
 * Exposes a native WebKit DOM implementation object, which creates style sheets, documents,
 * document types and HTML documents and answers feature queries. Each public method copies its
 * string arguments into natively allocated memory and calls a function resolved by symbol name
 * when the type initializes. It wraps the returned pointer as a managed object with
 * GLib.Object.GetObject and then frees the copies. Methods whose native function takes an out
 * error pointer free their strings first and only then throw a GLib.GException, so the copies are
 * released on both paths.
 */
namespace WebKit {

	using System;
	using System.Runtime.InteropServices;
	using GLib;
	using GtkSharp;

	public partial class DOMDOMImplementation : WebKit.DOMObject {
		/// <summary>
		/// Cached descriptor, built on first read from the DOMObject class fields; this wrapper
		/// adds no fields of its own.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (WebKit.DOMObject.class_abi.Fields);
				return _class_abi;
			}
		}

		/// <summary>
		/// Runs ObjectManager initialization once, before the type is first instantiated or its
		/// statics are used.
		/// </summary>
		static DOMDOMImplementation ()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize ();
		}

		public DOMDOMImplementation(IntPtr raw) : base(raw) {}

		/// <summary>
		/// For subclasses: begins with a zero handle, then CreateNativeObject makes a native
		/// instance with no construct properties.
		/// </summary>
		protected DOMDOMImplementation() : base (IntPtr.Zero)
		{
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		/// <summary>
		/// Cdecl matches the native calling convention. Title and media arrive as pointers to
		/// native strings, and error receives a native error record when the call fails.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_dom_implementation_create_css_style_sheet(IntPtr raw, IntPtr title, IntPtr media, out IntPtr error);

		static d_webkit_dom_dom_implementation_create_css_style_sheet webkit_dom_dom_implementation_create_css_style_sheet = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_create_css_style_sheet>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_create_css_style_sheet"));

		public WebKit.DOMCSSStyleSheet CreateCssStyleSheet(string title, string media) {
			// Both strings are duplicated into native memory here and must be released with
			// Marshaller.Free after the call, whatever its outcome.
			IntPtr native_title = GLib.Marshaller.StringToPtrGStrdup (title);
			IntPtr native_media = GLib.Marshaller.StringToPtrGStrdup (media);
			IntPtr error = IntPtr.Zero;
			// The as cast yields null if the wrapper returned for the pointer is not a
			// DOMCSSStyleSheet.
			WebKit.DOMCSSStyleSheet result = GLib.Object.GetObject(webkit_dom_dom_implementation_create_css_style_sheet(Handle, native_title, native_media, out error)) as WebKit.DOMCSSStyleSheet;
			GLib.Marshaller.Free (native_title);
			GLib.Marshaller.Free (native_media);
			// Checked only after the frees, so throwing leaves no native string copy allocated.
			if (error != IntPtr.Zero) throw new GLib.GException (error);
			return result;
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_dom_implementation_create_document(IntPtr raw, IntPtr namespaceURI, IntPtr qualifiedName, IntPtr doctype, out IntPtr error);

		static d_webkit_dom_dom_implementation_create_document webkit_dom_dom_implementation_create_document = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_create_document>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_create_document"));

		public WebKit.DOMDocument CreateDocument(string namespaceURI, string qualifiedName, WebKit.DOMDocumentType doctype) {
			IntPtr native_namespaceURI = GLib.Marshaller.StringToPtrGStrdup (namespaceURI);
			IntPtr native_qualifiedName = GLib.Marshaller.StringToPtrGStrdup (qualifiedName);
			IntPtr error = IntPtr.Zero;
			// A null doctype is sent as a zero pointer rather than dereferenced, so callers may
			// omit it; the native function decides what that means.
			WebKit.DOMDocument result = GLib.Object.GetObject(webkit_dom_dom_implementation_create_document(Handle, native_namespaceURI, native_qualifiedName, doctype == null ? IntPtr.Zero : doctype.Handle, out error)) as WebKit.DOMDocument;
			GLib.Marshaller.Free (native_namespaceURI);
			GLib.Marshaller.Free (native_qualifiedName);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
			return result;
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_dom_implementation_create_document_type(IntPtr raw, IntPtr qualifiedName, IntPtr publicId, IntPtr systemId, out IntPtr error);

		static d_webkit_dom_dom_implementation_create_document_type webkit_dom_dom_implementation_create_document_type = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_create_document_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_create_document_type"));

		public WebKit.DOMDocumentType CreateDocumentType(string qualifiedName, string publicId, string systemId) {
			IntPtr native_qualifiedName = GLib.Marshaller.StringToPtrGStrdup (qualifiedName);
			IntPtr native_publicId = GLib.Marshaller.StringToPtrGStrdup (publicId);
			IntPtr native_systemId = GLib.Marshaller.StringToPtrGStrdup (systemId);
			IntPtr error = IntPtr.Zero;
			WebKit.DOMDocumentType result = GLib.Object.GetObject(webkit_dom_dom_implementation_create_document_type(Handle, native_qualifiedName, native_publicId, native_systemId, out error)) as WebKit.DOMDocumentType;
			GLib.Marshaller.Free (native_qualifiedName);
			GLib.Marshaller.Free (native_publicId);
			GLib.Marshaller.Free (native_systemId);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
			return result;
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate IntPtr d_webkit_dom_dom_implementation_create_html_document(IntPtr raw, IntPtr title);

		static d_webkit_dom_dom_implementation_create_html_document webkit_dom_dom_implementation_create_html_document = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_create_html_document>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_create_html_document"));

		public WebKit.DOMHTMLDocument CreateHtmlDocument(string title) {
			IntPtr native_title = GLib.Marshaller.StringToPtrGStrdup (title);
			// This native function takes no error pointer, so unlike the other factory methods
			// nothing is thrown; only the title copy is freed.
			WebKit.DOMHTMLDocument result = GLib.Object.GetObject(webkit_dom_dom_implementation_create_html_document(Handle, native_title)) as WebKit.DOMHTMLDocument;
			GLib.Marshaller.Free (native_title);
			return result;
		}

		/// <summary>
		/// Built lazily on first read from DOMObject's instance fields, which this wrapper reuses
		/// without adding any.
		/// </summary>
		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct(WebKit.DOMObject.abi_info.Fields);

				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_dom_implementation_get_type();

		private static d_webkit_dom_dom_implementation_get_type webkit_dom_dom_implementation_get_type = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_get_type"));

		public static new GLib.GType GType {
			get {
				// The GType comes from the native type function on every read; it is not cached
				// here.
				IntPtr raw_ret = webkit_dom_dom_implementation_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate bool d_webkit_dom_dom_implementation_has_feature(IntPtr raw, IntPtr feature, IntPtr version);

		static d_webkit_dom_dom_implementation_has_feature webkit_dom_dom_implementation_has_feature = FuncLoader.LoadFunction<d_webkit_dom_dom_implementation_has_feature>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_implementation_has_feature"));

		public bool HasFeature(string feature, string version) {
			IntPtr native_feature = GLib.Marshaller.StringToPtrGStrdup (feature);
			IntPtr native_version = GLib.Marshaller.StringToPtrGStrdup (version);
			// The answer is read before the copies are freed; the native call no longer needs them
			// once it has returned.
			bool raw_ret = webkit_dom_dom_implementation_has_feature(Handle, native_feature, native_version);
			bool ret = raw_ret;
			GLib.Marshaller.Free (native_feature);
			GLib.Marshaller.Free (native_version);
			return ret;
		}

		// End of the ABI representation.
	}
}
