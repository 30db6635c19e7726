/*
 * First wizard page. Init sets BackDisable so the template's back button stays disabled, loads
 * button texts and the window position from shared state, and mirrors the EnableTvWizard registry
 * value in the DontShow check box; DontShowWizard writes the box back. NextPage clears
 * BackDisable, opens either the language page or the Default page, and pushes it onto
 * data.PageOrder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Input;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;



namespace TVWizard2ft
{
    /// <summary>
    /// Interaction logic for Welcome.xaml
    /// </summary>
    public partial class Welcome : Window
    {

        private void testing(object oo, ToolTipEventArgs te)
        {

        }

        private void Init(object sender, EventArgs args)
        {
            // The template's BackDisable handler reads this; NextPage sets it false before
            // leaving.
            Application.Current.Properties["BackDisable"] = true;
            Next.Content = Application.Current.Properties["Next"];
            Cancel.Content = Application.Current.Properties["Cancel"];
            // This page's slot in data.wizardPages. NavigateBack recreates that slot as Welcome.
            data.currentP = (int)WizardPage.Welcome;
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            Title = data.title;
            this.WindowStyle = WindowStyle.None;
            this.FlowDirection = data.fd;
            this.KeyDown += new KeyEventHandler(Main_KeyDown);
            Left = data.WindowLeft;
            Top = data.WindowTop;
            // A stored 1 means the wizard is enabled and leaves the box unchecked; any other
            // value, or no value at all, checks it.
            object ret = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Intel\Display\igfxcui\TVWizard", "EnableTvWizard", null);
            if (ret != null)
            {
                if ((int)ret == 1)
                {
                    DontShow.IsChecked = false;
                }
                else
                {
                    DontShow.IsChecked = true;
                }
            }
            else
            {
                DontShow.IsChecked = true;
            }
            CVT.Visibility = Visibility.Hidden;
            this.FlowDirection = data.fd;
            // The CVT element is shown only when the TV object reports 2 here.
            if (data.TvObj.IsChipsetAboveBW == 2)
            {
                CVT.Visibility = Visibility.Visible;
            }
            Next.Focus();
        }

        private void testing(object oo, DependencyPropertyChangedEventArgs ce)
        {

        }

        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }
            // Tab from the check box goes straight to Next.
            if (e.Key == Key.Tab && DontShow.IsFocused)
            {
                e.Handled = true;
                Next.Focus();
            }
        }

        /// <summary>
        /// Cancel and any other sender go through Unforce without opening a page.
        /// </summary>
        private void NextPage(object sender, EventArgs e)
        {

            Application.Current.Properties["BackDisable"] = false;
            if (sender.Equals(Next))
            {

                #region MyCode
                int set = (int)WizardPage.Default;
                // The LangSel application property decides whether the language page is opened
                // instead of Default.
                if ((object)Application.Current.Properties["LangSel"] == "LangSel.Xaml")
                {
                    data.wizardPages[(int)WizardPage.LangSel] = new LangSel();
                    ((LangSel)data.wizardPages[(int)WizardPage.LangSel]).InitializeComponent();
                    set = (int)WizardPage.LangSel;

                }
                else
                {
                    data.wizardPages[(int)WizardPage.Default] = new Default();
                    ((Default)data.wizardPages[(int)WizardPage.Default]).InitializeComponent();
                    set = (int)WizardPage.Default;
                }
                // The new page takes this page's size and the saved position, is shown before this
                // page closes, and is then pushed onto the history.
                data.wizardPages[set].Height = this.Height;
                data.wizardPages[set].Width = this.Width;
                data.wizardPages[set].Left = data.WindowLeft;
                data.wizardPages[set].Top = data.WindowTop;
                data.wizardPages[set].Show();
                data.PageOrder[++data.top] = (uint)set;
                this.Close();
                data.currentP = (int)data.PageOrder[data.top];
                #endregion MyCode
            }
            else
            {
                data.CommonUtils.Unforce();
            }


        }
        /// <summary>
        /// Writes the inverse of the check box: 1 when unchecked, 0 when checked or indeterminate.
        /// Registry.SetValue stores a boxed int as a DWORD, which matches the int cast in Init.
        /// </summary>
        private void DontShowWizard(object sender, EventArgs e)
        {

            object retValue = 0;
            if (DontShow.IsChecked == false)
            {
                retValue = 1;
            }
            else if (DontShow.IsChecked == true)
            {
                retValue = 0;
            }
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Intel\Display\igfxcui\TVWizard", "EnableTvWizard", retValue);
        }

        /// <summary>
        /// DragMove returns after the mouse is released, so the saved position is final.
        /// </summary>
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

    }
}
