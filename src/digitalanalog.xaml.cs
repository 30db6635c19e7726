/*
 * Asks whether the TV is connected digitally or by analog, configures data.TvObj for that choice
 * and decides the next wizard page. Init preselects the digital option, ChangeImage swaps the
 * pictures shown for each choice, and Main_KeyDown gives the arrow and Enter keys a fixed path
 * through the radio buttons and the bottom buttons. NextPage sets the control mode, then
 * initializes and saves the current configuration. It picks the next page by the radio choice in
 * demo mode, through the timer dialog in automatic mode, and by the TV type otherwise.
 */
namespace TVWizard2ft 
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for DigitalAnalog.xaml
    /// </summary>
    public partial class DigitalAnalog : Window
    {
        private void Init(object sender, EventArgs args)
        {
            // Closing goes to the shared handler in data.CommonUtils rather than a page-specific
            // one.
            this.Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            Next.Content = Application.Current.Properties["Next"];
            Cancel.Content = Application.Current.Properties["Cancel"];
            this.Title = data.title;
            this.FlowDirection = data.fd;

            // Setting IsChecked raises Checked, so ChangeImage runs here and the digital pictures
            // are shown from the start.
            DigitalRadio.IsChecked = true;
            Next.Focus();
            WindowStyle = WindowStyle.None;
        }

        void Main_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey.ToString() == "F4")
                data.CommonUtils.Unforce();

            // Tab from Cancel focuses DigitalRadio and marks the key handled but does not return.
            // Tab matches no case below, and since Cancel no longer has focus, the final else
            // focuses DigitalRadio again.
            if (Cancel.IsFocused)
                if (e.Key == Key.Tab)
                {
                    DigitalRadio.Focus();
                    e.Handled = true;
                }

            TraversalRequest tr = new TraversalRequest(FocusNavigationDirection.Next);

            // Left and Right become wrapped moves in tab order. Down goes from DigitalRadio to
            // AnalogRadio to Next, and Up goes from AnalogRadio to DigitalRadio and from
            // DigitalRadio to Next. From other controls, Up and Down fall through unhandled.
            switch (e.Key)
            {
                case Key.Left:
                    tr = new TraversalRequest(FocusNavigationDirection.Previous);
                    e.Handled = true;
                    break;
                case Key.Right:
                    tr = new TraversalRequest(FocusNavigationDirection.Next);
                    e.Handled = true;
                    break;
                case Key.Down:
                    if (DigitalRadio.IsFocused)
                    {
                        AnalogRadio.Focus();
                        e.Handled = true;
                        return;
                    }

                    else if (AnalogRadio.IsFocused)
                    {
                        Next.Focus();
                        e.Handled = true;
                        return;
                    }
         

                    break;
                case Key.Up:
                    if (AnalogRadio.IsFocused)
                    {
                        DigitalRadio.Focus();
                        e.Handled = true;
                        return;
                    }
                    else if (DigitalRadio.IsFocused)
                    {
                        Next.Focus();
                        e.Handled = true;
                        return;
                    }
                    
                    break;

                // Enter checks the focused radio button and moves focus to Next. It is marked
                // handled even when neither radio button has focus.
                case Key.Enter:
                    if (DigitalRadio.IsFocused)
                    {
                        DigitalRadio.IsChecked = true;
                        Next.Focus();
                    }

                    else if (AnalogRadio.IsFocused)
                    {
                        AnalogRadio.IsChecked = true;
                        Next.Focus();
                    }
                    e.Handled = true;

                    return;

            }

            tr.Wrapped = true;
            if (e.Handled)
            {

                // Only Back, Next and Cancel move along the tab order. From any other control,
                // such as a radio button after Left or Right, focus goes to DigitalRadio.
                if (Back.IsFocused)
                    Back.MoveFocus(tr);
                else if (Next.IsFocused)
                    Next.MoveFocus(tr);
                else if (Cancel.IsFocused)
                    Cancel.MoveFocus(tr);
                else
                    DigitalRadio.Focus();

                e.Handled = true;
            }

        }

        void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            // DragMove returns on mouse release, so the stored position is where later pages open.
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

        void NextPage(object sender, EventArgs e)
        {
            int i = 0;

            // Only Cancel stops here; every other sender, Back included, takes the path below.
            if (sender.Equals(Cancel))
            {
                data.CommonUtils.Unforce();
                return;
            }

            // In demo mode the next page follows only the radio choice: digital opens HDTVPage in
            // slot 3 and analog opens NoTv in slot 6, each pushed at the pre-incremented top.
            if (data.demoMode)
            {
                if ((bool)this.DigitalRadio.IsChecked)
                {
                    data.TvObj.SetTvControlTo(4);
                    data.DigitalSelected = true;
                    data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                    i = (int)WizardPage.HDTVPage;
                    ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                    data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                }
                else
                {
                    data.TvObj.SetTvControlTo(1);
                    data.DigitalSelected = false;
                    data.wizardPages[(int)WizardPage.NoTv] = new NoTv();
                    i = (int)WizardPage.NoTv;
                    ((NoTv)data.wizardPages[(int)WizardPage.NoTv]).InitializeComponent();
                    data.PageOrder[++data.top] = (uint)WizardPage.NoTv;
                }

                data.TvObj.Init();
                uint TvType = data.TvObj.TvType;
                data.TvObj.SaveCurrentConfig();

            }

            else
            {
                // Outside demo mode the configuration is saved right after Init, before the
                // automatic path can call RestoreOldConfig.
                if ((bool)DigitalRadio.IsChecked)
                {
                    data.TvObj.SetTvControlTo(4);
                    data.TvObj.Init();


                    uint TvType = data.TvObj.TvType;
                    data.TvObj.SaveCurrentConfig();
                    data.DigitalSelected = true;
                }
                else
                {
                    data.TvObj.SetTvControlTo(1);
                    data.TvObj.Init();

                    uint TvType = data.TvObj.TvType;
                    data.TvObj.SaveCurrentConfig();
                    data.DigitalSelected = false;
                }

                if (data.automatic == true)
                {
                    data.CommonUtils.SetConfig(true);
                

                    // ShowDialog blocks until the timer window closes, and its outcome is read
                    // back from the "Timer" application property.
                    data.td = new timer();
                    data.td.InitializeComponent();
                    data.td.ShowDialog();

                    // When the timer reports Cancel, the old configuration is restored and this
                    // page stays open with PageOrder unchanged.
                    if ((string)Application.Current.Properties["Timer"] == "Cancel")
                    {
                        data.TvObj.RestoreOldConfig();
                        return;
                    }
                    data.TvSet = true;
                    if ((string)Application.Current.Properties["Timer"] != "Cancel")
                    {
                        // Otherwise the sizing page is opened in slot 5.
                        data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                        i = (int)WizardPage.Sizing;
                        ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
                    }
                    else
                        return;
                }
                else
                {
                    // An SD page is chosen only for data.TvType 1 when data.Digital is 0 or analog
                    // was picked. For example, TvType 1 with Digital 1 and the digital option
                    // gives HDTVPage, while the analog option gives SDTVPage; any other TvType
                    // always gives HDTVPage.
                    if (data.TvType == 1 && (data.Digital == 0 || !(bool)DigitalRadio.IsChecked))
                    {
                        data.wizardPages[(int)WizardPage.SDTVPage] = new SDTVPage();
                        i = (int)WizardPage.SDTVPage;
                        ((SDTVPage)data.wizardPages[(int)WizardPage.SDTVPage]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.SDTVPage;
                    }
                    else
                    {
                        data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                        i = (int)WizardPage.HDTVPage;
                        ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                    }
                }


            }

            // Every path reaching here has set i to the slot just filled. The new window copies
            // the saved position and this window's size, then this one closes before currentP
            // records the new top page.
            data.wizardPages[i].Left = data.WindowLeft;
            data.wizardPages[i].Top = data.WindowTop;
            data.wizardPages[i].Height = this.Height;
            data.wizardPages[i].Width = this.Width;
            data.wizardPages[i].Show();
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }

        private void ChangeImage(object sender, RoutedEventArgs e)
        {
            // This handles Checked for both radio buttons but reads only DigitalRadio, so either
            // event shows the panel matching the current choice.
            if (DigitalRadio.IsChecked.Value)
            {
                DockImages.Visibility = Visibility.Visible;
                DockImagesAnalog.Visibility = Visibility.Collapsed;
            }
            else
            {
                DockImages.Visibility = Visibility.Collapsed ;
                DockImagesAnalog.Visibility = Visibility.Visible;
            }
        }

    } // End of class DigitalAnalog 

} // End of Namespace TVWizard2ft
