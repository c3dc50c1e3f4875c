namespace WebKit {

	/// <summary>
	/// A target of DOM events: a node, a window, or a native target held by DOMEventTargetAdapter.
	/// </summary>
	public interface IDOMEventTarget {
	}
}
