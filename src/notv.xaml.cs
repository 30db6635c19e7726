/*
 * Handles the page shown when no TV was found and lets the user try detection again, force setup
 * anyway, or cancel. Init labels the buttons from the captions stored in application properties by
 * the Default page, hides Back and preselects Try again. NextPage acts on the chosen radio button:
 * it reinitializes or configures data.TvObj, creates the next page in data.wizardPages, and pushes
 * its index onto data.PageOrder. It then shows that page at the stored position and size before
 * closing itself. While open, the page also hooks the application's LoadCompleted event to hide
 * the navigation UI of a navigation main window, and unhooks it on close.
 */
#pragma warning disable 1591

namespace TVWizard2ft
{
    using System;
    using System.Windows;
    using System.Windows.Ink;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Xml;
    using System.Windows.Threading;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Windows.Navigation;

    /// <summary>
    /// notv.xaml 的交互逻辑
    /// </summary>
    public partial class NoTv : Window
    {
        #region private methods

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Init(object sender, EventArgs args)
        {
            // Closing through the title-bar close goes through the same shared handler as the
            // other pages.
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);

            Title = data.title;
            Force.Content = Application.Current.Properties["Next"];
            Cancel.Content = Application.Current.Properties["Cancel"];
            this.FlowDirection = data.fd;
            data.backing = false;
            // With Back collapsed, the page is normally driven by Force (captioned Next), Cancel
            // and the radio choice. Any sender other than Cancel or Back proceeds by the radio
            // buttons.
            Back.Visibility = Visibility.Collapsed;

            Force.Focus();
            //改动发现在CW分辨率时，一个页面中有滚动条
            WindowStyle = WindowStyle.None;

            // A separate new delegate is used for removal, which still unhooks the handler because
            // delegates compare by target and method. Without the Closed handler, the application
            // event would keep calling into this closed page.
            Application.Current.LoadCompleted += new LoadCompletedEventHandler(OnLoadCompleted);
            Closed += delegate { Application.Current.LoadCompleted -= new LoadCompletedEventHandler(OnLoadCompleted); };

            // Try again is preselected, so pressing the forward button straight away repeats
            // detection.
            TryBtn.IsChecked = true;
        }

