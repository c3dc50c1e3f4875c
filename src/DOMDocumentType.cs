/*
 * Wraps a native WebKit DOM document type node and exposes its name, public and system
 * identifiers, internal subset, entities and notations, plus a Remove operation. String properties
 * call the native getter with the wrapper's Handle, convert the returned native string and free
 * it. The entity and notation getters wrap the returned pointer as a DOMNamedNodeMap. Remove
 * reports failure through an out error pointer that becomes a GLib.GException. Instances of this
 * type are what DOMDOMImplementation.CreateDocumentType returns and what CreateDocument accepts as
 * its doctype.
 */
namespace WebKit {

	using System;
	using System.Runtime.InteropServices;
	using GLib;
	using GtkSharp;

	public partial class DOMDocumentType : WebKit.DOMNode {
		/// <summary>
		/// Cached descriptor built on first read from DOMNode's class fields, the base class of
		/// this wrapper.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (WebKit.DOMNode.class_abi.Fields);
				return _class_abi;
			}
		}

		/// <summary>
		/// Runs ObjectManager initialization once, before the type is first instantiated or its
		/// statics are used.
		/// </summary>
		static DOMDocumentType ()
		{
			GtkSharp.WebkitGtkSharp.ObjectManager.Initialize ();
		}

		public DOMDocumentType(IntPtr raw) : base(raw) {}

		/// <summary>
		/// For subclasses: starts from a zero handle and lets CreateNativeObject build a native
		/// instance with no construct properties.
		/// </summary>
		protected DOMDocumentType() : base (IntPtr.Zero)
		{
			CreateNativeObject (new string[0], new GLib.Value[0]);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_entities(IntPtr raw);

		private static d_webkit_dom_document_type_get_entities webkit_dom_document_type_get_entities = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_entities>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_entities"));

		public WebKit.DOMNamedNodeMap Entities { 
			get {
				// The returned pointer is wrapped through GLib.Object.GetObject; if that wrapper
				// is not a DOMNamedNodeMap, the as cast gives null.
				WebKit.DOMNamedNodeMap ret = GLib.Object.GetObject(webkit_dom_document_type_get_entities(Handle)) as WebKit.DOMNamedNodeMap;
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_internal_subset(IntPtr raw);

		private static d_webkit_dom_document_type_get_internal_subset webkit_dom_document_type_get_internal_subset = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_internal_subset>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_internal_subset"));

		public string InternalSubset { 
			get {
				// The native getter hands back a string the caller owns; PtrToStringGFree copies
				// it into a managed string and frees it, so nothing is cached between reads.
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_document_type_get_internal_subset(Handle));
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_name(IntPtr raw);

		private static d_webkit_dom_document_type_get_name webkit_dom_document_type_get_name = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_name>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_name"));

		public string Name { 
			get {
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_document_type_get_name(Handle));
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_notations(IntPtr raw);

		private static d_webkit_dom_document_type_get_notations webkit_dom_document_type_get_notations = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_notations>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_notations"));

		public WebKit.DOMNamedNodeMap Notations { 
			get {
				// Uses the same wrapping as Entities, applied to the notations map.
				WebKit.DOMNamedNodeMap ret = GLib.Object.GetObject(webkit_dom_document_type_get_notations(Handle)) as WebKit.DOMNamedNodeMap;
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_public_id(IntPtr raw);

		private static d_webkit_dom_document_type_get_public_id webkit_dom_document_type_get_public_id = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_public_id>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_public_id"));

		public string PublicId { 
			get {
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_document_type_get_public_id(Handle));
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_system_id(IntPtr raw);

		private static d_webkit_dom_document_type_get_system_id webkit_dom_document_type_get_system_id = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_system_id>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_system_id"));

		public string SystemId { 
			get {
				// The string is freed after conversion, as in the other string getters, and each
				// read calls the native side again.
				string ret = GLib.Marshaller.PtrToStringGFree(webkit_dom_document_type_get_system_id(Handle));
				return ret;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct(WebKit.DOMNode.abi_info.Fields);

				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		private delegate IntPtr d_webkit_dom_document_type_get_type();

		private static d_webkit_dom_document_type_get_type webkit_dom_document_type_get_type = FuncLoader.LoadFunction<d_webkit_dom_document_type_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_get_type"));

		public static new GLib.GType GType {
			get {
				// Asks the native type function for the registered GType on each read.
				IntPtr raw_ret = webkit_dom_document_type_get_type();
				GLib.GType ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		unsafe delegate void d_webkit_dom_document_type_remove(IntPtr raw, out IntPtr error);

		static d_webkit_dom_document_type_remove webkit_dom_document_type_remove = FuncLoader.LoadFunction<d_webkit_dom_document_type_remove>(FuncLoader.GetProcAddress(GLibrary.Load(WebKit.Library.Webkit), "webkit_dom_document_type_remove"));

		public void Remove() {
			// A non-zero error after the call means the removal failed: the native error record is
			// wrapped and thrown, otherwise the method returns normally.
			IntPtr error = IntPtr.Zero;
			webkit_dom_document_type_remove(Handle, out error);
			if (error != IntPtr.Zero) throw new GLib.GException (error);
		}

		// End of the ABI representation.
	}
}
