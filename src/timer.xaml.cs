/*
 * Shows a modal confirmation dialog that counts down once a second from 15 and treats no answer as
 * Cancel. The caller reads the outcome from the "Timer" application property. Init sets it to
 * "Cancel" first, Yes changes it to "OK", and No or the countdown reaching zero leave it as
 * "Cancel" before closing. The tick handler updates and closes the dialog through data.td, so the
 * shown instance must be the one stored there. While open, the dialog returns focus to No after
 * display-settings changes, and it unhooks that handler when closed.
 */
#pragma warning disable 1591

namespace TVWizard2ft
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Microsoft.Win32;
    using Cursor = System.Windows.Input.Cursor;
    using Path = System.Windows.Shapes.Path;
    using MessageBox = System.Windows.MessageBox;
    using System.Windows.Threading;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// timer.xaml 的交互逻辑
    /// 已经支持多语言
    /// </summary>
    public partial class timer : Window
    {
        //等待时间显示
        public timer tt = null;

        //定时器
        DispatcherTimer dt = null;

        //等待时间
        private int countdown;

        /// <summary>
        /// This holds the original text of timertext, captured before the ticks overwrite it, so
        /// each tick rebuilds the message from it.
        /// </summary>
        private string m_timerText;

        public timer()
        {
            InitializeComponent();
            this.tt = this;
            this.countdown = 15;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Init(object sender, EventArgs args)
        {
            Yes.Content = Application.Current.Properties["Yes"];
            No.Content = Application.Current.Properties["No"];
            m_timerText = timertext.Text;

            //改动发现在CW分辨率时，字“Back”没显示
            WindowStyle = WindowStyle.None;

            //窗口坐标
            this.FlowDirection = data.fd;
            // Equal minimum and maximum values fix the dialog at 415 by 300.
            this.MaxHeight = 300;
            this.MaxWidth = 415;
            this.MinHeight = 300;
            this.MinWidth = 415;

            countdown = 15;
     
            // Presetting "Cancel" means any close other than Yes, Alt+F4 included, reports Cancel
            // to the caller.
            Application.Current.Properties["Timer"] = "Cancel";

            dt = new DispatcherTimer();
            dt.Tick += new EventHandler(TimeOver);
            // The timer ticks once per second on the dispatcher thread, so TimeOver can touch the
            // controls directly.
            dt.Interval = new TimeSpan(0, 0, 1);
            dt.Start();

            No.Focus();
            // SystemEvents is static and holds its handlers, so the Closed handler unhooks this
            // one to release the closed dialog.
            SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);
            Closed += delegate { SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange); };

        }

        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void TimeOver(Object source, EventArgs e)
        {
            // Example: the first tick shows 14 and sets countdown to 14. After the fifteenth tick
            // the text shows 0, countdown reaches 0, the timer stops and the dialog closes with
            // "Cancel".
            data.td.timertext.Text = Reverting.Text + " " + (countdown - 1) + " " + m_timerText;
            countdown--;
            if (0 == countdown)
            {
                dt.Stop();
                Application.Current.Properties["Timer"] = "Cancel";
                data.td.Close();
            }
        }

        /// <summary>
        /// 等待时间
        /// </summary>
        private void Countdown()
        {
            
            int value = 15;
            for (value = 15; value >= 0; value--)
            {
                
                
            }
            // Like the tick handler at zero, this reports Cancel and closes the dialog held in
            // data.td.
            Application.Current.Properties["Timer"] = "Cancel";
            data.td.Close();
        }
        /// <summary>
        /// Yes/No button处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void ButtonClick(object sender, EventArgs e)
        {
            
            // Only Yes yields "OK". Any other sender yields "Cancel".
            if (sender.Equals(Yes))
            {
                
                Application.Current.Properties["Timer"] = "OK";
            }
                
            else
            {
                
                Application.Current.Properties["Timer"] = "Cancel";
            }
            // The timer is stopped before closing so that no tick runs against a closed dialog.
            dt.Stop();
            Close();
        }

        /// <summary>
        /// 当屏幕分辨率改变时，跳转到这个函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Displaychange(Object sender, EventArgs e)
        {
            // After a display-settings change, the handler pauses 100 ms and puts keyboard focus
            // back on No, the answer that leads the caller to restore the old configuration.
            Thread.Sleep(100);
            No.Focus();
        }

    }
   
}
#pragma warning restore 1591
