// Replacement for the GLib layer (stubs/GLib), not the real binding: strings, errors and lists
// crossing to and from GLib's memory, through Debian's libglib-2.0.so.0.
namespace GLib {

	using System;
	using System.Runtime.InteropServices;

	public static class Marshaller {
		/// <summary>
		/// A UTF-8 copy in GLib's memory, for the caller to Free; zero for null.
		/// </summary>
		public static IntPtr StringToPtrGStrdup (string str)
		{
			if (str == null)
				return IntPtr.Zero;
			IntPtr utf8 = Marshal.StringToCoTaskMemUTF8 (str);
			IntPtr copy = g_strdup (utf8);
			Marshal.FreeCoTaskMem (utf8);
			return copy;
		}

		public static void Free (IntPtr ptr)
		{
			g_free (ptr);
		}

		/// <summary>
		/// Copies the string, then frees the native one.
		/// </summary>
		public static string PtrToStringGFree (IntPtr ptr)
		{
			string ret = Utf8PtrToString (ptr);
			g_free (ptr);
			return ret;
		}

		public static string Utf8PtrToString (IntPtr ptr)
		{
			return ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8 (ptr);
		}

		[DllImport ("libglib-2.0.so.0")]
		internal static extern IntPtr g_strdup (IntPtr str);

		[DllImport ("libglib-2.0.so.0")]
		internal static extern void g_free (IntPtr ptr);
	}

	/// <summary>
	/// A GError turned into an exception: Message is the error's message, HResult its code and
	/// Source its domain. The GError is freed.
	/// </summary>
	public class GException : Exception {
		readonly string message;

		public GException (IntPtr error)
		{
			// GError: the domain quark, the code, then the message.
			Source = Marshaller.Utf8PtrToString (g_quark_to_string (Marshal.ReadInt32 (error)));
			HResult = Marshal.ReadInt32 (error, 4);
			message = Marshaller.Utf8PtrToString (Marshal.ReadIntPtr (error, 8));
			g_error_free (error);
		}

		public override string Message {
			get {
				return message;
			}
		}

		[DllImport ("libglib-2.0.so.0")]
		static extern IntPtr g_quark_to_string (int quark);

		[DllImport ("libglib-2.0.so.0")]
		static extern void g_error_free (IntPtr error);
	}

	/// <summary>
	/// A native GList's items, read when it is made, each the wrapper of its object.
	/// </summary>
	public class List : System.Collections.IEnumerable {
		readonly System.Collections.Generic.List<Object> items = new System.Collections.Generic.List<Object> ();

		public List (IntPtr list)
		{
			// GList: data, next, prev.
			for (IntPtr link = list; link != IntPtr.Zero; link = Marshal.ReadIntPtr (link, IntPtr.Size))
				items.Add (Object.GetObject (Marshal.ReadIntPtr (link)));
		}

		public int Count {
			get {
				return items.Count;
			}
		}

		public System.Collections.IEnumerator GetEnumerator ()
		{
			return items.GetEnumerator ();
		}
	}

	public static class GString {
		/// <summary>
		/// The text of a GString: its str pointer, then its length.
		/// </summary>
		public static string PtrToString (IntPtr gstring)
		{
			if (gstring == IntPtr.Zero)
				return null;
			return Marshal.PtrToStringUTF8 (Marshal.ReadIntPtr (gstring), (int) Marshal.ReadIntPtr (gstring, IntPtr.Size));
		}
	}
}
