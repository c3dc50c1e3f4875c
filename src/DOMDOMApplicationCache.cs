/*
 * Wraps a native WebKit DOM application-cache object so managed code can abort, swap or update the
 * cache and read its status. Each native function is looked up by its symbol name in the WebKit
 * library when the type initializes, kept in a static Cdecl delegate, and called with the
 * wrapper's Handle. Calls that report failure through an out error pointer turn a non-zero result
 * into a GLib.GException. The lazily built ABI descriptors reuse the fields of DOMObject
 * unchanged.
 */
namespace WebKit {

	using System;
	using System.Runtime.InteropServices;
	using GLib;
	using GtkSharp;

	public partial class DOMDOMApplicationCache : WebKit.DOMObject {
		/// <summary>
		/// Cached descriptor, created on the first read of class_abi; it copies the DOMObject class
		/// fields because this wrapper adds none of its own.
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
		/// Runs ObjectManager initialization once, before the first instance is created or any
		/// static member is accessed.
		/// </summary>
		static DOMDOMApplicationCache ()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize ();
		}

		public DOMDOMApplicationCache(IntPtr raw) : base(raw) {}

		/// <summary>
		/// For subclasses: starts from a zero handle, then CreateNativeObject builds a native
		/// instance with no construct properties, since both arrays are empty.
		/// </summary>
		protected DOMDOMApplicationCache() : base (IntPtr.Zero)
		{
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate void d_webkit_dom_dom_application_cache_abort(IntPtr raw);

		/// <summary>
		/// Resolved once during type initialization: the WebKit library is loaded, the symbol is
		/// found by name, and its address becomes a callable delegate.
		/// </summary>
		private static d_webkit_dom_dom_application_cache_abort webkit_dom_dom_application_cache_abort = FuncLoader.LoadFunction<d_webkit_dom_dom_application_cache_abort>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_application_cache_abort"));

		public void Abort() {
			webkit_dom_dom_application_cache_abort(Handle);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate ushort d_webkit_dom_dom_application_cache_get_status(IntPtr raw);

		private static d_webkit_dom_dom_application_cache_get_status webkit_dom_dom_application_cache_get_status = FuncLoader.LoadFunction<d_webkit_dom_dom_application_cache_get_status>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_application_cache_get_status"));

		public ushort Status { 
			get {
				// The native status code is passed through unchanged; its meaning is defined on
				// the native side.
				ushort raw_ret = webkit_dom_dom_application_cache_get_status(Handle);
				ushort ret = raw_ret;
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
		private delegate IntPtr d_webkit_dom_dom_application_cache_get_type();

		private static d_webkit_dom_dom_application_cache_get_type webkit_dom_dom_application_cache_get_type = FuncLoader.LoadFunction<d_webkit_dom_dom_application_cache_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_application_cache_get_type"));

		public static new GLib.GType GType {
			get {
				IntPtr raw_ret = webkit_dom_dom_application_cache_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate void d_webkit_dom_dom_application_cache_swap_cache(IntPtr raw, out IntPtr error);

		static d_webkit_dom_dom_application_cache_swap_cache webkit_dom_dom_application_cache_swap_cache = FuncLoader.LoadFunction<d_webkit_dom_dom_application_cache_swap_cache>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_application_cache_swap_cache"));

		public void SwapCache() {
			// A non-zero pointer after the call is a native error record, which GException wraps
			// and throws; when it stays zero the method returns normally.
			IntPtr error = IntPtr.Zero;
			webkit_dom_dom_application_cache_swap_cache(Handle, out error);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate void d_webkit_dom_dom_application_cache_update(IntPtr raw, out IntPtr error);

		static d_webkit_dom_dom_application_cache_update webkit_dom_dom_application_cache_update = FuncLoader.LoadFunction<d_webkit_dom_dom_application_cache_update>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_dom_application_cache_update"));

		public void Update() {
			IntPtr error = IntPtr.Zero;
			webkit_dom_dom_application_cache_update(Handle, out error);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
		}

		// End of the ABI representation.
	}
}
