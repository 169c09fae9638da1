/*
 * Holds the tracking record for one PST archive, plus the list type that wraps many of them for
 * XML loading. Most members are plain fields behind properties, but some setters have side
 * effects: UserAccepted can switch on OverrideExclusions, the first LastFileSize fills
 * InitialFileSize, Notes merges text instead of replacing it, and AddFoldertoList appends.
 * Read-only values such as ItemsToGo and the two hashes are computed from the stored fields on
 * every read, and FileName supplies the last path segment that NameSizeHash uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace PST_Migrator_Tracking_File_Reporter
{
    public class OBRARO_PST_Track
    {
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string name = "";
        public string UserAccepted
        {
            get { return userAccepted; }
            set {
                userAccepted = value;
                // Only the exact, case-sensitive text TRUE sets OverrideExclusions. Any other
                // value, including FALSE, leaves it as it was, and a later assignment to
                // OverrideExclusions replaces it.
                if (value == "TRUE")
                {
                    overrideExclusions = true;
                }
            }
        }

        string userAccepted = "NOT SET";
        public string MatchedEmail
        {
            get { return matchedEmail; }
            set { matchedEmail = value; }
        }

        string matchedEmail = "";
        public bool EmailMatched
        {
            get { return emailMatched; }
            set { emailMatched = value; }
        }

        private bool emailMatched = false;
        public bool Processed
        {
            get { return processed; }
            set { processed = value; }
        }

        private bool processed = false;

        private string path;

        public float ItemsDiscovered
        {
            get { return itemsDiscovered; }
            set { itemsDiscovered = value; }
        }

        private float itemsDiscovered = 0;
        public float FoldersDiscovered
        {
            get { return foldersDiscovered; }
            set { foldersDiscovered = value; }
        }

        private float foldersDiscovered = 0;

        public float ItemsMoved
        {
            get { return itemsMoved; }
            set { itemsMoved = value; }
        }

        private float itemsMoved = 0;

        public float ErrorCount
        {
            get { return errorCount; }
            set { errorCount = value; }
        }

        private float errorCount = 0;

        public float ItemsCopied
        {
            get { return itemsCopied; }
            set { itemsCopied = value; }
        }

        private float itemsCopied = 0;
        public string ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        private string connectionType = "";

        public float ItemsToGo
        {
            // Worked out on each read: 120 discovered and 45 moved gives 75. ItemsCopied is not
            // subtracted, and because there is no setter, XmlSerializer neither writes nor reads
            // this value.
            get { return itemsDiscovered - itemsMoved; }
            // No set method is provided.
        }

        /// <summary>
        /// Filled only through the AddFoldertoList setter and never cleared, so every assignment,
        /// including one made while loading XML, adds to what is already there.
        /// </summary>
        List<String> topFolders = new List<string>();
        /// <summary>
        /// The setter appends the folders in its value, one per line, instead of replacing, and the
        /// getter returns them all with a CRLF after each one, including the last.
        /// </summary>
        public string AddFoldertoList
        {
            get
            {
                string folders = "";
                if (topFolders.Count > 0)
                {
                    foreach (string folder in topFolders)
                    {
                        folders += folder + "\r\n";
                    }
                }
                return folders;
            }
            // Both CRLF and bare LF separate entries, and blank lines are dropped, so a value of
            // Inbox, a blank line and Sent adds two folders.
            set { topFolders.AddRange(value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)); }
        }
        public bool DisconnectReadable
        {
            get { return disconnectReadable; }
            set { disconnectReadable = value; }
        }

        private bool disconnectReadable = false;

        public float DisconnectedElementCount
        {
            get { return disconnectedElementCount; }
            set { disconnectedElementCount = value; }
        }

        private float disconnectedElementCount = 0;

        // Disconnected Items Detected
        public bool DisconnectedElementCountReached
        {
            get { return disconnectedElementCountReached; }
            set { disconnectedElementCountReached = value; }
        }

        private bool disconnectedElementCountReached = false;

        public DateTime FileTimeStamp
        {
            get { return fileTimeStamp; }
            set
            {
                fileTimeStamp = value;
            }
        }

        /// <summary>
        /// Stays at DateTime.MinValue when never set, and that value's text then goes into
        /// SizeModifiedHash.
        /// </summary>
        private DateTime fileTimeStamp;
        public bool Excluded
        {
            get { return excluded; }
            set {
                excluded = value;
            }
        }

        private bool excluded = false;
        public string ExcludedBy
        {
            get { return excludedBy; }
            set { excludedBy = value; }
        }

        private string excludedBy = "";
        public float InitialFileSize
        {
            get { return initialFileSize; }
            set { initialFileSize = value; }
        }

        private float initialFileSize = 0;
        public float LastFileSize
        {
            get { return lastFileSize; }
            set {
                lastFileSize = value;
                // InitialFileSize takes the first size assigned while it is still 0. Setting 500
                // then 700 leaves InitialFileSize 500 and LastFileSize 700, while a first value of
                // 0 leaves it open for the next one. A nonzero InitialFileSize set earlier is
                // kept.
                if(initialFileSize == 0)
                {
                    initialFileSize = value;
                }
            }
        }

        private float lastFileSize = 0;
        public string Computer
        {
            get { return computer; }
            set { computer = value; }
        }

        private string computer = "";
        public string LoggedInUser
        {
            get { return loggedInUser; }
            set { loggedInUser = value; }
        }

        private string loggedInUser = "";

        public string Notes
        {
            get { return notes; }
            // Assignments build up through NotesUpdate instead of replacing the text, and
            // assigning an empty string changes nothing, so this property cannot clear Notes.
            set { notes = NotesUpdate(notes, value); }
        }

        private string notes = "";


        public string PrimarySMTP
        {
            get { return primarySMTP; }
            set { primarySMTP = value; }
        }

        private string primarySMTP = "";

        public string PrimaryNonSMTP
        {
            get { return primaryNonSMTP; }
            set { primaryNonSMTP = value; }
        }

        private string primaryNonSMTP = "";
        public DateTime DisconnectTimeStamp
        {
            get { return disconnectTimeStamp; }
            set { disconnectTimeStamp = value; }
        }

        private DateTime disconnectTimeStamp;
        public bool Disconnected
        {
            get { return disconnected; }
            set { disconnected = value; }
        }

        private bool disconnected = false;
        public DateTime DeleteTimeStamp
        {
            get { return deleteTimeStamp; }
            set { deleteTimeStamp = value; }
        }

        private DateTime deleteTimeStamp;
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        private bool deleted = false;
        public bool PasswordProtected
        {
            get { return passwordProtected; }
            set { passwordProtected = value; }
        }

        private bool passwordProtected = false;
        public bool OverrideExclusions
        {
            get { return overrideExclusions; }
            set { overrideExclusions = value; }
        }

        private bool overrideExclusions = false;
        public string TargetFolderPath
        {
            get { return targetFolderPath; }
            set { targetFolderPath = value; }
        }

        private string targetFolderPath = "";
        public string MigrationType
        {
            get { return migrationType; }
            set { migrationType = value; }
        }

        private string migrationType = "MOVE";

        public int NameSizeHash
        {
            get
            {
                // Pairs the file name with the text of the latest size, so old.pst at size 1024
                // hashes the strings old.pst and 1024.
                return GetHash(FileName(), lastFileSize.ToString());
            }
        }

        public int SizeModifiedHash
        {
            get
            {
                // Uses InitialFileSize rather than LastFileSize, so once the initial size is
                // fixed, later size updates do not change this value.
                return GetHash(initialFileSize.ToString(), fileTimeStamp.ToString());
            }
        }

        /// <summary>
        /// Merges addText into current, skipping text that is already present and joining new text
        /// with an ampersand.
        /// </summary>
        private static string NotesUpdate(string current, string addText)
        {
            try
            {
                // A substring match counts as already present: with the notes Copy failed, adding
                // failed changes nothing, and adding empty text never changes them.
                if (current.Contains(addText))
                {
                    return current;
                }
                else
                {
                    if (current == "")
                    {
                        current = addText;
                    }
                    else
                    {
                        // For example, A followed by B gives A & B.
                        current = current + " & " + addText;
                    }
                }
                return current;
            }
            catch
            {
                // string.Contains throws ArgumentNullException when addText is null, so a null
                // assignment leaves the notes as they were.
                return current;
            }

        }

        private int GetHash(string a, string b)
        {
            try
            {
                // XOR makes the result the same when a and b are swapped, and two equal strings
                // give 0.
                return a.GetHashCode() ^ b.GetHashCode();
            }
            catch
            {
                // Any exception yields 0 instead of propagating.
                return 0;
            }
        }

        public string FileName()
        {
            try
            {
                // Splits at each backslash: C:\Mail\old.pst gives old.pst, and a path ending in a
                // backslash gives an empty name.
                string[] f = System.Text.RegularExpressions.Regex.Split(path, System.Text.RegularExpressions.Regex.Escape(@"\"));
                if (f.Count() > 1)
                {
                    return f.Last();
                }
                // With no backslash the whole path is the name; forward slashes are not treated as
                // separators.
                return path;
            }
            catch
            {
                // Reached when path is still null, because Regex.Split throws
                // ArgumentNullException.
                return "";
            }
        }
    }

    public class OBRARO_PST_Track_List
    {
        /// <summary>
        /// XmlSerializer maps this public field to an obraroTrackPSTs element with one child per
        /// track, and Program walks it after loading each file.
        /// </summary>
        public List<OBRARO_PST_Track> obraroTrackPSTs = new List<OBRARO_PST_Track>();
    }

}
