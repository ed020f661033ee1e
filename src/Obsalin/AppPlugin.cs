/*
 * Wraps one account's plug-in window, and the template window built around it, for the host
 * through IPlugin2. The plug-in form must be created first, because the template form takes it as
 * an argument. Stop, ResetCount and Start all pass straight to that plug-in form.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmAutoscout24It FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;
            FrmPlugin = new FrmAutoscout24It(account, frmMenu);
            this.FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name()
        {
            // The separator between code and id is decoded again on every call through
            // Module1.SERT.
            return this.Account.Code + Module1.SERT("ᱡ", 1067916364) + this.Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return this.FrmTemplate;
        }

        public void Stop()
        {
            this.FrmPlugin.Close();
        }

        public void ResetCount()
        {
            this.FrmPlugin.ResetCount();
        }

        public async Task Start()
        {
            this.FrmPlugin.Start();
        }
    }
}
