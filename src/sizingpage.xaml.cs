/*
 * Lets the user shrink, grow and move the TV picture with six step buttons, sending each change to
 * data.TvObj and then reading the limits and accepted values back from it. Init copies the current
 * values, loads the limits through InitValues and sets which buttons can be used; when none can,
 * the Loaded handler skips straight to the exit page. SetConfig and Config change values, call
 * SetControlParams, then reload through InitValues so local state matches what the device reports.
 * Position, size, the page stack and the window geometry are shared with the other pages through
 * the static members of data.
 */
namespace TVWizard2ft 
{
    using System;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Xml;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Xml.XPath;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for sizingpage.xaml
    /// </summary>
    public partial class SizingPage : Window
    {
        /// <summary>
        /// EnableDisableButtons and the Restore and Previous branches of Config use these values.
        /// Init copies them from data, while SetConfig changes data.PX, data.PY and data.CSz
        /// instead.
        /// </summary>
        public static int PX;
        public static int PY;
        public static int Sz;

        /// <summary>
        /// Only InitValues writes these, so they always hold the limits and steps last read from
        /// data.TvObj.
        /// </summary>
        static int MinPosX, MinPosY;
        static int MaxPosX, MaxPosY;
        static int MaxSz, MinSz;
        static int stepX, stepY;
        static int stepSize;

        private void InitValues()
        {
            // The size step is capped at 50: a SizeStep of 80 moves the size by 50 per click,
            // while a step of 20 stays 20.
            stepSize=(int)data.TvObj.SizeStep;
            if(stepSize>50)
                stepSize=50;
            stepX = (int)data.TvObj.PosXStep;
            stepY = (int)data.TvObj.PosYStep;

            MinPosX=(int)data.TvObj.PosXMin;
            MinPosY=(int)data.TvObj.PosYMin;
            MaxPosX=(int)data.TvObj.PosXMax;
            MaxPosY = (int)data.TvObj.PosYMax;
            MaxSz=(int)data.TvObj.SizeMax;
            MinSz = (int)data.TvObj.SizeMin;            

            // Current values are read back from the device, so after SetControlParams whatever it
            // reports replaces what SetConfig computed.
            data.PX = (int)data.TvObj.PosX;
            data.PY = (int)data.TvObj.PosY;
            data.CSz=(int)data.TvObj.SizeX;
            
            // These defaults are what the Restore branch of Config applies.
            data.defSz=(int)data.TvObj.SizeDefault;
            data.defPX = (int)data.TvObj.PosXDefault;
            data.defPY = (int)data.TvObj.PosYDefault;
            
        }

        private void SizingPage_Loaded(object sender, RoutedEventArgs rea)
        {
            // This runs after Init has set the button states. When all six adjustment buttons are
            // disabled there is nothing to size, so the page hands over to the exit page at once.
            if (!(Sz1.IsEnabled||VP1.IsEnabled||HP1.IsEnabled||Sz2.IsEnabled||VP2.IsEnabled||HP2.IsEnabled))
            {
                // Clearing this flag makes SizingPage_Closing skip Unforce when Close runs below.
                Application.Current.Properties["sizingpage"] = false;
                data.wizardPages[(int)WizardPage.ExitPage] = new ExitPage();
                ((ExitPage)data.wizardPages[(int)WizardPage.ExitPage]).InitializeComponent();
                int i = (int)WizardPage.ExitPage;
                // The exit page overwrites the current top entry of PageOrder instead of pushing a
                // new one. With top at 3, PageOrder[3] becomes 7 and top stays 3.
                data.PageOrder[data.top] = (uint)WizardPage.ExitPage;

                // The new window takes the saved position and this window's size, so it appears in
                // the same place.
                data.wizardPages[i].Left = data.WindowLeft;
                data.wizardPages[i].Top = data.WindowTop;
                data.wizardPages[i].Height = this.Height;
                data.wizardPages[i].Width = this.Width;
                data.wizardPages[i].Show();
                this.Close();
                // currentP changes only after Close, so during SizingPage_Closing it still holds
                // the previous page number.
                data.currentP = (int)data.PageOrder[data.top];
            }
        }

