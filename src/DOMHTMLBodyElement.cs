/*
 * Lets managed code read and write the ALink, Background, BgColor, Link, Text and VLink string
 * attributes of a native WebKit DOM body element. Every property follows the same round trip: the
 * getter passes the instance Handle to a native getter and takes ownership of the returned string.
 * The setter duplicates the managed string into GLib memory, hands it over, and frees it
 * afterwards. Native functions are bound once per type through static delegate fields, and the ABI
 * descriptors are lazily copied from DOMHTMLElement.
 */
namespace WebKit {
	using System;
	using System.Runtime.InteropServices;
	using GLib;

	public class DOMHTMLBodyElement : WebKit.DOMHTMLElement, IDisposable {
		static GLib.AbiStruct _class_abi = null;
		/// <summary>
		/// The thirteen delegate fields below are each resolved by their exact export name. A
		/// getter and a setter exist for every attribute, plus one type lookup.
		/// </summary>
		static d_webkit_dom_html_body_element_get_a_link webkit_dom_html_body_element_get_a_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_a_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_a_link"));
		static d_webkit_dom_html_body_element_set_a_link webkit_dom_html_body_element_set_a_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_a_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_a_link"));
		static d_webkit_dom_html_body_element_get_background webkit_dom_html_body_element_get_background = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_background>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_background"));
		static d_webkit_dom_html_body_element_set_background webkit_dom_html_body_element_set_background = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_background>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_background"));
		static d_webkit_dom_html_body_element_get_bg_color webkit_dom_html_body_element_get_bg_color = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_bg_color>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_bg_color"));
		static d_webkit_dom_html_body_element_set_bg_color webkit_dom_html_body_element_set_bg_color = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_bg_color>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_bg_color"));
		static d_webkit_dom_html_body_element_get_link webkit_dom_html_body_element_get_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_link"));
		static d_webkit_dom_html_body_element_set_link webkit_dom_html_body_element_set_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_link"));
		static d_webkit_dom_html_body_element_get_text webkit_dom_html_body_element_get_text = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_text"));
		static d_webkit_dom_html_body_element_set_text webkit_dom_html_body_element_set_text = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_text"));
		static d_webkit_dom_html_body_element_get_type webkit_dom_html_body_element_get_type = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_type"));
		static d_webkit_dom_html_body_element_get_v_link webkit_dom_html_body_element_get_v_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_get_v_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_get_v_link"));
		static d_webkit_dom_html_body_element_set_v_link webkit_dom_html_body_element_set_v_link = FuncLoader.LoadFunction<d_webkit_dom_html_body_element_set_v_link>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_body_element_set_v_link"));
		static GLib.AbiStruct _abi_info = null;

		/// <summary>
		/// Wraps an existing native element pointer rather than creating a new one. The base class
		/// takes the raw handle as is.
		/// </summary>
		public DOMHTMLBodyElement(IntPtr raw) : base(raw) {}

		protected DOMHTMLBodyElement () : base (IntPtr.Zero)
		{
			// Passing IntPtr.Zero to the base and then calling CreateNativeObject makes the native
			// object come into existence here, with no construct properties.
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		public static new GLib.AbiStruct class_abi {
			get {
				// The check-then-assign is not locked, so two threads reaching it at once may each
				// build a copy, and the last assignment wins.
				if (DOMHTMLBodyElement._class_abi == null)
					DOMHTMLBodyElement._class_abi = new GLib.AbiStruct(WebKit.DOMHTMLElement.class_abi.Fields);
				return DOMHTMLBodyElement._class_abi;
			}
		}

		public string ALink { 
			get {
				// Nothing is cached: each read crosses into native code and yields a fresh managed
				// string reflecting the attribute's current value.
				IntPtr raw_ret = webkit_dom_html_body_element_get_a_link(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				// Ownership stays on the managed side. The duplicated buffer is released
				// immediately after the native call, whatever the native side does with the text.
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_body_element_set_a_link(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public string Background { 
			get {
				IntPtr raw_ret = webkit_dom_html_body_element_get_background(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_body_element_set_background(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public string BgColor { 
			get {
				// Same ownership rule as the other getters: the returned buffer belongs to the
				// caller and is freed by PtrToStringGFree after conversion.
				IntPtr raw_ret = webkit_dom_html_body_element_get_bg_color(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				// Passes the element Handle and the duplicated text. The value is not checked or
				// parsed on the managed side, so any string reaches the native setter unchanged.
				webkit_dom_html_body_element_set_bg_color(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public string Link { 
			get {
				IntPtr raw_ret = webkit_dom_html_body_element_get_link(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_body_element_set_link(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public string Text { 
			get {
				// Reads the Text attribute through its own native getter and is independent of the
				// other colour-related properties.
				IntPtr raw_ret = webkit_dom_html_body_element_get_text(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				// Each setter performs three steps, and their order matters. Freeing before the
				// call would hand the native setter released memory, and skipping Free would leak
				// the duplicate.
				webkit_dom_html_body_element_set_text(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public static new GLib.GType GType { 
			get {
				// The delegate takes no arguments, and new GLib.GType wraps the returned
				// pointer-sized id without further checks.
				IntPtr raw_ret = webkit_dom_html_body_element_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		public string VLink { 
			get {
				// VLink uses the same convert-and-free pattern as ALink and Link, through its own
				// pair of exports.
				IntPtr raw_ret = webkit_dom_html_body_element_get_v_link(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_body_element_set_v_link(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		static DOMHTMLBodyElement()
		{
			// Object manager setup runs once per type, after every static delegate field has been
			// assigned by its initializer.
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize();
		}

		public static new GLib.AbiStruct abi_info {
			get {
				if (DOMHTMLBodyElement._abi_info == null)
					DOMHTMLBodyElement._abi_info = new GLib.AbiStruct(WebKit.DOMHTMLElement.abi_info.Fields);
				return DOMHTMLBodyElement._abi_info;
			}
		}

		/// <summary>
		/// Getter delegates return IntPtr so that the properties can free the native string
		/// themselves, instead of letting the runtime marshal it.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_a_link(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_background(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_bg_color(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_link(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_text(IntPtr raw);

		/// <summary>
		/// The only delegate without an instance parameter, because it describes the class rather
		/// than one element.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_type();

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_body_element_get_v_link(IntPtr raw);

		/// <summary>
		/// Setter delegates return nothing. Their second argument is the GLib-allocated copy made
		/// by StringToPtrGStrdup.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_a_link(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_background(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_bg_color(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_link(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_text(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_body_element_set_v_link(IntPtr raw, IntPtr value);
	}
}
