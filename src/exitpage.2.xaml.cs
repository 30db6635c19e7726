/*
 * Final wizard window: Init copies the shared title, flow direction and saved position and labels
 * the Nxt button from application properties. Its NextPage ends the whole process, and title-bar
 * dragging records the window position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using Microsoft.Win32;

namespace TVWizard2ft
{
    public partial class ExitPage : Window
    {
        void Init(object sender, EventArgs args)
        {
            this.Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);

            Nxt.Content = Application.Current.Properties["Finish"];
            Title = data.title;
            FlowDirection = data.fd;
            Nxt.Focus();

            WindowStyle = WindowStyle.None;
            Left = data.WindowLeft;
            Top = data.WindowTop;
            Nxt.Width = 100;
        }

        private void testing(object sender, RoutedEventArgs rr)
        {
        }

        private void Main_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
             // When F4 arrives as a system key, as with Alt+F4, focus is returned to Nxt.
             if (e.SystemKey.ToString() == "F4")
                Nxt.Focus();
        }

        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
        }

        public void ChangeUser(object sender, RoutedEventArgs e)
        {
        }

        private void NextPage(object sender, EventArgs e)
        {
            // Kill ends the process at once, so no Closing handlers or normal application shutdown
            // run.
            Process.GetCurrentProcess().Kill();
        }

        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }
    }
}