        #region XAML_Interaction_Edited
        /// <summary>
        /// 捕捉并处理键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // This reacts to Alt+F4, since SystemKey is set only for keys pressed with Alt.
            if((e.SystemKey).ToString()=="F4")
            data.CommonUtils.Unforce();
        }
        /// <summary>
        /// 鼠标进入时出发的功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
        }
        #endregion
        //标题部分加入移动功能
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {

            this.DragMove();
            data.WindowLeft = this.Left;
            data.WindowTop = this.Top;
            
        }

        /// <summary>
        /// Next button处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPage(object sender, EventArgs e)
        {
            // windowIndex selects which entry of data.wizardPages is positioned and shown at the
            // end.
            int windowIndex = 0;

            if (sender.Equals(Cancel))
            {
                data.CommonUtils.Unforce();
            }
            else if (sender.Equals(Back))//处理Back按纽
            {
                data.wizardPages[(int)WizardPage.Default] = new Default();

                ((Default)data.wizardPages[(int)WizardPage.Default]).InitializeComponent();
                
                windowIndex = (int)WizardPage.Default;
                
                // The pre-decrement pops the stack index and overwrites that slot with the Default
                // page.
                data.PageOrder[--data.top] = (uint)WizardPage.Default;
            }
            else if ((bool)ForceBtn.IsChecked)
            {
                // With Force chosen, a digital TV is set up as Try again sets it up: its format is
                // picked by hand in manual mode and applied at once in automatic mode. Without a
                // digital TV, the user picks the connector by hand.
                if (data.TvObj.IsDigitalTVConnected != 0)
                {
                    if (!(data.automatic))
                    {
                        data.TvObj.SetTvControlTo(4);
                        data.TvObj.Init();
                        uint tvType = data.TvObj.TvType;
                        data.TvObj.SaveCurrentConfig();
                        data.DigitalSelected = true;

                        data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                        ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                        windowIndex = (int)WizardPage.HDTVPage;
                        data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                    }
                    else
                    {
                        data.TvObj.SetTvControlTo(4);
                        data.TvObj.Init();
                        data.TvObj.SaveCurrentConfig();
                        data.DigitalSelected = true;
                        // In automatic mode the configuration is applied here directly, and the
                        // wizard moves to sizing without the timer confirmation that the Default
                        // page uses.
                        data.CommonUtils.SetConfig(true);

                        data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                        ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();
                        windowIndex = (int)WizardPage.Sizing;
                        data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
                    }
                }
                else
                {
                    // Without a digital TV, Force always leads to connector selection, in either
                    // mode.
                    data.wizardPages[(int)WizardPage.ConnectionSelection] = new ConnectorSelectionPage();
                    ((ConnectorSelectionPage)data.wizardPages[(int)WizardPage.ConnectionSelection]).InitializeComponent();
                    windowIndex = (int)WizardPage.ConnectionSelection;
                    data.PageOrder[++data.top] = (uint)WizardPage.ConnectionSelection;
                }
            }
            else if ((bool)TryBtn.IsChecked)
            {
                // Exit followed by Init makes the TV object run detection again, so the checks
                // below see fresh values.
                data.TvObj.Exit();
                data.TvObj.Init();
                
                // If detection still finds nothing, the method returns and this page stays open
                // for another try.
                if (data.TvObj.TvType == 0 && data.TvObj.IsDigitalTVConnected ==0)
                    return;
                    
                if (!(data.automatic))
                {
                    // Only the manual path refreshes the cached data.TvType. The automatic path
                    // leaves it as it was.
                    data.TvType = data.TvObj.TvType;

                    // The digital check comes first. Example: TvType 1 with a digital TV connected
                    // goes to the HD page, not the SD page. Only TvType 1 without a digital TV
                    // reaches the SD page.
                    if (data.TvObj.IsDigitalTVConnected != 0)
                        {
                            data.TvObj.SetTvControlTo(4);
                            data.TvObj.Init();
                            uint tvType = data.TvObj.TvType;
                            data.TvObj.SaveCurrentConfig();
                            data.DigitalSelected = true;

                            data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                            ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                            windowIndex = (int)WizardPage.HDTVPage;
                            data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                        }
                        else if (data.TvObj.TvType == 1)
                        {
                            data.wizardPages[(int)WizardPage.SDTVPage] = new SDTVPage();
                            ((SDTVPage)data.wizardPages[(int)WizardPage.SDTVPage]).InitializeComponent();
                            windowIndex = (int)WizardPage.SDTVPage;
                            data.PageOrder[++data.top] = (uint)WizardPage.SDTVPage;
                        }
                        else
                        {
                            data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
                            ((HDTVPage)data.wizardPages[(int)WizardPage.HDTVPage]).InitializeComponent();
                            windowIndex = (int)WizardPage.HDTVPage;
                            data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;
                        }
                }//已经切换模式为数字端口，直接进入自动配置界面
                else
                {
                    // In automatic mode a digital TV is switched to and saved first. Configuration
                    // is then applied for whatever is connected, and the wizard moves to sizing.
                    if (data.TvObj.IsDigitalTVConnected != 0)
                        {
                            data.TvObj.SetTvControlTo(4);
                            data.TvObj.Init();
                            uint tvType = data.TvObj.TvType;
                            data.TvObj.SaveCurrentConfig();
                         data.DigitalSelected = true;
                        }
                    data.CommonUtils.SetConfig(true);

                    data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                    ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();

                    windowIndex = (int)WizardPage.Sizing;
                    data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
                }
            }
            else
            {
                //提示框
                data.CommonUtils.Unforce();
            }

            // The next page takes the stored position and this window's size. It is shown before
            // this window closes, and currentP is read from the top of the stack afterwards.
            data.wizardPages[windowIndex].Left = data.WindowLeft;
            data.wizardPages[windowIndex].Top = data.WindowTop;
            data.wizardPages[windowIndex].Height = this.Height;
            data.wizardPages[windowIndex].Width = this.Width;
            data.wizardPages[windowIndex].Show();
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }

        #endregion
        /// <summary>
        /// 内容加载完成时，设置导航窗口。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoadCompleted(Object sender, EventArgs e)
        {
            //ShowsNavigationUI: false; ResizeMode: CanResizeWithGrip
            NavigationWindow navigationWindow = Application.Current.MainWindow as NavigationWindow;
            // The main window may not be a navigation window. In that case the cast yields null
            // and nothing is changed.
            if (navigationWindow != null)
            {
                navigationWindow.ShowsNavigationUI = false;
                Application.Current.MainWindow.Title = data.title;
                navigationWindow.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            }
            
        }
        /// <summary>
        /// 隐藏当前窗口
        /// </summary>
        public void HideWin()
        {
            // The page is closed rather than hidden, which also runs the Closed handler that
            // unhooks LoadCompleted.
            this.Close();
        }

    }
}
#pragma warning restore 1591
