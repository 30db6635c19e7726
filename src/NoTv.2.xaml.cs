/*
 * Runs the wizard page shown when no TV is found, where the user can retry detection, force TV
 * output or cancel. Init prepares the borderless window and checks Try again by default. NextPage
 * reads which button was pressed and which radio is checked, and builds the next page into
 * data.wizardPages. It then records that page's index on the data.PageOrder stack at data.top,
 * opens the page at the saved position and size, and closes this window. The title-bar drag
 * handler keeps the position in data.WindowLeft and data.WindowTop, so the next page opens where
 * this one was left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace TVWizard2ft
{
    public partial class NoTv : Window
    {
        private void Init(object sender, EventArgs args)
        {
            Closing += data.CommonUtils.Welcome_Closing;
            this.Title = data.title;
            Force.Content = Application.Current.Properties["Next"];
            Cancel.Content = Application.Current.Properties["Cancel"];
            this.FlowDirection = data.fd;
            data.backing = false;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // Back is collapsed, so the Back branch in NextPage cannot be reached by clicking on
            // this page.
            Back.Visibility = Visibility.Collapsed;
            Force.Focus();
            // The standard chrome is removed, so the window is moved through OnTitleBarDrag
            // instead.
            this.WindowStyle = WindowStyle.None;
            Application.Current.LoadCompleted += OnLoadCompleted;
            // The application-wide event is unhooked when the window closes, so Application no
            // longer keeps a reference to a closed page or calls it to adjust the main window.
            Closed += delegate { Application.Current.LoadCompleted -= OnLoadCompleted; };
            TryBtn.IsChecked = true;
        }

        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with the real key in SystemKey, so this check catches
            // the system close shortcut and routes it through Unforce.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs args)
        {
        }

        private void OnTitleBarDrag(Object sender, MouseButtonEventArgs e)
        {
            // DragMove returns only after the mouse button is released, so the stored coordinates
            // are the final position, which NextPage uses to place the next page.
            this.DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

        private void NextPage(System.Object sender, EventArgs e)
        {
            // The value stays 0 on the Cancel branch and when no radio is checked, so entry 0 of
            // data.wizardPages is the one positioned and shown at the end.
            int next = 0;
            if (sender.Equals(Cancel))
            {
                data.CommonUtils.Unforce();
            }
            else if (sender.Equals(Back))
            {
                data.wizardPages[1] = new Default();
                ((Default)data.wizardPages[1]).InitializeComponent();
                next = 1;
                // The pre-decrement pops the stack, then overwrites the new top with 1, so
                // currentP below reads the default page.
                data.PageOrder[--data.top] = 1;
            }
            else
            {
                // With Force chosen, a digital set is switched and saved at once; otherwise the
                // user picks a connector on page 2.
                if (ForceBtn.IsChecked.Value)
                {
                    if (data.TvObj.IsDigitalTVConnected != 0)
                    {
                        // In automatic mode a digital set is configured as Try again does it, and
                        // the wizard goes on to sizing.
                        if (!data.automatic)
                        {
                            // Control is switched, the object re-initialized and the configuration
                            // saved before DigitalSelected is set and the HDTV page is built.
                            data.TvObj.SetTvControlTo(4u);
                            data.TvObj.Init();
                            System.UInt32 tvType = data.TvObj.TvType;
                            data.TvObj.SaveCurrentConfig();
                            data.DigitalSelected = true;
                            data.wizardPages[3] = new HDTVPage();
                            ((HDTVPage)data.wizardPages[3]).InitializeComponent();
                            next = 3;
                            // The pre-increment pushes onto the stack: with top at 2, top becomes
                            // 3 and PageOrder[3] holds 3.
                            data.PageOrder[++data.top] = 3;
                        }
                        else
                        {
                            data.TvObj.SetTvControlTo(4u);
                            data.TvObj.Init();
                            data.TvObj.SaveCurrentConfig();
                            data.DigitalSelected = true;
                            data.CommonUtils.SetConfig(true);
                            data.wizardPages[5] = new SizingPage();
                            ((SizingPage)data.wizardPages[5]).InitializeComponent();
                            next = 5;
                            data.PageOrder[++data.top] = 5;
                        }
                    }
                    else
                    {
                        data.wizardPages[2] = new ConnectorSelectionPage();
                        ((ConnectorSelectionPage)data.wizardPages[2]).InitializeComponent();
                        next = 2;
                        data.PageOrder[++data.top] = 2;
                    }
                }
                else if (TryBtn.IsChecked.Value)
                {
                    // Exit followed by Init repeats detection, so TvType and IsDigitalTVConnected
                    // below come from this new pass.
                    data.TvObj.Exit();
                    data.TvObj.Init();
                    if (data.TvObj.TvType == 0 && data.TvObj.IsDigitalTVConnected == 0)
                    {
                        // When nothing is detected, the handler returns before the show-and-close
                        // steps, which leaves this window open for another try.
                        return;
                    }
                    if (!data.automatic)
                    {
                        // TvType is copied only in manual mode; the automatic branch does not copy
                        // it.
                        data.TvType = data.TvObj.TvType;
                        if (data.TvObj.IsDigitalTVConnected != 0)
                        {
                            data.TvObj.SetTvControlTo(4u);
                            data.TvObj.Init();
                            System.UInt32 tvType = data.TvObj.TvType;
                            data.TvObj.SaveCurrentConfig();
                            data.DigitalSelected = true;
                            data.wizardPages[3] = new HDTVPage();
                            ((HDTVPage)data.wizardPages[3]).InitializeComponent();
                            next = 3;
                            data.PageOrder[++data.top] = 3;
                        }
                        else if (data.TvObj.TvType == 1)
                        {
                            data.wizardPages[4] = new SDTVPage();
                            ((SDTVPage)data.wizardPages[4]).InitializeComponent();
                            next = 4;
                            data.PageOrder[++data.top] = 4;
                        }
                        else
                        {
                            data.wizardPages[3] = new HDTVPage();
                            ((HDTVPage)data.wizardPages[3]).InitializeComponent();
                            next = 3;
                            data.PageOrder[++data.top] = 3;
                        }
                    }
                    else
                    {
                        // Automatic mode skips the type pages: a digital set is configured first,
                        // then SetConfig(true) runs for every detected set before the sizing page.
                        if (data.TvObj.IsDigitalTVConnected != 0)
                        {
                            data.TvObj.SetTvControlTo(4u);
                            data.TvObj.Init();
                            System.UInt32 tvType = data.TvObj.TvType;
                            data.TvObj.SaveCurrentConfig();
                            data.DigitalSelected = true;
                        }
                        data.CommonUtils.SetConfig(true);
                        data.wizardPages[5] = new SizingPage();
                        ((SizingPage)data.wizardPages[5]).InitializeComponent();
                        next = 5;
                        data.PageOrder[++data.top] = 5;
                    }
                }
                else
                {
                    // This branch is reached when neither radio button is checked.
                    data.CommonUtils.Unforce();
                }
            }
            // The next page takes the saved window position and this window's size, so the wizard
            // appears in place while this one closes.
            data.wizardPages[next].Left = data.WindowLeft;
            data.wizardPages[next].Top = data.WindowTop;
            data.wizardPages[next].Height = this.Height;
            data.wizardPages[next].Width = this.Width;
            data.wizardPages[next].Show();
            this.Close();
            // This is read after the push or pop above, so it names the page just shown; after
            // Back it is 1.
            data.currentP = (int)data.PageOrder[data.top];
        }

        private void OnLoadCompleted(object sender, EventArgs e)
        {
            // Only a NavigationWindow as the main window is set up; any other, or none, is left.
            NavigationWindow Window = Application.Current.MainWindow as NavigationWindow;
            if (Window != null)
            {
                Window.ShowsNavigationUI = false;
                Application.Current.MainWindow.Title = data.title;
                Window.ResizeMode = ResizeMode.CanResizeWithGrip;
            }
        }
        public void HideWin()
        {
            // Closes this page directly, without going through NextPage.
            this.Close();
        }
    }
}
