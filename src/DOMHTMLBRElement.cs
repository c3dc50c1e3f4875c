/*
 * Wraps a native WebKit DOM br element so that managed code can read and write its Clear string.
 * When the type loads, each static delegate is bound to a named export of the library that
 * GLibrary.Load(Library.Webkit) loads. Clear and GType then call those delegates directly, passing
 * the instance Handle.
 */
namespace WebKit {
	using System;
	using System.Runtime.InteropServices;
	using GLib;

	public class DOMHTMLBRElement : WebKit.DOMHTMLElement, IDisposable {
		static GLib.AbiStruct _class_abi = null;
		/// <summary>
		/// Static field initializers run in text order before the static constructor body, so all
		/// three delegates are bound before ObjectManager.Initialize runs.
		/// </summary>
		static d_webkit_dom_htmlbr_element_get_clear webkit_dom_htmlbr_element_get_clear = FuncLoader.LoadFunction<d_webkit_dom_htmlbr_element_get_clear>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_htmlbr_element_get_clear"));
		static d_webkit_dom_htmlbr_element_set_clear webkit_dom_htmlbr_element_set_clear = FuncLoader.LoadFunction<d_webkit_dom_htmlbr_element_set_clear>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_htmlbr_element_set_clear"));
		static d_webkit_dom_htmlbr_element_get_type webkit_dom_htmlbr_element_get_type = FuncLoader.LoadFunction<d_webkit_dom_htmlbr_element_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_htmlbr_element_get_type"));
		static GLib.AbiStruct _abi_info = null;

		public DOMHTMLBRElement(IntPtr raw) : base(raw) {}

		protected DOMHTMLBRElement () : base (IntPtr.Zero)
		{
			// Creates a new native instance with no construct properties, because both arrays are
			// empty. Only subclasses can reach this, since the constructor is protected.
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		public static new GLib.AbiStruct class_abi {
			get {
				// Built on first access by copying the parent's field list and reused on later
				// calls, because this type declares no fields of its own.
				if (DOMHTMLBRElement._class_abi == null)
					DOMHTMLBRElement._class_abi = new GLib.AbiStruct(WebKit.DOMHTMLElement.class_abi.Fields);
				return DOMHTMLBRElement._class_abi;
			}
		}

		public string Clear { 
			get {
				// PtrToStringGFree takes ownership of the returned native string: it converts the
				// string and then frees it with GLib's allocator.
				IntPtr raw_ret = webkit_dom_htmlbr_element_get_clear(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				// The value is copied into GLib-allocated memory, which lives only until the Free
				// call after the native setter returns.
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_htmlbr_element_set_clear(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public static new GLib.GType GType { 
			get {
				IntPtr raw_ret = webkit_dom_htmlbr_element_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		static DOMHTMLBRElement()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize();
		}

		public static new GLib.AbiStruct abi_info {
			get {
				if (DOMHTMLBRElement._abi_info == null)
					DOMHTMLBRElement._abi_info = new GLib.AbiStruct(WebKit.DOMHTMLElement.abi_info.Fields);
				return DOMHTMLBRElement._abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_htmlbr_element_get_clear(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_htmlbr_element_get_type();

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_htmlbr_element_set_clear(IntPtr raw, IntPtr value);
	}
}
