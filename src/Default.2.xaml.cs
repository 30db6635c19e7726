/*
 * Runs the wizard's first window, which reads the TV type and digital connection state and sends
 * the user on to the right setup page. Init sets the layout direction and reads the TV state into
 * members of data, switching TV control when type 0 reports a digital connection. It also stores
 * the localized button captions in Application.Current.Properties and restores the Auto or Manual
 * choice. NextPage records that choice and picks a page index from TvType, Digital, Forced,
 * demoMode and automatic. It then creates the page in data.wizardPages, pushes its index onto
 * data.PageOrder, shows it in this window's place and closes itself.
 */
#pragma warning disable 1591

using System;

namespace TVWizard2ft {
    
    
    /// <summary>
    /// Default
    /// </summary>
    public partial class Default : System.Windows.Window {
        
        private void Init(object sender, System.EventArgs args) {
            // The Closing handler is attached first, so closing the window at any later point runs
            // data.CommonUtils.Welcome_Closing.
            this.Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            // Hide TitleBar. Window is draggable by the title bar
            this.WindowStyle = System.Windows.WindowStyle.None;

            // Any AlignmentTag text other than exactly "LeftToRight", including an empty one,
            // gives RightToLeft.
            String Alignment = this.AlignmentTag.Text;

            if (Alignment == "LeftToRight")
            {
                data.fd = System.Windows.FlowDirection.LeftToRight;
            }
            else
            {
                data.fd = System.Windows.FlowDirection.RightToLeft;
            }

            data.title = this.Title;
            this.FlowDirection = data.fd;
            data.Digital = 0;

            // get TvType set
            data.TvType = data.TvObj.TvType;

            // get digital connectivity
            data.Digital = data.TvObj.IsDigitalTVConnected;

            // data.TvType keeps the value read before the switch, so NextPage still sees TvType 0
            // with Digital nonzero and goes to the HDTV page in manual mode.
            if ((data.TvType == 0) && (data.Digital != 0))
            {
                data.TvObj.SetTvControlTo(4u);

                // and let the display manager update its variables
                data.TvObj.Init();
                uint NewDisplayType = data.TvObj.TvType;

                //And save Changes
                data.TvObj.SaveCurrentConfig();

                data.DigitalSelected = true;
            }

            data.formatByCountry = true;

            //Set Welcome Page Text
            System.Windows.Application.Current.Properties["Next"] = this.NextText.Text;
            System.Windows.Application.Current.Properties["Back"] = this.BackText.Text;
            System.Windows.Application.Current.Properties["Cancel"] = this.CancelText.Text;
            System.Windows.Application.Current.Properties["Yes"] = this.YesText.Text;
            System.Windows.Application.Current.Properties["No"] = this.NoText.Text;
            System.Windows.Application.Current.Properties["Finish"] = this.FinishText.Text;

            // Ok is taken from the element's Content rather than Text.
            System.Windows.Application.Current.Properties["Ok"] = this.OkText.Content;

            Next.Content = System.Windows.Application.Current.Properties["Next"];
            Cancel.Content = System.Windows.Application.Current.Properties["Cancel"];

            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd = new System.Xml.XmlDocument();
            // With no resolver, loading does not fetch DTDs or other external resources referenced
            // by the XML.
            xd.XmlResolver = null;

            try
            {
                // Custom.xml is looked for next to the executing assembly; any failure to find or
                // parse it is swallowed and the window still opens.
                string FilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                xd.Load(FilePath + "\\Custom.xml");

            }
            catch (Exception)
            {

            }
            if (data.automatic)
            {
                this.AutoRadioBtn.IsChecked = true;
            }

            else
            {
                this.ManualRadioBtn.IsChecked = true;
            }
            Next.Focus();
        }

        /// <summary>
        /// DragMove stands in for the hidden title bar; WPF only allows it while the left mouse
        /// button is down.
        /// </summary>
        private void OnTitleBarDrag(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.DragMove();
        }

        private void Main_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // With Alt held, WPF reports the real key in SystemKey, so this catches Alt+F4.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
        }

