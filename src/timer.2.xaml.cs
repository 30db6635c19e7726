/*
 * A confirmation dialog that counts down from 15 once per second with a DispatcherTimer and leaves
 * its answer in Application.Current.Properties["Timer"]. "Cancel" is preset in Init and kept on
 * timeout or No, while "OK" is set only by Yes. Each tick rewrites the text of the dialog held in
 * data.td and closes that dialog when the count reaches zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using Microsoft.Win32;
namespace TVWizard2ft
{
    public partial class timer : Window
    {
        public timer tt;
        private System.Windows.Threading.DispatcherTimer dt;
        private int countdown;
        private string m_timerText;

        public timer()
        {
            InitializeComponent();
            tt = this;
            countdown = 15;
        }
        private void Init(object sender, EventArgs args)
        {
            Yes.Content = Application.Current.Properties["Yes"];
            No.Content = Application.Current.Properties["No"];
            // The markup text is saved once so each tick rebuilds the message from it instead of
            // appending to the previous one.
            m_timerText = timertext.Text;
            WindowStyle = WindowStyle.None;

            this.FlowDirection = data.fd;
            this.MaxHeight = 300;
            this.MaxWidth = 415;
            this.MinHeight = 300;
            this.MinWidth = 415;
            
            countdown = 15;

            // Preset so that closing the dialog any way other than Yes counts as a refusal.
            Application.Current.Properties["Timer"] = "Cancel";

            dt = new System.Windows.Threading.DispatcherTimer();
            dt.Tick += new EventHandler(TimeOver);
            dt.Interval = new TimeSpan(0, 0, 1);
            dt.Start();
            No.Focus();
            SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);
            Closed += delegate { SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange); };
        }

        public void TimeOver(Object source, EventArgs e)
        {
            // Example: the first tick shows the Reverting text, then 14, then the saved text, and
            // countdown drops to 14; the fifteenth tick shows 0, reaches zero, and stops the timer
            // and closes the dialog.
            data.td.timertext.Text = Reverting.Text + " " + (countdown - 1) + " " + m_timerText;
            
            countdown--;
            if (countdown == 0)
            {
                dt.Stop();
                Application.Current.Properties["Timer"] = "Cancel";
                data.td.Close();
            }
        }

        private void Countdown()
        {
            Application.Current.Properties["Timer"] = "Cancel";
            data.td.Close();
        }

        private void ButtonClick(Object sender, EventArgs e)
        {
            if (sender.Equals(Yes))
                Application.Current.Properties["Timer"] = "OK";
            else
                Application.Current.Properties["Timer"] = "Cancel";
            dt.Stop();
            Close();
        }
        public void Displaychange(Object sender, EventArgs e)
        {
            // Pauses the calling thread for 100 ms after a display change, then returns focus to
            // No, the default answer.
            Thread.Sleep(100);
            No.Focus();
        }
    }
}
