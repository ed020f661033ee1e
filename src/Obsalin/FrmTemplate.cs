/*
 * The window the host shows: an MDI child of the host's menu, filled by the plug-in window, and
 * closed with it.
 */
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, FrmAutoscout24It frmPlugin)
        {
            Text = account.Name;
            MdiParent = frmMenu;
            frmPlugin.TopLevel = false;
            frmPlugin.FormBorderStyle = FormBorderStyle.None;
            frmPlugin.Dock = DockStyle.Fill;
            Controls.Add(frmPlugin);
            frmPlugin.Show();
            frmPlugin.Disposed += (s, e) => Close();
        }
    }
}