        /// <summary>
        /// The same handler serves both Next and Cancel, told apart by sender, and the mode choice
        /// is saved before the Cancel check.
        /// </summary>
        private void NextPage(object sender, System.EventArgs e) {
            int Next = 0;

            if (this.AutoRadioBtn.IsChecked.Value)
            {
                data.automatic = true;
            }
            else
            {
                data.automatic = false;
            }

            //If Cancel is pressed in Welcome Page exit the Application directly
            if (sender.Equals(this.Cancel))
            {
                data.CommonUtils.Unforce();
                return;
            }
            else if ((data.TvType != 0) && (data.Digital != 0))
            {
                data.wizardPages[9] = new DigitalAnalog();
                ((DigitalAnalog)data.wizardPages[9]).InitializeComponent();
                Next = 9;
                // PageOrder is a stack of visited page indices topped by data.top; with top 0,
                // this sets top to 1 and PageOrder[1] to 9.
                data.PageOrder[++data.top] = 9;

            }
            else
            {
                // Forced with Manual goes to connector selection whatever the TV type is.
                if (data.Forced && this.ManualRadioBtn.IsChecked.Value)
                {
                    data.wizardPages[2] = new ConnectorSelectionPage();
                    ((ConnectorSelectionPage)data.wizardPages[2]).InitializeComponent();
                    Next = 2;
                    data.PageOrder[++data.top] = 2;

                }
                else if ((data.TvType == 0) && (data.Digital == 0))
                {
                    data.wizardPages[6] = new NoTv();
                    ((NoTv)data.wizardPages[6]).InitializeComponent();
                    Next = 6;
                    data.PageOrder[++data.top] = 6;
                }

                else if (!data.automatic)// check for Advanced mode
                {
                    if (data.demoMode)
                    {
                        data.wizardPages[9] = new DigitalAnalog();
                        ((DigitalAnalog)data.wizardPages[9]).InitializeComponent();
                        Next = 9;
                        data.PageOrder[++data.top] = 9;

                    }
                    else
                    {
                        // TvType 1 without digital gets the SDTV page, and every other combination
                        // reaching here gets the HDTV page.
                        if ((data.TvType == 1) && (data.Digital == 0))
                        {
                            data.wizardPages[4] = new SDTVPage();
                            Next = 4;
                            ((SDTVPage)data.wizardPages[4]).InitializeComponent();
                            data.PageOrder[++data.top] = 4;
                        }
                        else
                        {
                            data.wizardPages[3] = new HDTVPage();
                            Next = 3;
                            ((HDTVPage)data.wizardPages[3]).InitializeComponent();
                            data.PageOrder[++data.top] = 3;
                        }

                    }
                }
                else
                {
                    // Automatic mode applies the configuration, then waits on the modal timer
                    // dialog. If it leaves "Cancel" in Properties["Timer"], the old configuration
                    // is restored and the window stays open without navigating.
                    data.CommonUtils.SetConfig(true);

                    data.td = new timer();
                    data.td.InitializeComponent();
                    data.td.ShowDialog();

                    if ((string)System.Windows.Application.Current.Properties["Timer"] == "Cancel")
                    {
                        data.TvObj.RestoreOldConfig();
                        return;
                    }
                    else
                    {
                        data.TvSet = true;
                    }

                    if ((string)System.Windows.Application.Current.Properties["Timer"] != "Cancel")
                    {
                        data.wizardPages[5] = new SizingPage();
                        Next = 5;
                        ((SizingPage)data.wizardPages[5]).InitializeComponent();

                        data.PageOrder[++data.top] = 5;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // The new page opens at the saved window position with this window's size. Once this
            // window closes, currentP holds the index just pushed.
            data.wizardPages[Next].Left = data.WindowLeft;
            data.wizardPages[Next].Top = data.WindowTop;
            data.wizardPages[Next].Height = this.Height;
            data.wizardPages[Next].Width = this.Width;
            data.wizardPages[Next].Show();
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }
    }
}

#pragma warning restore 1591
