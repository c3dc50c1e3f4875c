/*
 * Checks how managed wrappers map to native objects: an object made natively gets the wrapper
 * class of its GType, and a subclass built with new gets its own native instance that lookup by
 * handle maps back to it.
 */
namespace WebKit.Tests {

	using System;
	using Xunit;

	public class WrapperTests {
		class Cell : DOMHTMLTableCellElement {
		}

		class Source : WebDataSource {
		}

		[Fact]
		public void MessagePortIsWrappedByItsClass ()
		{
			GLib.Object port = Host.New<GLib.Object> (DOMMessagePort.GType);
			Assert.IsType<DOMMessagePort> (port);
			Assert.Same (port, GLib.Object.GetObject (port.Handle));
		}

		[Fact]
		public void SubclassOfAWrapperHasItsOwnNativeObject ()
		{
			Cell cell = new Cell ();
			Assert.NotEqual (IntPtr.Zero, cell.Handle);
			Assert.NotEqual (cell.Handle, new Cell ().Handle);
			cell.Abbr = "Sum";
			cell.ColSpan = 4;
			cell.NoWrap = true;
			Assert.Equal (("Sum", 4L, true), (cell.Abbr, cell.ColSpan, cell.NoWrap));
			Assert.Same (cell, GLib.Object.GetObject (cell.Handle));
			// The cell wrapper's class and instance layouts list as many fields as GLib.Object's.
			Assert.Equal (GLib.Object.class_abi.Fields.Count, DOMHTMLTableCellElement.class_abi.Fields.Count);
			Assert.Equal (GLib.Object.abi_info.Fields.Count, DOMHTMLTableCellElement.abi_info.Fields.Count);
			Source source = new Source ();
			Assert.NotEqual (IntPtr.Zero, source.Handle);
			Assert.Null (source.Request);
		}
	}
}
