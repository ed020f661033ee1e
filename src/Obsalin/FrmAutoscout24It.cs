/*
 * The plug-in window: the search, the settings, the leads found and the log of one account's run.
 * Start reads the list and ad pages of the site at SITE_URL and keeps the sellers' leads that pass
 * the session's rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmAutoscout24It : Form
    {
        public readonly AppSession Session;
        /// <summary>
        /// Read once, when the form is built, so SITE_URL must be set before construction; changing
        /// it afterwards does not move a form that already exists.
        /// </summary>
        readonly string site = Environment.GetEnvironmentVariable("SITE_URL") ?? "https://www.autoscout24.it";
        public readonly TextBox Keyword = new TextBox(), Category = new TextBox();
        /// <summary>
        /// Minimum stays at the default of 0, so the Limit.Value assignment in the constructor
        /// throws if the session's TargetLimit is outside 0 to 10000.
        /// </summary>
        public readonly NumericUpDown Limit = new NumericUpDown { Maximum = 10000 };
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        readonly TextBox log = new TextBox { Dock = DockStyle.Bottom, Height = 120, Multiline = true, ScrollBars = ScrollBars.Vertical };
        readonly Label status = new Label { Dock = DockStyle.Bottom };
        /// <summary>
        /// One generator serves every Wait call on this form.
        /// </summary>
        readonly Random random = new Random();

        /// <summary>
        /// The session is keyed by the account's Code and Name and starts with fresh AppSettings,
        /// which the PropertyGrid then shows for editing.
        /// </summary>
        public FrmAutoscout24It(Account account, dynamic frmMenu)
        {
            Session = new AppSession(account.Code, account.Name, new AppSettings());
            Limit.Value = Session.TargetLimit;
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { new Label { Text = "Keyword" }, Keyword, new Label { Text = "Category" }, Category, new Label { Text = "Limit" }, Limit });
            // Docking is applied from the end of the control collection back to its start, so the
            // Fill grid, added first, takes only the space left after the right, top and bottom
            // controls.
            Controls.AddRange(new Control[] { grid, new PropertyGrid { Dock = DockStyle.Right, Width = 260, SelectedObject = Session.Cfg }, top, log, status });
            ShowData();
        }

        /// <summary>
        /// Only the three counters are cleared; Results and ListIds stay, so a later run still
        /// counts ids it has seen as updates.
        /// </summary>
        public void ResetCount()
        {
            Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 0;
            ShowData();
        }

        /// <summary>
        /// A second call while a run is going returns at once. Page and Targets restart on every
        /// run, but ListIds is never cleared here, so running the same search twice turns the
        /// second run's inserts into updates.
        /// </summary>
        public async Task Start()
        {
            if (Session.IsProcessing) return;
            Session.SearchKeyword = Keyword.Text;
            Session.Category = Category.Text;
            Session.TargetLimit = (int)Limit.Value;
            Session.IsProcessing = true;
            Session.Page = 1;
            Session.Targets.Clear();
            Session.SetData(new List<Lead>(), new List<Log>());
            var cfg = Session.Cfg;
            try
            {
                using (var web = new WebClient { Encoding = Encoding.UTF8 })
                {
                    while (true)
                    {
                        int found = Session.Targets.Count;
                        // The keyword and category are escaped separately, so spaces or ampersands
                        // in them cannot break the query string.
                        string html = await Get(web, site + "/lst?q=" + Uri.EscapeDataString(Session.SearchKeyword) + "&cat=" + Uri.EscapeDataString(Session.Category) + "&page=" + Session.Page);
                        // Each captured id is added once, and only while the count is below the
                        // limit. Further matches on a full page are skipped.
                        foreach (Match m in Regex.Matches(html, "href=\"/ad/([^\"]+)\""))
                            if (Session.Targets.Count < Session.TargetLimit && !Session.Targets.Any(t => t.Id == m.Groups[1].Value))
                                Session.Targets.Add(new LeadTarget { Id = m.Groups[1].Value, Url = site + "/ad/" + m.Groups[1].Value });
                        AddLog("Page " + Session.Page + ": " + (Session.Targets.Count - found) + " new ads");
                        // The list-page wait follows every page, the last one included. The
                        // next-page wait only runs when another page is fetched.
                        await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
                        // Paging stops when a page adds nothing new or the limit is met. For
                        // example, with limit 4, if page 1 adds 3 ids and page 2 adds 1, the count
                        // reaches 4 and the loop ends with Page still at 2.
                        if (Session.Targets.Count == found || Session.Targets.Count >= Session.TargetLimit) break;
                        await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                        Session.Page++;
                    }
                    foreach (var t in Session.Targets)
                    {
                        string html = await Get(web, t.Url);
                        // A pattern that does not match yields an empty string, so a lead can have
                        // an empty title, name or phone. The phone keeps only its digits.
                        AddLog(Keep(new Lead
                        {
                            Id = t.Id,
                            Url = t.Url,
                            Title = WebUtility.HtmlDecode(Regex.Match(html, "<h1[^>]*>(.*?)</h1>").Groups[1].Value),
                            Name = WebUtility.HtmlDecode(Regex.Match(html, "class=\"seller\"[^>]*>(.*?)<").Groups[1].Value),
                            Phone = Regex.Replace(Regex.Match(html, "href=\"tel:([^\"]*)").Groups[1].Value, "\\D", "")
                        }));
                        await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including the cancellation thrown by Get, ends both loops. Its
                // message is logged, and IsProcessing is reset below.
                AddLog(e.Message);
            }
            Session.IsProcessing = false;
        }

        Task<string> Get(WebClient web, string url)
        {
            // A run stops here: once the window is disposed, the next request throws instead, and
            // Start logs the message "Stopped".
            if (IsDisposed) throw new OperationCanceledException("Stopped");
            AddLog(url);
            return web.DownloadStringTaskAsync(url);
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so max + 1 makes the range inclusive in whole
        /// seconds. For example, 2 and 5 give a delay of 2 to 5 s, and 0 and 0 give no delay.
        /// </summary>
        Task Wait(int min, int max) => Task.Delay(random.Next(min, max + 1) * 1000);

        string Keep(Lead lead)
        {
            var cfg = Session.Cfg;
            // The checks run in order and only the first failing reason is reported. The phone
            // filter is skipped for an empty phone, so such a lead is only dropped when
            // IsSaveOnlyHasPhone is set.
            string why = lead.Phone == "" && cfg.IsSaveOnlyHasPhone ? "no phone"
                : lead.Phone != "" && !Passes(cfg.FilterPhoneInitial, lead.Phone.StartsWith) ? "phone filter"
                : !Passes(cfg.FilterUrls, lead.Url.Contains) ? "url filter" : null;
            if (why != null)
            {
                Session.JmlIgnored++;
                return "Ignored " + lead.Id + ": " + why;
            }
            // The prefix is added only when the phone is not already formatted. For example, with
            // format 39, the digits 061234 become 39061234, while 3961234 is left as it is.
            if (!string.IsNullOrEmpty(cfg.PhoneFormat) && lead.Phone != "" && !lead.Phone.StartsWith(cfg.PhoneFormat))
                lead.Phone = cfg.PhoneFormat + lead.Phone;
            // The lead is added to Results before the insert or update decision; ListIds alone
            // decides which counter grows.
            Session.Results.Add(lead);
            if (Session.ListIds.Contains(lead.Id))
            {
                Session.JmlUpdate++;
                return "Update " + lead.Id;
            }
            Session.ListIds.Add(lead.Id);
            Session.JmlInsert++;
            return "Insert " + lead.Id;
        }

        /// <summary>
        /// An empty or null filter lets everything through. Otherwise the filter is split on commas
        /// and each part is trimmed, so "0, 34" accepts a value matching either "0" or "34".
        /// </summary>
        static bool Passes(string filter, Func<string, bool> match) => string.IsNullOrEmpty(filter) || filter.Split(',').Any(p => match(p.Trim()));

        void AddLog(string message)
        {
            // The status line always shows the newest message, whether it is a URL, a result or an
            // error.
            Session.LastProcess = message;
            Session.Logs.Add(new Log { Time = DateTime.UtcNow, Message = message });
            ShowData();
        }

        void ShowData()
        {
            // A new list is bound on each refresh, so the grid reflects leads that were added
            // after the last binding.
            grid.DataSource = Session.Results.ToList();
            log.Lines = Session.Logs.Select(l => l.Time + " " + l.Message).ToArray();
            status.Text = $"Insert {Session.JmlInsert}  Update {Session.JmlUpdate}  Ignored {Session.JmlIgnored}  {Session.LastProcess}";
        }
    }
}
