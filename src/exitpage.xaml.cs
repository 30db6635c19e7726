/*
 * Shows the wizard's last page at the shared window position; its only button ends the
 * application.
 */
namespace TVWizard2ft 
{
    using System;
    using System.Security.Principal;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Diagnostics;


    /// <summary>
    /// Interaction logic for exitpage.xaml
    /// </summary>
    public partial class ExitPage : Window 
    {
        private void Init(object sender, EventArgs args)
        {
            this.Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            Nxt.Content = Application.Current.Properties["Finish"];
            this.Title = data.title;
            this.FlowDirection = data.fd;

            Nxt.Focus();
            WindowStyle = WindowStyle.None;
            // The position comes from data here too, so the page is placed where the last page was
            // dragged even before its caller sets Left and Top.
            this.Left = data.WindowLeft;
            this.Top = data.WindowTop;
            this.Nxt.Width = 100;
        }

        private void testing(object sender, RoutedEventArgs rr)
        {
        }

        void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 here only moves focus to Nxt; unlike the other pages, it does not call
            // Unforce.
            if (e.SystemKey.ToString() == "F4")          
            {               
                Nxt.Focus();
            }
        }

        void OnMouseEnter(object sender, MouseEventArgs args)
        {         
        }

        public void ChangeUser(object sender, RoutedEventArgs e)
        {

        }

        void NextPage(object sender, EventArgs e)
        {
            // Kill ends the process at once, so no Closing handlers, Welcome_Closing included, run
            // on this path.
            Process.GetCurrentProcess().Kill();
        }

        void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
           
            // The drop position is stored once DragMove returns on mouse release.
            DragMove();
            data.WindowLeft = this.Left;
            data.WindowTop = this.Top;
        }

    } // End of class ExitPage

} // End of Namespace TVWizard2ft
