// Replacement for the GLib layer (stubs/GLib), not the real binding: a GType id and the registry
// that ties each native type to its wrapper class.
namespace GLib {

	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public struct GType {
		static readonly Dictionary<IntPtr, Type> managed_types = new Dictionary<IntPtr, Type> ();
		static readonly Dictionary<Type, GType> native_types = new Dictionary<Type, GType> ();
		readonly IntPtr val;

		static GType ()
		{
			Register (new GType (g_object_get_type ()), typeof (GLib.Object));
		}

		public GType (IntPtr val)
		{
			this.val = val;
		}

		public IntPtr Val {
			get {
				return val;
			}
		}

		public static void Register (GType native, Type managed)
		{
			lock (managed_types) {
				managed_types[native.Val] = managed;
				native_types[managed] = native;
			}
		}

		internal static bool TryLookup (IntPtr native, out Type managed)
		{
			lock (managed_types)
				return managed_types.TryGetValue (native, out managed);
		}

		internal static bool TryLookup (Type managed, out GType native)
		{
			lock (managed_types)
				return native_types.TryGetValue (managed, out native);
		}

		[DllImport ("libgobject-2.0.so.0")]
		static extern IntPtr g_object_get_type ();
	}

	/// <summary>
	/// A construction property value; the wrappers pass none.
	/// </summary>
	public struct Value {
	}
}
