/*
 * Checks the browser-side wrappers against values seeded when each object is made. Each test
 * creates its object through Host.New with alternating property names and values, changes state
 * through Host.Set or Host.Append, and expects failures through Host.Throws with the error's name.
 */
namespace WebKit.Tests {

	using System.Linq;
	using Xunit;

	public class BrowserTests {
		[Fact]
		public void NavigatorReadsTheBrowserAndKeepsHandlers ()
		{
			// Flags are passed as the text "1". Values not given are expected to read as empty
			// defaults: false for CookieEnabled and null for Platform.
			DOMNavigator navigator = Host.New<DOMNavigator> (DOMNavigator.GType, "user_agent", "StandIn/1.0", "language", "fr-CA", "java_enabled", "1", "on_line", "1");
			Assert.Equal ("StandIn/1.0", navigator.UserAgent);
			Assert.Equal ("fr-CA", navigator.Language);
			Assert.True (navigator.JavaEnabled ());
			Assert.True (navigator.OnLine);
			Assert.False (navigator.CookieEnabled);
			Assert.Null (navigator.Platform);
			Assert.IsType<DOMGeolocation> (navigator.Geolocation);
			Assert.IsType<DOMDOMMimeTypeArray> (navigator.MimeTypes);
			Assert.IsType<DOMDOMPluginArray> (navigator.Plugins);
			Assert.IsType<DOMBatteryManager> (navigator.WebkitBattery);
			Assert.IsType<DOMStorageQuota> (navigator.WebkitPersistentStorage);
			// The two storage quotas must be distinct wrappers, so they come from distinct native
			// objects.
			Assert.NotSame (navigator.WebkitPersistentStorage, navigator.WebkitTemporaryStorage);
			Assert.IsType<DOMGamepadList> (navigator.WebkitGetGamepads ());
			navigator.GetStorageUpdates ();
			// A round trip: an unregistered scheme and URL read as "new", registering makes them
			// "registered", and unregistering returns them to "new".
			Assert.Equal ("new", navigator.IsProtocolHandlerRegistered ("web+notes", "https://example.org/?n=%s"));
			navigator.RegisterProtocolHandler ("web+notes", "https://example.org/?n=%s", "Notes");
			Assert.Equal ("registered", navigator.IsProtocolHandlerRegistered ("web+notes", "https://example.org/?n=%s"));
			navigator.UnregisterProtocolHandler ("web+notes", "https://example.org/?n=%s");
			Assert.Equal ("new", navigator.IsProtocolHandlerRegistered ("web+notes", "https://example.org/?n=%s"));
			navigator.RegisterProtocolHandler ("mailto", "https://mail.example.org/?to=%s", "Mail");
			// These rejections are expected: a plain http scheme and an uppercase letter after
			// web+ give SECURITY_ERR, and a URL without %s gives SYNTAX_ERR. The bare prefix web+
			// fails even in a lookup.
			Host.Throws ("SECURITY_ERR", () => navigator.RegisterProtocolHandler ("http", "https://example.org/?u=%s", "Web"));
			Host.Throws ("SECURITY_ERR", () => navigator.RegisterProtocolHandler ("web+Notes", "https://example.org/?n=%s", "Notes"));
			Host.Throws ("SYNTAX_ERR", () => navigator.RegisterProtocolHandler ("web+notes", "https://example.org/", "Notes"));
			Host.Throws ("SECURITY_ERR", () => navigator.IsProtocolHandlerRegistered ("web+", "https://example.org/?n=%s"));
		}

		[Fact]
		public void MimeTypeReadsTheHostsDescription ()
		{
			DOMDOMMimeType type = Host.New<DOMDOMMimeType> (DOMDOMMimeType.GType, "description", "Portable Document Format", "suffixes", "pdf");
			Assert.Equal ("Portable Document Format", type.Description);
			Assert.Equal ("pdf", type.Suffixes);
			Assert.IsType<DOMDOMPlugin> (type.EnabledPlugin);
		}

