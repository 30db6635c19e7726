/*
 * Runs the wizard page where the user picks a TV output format, either straight from a format list
 * or through a country that maps to a format. MyInit builds the page from the shared wizard state
 * in data and from data.TvObj: it trims the format list to what the TV reports as available,
 * applies any Custom.xml captions or hiding, and then restores a selection. The selection handlers
 * write each choice back into data, so a later MyInit, after a display change or a return to this
 * page, shows the same choice. NextPage applies the configuration behind a timer dialog and then
 * opens either the sizing page or page 0.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using IGFXTVCXLib;
using System.IO;
using System.Reflection;
using System.Windows.Automation;
using System.Windows.Interop;
using System.Xml;
using System.Resources;
using System.Globalization;



namespace TVWizard2ft
{
    /// <summary>
    /// Interaction logic for SDTVPage.xaml
    /// </summary>
    /// 

  

    public partial class SDTVPage : Window
    {
 

        private void Checkfocus(object sender, RoutedEventArgs e)
        {
            
                    }
        private void MyInit()
        {
            // Button captions are whatever text the application stored under "Next" and "Cancel"
            // before this page opened.
            Nxt.Content = Application.Current.Properties["Next"];
            Can.Content = Application.Current.Properties["Cancel"];
            // Removed first, so a rerun from Displaychange keeps one subscription; Init removes it
            // when the page closes.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange);
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(Displaychange);
            this.Title = data.title;
            this.FlowDirection = data.fd;


            
            // Only one of the two lists is enabled at a time: country mode enables Country, and
            // manual mode enables Formats. CheckClick and the Return key on the checkbox keep the
            // same rule.
            if (data.formatByCountry)
            {
                ByCountry.IsChecked = true;
                Formats.IsEnabled = false;
                Country.IsEnabled = true;
            }
            else
            {
                ByCountry.IsChecked = false;
                Formats.IsEnabled = true;
                Country.IsEnabled = false;
            }
            XmlDocument doc = new XmlDocument();
            uint flags = data.TvObj.TvType;
            uint SDFormat = data.TvObj.AvailableFormats;
            // avail is the TV's bitmask of available formats, and each format item's Tag is tested
            // against it.
            uint avail = data.TvObj.AvailableFormats;
            string path;
            int i, j;
            ListBoxItem lba;
            
            
            XmlNodeList elemList;
            uint val;
            uint temp;
            ListBoxItem lbi;
            uint v;
            try
            {
  
               // Any failure to find or load Custom.xml jumps to the outer catch, which filters
               // the list without customisation.
               path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

                doc.Load(path + "\\Custom.xml");
            

              
              // The loop walks backwards, so removing item i never shifts an item that has not
              // been visited yet.
              for (i = Formats.Items.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        lba = (ListBoxItem)Formats.Items[i];
                        elemList = doc.GetElementsByTagName(lba.Name);

                        // Tag holds the format bitmask in hex, so a Tag of "10" gives 0x10, which
                        // is 16.
                        val = UInt32.Parse((String)lba.Tag, NumberStyles.AllowHexSpecifier);

                        // An item with no element of its own name in Custom.xml is neither
                        // relabelled nor removed on this path.
                        if (elemList.Count != 0)
                        {
                            // The item goes if any of its bits is missing from avail, or if it is
                            // available but its XML text is "no". Otherwise that text becomes its
                            // caption. Example: avail 0x13 and Tag "4" give 0x13 & 0x4 = 0, so the
                            // item is removed.
                            if (((avail & val) != val) || (((avail & val) == val) && (elemList.Item(0).InnerText == "no")))
                            {
                                Formats.Items.Remove(lba);
                            }
                            else
                            {
                                lba.Content = elemList.Item(0).InnerText;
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
        


                // The fallback path filters on availability alone, with the same backward walk.
                // Example: avail 0x13 and Tag "3" give 0x13 & 0x3 = 3, so the item is kept.
                for (j = Formats.Items.Count - 1; j >= 0; j--)
                {
                    try
                    {
                        lbi = (ListBoxItem)Formats.Items[j];

                        temp = UInt32.Parse((String)lbi.Tag, NumberStyles.AllowHexSpecifier);
                        if ((avail & temp) != temp)
                        {
                            Formats.Items.Remove(lbi);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            if (ByCountry.IsChecked == true)
            {

                // The loop does not break, and if no item matches data.country nothing is
                // selected, so ScrollIntoView below receives a null item.
                for (i = 0; i < Country.Items.Count; i++)
                {
                    ListBoxItem lb = (ListBoxItem)Country.Items[i];
                    if (data.country == lb.Name)
                    {
                        Country.SelectedIndex = i;

                        SelectFormatForCountry(lb.Name);
                    }
                }
            }
            else if (ByCountry.IsChecked == false)
            {
                // backing stays false until Format has run, so the TV's current format is shown
                // first. Once the user has picked a format, the saved index is used instead.
                if (!data.backing)
                {
                    data.SelFmt = data.TvObj.CurrentTvFormat;

                    for (v = 0; v < Formats.Items.Count; v++)
                    {
                        ListBoxItem lb = (ListBoxItem)Formats.Items[(int)v];
                        uint val1 = UInt32.Parse((String)lb.Tag, NumberStyles.AllowHexSpecifier);

                        if (data.SelFmt == val1)
                        {
                            Formats.SelectedIndex = (int)v;
                            break;
                        }
                    }
                }
                else
                {
                    // currentFormat is a position in the trimmed list, as Format recorded it.
                    Formats.SelectedIndex = data.currentFormat;
                }
            }

            Country.ScrollIntoView(Country.SelectedItem);
            Formats.ScrollIntoView(Formats.SelectedItem);
            Nxt.Focus();
            WindowStyle = WindowStyle.None;
        }
        private void Init(Object sender, EventArgs args)
        {

            
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            // Unsubscribing on close stops the static SystemEvents from calling MyInit on a closed
            // window.
            Closed += delegate { Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(Displaychange); };
            MyInit();
        }

        private void OnTitleBarDrag(Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove returns only after the drag ends, so the stored Left and Top are the final
            // position, which the next page opens at.
            DragMove();
            data.WindowLeft = this.Left;
            data.WindowTop = this.Top;
        }

        private void Main_KeyDown(Object sender, System.Windows.Input.KeyEventArgs e)
        {
            // With Alt held, F4 is reported in SystemKey rather than Key, so Alt+F4 calls Unforce
            // before the window closes.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
            // Tab or Right on Cancel jumps to the ByCountry checkbox instead of normal traversal
            // and skips the rest of the handler.
            if (Can.IsFocused && ((e.Key == Key.Tab) || (e.Key == Key.Right)))
            {
                ByCountry.Focus();
                e.Handled = true;
                return;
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
                // Return on the checkbox toggles the mode the same way CheckClick does. On the
                // three buttons it is left unhandled so they act on it, and on other controls it
                // moves focus forward.
                case Key.Return:
                    if (ByCountry.IsFocused)
                    {
                        ByCountry.IsChecked = !ByCountry.IsChecked;
                        data.formatByCountry = (bool)ByCountry.IsChecked;
                        if (data.formatByCountry)
                        {
                            
                            Formats.IsEnabled = false;
                            Country.IsEnabled = true;
                        }
                        else
                        {

                            Formats.IsEnabled = true;
                            Country.IsEnabled = false;
                        }

                    }
                    else if ((!Can.IsFocused) && (!Nxt.IsFocused) && (!Bac.IsFocused))
                    {
                        focusDirection = FocusNavigationDirection.Next;
                        e.Handled = true;
                    }

                    break;
                // Up and Down are left unhandled, so the lists keep using them to change
                // selection.
                case Key.Up:
                    break;
                case Key.Down:
                    break;
                default:
                    break;
            }


            TraversalRequest tRequest = new TraversalRequest(focusDirection);
            tRequest.Wrapped = true;
            // Focus moves only when a case marked the key handled. Wrapped lets a move past the
            // last control come back round to the first.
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
                else if (Formats.IsFocused)
                {
                    Formats.MoveFocus(tRequest);
                }
                else if (Country.IsFocused)
                {
                    Country.MoveFocus(tRequest);
                }
                else if (ByCountry.IsFocused)
                {
                    ByCountry.MoveFocus(tRequest);
                }
                else
                {
                    // If none of the listed controls holds focus, focus goes to the Next button.
                    Nxt.Focus();
                }
            }

        }

        private void OnMouseEnter(Object sender, System.Windows.Input.MouseEventArgs args)
        {

        }

        private void Format(Object sender, RoutedEventArgs e)
        {
             // The handler assumes an item is selected and stores its hex Tag as the chosen format
             // mask.
             ListBoxItem item = (ListBoxItem)Formats.SelectedItem;
             data.SelFmt = UInt32.Parse((String)item.Tag, NumberStyles.AllowHexSpecifier);
            data.currentFormat = Formats.SelectedIndex;
            // Setting backing makes a later MyInit restore currentFormat rather than read the TV's
            // current format.
            data.backing = true;
        }

        private void NextPage(Object sender, EventArgs e)
        {
            int pg =  0;
			// The Next button moves forward, and any other sender returns to page 0.
			if (sender.Equals(Nxt))
			{
                // The configuration is applied before the timer dialog. If the dialog leaves the
                // "Timer" property as "Cancel", the old configuration is restored and this page
                // stays open.
                data.CommonUtils.SetConfig(false);
                data.td = new timer();
                data.td.InitializeComponent();
                data.td.ShowDialog();
                if (((String)System.Windows.Application.Current.Properties["Timer"] == "Cancel"))
                {
                    data.TvObj.RestoreOldConfig();
                    return;
                }
                else
                {
                    pg = (int)WizardPage.Sizing;

                    data.TvSet = true;
                    // A new SizingPage is built each time. Its index is pushed onto PageOrder by
                    // pre-incrementing top, so PageOrder[top] names the page now shown.
                    data.wizardPages[(int)WizardPage.Sizing] = new SizingPage();
                    ((SizingPage)data.wizardPages[(int)WizardPage.Sizing]).InitializeComponent();
                    data.PageOrder[++data.top] = (uint)WizardPage.Sizing;
                }
			}
			else
			{
                // The back path leaves data.top unchanged, so currentP below takes whatever
                // PageOrder[top] already holds.
                data.CommonUtils.Unforce();

				pg = 0;
			}

            // The new page opens at the saved window position and takes this window's current
            // size.
            data.wizardPages[pg].Left = data.WindowLeft;
            data.wizardPages[pg].Top = data.WindowTop;
            data.wizardPages[pg].Height = this.Height;
            data.wizardPages[pg].Width = this.Width;
            data.wizardPages[pg].Show();
            this.Close();
            data.currentP = (int)data.PageOrder[data.top];
        }

        public void CountryChange(object sender, RoutedEventArgs e)
        {

            ListBoxItem lb = (ListBoxItem)Country.SelectedItem;

            String selCntry = lb.Name;
            data.country = lb.Name;
            SelectFormatForCountry(selCntry);
        }

        private void SelectFormatForCountry(String selCntry)
        {

            try
            {
                
                // CountryFmt values are read as decimal, unlike the hex tags. A value of 16
                // becomes SelFmt 16 and matches the item tagged "10".
                String decimalVal = "" + data.CountryFmt[selCntry];
                data.SelFmt = (uint)int.Parse(decimalVal);

                for (int i = 0; i < Formats.Items.Count; i++)
                {

                    ListBoxItem lb = (ListBoxItem)Formats.Items[i];
                    uint val = UInt32.Parse((String)lb.Tag, NumberStyles.AllowHexSpecifier);

                    if (data.SelFmt == val)
                    {
                        Formats.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the lookup or the parse selects the first format. If nothing
                // fails but no tag matches, the selection is left as it was.
                Formats.SelectedIndex = 0;
            }
        }

        
        private void CheckClick(Object sender, EventArgs e)
        {
            
            // IsChecked is a nullable bool, so only an explicit true counts as country mode.
            if (ByCountry.IsChecked == true)
            {
                
                Country.IsEnabled = true;
                Formats.IsEnabled = false;
                data.formatByCountry = true;
            }
            else
            {
                data.formatByCountry = false;
                Country.IsEnabled = false;
                Formats.IsEnabled = true;
            }
        }
        /// <summary>
        /// Any display-mode change rebuilds the page while it is open.
        /// </summary>
        public void Displaychange(Object sender, EventArgs e)
        {

            // MyInit reads AvailableFormats again, but it only ever removes items from Formats, so
            // a format dropped on an earlier pass does not come back.
            MyInit();
        }

    }
}