        private void Init(object sender, EventArgs args)
        {
            // Init is the Initialized handler, so the Closing and Loaded handlers hooked here are
            // in place before the window is shown.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SizingPage_Closing);
            Nxt.Content = Application.Current.Properties["Next"];
            Can.Content = Application.Current.Properties["Cancel"];

            this.Title = data.title;
            this.FlowDirection = data.fd;

            // The static position and size are taken from data before InitValues reloads data from
            // data.TvObj.
            PX = data.PX;
            PY = data.PY;
            Sz = data.CSz;


             
            // While the page is open, any system display change reads limits and values again
            // from data.TvObj; SizingPage_Closing removes the handler.
            SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);
                            
            
            InitValues();
            Save.Visibility = Visibility.Collapsed;
            ApplySaved.Visibility = Visibility.Collapsed;
            this.Loaded += new System.Windows.RoutedEventHandler(this.SizingPage_Loaded);
            WindowStyle = WindowStyle.None;
            Nxt.Focus();
            UpdateOverscan();   

            // An axis whose minimum equals its maximum gets both buttons disabled here.
            // EnableDisableButtons below then sets every button again from the current value, so a
            // button stays off only while its value sits at its limit.
            if(MaxPosX==MinPosX)
            {
                HP1.IsEnabled=false;
                HP2.IsEnabled = false;
            }

            if (MaxPosY == MinPosY)
            {
                VP1.IsEnabled = false;
                VP2.IsEnabled = false;
            }
            
            // The size buttons are disabled only when there is both no step and no range.
            if (stepSize == 0 && MaxSz== MinSz)            
            {                
                Sz1.IsEnabled = false;
                Sz2.IsEnabled = false;
            }
            EnableDisableButtons();

        }

        /// <summary>
        /// A button is off exactly when its value equals the limit it moves toward, judged from the
        /// static PX, PY and Sz. For example, with Sz equal to MaxSz the + button is off, and the -
        /// button stays on unless MinSz has the same value.
        /// </summary>
        private void EnableDisableButtons()
        {
            if (PX ==MinPosX)
            {
                HP1.IsEnabled = false;
            }
            else
            {
                HP1.IsEnabled = true;
            }

            if (PX == MaxPosX)
            {
                HP2.IsEnabled = false;
            }
            else
            {
                HP2.IsEnabled = true;
            }

            if (PY == MinPosY)
            {
                VP1.IsEnabled = false;
            }
            else
            {
                VP1.IsEnabled = true;
            }

            if (PY == MaxPosY)
            {
                VP2.IsEnabled = false;
            }
            else
            {
                VP2.IsEnabled = true;
            }

            if (Sz == MaxSz)            
            {
                Sz2.IsEnabled = false;
            }
            else
            {
                Sz2.IsEnabled = true;
            }

            if (Sz == MinSz)
            {
                Sz1.IsEnabled = false;
            }
            else
            {
                Sz1.IsEnabled = true;
            }
        }


