/*
 * Exercises the media-related DOM wrappers on native objects made by Host.New, which creates an
 * object of the given GType and sets name and value pairs on it before the wrapper reads them.
 * Tests change state through wrapper properties and methods, then compare what reads back. Several
 * tests also check that bad input raises a GLib.GException whose message is the DOM error name,
 * and that the rejected value left earlier state as it was.
 */
namespace WebKit.Tests {

	using Xunit;

	public class MediaTests {
		[Fact]
		public void ControllerPlaysAndPauses ()
		{
			// Duration is only given at creation, as the string "60", and is never set through the
			// wrapper, so it must read back as 60.0 further down.
			DOMMediaController controller = Host.New<DOMMediaController> (DOMMediaController.GType, "duration", "60");
			Assert.True (controller.Paused);
			Assert.Equal ("waiting", controller.PlaybackState);
			// Volume, playback rate and default playback rate all start at 1.0.
			Assert.Equal ((1.0, 1.0, 1.0), (controller.Volume, controller.PlaybackRate, controller.DefaultPlaybackRate));
			controller.Play ();
			Assert.False (controller.Paused);
			Assert.Equal ("playing", controller.PlaybackState);
			controller.Pause ();
			Assert.True (controller.Paused);
			controller.Unpause ();
			Assert.False (controller.Paused);
			controller.Volume = 0.25;
			controller.CurrentTime = 12.5;
			controller.PlaybackRate = 2;
			controller.DefaultPlaybackRate = 0.5;
			controller.Muted = true;
			// Five values come from the setters just above, while Duration keeps the 60 given at
			// creation.
			Assert.Equal ((0.25, 12.5, 2.0, 0.5, true, 60.0), (controller.Volume, controller.CurrentTime, controller.PlaybackRate, controller.DefaultPlaybackRate, controller.Muted, controller.Duration));
			Assert.IsType<DOMTimeRanges> (controller.Buffered);
			Assert.IsType<DOMTimeRanges> (controller.Played);
			// Repeated reads of Seekable must give the same wrapper instance.
			Assert.Same (controller.Seekable, controller.Seekable);
			// Volume must stay within 0 to 1, so both 1.5 and -0.1 are refused with
			// INDEX_SIZE_ERR.
			Host.Throws ("INDEX_SIZE_ERR", () => controller.Volume = 1.5);
			Host.Throws ("INDEX_SIZE_ERR", () => controller.Volume = -0.1);
			// Neither refused set changed the stored volume, so it is still the 0.25 set earlier.
			Assert.Equal (0.25, controller.Volume);
		}

		[Fact]
		public void ErrorCarriesTheHostsCode ()
		{
			// The code given as the string "4" at creation reads back as the integer 4.
			Assert.Equal (4, Host.New<DOMMediaError> (DOMMediaError.GType, "code", "4").Code);
		}

		[Fact]
		public void ListEditsItsMedia ()
		{
			DOMMediaList list = Host.New<DOMMediaList> (DOMMediaList.GType);
			// The stored text is normalized: the two spaces after the comma become a single ", "
			// separator.
			list.MediaText = "screen,  print";
			Assert.Equal ("screen, print", list.MediaText);
			Assert.Equal (2UL, list.Length);
			Assert.Equal ("print", list.Item (1));
			// An index past the end (2 in a two-entry list) gives null instead of an error.
			Assert.Null (list.Item (2));
			list.AppendMedium ("tv");
			// Trace: appending "tv" gives "screen, print, tv", and deleting "screen" leaves
			// "print, tv".
			list.DeleteMedium ("screen");
			Assert.Equal ("print, tv", list.MediaText);
			// Appending a medium already present moves it to the end, so "print, tv" becomes "tv,
			// print" with no duplicate.
			list.AppendMedium ("print");
			Assert.Equal ("tv, print", list.MediaText);
			Host.Throws ("NOT_FOUND_ERR", () => list.DeleteMedium ("braille"));
			Host.Throws ("INVALID_CHARACTER_ERR", () => list.AppendMedium (""));
			Host.Throws ("SYNTAX_ERR", () => list.MediaText = "screen and (min-width: 4em");
			// The unparsable text was refused whole, so the list is unchanged.
			Assert.Equal ("tv, print", list.MediaText);
		}

