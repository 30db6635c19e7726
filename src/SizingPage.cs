using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace TVWizard2ft
{
    /*
     * SizingPage
     * 
     * This page lets the user adjust the position and size of the picture on the TV/display
     * specified in the first page.
     */
    public partial class SizingPage : Window
    {
        public static int PX;  // Current horizontal position.
        public static int PY; // Current vertical position.
        public static int Sz;  // Current screen size.
        private static int MinPosX; // The far left position the display can go to.
        private static int MinPosY; // The top-most vertical position the display can go to.
        private static int MaxPosX; // The far right position the display can go to.
        private static int MaxPosY; // The lowest vertical position the display can go to.
        private static int MaxSz; // The largest the display can be.
        private static int MinSz; // The smallest the display can be.
        private static int stepX;  // Amount that the display moves horizontally with each press of the horizontal position buttons. 
        private static int stepY; // Amount that the display moves vertically with each press of the vertical position buttons. 
        private static int stepSize; // Amount the display grows or shrinks with each press of the grow or shrink buttons. 

        private void InitValues()
        {
            // The step is capped at 50, so one press of the size buttons never changes the size by
            // more than 50 units, whatever the display reports.
            stepSize = (int)data.TvObj.SizeStep;
            if (stepSize > 50)
            {
                stepSize = 50;
            }

            stepX = (int)data.TvObj.PosXStep;
            stepY = (int)data.TvObj.PosYStep;

            MinPosX = (int)data.TvObj.PosXMin;
            MinPosY = (int)data.TvObj.PosYMin;
            MaxPosX = (int)data.TvObj.PosXMax;
            MaxPosY = (int)data.TvObj.PosYMax;
            MaxSz = (int)data.TvObj.SizeMax;
            MinSz = (int)data.TvObj.SizeMin;

            // This overwrites the shared current values with what the display reports. After each
            // change, the page therefore follows the values the display accepted, not the ones it
            // requested.
            data.PX = (int)data.TvObj.PosX;
            data.PY = (int)data.TvObj.PosY;
            data.CSz = (int)data.TvObj.SizeX;

            data.defSz = (int)data.TvObj.SizeDefault;
            data.defPX = (int)data.TvObj.PosXDefault;
            data.defPY = (int)data.TvObj.PosYDefault;
        }

        /*
         * SizingPage_Loaded
         * 
         * If there is no screen re-positioning or resizing available, skip ahead to the next page.
         */
        private void SizingPage_Loaded(Object sender, RoutedEventArgs rea)
        {
            // The page is skipped only when all six adjust buttons are disabled. Init has already
            // run by this point, so the buttons reflect the limits and the current values.
            if (!Sz1.IsEnabled && !VP1.IsEnabled && !HP1.IsEnabled && !Sz2.IsEnabled && !VP2.IsEnabled && !HP2.IsEnabled)
            {
                // Setting this flag to false stops SizingPage_Closing from undoing the forced
                // settings when this page closes to hand over to the exit page.
                Application.Current.Properties["sizingpage"] = false;

                data.wizardPages[7] = new ExitPage();
                ((ExitPage)data.wizardPages[7]).InitializeComponent();

                int count = 7;
                // The top entry of the page order is replaced rather than pushed, so this skipped
                // page never appears in the back history.
                data.PageOrder[data.top] = 7;

                data.wizardPages[count].Left = data.WindowLeft;
                data.wizardPages[count].Top = data.WindowTop;
                data.wizardPages[count].Height = Height;
                data.wizardPages[count].Width = Width;

                data.wizardPages[count].Show();
                Close();

                // currentP is updated only after Close, so the closing handler still compares
                // against the old current page.
                data.currentP = (int)data.PageOrder[data.top];
            }
        }

        /*
         * Init
         * 
         * The display initialization function.
         * 
         * This sets up the screen position and screen size buttons and displays the values.
         * It also sets the Overscan values.
         */
        private void Init(Object sender, EventArgs args)
        {
            this.Closing += new System.ComponentModel.CancelEventHandler(SizingPage_Closing);

            Nxt.Content = Application.Current.Properties["Next"];
            Can.Content = Application.Current.Properties["Cancel"];
            this.Title = data.title;
            this.FlowDirection = data.fd;

            // These statics take the shared values before InitValues reads them again from the
            // display. So here they can differ from the display's own values.
            PX = data.PX;
            PY = data.PY;
            Sz = data.CSz;

            // Until SizingPage_Closing removes the handler, display changes call InitValues on
            // this page.
            SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);

            this.InitValues();

            Save.Visibility = System.Windows.Visibility.Collapsed;
            ApplySaved.Visibility = System.Windows.Visibility.Collapsed;
            this.Loaded += new System.Windows.RoutedEventHandler(this.SizingPage_Loaded);

            WindowStyle = WindowStyle.None;
            Nxt.Focus();
            UpdateOverscan();

            // Disable and enable positioning buttons as necessary.

            if (MaxPosX == MinPosX)
            {
                HP1.IsEnabled = false;
                HP2.IsEnabled = false;
            }
            if (MaxPosY == MinPosY)
            {
                VP1.IsEnabled = false;
                VP2.IsEnabled = false;
            }
            // The size buttons are disabled here only when there is no step and the range is
            // empty. EnableDisableButtons then sets each button again from the current size.
            if (stepSize == 0 && MaxSz == MinSz)
            {
                Sz1.IsEnabled = false;
                Sz2.IsEnabled = false;
            }
            this.EnableDisableButtons();
        }

        /// <summary>
        /// Each button is set only by exact equality with its bound. A value past a bound counts as
        /// not at the bound, so that button stays enabled.
        /// </summary>
        private void EnableDisableButtons()
        {

            if (PX == MinPosX)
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

        /*
         * SizingPage_Closing
         * 
         * When this page is closed while it is still the current page, the forced
         * display settings are undone.
         */
        private void SizingPage_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange);
            // Undo happens only while this page is still the current page. When NextPage moves on,
            // it closes the page before updating currentP. After data.top moves to the exit page,
            // currentP no longer matches, so the forced settings are kept.
            if ((bool)Application.Current.Properties["sizingpage"] && data.currentP == (int)data.PageOrder[data.top])
            {
                data.CommonUtils.Unforce();
            }
        }

        /*
         * Main_Key_Down
         * 
         * This redirects the focus from the title bar to the nearest button so the user can
         * use the keyboard's arrow keys to control direction of focus.
         */
        private void Main_KeyDown(Object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as a system key, so it is checked through SystemKey. The forced
            // settings are undone before the window closes.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }

            // Tab from the last button wraps back to the first size button, so focus stays inside
            // the page's buttons.
            if (Can.IsFocused && e.Key == Key.Tab)
            {
                Sz1.Focus();
                e.Handled = true;
                return;
            }

            // Left and Up move focus backwards, and Right and Down move it forwards. Other keys
            // leave e.Handled false, and no focus move happens for them.
            FocusNavigationDirection focusDirection = FocusNavigationDirection.Next;
            switch (e.Key)
            {
                case Key.Left:
                    focusDirection = FocusNavigationDirection.Previous;
                    e.Handled = true;
                    break;
                case Key.Right:
                    focusDirection = FocusNavigationDirection.Next;
                    e.Handled = true;
                    break;
                case Key.Up:
                    focusDirection = FocusNavigationDirection.Previous;
                    e.Handled = true;
                    break;
                case Key.Down:
                    focusDirection = FocusNavigationDirection.Next;
                    e.Handled = true;
                    break;
            }

            TraversalRequest tRequest = new TraversalRequest(focusDirection);
            // With Wrapped set, focus moves from the last control back to the first and the other
            // way round.
            tRequest.Wrapped = true;

            if (e.Handled)
            {
                if (Can.IsFocused)
                {
                    Can.MoveFocus(tRequest);
                }
                else if (Nxt.IsFocused)
                {
                    Nxt.MoveFocus(tRequest);
                }
                else if (Bac.IsFocused)
                {
                    Bac.MoveFocus(tRequest);
                }
                else if (Sz1.IsFocused)
                {
                    Sz1.MoveFocus(tRequest);
                }
                else if (Sz2.IsFocused)
                {
                    Sz2.MoveFocus(tRequest);
                }
                else if (HP1.IsFocused)
                {
                    HP1.MoveFocus(tRequest);
                }
                else if (HP2.IsFocused)
                {
                    HP2.MoveFocus(tRequest);
                }
                else if (VP1.IsFocused)
                {
                    VP1.MoveFocus(tRequest);
                }
                else if (VP2.IsFocused)
                {
                    VP2.MoveFocus(tRequest);
                }
                else if (Save.IsFocused)
                {
                    Save.MoveFocus(tRequest);
                }
                else if (ApplySaved.IsFocused)
                {
                    ApplySaved.MoveFocus(tRequest);
                }
                else if (Restore.IsFocused)
                {
                    Restore.MoveFocus(tRequest);
                }
                else if (Previous.IsFocused)
                {
                   Previous.MoveFocus(tRequest);
                }
                else
                {
                    // When no known button has focus, for example after a click on the title area,
                    // an arrow key puts focus on the first size button.
                    Sz1.Focus();
                }
            }
        }

        /*
         * OnMouseEnter
         * 
         * Mouse-enter events are ignored.
         */
        private void OnMouseEnter(Object sender, MouseEventArgs args)
        {
        }

        /*
         * OnTitleBarDrag
         * 
         * This handles dragging the mouse on the title bar.
         */
        private void OnTitleBarDrag(Object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
            // The position is stored so that the next page opens where the user dragged this one.
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

        /*
         * Config
         * 
         * This function handles the buttons that save settings, apply the saved settings,
         * restore the defaults or reapply the previous position and size.
         */
        private void Config(Object sender, EventArgs e)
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
                // The defaults are applied first. InitValues then reloads the limits and default
                // values, so the statics can take the new defaults.
                data.CommonUtils.Defaults();
                InitValues();
                Sz = (int)data.defSz;
                PX = (int)data.defPX;
                PY = (int)data.defPY;
                data.TvSet = true;
            }
            else if (sender.Equals(Previous))
            {
                // A stored size above the display's current maximum is replaced by the display's
                // default size, so the call never requests more than the display allows.
                if (Sz > data.TvObj.SizeMax)
                {
                    Sz = (int)data.TvObj.SizeDefault;
                }
                // The settings are sent twice. The first call uses flag 1, as size changes do in
                // SetConfig. The second uses flag 0, as position changes do.
                data.TvObj.SetControlParams((uint)(PX), (uint)(PY), (uint)Sz, (uint)Sz, 1);
                data.TvObj.SetControlParams((uint)(PX), (uint)(PY), (uint)Sz, (uint)Sz, 0);
                InitValues();
            }
            UpdateOverscan();
            InitValues();
            EnableDisableButtons();
        }

        /*
         * NextPage
         * 
         * This handles the forward sequence of advancing the wizard's page sequence.  Any other
         * button undoes the forced display settings.
         */
        private void NextPage(Object sender, EventArgs e)
        {
            int count = 0;

            if (sender.Equals(Nxt))
            {
                // A new exit page is created on every forward move, so it always starts from a
                // fresh state.
                data.wizardPages[7] = new ExitPage();
                ((ExitPage)data.wizardPages[7]).InitializeComponent();
                count = 7;
                // The exit page is pushed on top of the page order, so Back can return to this
                // page.
                data.PageOrder[++data.top] = 7;
            }
            else
            {
                // Back and Cancel both only undo the forced settings and stay on this page.
                // Leaving the page is handled elsewhere.
                data.CommonUtils.Unforce();
                return;
            }

            data.wizardPages[count].Left = data.WindowLeft;
            data.wizardPages[count].Top = data.WindowTop;
            data.wizardPages[count].Height = Height;
            data.wizardPages[count].Width = Width;

            data.wizardPages[count].Show();
            Close();
            data.currentP = (int)data.PageOrder[data.top];
        }

        /*
         * SetConfig
         * 
         * This function determines which button(s) the user clicked and takes the proper actions.
         */
        private void SetConfig(Object sender, EventArgs e)
        {
            // 'same' marks a size change. It selects flag 1 for the display call, and position
            // changes use flag 0.
            bool same = false;
            if (sender.Equals(Sz1))
            {
                // Example: with size 100, step 50 and minimum 80, a press gives 50. That is
                // clamped to 80, and the shrink button is disabled.
                data.CSz -= stepSize;
                if (data.CSz <= MinSz)
                {
                    data.CSz = MinSz;
                    Sz1.IsEnabled = false;
                }
                same = true;
                // After any shrink the page can grow again, so the opposite button is turned back
                // on.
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
                same = true;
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

            if(same == true)
            {
                // Width and height are always given the same value, so the picture is scaled
                // evenly in both directions.
                data.TvObj.SetControlParams((uint)(data.PX), (uint)(data.PY), (uint)(data.CSz), (uint)(data.CSz), 1);
            }
            else
            {
                data.TvObj.SetControlParams((uint)(data.PX), (uint)(data.PY), (uint)(data.CSz), (uint)(data.CSz), 0);   
            }

            var l_TvWizardType = data.TvObj.TvType;

            // The values are reread after the call, so the shared values hold what the display
            // actually applied.
            this.InitValues();
            UpdateOverscan();
        }

        /*
         * Displaychange
         *
         * This handles the "display change" event by reloading the display's values.
         */
        private void Displaychange(Object sender, EventArgs e)
        {
            InitValues();
        }

        /*
         * UpdateOverscan
         * 
         * This simply changes the text of the Overscan text block to match what the Underscan text is set to.
         */
        private void UpdateOverscan()
        {
            // The overscan text block shows whatever text the hidden underscan block holds.
            Overscan.Text = UnderscanText.Text;
        }
    }
}