        private void SizingPage_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange);
            // The cast unboxes the application property, so it must already hold a bool. Unforce
            // runs only when this page is still the top of PageOrder. NextPage pushes the exit
            // page before Close, so on that path currentP (5, set by DigitalAnalog after opening
            // this page) differs from PageOrder[top] (7) and Unforce is skipped.
            if ((bool)Application.Current.Properties["sizingpage"])
            {
                if (data.currentP == data.PageOrder[data.top])
                {
                    data.CommonUtils.Unforce();
                }
            }
        }


        void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as a system key, so SystemKey rather than Key is compared.
            if (e.SystemKey.ToString() == "F4")
                data.CommonUtils.Unforce();
            // Tab from Can wraps focus back to the first size button.
            if (Can.IsFocused)
                if (e.Key == Key.Tab)
                {
                    Sz1.Focus();
                    e.Handled = true;
                    return;
                }
            // Left and Up become backward moves in tab order, and Right and Down forward moves.
            // Other keys leave e.Handled as it was and get normal handling.
            TraversalRequest tr = new TraversalRequest(FocusNavigationDirection.Next);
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
                case Key.Up:
                    tr = new TraversalRequest(FocusNavigationDirection.Previous);
                    e.Handled = true;
                    break;
                case Key.Down:
                    tr = new TraversalRequest(FocusNavigationDirection.Next);
                    e.Handled = true;
                    break;
            }

            // Wrapped lets focus pass from the last control to the first and back.
            tr.Wrapped = true;
            if (e.Handled)
            {
                // MoveFocus starts from whichever listed control has focus; if none of them has
                // it, focus goes to Sz1.
                if (Can.IsFocused)
                    Can.MoveFocus(tr);
                else if (Nxt.IsFocused)
                    Nxt.MoveFocus(tr);
                else if (Bac.IsFocused)
                    Bac.MoveFocus(tr);
                else if (Sz1.IsFocused)
                    Sz1.MoveFocus(tr);
                else if (Sz2.IsFocused)
                    Sz2.MoveFocus(tr);
                else if (HP1.IsFocused)
                    HP1.MoveFocus(tr);
                else if (HP2.IsFocused)
                    HP2.MoveFocus(tr);
                else if (VP1.IsFocused)
                    VP1.MoveFocus(tr);
                else if (VP2.IsFocused)
                    VP2.MoveFocus(tr);
                else if (Save.IsFocused)
                    Save.MoveFocus(tr);
                else if (ApplySaved.IsFocused)
                    ApplySaved.MoveFocus(tr);
                else if (Restore.IsFocused)
                    Restore.MoveFocus(tr);
                else if (Previous.IsFocused)
                    Previous.MoveFocus(tr);
                else
                    Sz1.Focus();
            }

        }

        void OnMouseEnter(object sender, MouseEventArgs args)
        {
        }

        void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            // DragMove returns only when the mouse button is released, so the stored position is
            // where the window was dropped and where later pages open.
            DragMove();
            data.WindowLeft = this.Left;
            data.WindowTop = this.Top;
        }

        private void Config(object sender, EventArgs e)
        {
            if (sender.Equals(Save))
            {
                data.TvObj.Save();
            }

            else if (sender.Equals(ApplySaved))
            {
                data.TvObj.ApplySavedSettings();
                data.TvSet = true;
            }
            else if (sender.Equals(Restore))
            { 
                // Restore sets the static position and size to the defaults read by InitValues, so
                // EnableDisableButtons judges the buttons by the defaults, while data.PX, data.PY
                // and data.CSz come back from the device.
                data.CommonUtils.Defaults();
                InitValues();               
                Sz = data.defSz;
                PX = data.defPX;
                PY = data.defPY;
                data.TvSet = true;
            }
            else if(sender.Equals(Previous))
            {

                // For Previous, a size above the device's current maximum is replaced by the
                // default size before sending.
                if (Sz > data.TvObj.SizeMax)
                {
                    Sz = (int)data.TvObj.SizeDefault;
                }
                // The same parameters are sent twice: first with the last argument 1, as SetConfig
                // uses for resizes, then with 0, as it uses for moves.
                data.TvObj.SetControlParams((uint)PX,(uint)PY,(uint)Sz,(uint)Sz,1);

                data.TvObj.SetControlParams((uint)PX, (uint)PY, (uint)Sz, (uint)Sz, 0);
                InitValues();
            }
            // Every branch ends by refreshing the overscan text, the values and the button states.
            UpdateOverscan();

            InitValues();
            EnableDisableButtons();
        }

        void NextPage(object sender, EventArgs e)
        {
            int i = 0;

            // Only Nxt advances. Can, Bac or any other sender calls Unforce and returns without
            // changing pages.
            if (sender.Equals(Nxt))
            {
                data.wizardPages[(int)WizardPage.ExitPage] = new ExitPage();
                ((ExitPage)data.wizardPages[(int)WizardPage.ExitPage]).InitializeComponent();
                i = (int)WizardPage.ExitPage;
                // The pre-increment pushes page 7 onto PageOrder: with top at 2, the exit page is
                // stored at PageOrder[3] and top becomes 3.
                data.PageOrder[++data.top] = (uint)WizardPage.ExitPage;

            }

            else
            {
                data.CommonUtils.Unforce();
                return;
            }

            data.wizardPages[i].Left = data.WindowLeft;
            data.wizardPages[i].Top = data.WindowTop;
            data.wizardPages[i].Height = this.Height;
            data.wizardPages[i].Width = this.Width;
            data.wizardPages[i].Show();
            // Close runs before currentP is updated, which lets SizingPage_Closing see that
            // PageOrder[top] no longer matches currentP.
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }

        /// <summary>
        /// Each button moves data.CSz, data.PX or data.PY by its step and clamps the result to the
        /// limit, disabling the button that reached the limit and re-enabling its opposite. For
        /// example, with data.CSz 90, stepSize 20 and MinSz 80, a click on Sz1 gives 70, which is
        /// clamped to 80 and turns Sz1 off.
        /// </summary>
        private void SetConfig(object sender, EventArgs e)
        {
            // Resized selects the last argument of SetControlParams: 1 after a size change, 0
            // after a move.
            bool Resized = false;
            if (sender.Equals(Sz1))
            {
                data.CSz -= stepSize;
                if (data.CSz <= MinSz)
                {
                    data.CSz = MinSz;
                    Sz1.IsEnabled = false;
                }
                Resized = true;
                if (!Sz2.IsEnabled)
                {
                    Sz2.IsEnabled = true;
                }


            }

            if (sender.Equals(Sz2))
            {
                data.CSz += stepSize;
                if (data.CSz >= MaxSz)
                {
                    data.CSz = MaxSz;
                    Sz2.IsEnabled = false;
                }
                Resized = true;
                if (!Sz1.IsEnabled)
                {
                    Sz1.IsEnabled = true;
                }
            }
            if (sender.Equals(HP1))
            {
                data.PX -= stepX;
                if (data.PX <= MinPosX)
                {
                    data.PX = MinPosX;
                    HP1.IsEnabled = false;
                }

                if (!HP2.IsEnabled)
                {
                    HP2.IsEnabled = true;
                }
            }

            if (sender.Equals(HP2))
            {
                data.PX += stepX;
                if (data.PX >= MaxPosX)
                {
                    data.PX = MaxPosX;
                    HP2.IsEnabled = false;
                }

                if (!HP1.IsEnabled)
                {
                    HP1.IsEnabled = true;
                }
            }

            if (sender.Equals(VP1))
            {
                data.PY -= stepY;
                if (data.PY <= MinPosY)
                {
                    data.PY = MinPosY;
                    VP1.IsEnabled = false;
                }
                if (!VP2.IsEnabled)
                {
                    VP2.IsEnabled = true;
                }
            }

            if (sender.Equals(VP2))
            {
                data.PY += stepY;
                if (data.PY >= MaxPosY)
                {
                    data.PY = MaxPosY;
                    VP2.IsEnabled = false;
                }

                if (!VP1.IsEnabled)
                {
                    VP1.IsEnabled = true;
                }
        
            }
            if (Resized)
            {
                // The single size value is passed for both size arguments.
                data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 1);
            }
            else
            {
                data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 0);
            }
            int Tvtype=(int)data.TvObj.TvType;

            // Values are read back after the call, so the next click steps from what the device
            // reports.
            InitValues();
            UpdateOverscan();
             

        }

        private void Displaychange(object sender, EventArgs e)
        {
            InitValues();
        }

        private void UpdateOverscan()
        {
            // The visible Overscan text is always copied from the hidden UnderscanText block.
            Overscan.Text = UnderscanText.Text;
        }
    } // End of class SizingPage

} // End of namespace TVWizard2ft
