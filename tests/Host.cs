namespace WebKit.Tests {

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The host's part, done through the stand-in engine's host calls only.
	/// </summary>
	static class Host {
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_new (IntPtr type);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_set (IntPtr obj, [MarshalAs (UnmanagedType.LPUTF8Str)] string name, [MarshalAs (UnmanagedType.LPUTF8Str)] string value);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_append (IntPtr parent, IntPtr child);

		static T Load<T> (string name) where T : class
		{
			return FuncLoader.LoadFunction<T> (FuncLoader.GetProcAddress (GLibrary.Load (Library.Webkit), name));
		}

		static readonly d_new new_object = Load<d_new> ("webkit_stand_in_new");
		static readonly d_set set = Load<d_set> ("webkit_stand_in_set");
		static readonly d_append append = Load<d_append> ("webkit_stand_in_append");

		/// <summary>
		/// A new native object of the type, wrapped by the library, with the values given as
		/// name and value pairs.
		/// </summary>
		public static T New<T> (GLib.GType type, params string[] values) where T : GLib.Object
		{
			T obj = (T) GLib.Object.GetObject (new_object (type.Val));
			for (int i = 0; i < values.Length; i += 2)
				Set (obj, values[i], values[i + 1]);
			return obj;
		}

		public static void Set (GLib.Object obj, string name, string value)
		{
			set (obj.Handle, name, value);
		}

		public static void Append (GLib.Object parent, params GLib.Object[] children)
		{
			foreach (GLib.Object child in children)
				append (parent.Handle, child.Handle);
		}

		public static void Throws (string error, Action action)
		{
			Xunit.Assert.Equal (error, Xunit.Assert.Throws<GLib.GException> (action).Message);
		}
	}
}