		[Fact]
		public void QueryListMatchesTheScreen ()
		{
			DOMMediaQueryList screen = Host.New<DOMMediaQueryList> (DOMMediaQueryList.GType, "media", "screen");
			Assert.Equal ("screen", screen.Media);
			Assert.True (screen.Matches);
			Assert.False (Host.New<DOMMediaQueryList> (DOMMediaQueryList.GType, "media", "print").Matches);
			// Matching ignores case and the "only" keyword, and "all" matches like "screen" while
			// "print" does not.
			Assert.True (Host.New<DOMMediaQueryList> (DOMMediaQueryList.GType, "media", "Only Screen").Matches);
			Assert.True (Host.New<DOMMediaQueryList> (DOMMediaQueryList.GType, "media", "all").Matches);
		}

		[Fact]
		public void CueKeepsItsTimingAndLayout ()
		{
			DOMTextTrackCue cue = Host.New<DOMTextTrackCue> (DOMTextTrackCue.GType);
			// Defaults: snapping on, line -1, position 50, size 100, align "middle", empty
			// vertical.
			Assert.Equal ((true, -1L, 50L, 100L, "middle", ""), (cue.SnapToLines, cue.Line, cue.Position, cue.Size, cue.Align, cue.Vertical));
			cue.Id = "c1";
			cue.Text = "Hello";
			cue.StartTime = 1.5;
			cue.EndTime = 4;
			cue.Align = "start";
			cue.Position = 30;
			cue.Size = 80;
			// A negative line is accepted here only because SnapToLines is still true; the same
			// value is refused once it is false.
			cue.Line = -3;
			cue.Vertical = "rl";
			cue.PauseOnExit = true;
			Assert.Equal (("c1", "Hello", 1.5, 4.0, "start", 30L), (cue.Id, cue.Text, cue.StartTime, cue.EndTime, cue.Align, cue.Position));
			Assert.Equal ((80L, -3L, "rl", true), (cue.Size, cue.Line, cue.Vertical, cue.PauseOnExit));
			Assert.IsType<DOMTextTrack> (cue.Track);
			DOMDocumentFragment html = Assert.IsType<DOMDocumentFragment> (cue.CueAsHtml);
			// Each read of CueAsHtml builds a new fragment, unlike Seekable on the controller.
			Assert.NotSame (html, cue.CueAsHtml);
			Host.Throws ("SYNTAX_ERR", () => cue.Align = "diagonal");
			Host.Throws ("SYNTAX_ERR", () => cue.Vertical = "up");
			// Position above range, a negative size or start time, and an infinite end time all
			// raise INDEX_SIZE_ERR.
			Host.Throws ("INDEX_SIZE_ERR", () => cue.Position = 120);
			Host.Throws ("INDEX_SIZE_ERR", () => cue.Size = -1);
			Host.Throws ("INDEX_SIZE_ERR", () => cue.StartTime = -1);
			Host.Throws ("INDEX_SIZE_ERR", () => cue.EndTime = double.PositiveInfinity);
			cue.SnapToLines = false;
			Host.Throws ("INDEX_SIZE_ERR", () => cue.Line = -3);
			// None of the refused sets overwrote the values stored earlier.
			Assert.Equal (("start", 30L, 1.5), (cue.Align, cue.Position, cue.StartTime));
		}

		[Fact]
		public void ListsFindTheHostsCuesAndTracks ()
		{
			DOMTextTrackCueList cues = Host.New<DOMTextTrackCueList> (DOMTextTrackCueList.GType);
			DOMTextTrackCue c1 = Host.New<DOMTextTrackCue> (DOMTextTrackCue.GType, "id", "c1");
			DOMTextTrackCue c2 = Host.New<DOMTextTrackCue> (DOMTextTrackCue.GType, "id", "c2");
			// Host.Append keeps the given order, so c2 is at index 1.
			Host.Append (cues, c1, c2);
			Assert.Equal (2UL, cues.Length);
			Assert.Same (c2, cues.Item (1));
			// Lookup by id hands back the same managed wrapper that was appended, not a new one.
			Assert.Same (c2, cues.GetCueById ("c2"));
			Assert.Null (cues.GetCueById ("c9"));
			Assert.Null (cues.Item (2));
			DOMTextTrackList tracks = Host.New<DOMTextTrackList> (DOMTextTrackList.GType);
			DOMTextTrack en = Host.New<DOMTextTrack> (DOMTextTrack.GType, "id", "en");
			DOMTextTrack fr = Host.New<DOMTextTrack> (DOMTextTrack.GType, "id", "fr");
			Host.Append (tracks, en, fr);
			Assert.Equal (2UL, tracks.Length);
			Assert.Same (fr, tracks.Item (1));
			Assert.Same (fr, tracks.GetTrackById ("fr"));
			Assert.Null (tracks.GetTrackById ("de"));
			// Index 5 is past the end of two tracks and gives null.
			Assert.Null (tracks.Item (5));
		}
	}
}
