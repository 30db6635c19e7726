/*
 * Page that lets the user pick an HDTV output format. MyInit filters the format list by each
 * item's hexadecimal Tag, dropping formats the TV object does not report as available and, when
 * Custom.xml loads, hiding or relabeling items from it; it then preselects the current format and
 * shows a native-resolution hint. FormatChange keeps data.SelFmt and the 4:3 or widescreen picture
 * in step with the selection. NextPage applies the format, waits for confirmation in the timer
 * dialog and pushes the Sizing page onto the history. MyInit runs again whenever display settings
 * change, until the page closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Xml;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Threading;


namespace TVWizard2ft
{
    /// <summary>
    /// Interaction logic for hdtvpage.xaml
    /// </summary>
    public partial class HDTVPage : Window
    {

        String strRecommendFormat;
        private void MyInit()
        {
            Nxt.Content = Application.Current.Properties["Next"];
            Can.Content = Application.Current.Properties["Cancel"];
            Title = data.title;
            this.FlowDirection = data.fd;
            // Removed first, so a rerun from Displaychange keeps one subscription.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange);
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);

            uint ti = data.TvObj.TvType;
            uint avFmts = data.TvObj.AvailableFormats;


            // XmlResolver is null so loading Custom.xml does not fetch external resources such as
            // DTDs.
            XmlDocument transDoc = new XmlDocument();
            transDoc.XmlResolver = null;
            // If Custom.xml cannot be found or parsed, the catch below filters the list by
            // availability alone.
            try
            {
                string folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                transDoc.Load(folder + "\\" + "Custom.xml");
                // The loop walks backward so that removing an item does not shift the indices
                // still to be visited. An item whose Tag is missing or not valid hex is skipped by
                // the inner catch and kept.
                for (int cnt = Formats.Items.Count - 1; cnt >= 0; cnt--)
                {
                    try
                    {
                        ListBoxItem cItem = (ListBoxItem)Formats.Items[cnt];
                        XmlNodeList lNodes = transDoc.GetElementsByTagName(cItem.Name);
                        // Tags are bare hex digits; AllowHexSpecifier does not accept a 0x prefix.
                        uint format = UInt32.Parse((string)cItem.Tag, NumberStyles.AllowHexSpecifier);

                        if (lNodes.Count != 0)
                        {
                            // Removes the item when any of its bits is missing from avFmts or when
                            // its element text is "no"; otherwise that text replaces the label.
                            // Example: avFmts 0x1200 with Tag 200 gives 0x1200 & 0x200 = 0x200, so
                            // the item stays; Tag 1000000 gives 0, so it is removed.
                            if ((avFmts & format) != format || ((avFmts & format) == format && lNodes.Item(0).InnerText == "no"))
                            {
                                Formats.Items.Remove(cItem);
                            }
                            else
                            {
                                cItem.Content = lNodes.Item(0).InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {

                    }
                }

            }
            catch (Exception)
            {
                for (int cnt = Formats.Items.Count - 1; cnt >= 0; cnt--)
                {
                    try
                    {
                        ListBoxItem cItem = (ListBoxItem)Formats.Items[cnt];
                        uint format = UInt32.Parse((string)cItem.Tag, NumberStyles.AllowHexSpecifier);
                        if ((avFmts & format) != format)
                        {
                            Formats.Items.Remove(cItem);
                        }

                    }
                    catch (Exception)
                    {

                    }
                }

            }


            // This default stays when the page is rebuilt with backing set; otherwise it is
            // replaced by the TV's current format.
            data.SelFmt = 0x2000000;
            if (!data.backing)
            {
                data.SelFmt = data.TvObj.CurrentTvFormat;
                // Clears the lowest bit, which the format tables label native, so the loop
                // compares only the actual format. Example: 0x1000001 becomes 0x1000000 and
                // selects the item tagged 1000000. If more than one bit remains, no item matches
                // and the selection is left unchanged.
                data.SelFmt &= ~(0x1u);
                if (data.SelFmt == 0)
                {
                    Formats.SelectedIndex = 0;
                }
                for (int cnt = 0; cnt < Formats.Items.Count; cnt++)
                {
                    ListBoxItem cItem = (ListBoxItem)Formats.Items[cnt];
                    uint format = UInt32.Parse((string)cItem.Tag, NumberStyles.AllowHexSpecifier);
                    if (data.SelFmt == format)
                    {
                        Formats.SelectedIndex = cnt;
                        break;
                    }

                }
            }
            else
            {
                // When returning from a later page, the index that NextPage saved in
                // data.currentFormat is reselected.
                Formats.SelectedIndex = data.currentFormat;
            }
            this.Recommended.Visibility = Visibility.Hidden;
            // The hint appears only for a digital TV, and only when the list still contains an
            // item whose Tag exactly equals the native resolution.
            if ((data.DigitalSelected || (data.TvType == 0 && data.Digital != 0)))
            {
                uint nativeResolution = data.TvObj.NativeResolution;
                for (int cnt = 0; cnt < Formats.Items.Count; cnt++)
                {
                    ListBoxItem cItem = (ListBoxItem)Formats.Items[cnt];
                    uint format = UInt32.Parse((string)cItem.Tag, NumberStyles.AllowHexSpecifier);
                    if (nativeResolution == format)
                    {
                        this.Recommended.Visibility = Visibility.Visible;
                        this.Recommended.Text = null;
                        this.Recommended.Text = strRecommendFormat;
                        this.Recommended.Text = this.Recommended.Text + " " + cItem.Content;
                        break;
                    }

                }
            }
            Nxt.Focus();
            WindowStyle = WindowStyle.None;



        }
        /// <summary>
        /// Subscribes to closing and then runs MyInit. The Closed handler unsubscribes from the
        /// static SystemEvents so a closed page stops rebuilding on display changes. Removing a
        /// freshly created delegate works because delegates compare equal by target and method.
        /// </summary>
        private void Init(object sender, EventArgs args)
        {
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            Closed += delegate { Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange); };
            MyInit();
        }

        /// <summary>
        /// Alt+F4 arrives as Key.System with SystemKey F4 and goes to the shared Unforce. Tab from
        /// Cancel wraps back to the list. Left and Right move focus backward or forward with
        /// wrap-around, and Up jumps to the list. Enter on the list moves focus to Next instead of
        /// activating anything. Other keys keep their default handling because Handled stays false.
        /// </summary>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
            if (Can.IsFocused)
            {
                if (e.Key == Key.Tab)
                {
                    Formats.Focus();
                    e.Handled = true;
                    return;
                }
            }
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
                    Formats.Focus();
                    e.Handled = true;
                    return;
                case Key.Enter:
                    if (!Bac.IsFocused && !Nxt.IsFocused && !Can.IsFocused)
                    {
                        Nxt.Focus();
                        e.Handled = true;
                    }
                    return;
            }

            // Use the focus direction to create a TraversalRequest.
            TraversalRequest tRequest = new TraversalRequest(focusDirection);
            tRequest.Wrapped = true;
            // Change keyboard focus.
            if (e.Handled)
            {
                if (Can.IsFocused)
                    Can.MoveFocus(tRequest);
                else if (Nxt.IsFocused)
                    Nxt.MoveFocus(tRequest);
                else if (Bac.IsFocused)
                    Bac.MoveFocus(tRequest);
                else if (Formats.IsFocused)
                    Formats.MoveFocus(tRequest);
                else
                    Nxt.Focus();
            }
        }
        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
        }


        /// <summary>
        /// Five named 480 and 576 formats show the 4:3 TV picture, and every other item shows the
        /// widescreen one. Both pictures are hidden first, so exactly one pair ends up visible.
        /// </summary>
        private void FormatChange(object sender, RoutedEventArgs e)
        {
            TVImageW.Visibility = Visibility.Hidden;
            TVImageO.Visibility = Visibility.Hidden;
            ListBoxItem item = (ListBoxItem)Formats.SelectedItem;
            uint format = UInt32.Parse((string)item.Tag, NumberStyles.AllowHexSpecifier);
            data.SelFmt = format;
            WideScreenTV.Visibility = Visibility.Hidden;
            NormalTV.Visibility = Visibility.Hidden;
            if (item.Name == "F480i59" || item.Name == "F480p60" || item.Name == "F480p59" || item.Name == "F576i50" || item.Name == "F576p50")
            {
                TVImageO.Visibility = Visibility.Visible;
                NormalTV.Visibility = Visibility.Visible;
            }
            else
            {
                TVImageW.Visibility = Visibility.Visible;
                WideScreenTV.Visibility = Visibility.Visible;
            }





        }
        /// <summary>
        /// DragMove returns when the mouse is released, so the saved position is final for the next
        /// page.
        /// </summary>
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

        /// <summary>
        /// Next applies the selection, then shows the timer dialog modally; ShowDialog blocks until
        /// the dialog closes, and the dialog leaves its result in the Timer application property.
        /// Cancel in the dialog restores the old configuration and keeps this page open. Any other
        /// sender goes through Unforce and then opens slot 0 of data.wizardPages, since set stays
        /// 0.
        /// </summary>
        private void NextPage(object sender, EventArgs e)
        {
            int set = 0;
            if (sender.Equals(Nxt))
            {
                data.currentFormat = Formats.SelectedIndex;
                data.CommonUtils.SetConfig(false);
                data.td = new timer();
                data.td.InitializeComponent();
                data.td.ShowDialog();
                if ((String)Application.Current.Properties["Timer"] == "Cancel")
                {
                    data.TvObj.RestoreOldConfig();
                    return;
                }
                // From here on, CloseWindow restores the previous configuration on exit.
                data.TvSet = true;
                data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();
                set = (int)WizardPage.Sizing;
                // Pushing Sizing onto the history lets NavigateBack return to this page.
                data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
            }
            else
            {
                data.CommonUtils.Unforce();
            }
            data.wizardPages[set].Left = data.WindowLeft;
            data.wizardPages[set].Top = data.WindowTop;
            data.wizardPages[set].Height = this.Height;
            data.wizardPages[set].Width = this.Width;

            data.wizardPages[set].Show();

            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }
        /// <summary>
        /// Reruns all of MyInit, including list filtering and preselection, whenever display
        /// settings change.
        /// </summary>
        public void Displaychange(object sender, EventArgs e)
        {
            MyInit();
        }



    }
}
