/*
 * Checks the tracking record and its list: an XML round trip through XML_Tasks, rejection of a
 * foreign root or cut-off XML, and setters on Notes, UserAccepted, LastFileSize and
 * AddFoldertoList that accumulate or change other state instead of simply replacing.
 */
using System;
using Xunit;

namespace PST_Migrator_Tracking_File_Reporter.Tests
{
    public class TrackingXmlTests
    {
        [Fact]
        public void SerializeObject_ReadsBackTheSameRecords()
        {
            DateTime stamp = new DateTime(2026, 3, 4, 10, 15, 0);
            var list = new OBRARO_PST_Track_List();
            list.obraroTrackPSTs.Add(new OBRARO_PST_Track { Path = @"C:\a.pst", ItemsDiscovered = 1200, ItemsMoved = 900, Notes = "Copy started", Processed = true, FileTimeStamp = stamp });
            list.obraroTrackPSTs.Add(new OBRARO_PST_Track { Path = @"D:\b.pst", Excluded = true, ErrorCount = 3 });
            XML_Tasks xmlTasks = new XML_Tasks();

            // The text from SerializeObject is fed straight back, so each field compared below
            // must survive the XML round trip.
            var read = xmlTasks.DeSerializeLAEPSTTracking(xmlTasks.SerializeObject(list)).obraroTrackPSTs;

            Assert.Equal(2, read.Count);
            Assert.Equal((@"C:\a.pst", 1200f, 900f, "Copy started", true, stamp),
                (read[0].Path, read[0].ItemsDiscovered, read[0].ItemsMoved, read[0].Notes, read[0].Processed, read[0].FileTimeStamp));
            Assert.Equal((@"D:\b.pst", true, 3f, false), (read[1].Path, read[1].Excluded, read[1].ErrorCount, read[1].Processed));
        }

        [Theory]
        [InlineData("<settings><a>1</a></settings>")]
        [InlineData("<OBRARO_PST_Track_List><obraroTrackPSTs>")]
        public void DeSerialize_OtherRootOrMalformedXml_Throws(string xml)
        {
            // XmlSerializer reports both a wrong root element and unfinished XML as
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new XML_Tasks().DeSerializeLAEPSTTracking(xml));
        }
    }

    public class TrackRuleTests
    {
        [Fact]
        public void UserAccepted_OnlyExactTrueTurnsOverrideOn_AndNothingTurnsItOff()
        {
            // Lower-case true leaves the flag off, upper-case TRUE turns it on, and the later
            // FALSE does not turn it off.
            var track = new OBRARO_PST_Track { UserAccepted = "true" };
            Assert.False(track.OverrideExclusions);
            track.UserAccepted = "TRUE";
            track.UserAccepted = "FALSE";
            Assert.True(track.OverrideExclusions);
        }

        [Fact]
        public void Notes_AppendWithAmpersand_SkippingEmptyAndContainedText()
        {
            var track = new OBRARO_PST_Track();
            // The empty strings are ignored, Copy failed is stored, Moved is joined with an
            // ampersand, and Copy is skipped because Copy failed & Moved already contains it.
            foreach (string note in new[] { "", "Copy failed", "Moved", "Copy", "" })
            {
                track.Notes = note;
            }
            Assert.Equal("Copy failed & Moved", track.Notes);
        }

        [Fact]
        public void LastFileSize_FirstNonZeroSizeBecomesInitialSize()
        {
            // Setting 0 leaves InitialFileSize unset; 500 is the first non-zero size, so it
            // becomes the initial size, while 800 only replaces the last size.
            var track = new OBRARO_PST_Track { LastFileSize = 0 };
            track.LastFileSize = 500;
            track.LastFileSize = 800;
            Assert.Equal((500f, 800f), (track.InitialFileSize, track.LastFileSize));
        }

        [Fact]
        public void ItemsToGo_IsNegativeWhenMoreAreMovedThanDiscovered()
        {
            // ItemsToGo is 5 - 7, with no clamp at zero.
            Assert.Equal(-2f, new OBRARO_PST_Track { ItemsDiscovered = 5, ItemsMoved = 7 }.ItemsToGo);
        }

        [Fact]
        public void AddFoldertoList_KeepsEveryFolderAndDuplicate_EachFollowedByCrlf()
        {
            // Each assignment appends the folder and CRLF to the stored text, and the getter
            // returns all of it, duplicates included.
            var track = new OBRARO_PST_Track { AddFoldertoList = "Inbox" };
            track.AddFoldertoList = "Sent";
            track.AddFoldertoList = "Inbox";
            Assert.Equal("Inbox\r\nSent\r\nInbox\r\n", track.AddFoldertoList);
        }

        [Theory]
        [InlineData(@"C:\Users\jdoe\archive.pst", "archive.pst")]
        [InlineData("archive.pst", "archive.pst")]
        [InlineData(null, "")]
        public void FileName_IsTheTextAfterTheLastBackslash(string path, string expected)
        {
            // A Path without a backslash comes back whole, and a null Path gives an empty string.
            Assert.Equal(expected, new OBRARO_PST_Track { Path = path }.FileName());
        }
    }
}
