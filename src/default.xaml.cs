//-----------------------------------------------------------------------
#pragma warning disable 1591

namespace TVWizard2ft
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Xml;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Default.xaml 的交互逻辑
    /// </summary>
    public partial class Default : Window
    {
        #region private methods
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Init(object sender, EventArgs args)
        {
            //增加注册“close button on the Windows title bar”功能的代码
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);

            //改动发现在CW分辨率时，一个页面中有滚动条
            WindowStyle = WindowStyle.None;

            string st = AlignmentTag.Text;
            if (st == "LeftToRight")
            {
                data.fd = System.Windows.FlowDirection.LeftToRight;
            }
            else
            {
                data.fd = System.Windows.FlowDirection.RightToLeft;
            }
            // The title is stored in data.title so that later pages, such as NoTv and Exiting,
            // show the same caption.
            data.title = this.Title;
            //窗口坐标
            this.FlowDirection = data.fd;

            data.Digital = 0;
            // TvType and the digital-connection state are read once here and cached in data.
            // NextPage branches on these cached values and does not query the TV object again.
            data.TvType = data.TvObj.TvType;
            data.Digital = data.TvObj.IsDigitalTVConnected;
            // Example: with TvType 0 and a digital TV connected, the TV control is switched,
            // reinitialized and its current configuration saved before anything changes.
            // data.TvType keeps the value read before the switch, so NextPage later sends this
            // case to the HDTV page in manual mode, or to the timer in automatic mode.
            if (data.TvType == 0 && data.Digital != 0)     /*正常情况下*/
            {
                data.TvObj.SetTvControlTo(4);
                data.TvObj.Init();
                uint tvType = data.TvObj.TvType;
                data.TvObj.SaveCurrentConfig();
                data.DigitalSelected = true;
            }

            data.formatByCountry = true;
                

            // The button captions come from this page's localized text elements and are stored in
            // application-wide properties. Later pages and the timer dialog label their buttons
            // from these keys, so this page has to run first for the keys to exist. Ok is taken
            // from Content, not Text.
            Application.Current.Properties["Next"] = NextText.Text;
            Application.Current.Properties["Back"] = BackText.Text;
            Application.Current.Properties["Cancel"] = CancelText.Text;
            Application.Current.Properties["Yes"] = YesText.Text;
            Application.Current.Properties["No"] = NoText.Text;
            Application.Current.Properties["Finish"] = FinishText.Text;
            Application.Current.Properties["Ok"] = OkText.Content;

            Next.Content = Application.Current.Properties["Next"];
            Cancel.Content = Application.Current.Properties["Cancel"];
            // Custom.xml is looked for in the directory of the executing assembly. Any exception
            // from building the path or loading the file is swallowed, so the page still opens
            // without it.
            XmlDocument doc = new XmlDocument();

            try
            {
                string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                doc.Load(path + "\\Custom.xml");
            }
            catch (Exception)
            { }

            // The radio buttons are restored from data.automatic, so a revisited page shows the
            // last choice. NextPage writes the choice back.
            if (data.automatic)
            {
                AutoRadioBtn.IsChecked = true;
            }
            else
            {
                ManualRadioBtn.IsChecked = true;
            }
            Next.Focus();
            
        }

        //标题部分加入移动功能
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            // Because the window has no system title bar, dragging the title area moves it. Unlike
            // NoTv and Exiting, this page does not save its new position into
            // data.WindowLeft/WindowTop, so the next page opens at the position stored earlier.
            this.DragMove();

        }

        /// <summary>
        /// 捕捉并处理键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // SystemKey carries the key only when it is pressed with Alt, so this reacts to Alt+F4
            // and hands control to CommonUtils.Unforce.
            if ((e.SystemKey).ToString() == "F4")
                data.CommonUtils.Unforce();
        }

        /// <summary>
        /// Next button处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPage(object sender, EventArgs e)
        {
            // windowIndex selects the entry of data.wizardPages that is positioned and shown at
            // the end. Every branch that does not return sets it.
            int windowIndex = 0;

            // The mode choice is saved before the Cancel check, so it is kept even when the user
            // cancels.
            if (AutoRadioBtn.IsChecked == true)
            {
                data.automatic = true;
            }
            else
            {
                data.automatic = false;
            }


            // Cancel shares this handler. It leaves through Unforce and opens no other page.
            if (sender.Equals(Cancel))
            {
                data.CommonUtils.Unforce();

                return;
            }

            // Example: TvType 1 with a digital TV also connected goes straight to the dual page,
            // whatever the mode or the Forced flag.
            if (data.TvType != 0 && data.Digital != 0)     /*正常情况下*/
            {
                data.wizardPages[(int)WizardPage.DualTVPage] = new DigitalAnalog();
                ((DigitalAnalog)data.wizardPages[(int)WizardPage.DualTVPage]).InitializeComponent();
                windowIndex = (int)WizardPage.DualTVPage;
                // PageOrder is used as a stack of visited pages with data.top as its index. The
                // pre-increment pushes the new page, and currentP is read back from the top after
                // the switch.
                data.PageOrder[++data.top] = (uint)WizardPage.DualTVPage;
            }
            else
            {
                //存在模拟端口时
                if (data.Forced && (bool)ManualRadioBtn.IsChecked)
                {
                    data.wizardPages[(int)WizardPage.ConnectionSelection] = new ConnectorSelectionPage();
                    ((ConnectorSelectionPage)data.wizardPages[(int)WizardPage.ConnectionSelection]).InitializeComponent();
                    windowIndex = (int)WizardPage.ConnectionSelection;
                    data.PageOrder[++data.top] = (uint)WizardPage.ConnectionSelection;
                }
                //Neither a digital or analog TV connected
                else if (data.TvType == 0 && data.Digital == 0)
                {
                    data.wizardPages[(int)WizardPage.NoTv] = new NoTv();
                    ((NoTv)data.wizardPages[(int)WizardPage.NoTv]).InitializeComponent();
                    windowIndex = (int)WizardPage.NoTv;
                    data.PageOrder[++data.top] = (uint)WizardPage.NoTv;
                }//Manaul setup selected
                else if (!data.automatic)
                {
                    // In demo mode, manual setup always goes to the dual page, whatever was
                    // detected.
                    if (data.demoMode == true)
                    {
                        data.wizardPages[(int)WizardPage.DualTVPage] = new DigitalAnalog();
                        ((DigitalAnalog)data.wizardPages[(int)WizardPage.DualTVPage]).InitializeComponent();
                        windowIndex = (int)WizardPage.DualTVPage;
                        data.PageOrder[++data.top] = (uint)WizardPage.DualTVPage;
                    }
                    else if (data.TvType == 1 && data.Digital == 0)
                    {
                        data.wizardPages[(int)WizardPage.SDTVPage] = new SDTVPage();
                        windowIndex = (int)WizardPage.SDTVPage;
                        ((SDTVPage)data.wizardPages[(int)WizardPage.SDTVPage]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.SDTVPage;
                    }
                    else
                    {
                        data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                        windowIndex = (int)WizardPage.HDTVPage;
                        ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                    }
                }
                else
                {
                    
                    // In automatic mode the configuration is applied first. The modal timer dialog
                    // then blocks until the user answers or the countdown ends, and it writes "OK"
                    // or "Cancel" to the "Timer" property.
                    data.CommonUtils.SetConfig(true);

                    data.td = new timer();
                    data.td.InitializeComponent();
                    data.td.ShowDialog();

                    // On Cancel, whether from No, a closed dialog or the countdown reaching zero,
                    // the earlier TV configuration is restored. The method returns with nothing
                    // pushed onto PageOrder, so this page stays open.
                    if ((string)Application.Current.Properties["Timer"] == "Cancel")
                    {
                        
                        data.TvObj.RestoreOldConfig();
                        return;
                    }

                    // TvSet records that the user confirmed the automatically applied
                    // configuration.
                    data.TvSet = true;

                    if ((string)Application.Current.Properties["Timer"] != "Cancel")
                    {
                        data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                        windowIndex = (int)WizardPage.Sizing;
                        ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();
                        data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
                    }
                    else
                    {
                        return;
                    }
                }
            }


            // The next page takes the stored position and this window's size, so the wizard
            // appears to stay in place. It is shown before this window closes, and currentP is
            // updated after the close.
            data.wizardPages[windowIndex].Left = data.WindowLeft;
            data.wizardPages[windowIndex].Top = data.WindowTop;
            data.wizardPages[windowIndex].Height = this.Height;
            data.wizardPages[windowIndex].Width = this.Width;
            data.wizardPages[windowIndex].Show();
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];

        }
        #endregion
    }
}
#pragma warning restore 1591
