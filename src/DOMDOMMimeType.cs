/*
 * Wraps a native WebKit DOM MIME type entry and exposes its description, its suffixes and the
 * plugin that handles it as read-only properties. Each getter calls a native function, resolved by
 * symbol name when the type initializes, with the wrapper's Handle. String results are converted
 * and their native buffer freed, and the plugin pointer is turned into a managed DOMDOMPlugin
 * wrapper.
 */
namespace WebKit {

	using System;
	using System.Runtime.InteropServices;
	using GLib;
	using GtkSharp;

	public partial class DOMDOMMimeType : WebKit.DOMObject {
		/// <summary>
		/// Cached descriptor, created on first read by copying the DOMObject class fields, since
		/// this wrapper declares none of its own.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (WebKit.DOMObject.class_abi.Fields);
				return _class_abi;
			}
		}

		static DOMDOMMimeType ()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize ();
		}

		public DOMDOMMimeType(IntPtr raw) : base(raw) {}

		/// <summary>
		/// For subclasses: starts from a zero handle and lets CreateNativeObject build a native
		/// instance with no construct properties.
		/// </summary>
		protected DOMDOMMimeType() : base (IntPtr.Zero)
		{
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_dom_mime_type_get_description(IntPtr raw);

		private static d_webkit_dom_dom_mime_type_get_description webkit_dom_dom_mime_type_get_description = FuncLoader.LoadFunction<d_webkit_dom_dom_mime_type_get_description>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_mime_type_get_description"));

		public string Description { 
			get {
				// PtrToStringGFree takes ownership of the returned native string, converting it to
				// a managed string and freeing the native copy, so each read makes a fresh native
				// call.
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_dom_mime_type_get_description(Handle));
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_dom_mime_type_get_enabled_plugin(IntPtr raw);

		private static d_webkit_dom_dom_mime_type_get_enabled_plugin webkit_dom_dom_mime_type_get_enabled_plugin = FuncLoader.LoadFunction<d_webkit_dom_dom_mime_type_get_enabled_plugin>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_mime_type_get_enabled_plugin"));

		public WebKit.DOMDOMPlugin EnabledPlugin { 
			get {
				// If the wrapper found for the returned pointer is not a DOMDOMPlugin, the as cast
				// yields null.
				WebKit.DOMDOMPlugin ret = GLib.Object.GetObject(webkit_dom_dom_mime_type_get_enabled_plugin(Handle)) as WebKit.DOMDOMPlugin;
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_dom_mime_type_get_suffixes(IntPtr raw);

		private static d_webkit_dom_dom_mime_type_get_suffixes webkit_dom_dom_mime_type_get_suffixes = FuncLoader.LoadFunction<d_webkit_dom_dom_mime_type_get_suffixes>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_mime_type_get_suffixes"));

		public string Suffixes { 
			get {
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_dom_mime_type_get_suffixes(Handle));
				return ret;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct(WebKit.DOMObject.abi_info.Fields);

				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_dom_mime_type_get_type();

		private static d_webkit_dom_dom_mime_type_get_type webkit_dom_dom_mime_type_get_type = FuncLoader.LoadFunction<d_webkit_dom_dom_mime_type_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_mime_type_get_type"));

		public static new GLib.GType GType {
			get {
				IntPtr raw_ret = webkit_dom_dom_mime_type_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		// End of the ABI representation.
	}
}
