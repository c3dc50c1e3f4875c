using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Opens each native library once and hands back its handle.
/// </summary>
public static class GLibrary {

	static readonly Dictionary<WebKit.Library, IntPtr> handles = new Dictionary<WebKit.Library, IntPtr> ();

	/// <summary>
	/// The library is looked for in the application's folder first, then in the system's.
	/// </summary>
	public static IntPtr Load (WebKit.Library library)
	{
		lock (handles) {
			if (!handles.TryGetValue (library, out IntPtr handle)) {
				string name = "libwebkitgtk-3.0.so.0";
				string local = Path.Combine (AppContext.BaseDirectory, name);
				handle = NativeLibrary.Load (File.Exists (local) ? local : name);
				handles[library] = handle;
			}
			return handle;
		}
	}
}

namespace WebKit {

	public enum Library {
		Webkit,
	}
}
