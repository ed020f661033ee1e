/*
 * Holds the mutable state of one run as private fields behind plain get/set properties that do no
 * validation, so any value, null included, can be assigned from outside. The constructor gives
 * every member a starting value, so a new session has empty strings, empty lists and zero counters
 * rather than nulls. SetData is the only method: it swaps in new Results and Logs lists and stamps
 * LastUpdate. Paging, flags, counters and id lists are read and written by callers directly
 * through their properties, and nothing here resets them after construction.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so only
        /// the matching property is shown there; it has no effect at run time.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string code;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string lastProcess;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string searchKeyword;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string category;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int targetLimit;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isDebug;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLoadImage;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int page;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int scrollKe;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isProcessing;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isStopScroll;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AppSettings cfg;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<LeadTarget> targets;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Lead> results;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Log> logs;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> listIds;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> listIdsStr;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlInsert;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlUpdate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlIgnored;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime lastUpdate;

        public string Code { get => code; set => code = value; }

        public string Name { get => name; set => name = value; }

        public string LastProcess { get => lastProcess; set => lastProcess = value; }

        public string SearchKeyword { get => searchKeyword; set => searchKeyword = value; }

        public string Category { get => category; set => category = value; }

        public int TargetLimit { get => targetLimit; set => targetLimit = value; }

        public bool IsDebug { get => isDebug; set => isDebug = value; }

        public bool IsLoadImage { get => isLoadImage; set => isLoadImage = value; }

        public int Page { get => page; set => page = value; }

        public int ScrollKe { get => scrollKe; set => scrollKe = value; }

        public bool IsProcessing { get => isProcessing; set => isProcessing = value; }

        public bool IsStopScroll { get => isStopScroll; set => isStopScroll = value; }

        public AppSettings Cfg { get => cfg; set => cfg = value; }

        public List<LeadTarget> Targets { get => targets; set => targets = value; }

        public List<Lead> Results { get => results; set => results = value; }

        public List<Log> Logs { get => logs; set => logs = value; }

        public List<string> ListIds { get => listIds; set => listIds = value; }

        public List<string> ListIdsStr { get => listIdsStr; set => listIdsStr = value; }

        public int JmlInsert { get => jmlInsert; set => jmlInsert = value; }

        public int JmlUpdate { get => jmlUpdate; set => jmlUpdate = value; }

        public int JmlIgnored { get => jmlIgnored; set => jmlIgnored = value; }

        public DateTime LastUpdate { get => lastUpdate; set => lastUpdate = value; }

        /// <summary>
        /// Code and name are stored as given, and cfg is kept by reference, not copied; every other
        /// member is set below so callers can read strings, lists and counters without null checks.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            // TargetLimit defaults to 10 until a caller sets it.
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            // Page and ScrollKe both start at 1, not 0, so a caller counting from here treats 1 as
            // the first page and first step.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // Both LastUpdate stamps use UTC, so compare them with other UTC times and convert
            // before showing local time.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Results and Logs take the caller's list references rather than copies, so later changes
        /// the caller makes to those lists show in the session; a null argument is stored as null,
        /// since nothing is checked. Counters, id lists and paging are left unchanged.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
