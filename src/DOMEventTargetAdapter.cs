namespace WebKit {

	using System;

	/// <summary>
	/// Holds a native event target that has no GLib.Object wrapper.
	/// </summary>
	public class DOMEventTargetAdapter : WebKit.IDOMEventTarget {

		public DOMEventTargetAdapter(IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}
}
