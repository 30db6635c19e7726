/*
 * Language selection page. On load it places itself at the shared window position and preselects
 * the list item whose name, with '_' turned into '-', equals data.culture. Next sets the UI
 * culture from the chosen item, falling back to en-US unless a folder of that name was flagged by
 * CheckLocalization. It then builds and shows a fresh Default page, pushes it on the page stack
 * and closes itself. Other senders of NextPage, Alt+F4 and closing call Unforce on the shared
 * utilities.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TVWizard2ft;
using Microsoft.Win32;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace TVWizard2ft
{
    /// <summary>
    /// Interaction logic for LangSel.xaml
    /// </summary>
    /// 

    public partial class LangSel : Window
    {

        #region Constructor
        private void Init(object sender, EventArgs args)
        {
            // Captions are read from application properties rather than set here; if there is no
            // entry for "Next" or "Cancel", Content is left null.
            this.Nxt.Content = Application.Current.Properties["Next"];
            this.Can.Content = Application.Current.Properties["Cancel"];
            Title = data.title;
            this.FlowDirection = data.fd;
            WindowStyle = WindowStyle.None;
            this.Lang.Focus();
            this.GotFocus += new RoutedEventHandler(testing);
            this.Left = data.WindowLeft; this.Top = data.WindowTop;
            // Item names use '_' where the culture name has '-', so en_US matches en-US. The first
            // match is selected; with no match, the list keeps its default selection.
            for (int i = 0; i < this.Lang.Items.Count; i++)
            {
                ListBoxItem item = (ListBoxItem)this.Lang.Items[i];
                string n = item.Name;
                n = n.Replace('_', '-');
                if (n == data.culture)
                {
                    this.Lang.SelectedIndex = i;
                    break;
                }
            }
        }
        private void testing(object sender, RoutedEventArgs rr)
        {
        }

        #endregion

        #region EventHandlers
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as a system key, so SystemKey is checked rather than Key.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
            // Tab from Cancel, the last control, wraps focus back to the language list.
            if (this.Can.IsFocused && e.Key == Key.Tab)
            {
                this.Lang.Focus();
                e.Handled = true;
                return;
            }
            FocusNavigationDirection focusVariable = FocusNavigationDirection.Next;
            // Left moves focus back, while Right and Enter move it forward. Only these three keys
            // are marked handled, so Up and all other keys keep their default behaviour.
            switch (e.Key)
            {
                case Key.Left:
                    focusVariable = FocusNavigationDirection.Previous;
                    e.Handled = true;
                    break;
                case Key.Right:
                    focusVariable = FocusNavigationDirection.Next;
                    e.Handled = true;
                    break;
                case Key.Enter:
                    focusVariable = FocusNavigationDirection.Next;
                    e.Handled = true;
                    break;
                case Key.Up:
                    break;
                default:
                    break;
            }
            TraversalRequest tRequest = new TraversalRequest(focusVariable);
            // Wrapped lets traversal continue past the last control to the first, and the other
            // way round.
            tRequest.Wrapped = true;
            if (e.Handled)
            {
                if (this.Can.IsFocused)
                {
                    this.Can.MoveFocus(tRequest);
                    return;
                }
                else if (this.Nxt.IsFocused)
                {
                    this.Nxt.MoveFocus(tRequest);
                    return;
                }
                else if (this.Lang.IsFocused)
                {
                    this.Lang.MoveFocus(tRequest);
                    return;
                }
                // If none of the three controls had focus, Next receives it.
                this.Nxt.Focus();
                return;
            }
        }


        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void OnMouseEnter(object sender, MouseEventArgs args)
        {

        }
        public void ChangeUser(object sender, RoutedEventArgs e)
        {

        }


        private void SelectLang(object sender, RoutedEventArgs e)
        {

        }

        private void NextPage(object sender, EventArgs e)
        {
            // Only the Next button advances; any other sender is treated as a cancel.
            if (sender.Equals(this.Nxt))
            {
                int read;
                ListBoxItem item = (ListBoxItem)Lang.SelectedItem;
                // With no item selected, the culture found at start is kept.
                if (item != null)
                    data.culture = item.Name.Replace('_', '-');
                CultureInfo ci;
                // CultureInfo throws for an unknown name, and the int cast throws when no property
                // exists for that name, that is, when CheckLocalization found no folder of that
                // name. Both cases, or a flag other than 1, fall back to en-US. data.culture keeps
                // the chosen name either way.
                try
                {
                    ci = new CultureInfo(data.culture);
                    read = (int)Application.Current.Properties[data.culture];
                    if (read != 1)
                    {
                        ci = new CultureInfo("en-US");
                    }
                }
                catch (Exception)
                {
                    ci = new CultureInfo("en-US");
                }
                // The UI culture is set before the new Default page is created, so this instance,
                // which replaces the one built in OnInit, is made under the chosen culture.
                Thread.CurrentThread.CurrentUICulture = ci;
                data.wizardPages[(int)WizardPage.Default] = new Default();
                ((Default)data.wizardPages[(int)WizardPage.Default]).InitializeComponent();
                // The new page takes this window's size and the shared position so that the wizard
                // appears to stay in place.
                data.wizardPages[(int)WizardPage.Default].Height = this.Height;
                data.wizardPages[(int)WizardPage.Default].Width = this.Width;
                data.wizardPages[(int)WizardPage.Default].Left = data.WindowLeft;
                data.wizardPages[(int)WizardPage.Default].Top = data.WindowTop;
                data.wizardPages[(int)WizardPage.Default].Show();
                // Default is pushed before this window closes, and currentP is then read back from
                // the new top.
                data.PageOrder[data.top = data.top + 1] = (uint)WizardPage.Default;
                Close();
                data.currentP = (int)data.PageOrder[data.top];

            }
            else
            {
                data.CommonUtils.Unforce();
            }

        }
        #endregion

        private void ClosingApp(object sender, CancelEventArgs e)
        {
            data.CommonUtils.Unforce();
        }




    }
}
