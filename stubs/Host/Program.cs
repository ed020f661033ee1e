/*
 * Stand-in for the host program that loads the plug-in: a menu window (an MDI container) that
 * shows the plug-in's window and calls Start, ResetCount and Stop from its buttons.
 */
using System;
using System.Windows.Forms;
using Obsalin;

static class Program
{
    [STAThread]
    static void Main()
    {
        var menu = new Form { IsMdiContainer = true, Width = 1100, Height = 700 };
        IPlugin2 plugin = new AppPlugin(new Account { Code = "DEMO", Id = "1", Name = "Demo account" }, menu);
        menu.Text = plugin.Name();
        var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        foreach (var (text, call) in new (string, Action)[] { ("Start", () => plugin.Start()), ("Reset count", plugin.ResetCount), ("Stop", plugin.Stop) })
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => call();
            bar.Controls.Add(button);
        }
        menu.Controls.Add(bar);
        var form = plugin.PluginForm();
        form.WindowState = FormWindowState.Maximized;
        form.Show();
        Application.Run(menu);
    }
}
