// Replacement for the GLib layer (stubs/GLib), not the real binding: GLib.Object, the base of every
// wrapper, written from its callers and working through Debian's libgobject-2.0.so.0.
namespace GLib {

	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Runtime.InteropServices;

	public class Object : IDisposable {
		static readonly Dictionary<IntPtr, WeakReference<Object>> wrappers = new Dictionary<IntPtr, WeakReference<Object>> ();
		IntPtr raw;

		/// <summary>
		/// Takes a reference on raw and wraps it; a zero raw leaves the wrapper empty until
		/// CreateNativeObject or the Raw setter fills it.
		/// </summary>
		protected Object (IntPtr raw)
		{
			if (raw == IntPtr.Zero)
				return;
			g_object_ref (raw);
			Raw = raw;
		}

		/// <summary>
		/// Setting it records this wrapper for the pointer, so GetObject hands it back.
		/// </summary>
		protected IntPtr Raw {
			get {
				return raw;
			}
			set {
				raw = value;
				if (value != IntPtr.Zero)
					lock (wrappers)
						wrappers[value] = new WeakReference<Object> (this);
			}
		}

		public IntPtr Handle {
			get {
				return raw;
			}
		}

		/// <summary>
		/// Makes a native object of the GType registered for the nearest wrapper class above this
		/// object's type. Callers pass no construction properties.
		/// </summary>
		protected void CreateNativeObject (string[] names, Value[] values)
		{
			Type type = GetType ();
			GType gtype;
			while (!GType.TryLookup (type, out gtype))
				type = type.BaseType;
			Raw = g_object_new_with_properties (gtype.Val, 0, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// The wrapper recorded for raw, else a new one of the class registered for its GType or
		/// the nearest registered parent type. Null for a zero pointer.
		/// </summary>
		public static Object GetObject (IntPtr raw)
		{
			if (raw == IntPtr.Zero)
				return null;
			lock (wrappers)
				if (wrappers.TryGetValue (raw, out WeakReference<Object> known) && known.TryGetTarget (out Object wrapper))
					return wrapper;
			// GTypeInstance starts with its class pointer, and GTypeClass with the GType.
			IntPtr gtype = Marshal.ReadIntPtr (Marshal.ReadIntPtr (raw));
			Type type;
			while (!GType.TryLookup (gtype, out type))
				gtype = g_type_parent (gtype);
			return (Object) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { raw }, null);
		}

		public void Dispose ()
		{
			if (raw == IntPtr.Zero)
				return;
			lock (wrappers)
				wrappers.Remove (raw);
			g_object_unref (raw);
			raw = IntPtr.Zero;
		}

		static AbiStruct _class_abi = null;
		/// <summary>
		/// GObjectClass: the GTypeClass, the construct property list, eight virtual methods, then
		/// flags, counts and padding, all pointer-sized.
		/// </summary>
		public static AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new AbiStruct (AbiField.Chain (IntPtr.Size, "g_type_class", "construct_properties", "constructor", "set_property", "get_property", "dispose", "finalize", "dispatch_properties_changed", "notify", "constructed", "flags", "n_construct_properties", "pspecs", "n_pspecs", "pdummy0", "pdummy1", "pdummy2"));
				return _class_abi;
			}
		}

		static AbiStruct _abi_info = null;
		/// <summary>
		/// GObject: the GTypeInstance, the 32-bit reference count, then the data list.
		/// </summary>
		public static AbiStruct abi_info {
			get {
				if (_abi_info == null) {
					List<AbiField> fields = AbiField.Chain (IntPtr.Size, "g_type_instance");
					fields.Add (new AbiField ("ref_count", fields, 4, "g_type_instance", "qdata", 4, 0));
					fields.Add (new AbiField ("qdata", -1, (uint) IntPtr.Size, "ref_count", null, (uint) IntPtr.Size, 0));
					_abi_info = new AbiStruct (fields);
				}
				return _abi_info;
			}
		}

		[DllImport ("libgobject-2.0.so.0")]
		static extern IntPtr g_object_ref (IntPtr obj);

		[DllImport ("libgobject-2.0.so.0")]
		static extern void g_object_unref (IntPtr obj);

		[DllImport ("libgobject-2.0.so.0")]
		static extern IntPtr g_object_new_with_properties (IntPtr type, uint n, IntPtr names, IntPtr values);

		[DllImport ("libgobject-2.0.so.0")]
		static extern IntPtr g_type_parent (IntPtr type);
	}
}
