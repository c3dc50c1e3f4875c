/*
 * Exposes the Color, Face and Size values of a native WebKit DOM basefont element to managed code.
 * Each native entry point is looked up by name once, when the type is first used, and kept in a
 * static delegate. Every property then forwards the instance Handle to the matching delegate.
 * String properties move text across the boundary with GLib allocation on both sides, while Size
 * travels as a pointer-sized integer.
 */
namespace WebKit {
	using System;
	using System.Runtime.InteropServices;
	using GLib;

	public class DOMHTMLBaseFontElement : WebKit.DOMHTMLElement, IDisposable {
		static GLib.AbiStruct _class_abi = null;
		static d_webkit_dom_html_base_font_element_get_color webkit_dom_html_base_font_element_get_color = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_get_color>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_get_color"));
		static d_webkit_dom_html_base_font_element_set_color webkit_dom_html_base_font_element_set_color = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_set_color>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_set_color"));
		static d_webkit_dom_html_base_font_element_get_face webkit_dom_html_base_font_element_get_face = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_get_face>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_get_face"));
		static d_webkit_dom_html_base_font_element_set_face webkit_dom_html_base_font_element_set_face = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_set_face>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_set_face"));
		static d_webkit_dom_html_base_font_element_get_size webkit_dom_html_base_font_element_get_size = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_get_size>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_get_size"));
		static d_webkit_dom_html_base_font_element_set_size webkit_dom_html_base_font_element_set_size = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_set_size>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_set_size"));
		static d_webkit_dom_html_base_font_element_get_type webkit_dom_html_base_font_element_get_type = FuncLoader.LoadFunction<d_webkit_dom_html_base_font_element_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Webkit), "webkit_dom_html_base_font_element_get_type"));
		static GLib.AbiStruct _abi_info = null;

		public DOMHTMLBaseFontElement(IntPtr raw) : base(raw) {}

		protected DOMHTMLBaseFontElement () : base (IntPtr.Zero)
		{
			// The empty name and value arrays request a native object with no construct properties
			// set. Derived types reach this constructor through their own constructors.
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		public static new GLib.AbiStruct class_abi {
			get {
				if (DOMHTMLBaseFontElement._class_abi == null)
					DOMHTMLBaseFontElement._class_abi = new GLib.AbiStruct(WebKit.DOMHTMLElement.class_abi.Fields);
				return DOMHTMLBaseFontElement._class_abi;
			}
		}

		public string Color { 
			get {
				IntPtr raw_ret = webkit_dom_html_base_font_element_get_color(Handle);
				// The native string is converted and then released by the marshaller, so callers
				// get an independent managed copy and never hold native memory.
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				// The GLib copy exists only for the duration of the native call, because Free runs
				// right after it.
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_base_font_element_set_color(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public string Face { 
			get {
				IntPtr raw_ret = webkit_dom_html_base_font_element_get_face(Handle);
				string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
				return ret;
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				webkit_dom_html_base_font_element_set_face(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public long Size { 
			get {
				IntPtr raw_ret = webkit_dom_html_base_font_element_get_size(Handle);
				// The native result arrives as a pointer-sized value and is widened to long. For
				// example, a returned 3 becomes 3L whether the process is 32-bit or 64-bit.
				long ret = (long) raw_ret;
				return ret;
			}
			set {
				// new IntPtr(long) throws OverflowException in a 32-bit process when value lies
				// outside the int range, so there only values fitting a pointer reach the native
				// setter.
				webkit_dom_html_base_font_element_set_size(Handle, new IntPtr (value));
			}
		}

		public static new GLib.GType GType { 
			get {
				IntPtr raw_ret = webkit_dom_html_base_font_element_get_type();
				// get_type takes no instance argument, and its pointer-sized result is wrapped as
				// the GType that identifies this native class.
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		static DOMHTMLBaseFontElement()
		{
			// Runs before the first instance is created or any static member is used, and after
			// the delegate fields above are initialized.
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize();
		}

		public static new GLib.AbiStruct abi_info {
			get {
				if (DOMHTMLBaseFontElement._abi_info == null)
					DOMHTMLBaseFontElement._abi_info = new GLib.AbiStruct(WebKit.DOMHTMLElement.abi_info.Fields);
				return DOMHTMLBaseFontElement._abi_info;
			}
		}

		/// <summary>
		/// Cdecl matches the native C calling convention. Strings travel as raw IntPtr so that the
		/// properties themselves control allocation and freeing.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_base_font_element_get_color(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_base_font_element_get_face(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_base_font_element_get_size(IntPtr raw);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_webkit_dom_html_base_font_element_get_type();

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_base_font_element_set_color(IntPtr raw, IntPtr value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_base_font_element_set_face(IntPtr raw, IntPtr value);

		/// <summary>
		/// Size is passed as a pointer-sized integer rather than a pointer to data, which matches
		/// how the getter reads it back.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_webkit_dom_html_base_font_element_set_size(IntPtr raw, IntPtr value);
	}
}