		[Fact]
		public void ApplicationCacheMovesBetweenStates ()
		{
			// Status trace: 1, then Update gives 2 and Abort gives 1. Forced to 4, SwapCache gives
			// 1, and a second swap throws. Abort at 1 leaves 1. Update throws on a cache with no
			// status given and on status 5.
			DOMDOMApplicationCache cache = Host.New<DOMDOMApplicationCache> (DOMDOMApplicationCache.GType, "status", "1");
			cache.Update ();
			Assert.Equal (2, cache.Status);
			cache.Abort ();
			Assert.Equal (1, cache.Status);
			Host.Set (cache, "status", "4");
			cache.SwapCache ();
			Assert.Equal (1, cache.Status);
			Host.Throws ("INVALID_STATE_ERR", () => cache.SwapCache ());
			cache.Abort ();
			Assert.Equal (1, cache.Status);
			Host.Throws ("INVALID_STATE_ERR", () => Host.New<DOMDOMApplicationCache> (DOMDOMApplicationCache.GType).Update ());
			Host.Throws ("INVALID_STATE_ERR", () => Host.New<DOMDOMApplicationCache> (DOMDOMApplicationCache.GType, "status", "5").Update ());
		}

		[Fact]
		public void DataSourceKeepsItsRequestAndData ()
		{
			NetworkRequest request = Host.New<NetworkRequest> (NetworkRequest.GType);
			WebDataSource source = new WebDataSource (request);
			// Assert.Same holds because GetObject hands back the wrapper recorded for the pointer
			// while the test keeps that wrapper alive.
			Assert.Same (request, source.Request);
			Assert.Same (request, source.InitialRequest);
			Host.Set (source, "data", "<p>héllo</p>");
			Host.Set (source, "encoding", "UTF-8");
			Assert.Equal ("<p>héllo</p>", source.Data);
			Assert.Equal ("UTF-8", source.Encoding);
			Assert.False (source.IsLoading);
			Assert.Null (source.UnreachableUri);
			Assert.IsType<WebResource> (source.MainResource);
			WebResource first = Host.New<WebResource> (WebResource.GType), second = Host.New<WebResource> (WebResource.GType);
			Host.Append (source, first, second);
			GLib.List subresources = source.Subresources;
			Assert.Equal (2, subresources.Count);
			// Subresources keep the order they were appended in and resolve to the same wrappers.
			Assert.Collection (subresources.Cast<object> (), r => Assert.Same (first, r), r => Assert.Same (second, r));
			WebFrame frame = Host.New<WebFrame> (WebFrame.GType);
			Host.Append (frame, source);
			Assert.Same (frame, source.WebFrame);
			// A source built without a request reads null for each of its links, but an empty
			// string, not null, for Data.
			WebDataSource empty = new WebDataSource ();
			Assert.Null (empty.Request);
			Assert.Null (empty.InitialRequest);
			Assert.Null (empty.WebFrame);
			Assert.Empty (empty.Subresources);
			Assert.Equal ("", empty.Data);
		}

		[Fact]
		public void DatabaseReadsAndRemoves ()
		{
			WebDatabase database = Host.New<WebDatabase> (WebDatabase.GType, "name", "notes", "display_name", "My notes", "filename", "/tmp/notes.db", "expected_size", "5000000", "size", "8192");
			Assert.Equal (("notes", "My notes", "/tmp/notes.db", 5000000UL, 8192UL), (database.Name, database.DisplayName, database.Filename, database.ExpectedSize, database.Size));
			Assert.IsType<SecurityOrigin> (database.SecurityOrigin);
			// Remove is expected to clear the size and filename while the name stays.
			database.Remove ();
			Assert.Equal (0UL, database.Size);
			Assert.Null (database.Filename);
			Assert.Equal ("notes", database.Name);
		}
	}
}
