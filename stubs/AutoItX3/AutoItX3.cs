// Stand-in for AutoItX3, the keyboard and window automation library (a device: not rebuilt). It finds a window
// among this process's open windows and prints the keys it would send.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AutoItX3Lib
{
    public class AutoItX3 : IAutoItX3
    {
        public void Send(string strSendText, int nMode = 0)
        {
            Console.WriteLine("AutoIt sends: " + strSendText);
        }

        // Looks once for an open window whose title the [REGEXPTITLE:...] pattern (or the plain title) matches and activates it.
        public int WinWaitActive(string strTitle, string strText = "", int nTimeout = 0)
        {
            var pattern = Regex.Match(strTitle, @"^\[REGEXPTITLE:(.*)\]$");
            var window = Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
                pattern.Success ? Regex.IsMatch(f.Text, pattern.Groups[1].Value) : f.Text == strTitle);
            if (window == null)
            {
                return 0;
            }
            window.Activate();
            Console.WriteLine("AutoIt activated: " + window.Text);
            return 1;
        }
    }
}
