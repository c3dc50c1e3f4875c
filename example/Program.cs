using System;
using System.Runtime.InteropServices;
using WebKit;

/// <summary>
/// Does the host's part for one document through the stand-in engine's host calls, then creates
/// nodes, reads the document's properties and sets element attributes.
/// </summary>
static class Program {
	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	delegate IntPtr d_new (IntPtr type);

	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	delegate void d_set (IntPtr obj, [MarshalAs (UnmanagedType.LPUTF8Str)] string name, [MarshalAs (UnmanagedType.LPUTF8Str)] string value);

	static T Load<T> (string name) where T : class
	{
		return FuncLoader.LoadFunction<T> (FuncLoader.GetProcAddress (GLibrary.Load (Library.Webkit), name));
	}

	static void Main ()
	{
		// The host's part: a document with a cookie, reached as a native pointer.
		IntPtr native = Load<d_new> ("webkit_stand_in_new") (DOMDocument.GType.Val);
		Load<d_set> ("webkit_stand_in_set") (native, "cookie", "theme=dark");
		DOMDocument doc = (DOMDocument) GLib.Object.GetObject (native);

		doc.Title = "Quarterly report";
		doc.DocumentUri = "https://example.org/reports/q3";
		Console.WriteLine ($"Title: {doc.Title}");
		Console.WriteLine ($"Url: {doc.Url}, domain: {doc.Domain}, cookie: {doc.GetCookie ()}");

		DOMHTMLTableCellElement cell = (DOMHTMLTableCellElement) doc.CreateElement ("td");
		cell.Abbr = "Total";
		cell.ColSpan = 3;
		cell.NoWrap = true;
		Console.WriteLine ($"CreateElement(\"td\"): {cell.GetType ().Name}, Abbr {cell.Abbr}, ColSpan {cell.ColSpan}, NoWrap {cell.NoWrap}");
		DOMHTMLParagraphElement p = (DOMHTMLParagraphElement) doc.CreateElement ("p");
		p.Align = "center";
		DOMHTMLParagraphElement copy = (DOMHTMLParagraphElement) doc.ImportNode (p, true);
		Console.WriteLine ($"ImportNode(p): {copy.GetType ().Name}, Align {copy.Align}");

		try {
			doc.CreateElement ("1st");
		} catch (GLib.GException e) {
			Console.WriteLine ($"CreateElement(\"1st\") failed: {e.Message}");
		}
	}
}
