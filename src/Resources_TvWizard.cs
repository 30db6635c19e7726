/*
 * Code behind a resource dictionary of window templates shared by the wizard pages. Its handlers
 * find a control's window through TemplatedParent or through the shared page stack. After each
 * drag they write the end position back to data.WindowLeft and data.WindowTop, so the next page
 * opens in the same place. NavigateBack pops the stack by building a new instance of the previous
 * page, copying position and size from the current page, showing it and closing the current one.
 * CheckLocalization records which language folders exist for LangSel to read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace TVWizard2ft
{
    /// <summary>
    /// Shared window templates and their handlers for the wizard pages.
    /// </summary>
    public partial class Resources_TvWizard : ResourceDictionary
    {
        /// <summary>
        /// Win32 message for a left button press in the non-client area; with HTCAPTION as the
        /// hit-test code, Windows treats the press as one on the caption.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;
        /// <summary>
        /// Culture name checked by CheckCurrentCulture, which replaces it with en-US when it is not
        /// in the supported list.
        /// </summary>
        public string culture;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        public Resources_TvWizard()
        {
            InitializeComponent();
        }

        private void CheckCurrentCulture()
        {
            string[] supported = new string[]
            {
                "ar-SA", "zh-CN", "zh-TW", "cs-CZ", "da-DK", "nl-NL", "fi-FI",
                "fr-FR", "de-DE", "el-GR", "he-IL", "hu-HU", "it-IT", "ja-JP",
                "ko-KR", "nb-NO", "pl-PL", "ru-RU", "es-ES", "sv-SE", "th-TH",
                "en-US", "pt-BR", "pt-PT", "tr-TR"
            };
            int index;
            // Linear search: index reaches supported.Length only when nothing matched. For
            // example, en-GB or null leaves the loop at 25 and becomes en-US. The comparison is
            // exact and case-sensitive, so en-us also maps to en-US.
            for (index = 0; index < supported.Length; index++)
            {
                if (culture == supported[index])
                {
                    break;
                }
            }
            if (index == supported.Length)
            {
                culture = "en-US";
            }
        }

        public void CheckLocalization()
        {
            // "./" resolves against the process's current directory, which need not be the
            // executable's folder. Every subfolder name, such as de-DE, is stored as property
            // value 1, and LangSel.NextPage requires that value before it switches the UI culture.
            DirectoryInfo current = new DirectoryInfo("./");
            DirectoryInfo[] folders = current.GetDirectories();
            for (int i = 0; i < folders.Length; i++)
            {
                Application.Current.Properties[folders[i].Name] = 1;
            }
        }

        private void NextTask()
        {
        }

        #region EventHandlers
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // The window to minimise is the page at the top of PageOrder, not the sender's own
            // window.
            Window page = data.wizardPages[(int)data.PageOrder[data.top]];
            page.WindowState = WindowState.Minimized;
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            data.CommonUtils.Unforce();
        }

        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            // The button sits in a window template, so TemplatedParent is the page window.
            // DragMove returns only after the mouse is released, so the saved position is where
            // the drag ended.
            Button button = sender as Button;
            Window owner = button.TemplatedParent as Window;
            owner.DragMove();
            data.WindowLeft = owner.Left;
            data.WindowTop = owner.Top;
        }

        private void RTLCheckMargin(object sender, RoutedEventArgs e)
        {
            // In right-to-left layout only the right margin is set to 83; the other sides keep
            // their values.
            if (data.fd == FlowDirection.RightToLeft)
            {
                TextBlock text = sender as TextBlock;
                Thickness margin = text.Margin;
                margin.Right = 83;
                text.Margin = margin;
            }
        }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            // If a TV configuration was applied, the earlier one is restored before the
            // application shuts down.
            if (data.TvSet)
            {
                data.TvObj.RestoreOldConfig();
            }
            Application.Current.Shutdown();
        }

        private void MinimizeWindow(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Window owner = button.TemplatedParent as Window;
            owner.WindowState = WindowState.Minimized;
        }

        private void NavigateBack(object sender, RoutedEventArgs e)
        {
            // At the bottom of the stack there is nothing to go back to, so only currentP is
            // refreshed and the page stays open.
            if (data.top == 0)
            {
                data.currentP = (int)data.PageOrder[data.top];
                return;
            }
            int previous = (int)data.PageOrder[data.top - 1];
            data.currentP = previous;
            int current = (int)data.PageOrder[data.top];

            // A closed WPF window cannot be shown again, so the previous page is rebuilt as a new
            // instance at its list index. The numbers follow the order in which OnInit added the
            // pages: 8 is Welcome and 1 is Default. Indices without a case reuse the stored
            // window.
            switch (previous)
            {
                case 8:
                    data.wizardPages[previous] = new Welcome();
                    ((Welcome)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 0:
                    data.wizardPages[previous] = new LangSel();
                    ((LangSel)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 1:
                    data.wizardPages[previous] = new Default();
                    ((Default)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 2:
                    data.wizardPages[previous] = new ConnectorSelectionPage();
                    ((ConnectorSelectionPage)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 3:
                    data.wizardPages[previous] = new HDTVPage();
                    ((HDTVPage)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 4:
                    data.wizardPages[previous] = new SDTVPage();
                    ((SDTVPage)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 5:
                    data.wizardPages[previous] = new SizingPage();
                    ((SizingPage)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 6:
                    data.wizardPages[previous] = new NoTv();
                    ((NoTv)data.wizardPages[previous]).InitializeComponent();
                    break;
                case 9:
                    data.wizardPages[previous] = new DigitalAnalog();
                    ((DigitalAnalog)data.wizardPages[previous]).InitializeComponent();
                    break;
            }

            // For example, with PageOrder [8, 1, 2] and top 2, Default (1) is rebuilt, given the
            // shared position and the current page's size, and shown; ConnectorSelectionPage (2)
            // is then closed and top becomes 1.
            data.wizardPages[previous].Left = data.WindowLeft;
            data.wizardPages[previous].Top = data.WindowTop;
            data.wizardPages[previous].Height = data.wizardPages[current].Height;
            data.wizardPages[previous].Width = data.wizardPages[current].Width;
            data.wizardPages[previous].Show();

            // The current page is closed only after the previous one is visible.
            switch (current)
            {
                case 1:
                    ((Default)data.wizardPages[current]).Close();
                    break;
                case 2:
                    ((ConnectorSelectionPage)data.wizardPages[current]).Close();
                    break;
                case 3:
                    ((HDTVPage)data.wizardPages[current]).Close();
                    break;
                case 4:
                    ((SDTVPage)data.wizardPages[current]).Close();
                    break;
                case 5:
                    ((SizingPage)data.wizardPages[current]).Close();
                    break;
                case 6:
                    ((NoTv)data.wizardPages[current]).Close();
                    break;
                case 0:
                    ((LangSel)data.wizardPages[current]).Close();
                    break;
                case 7:
                    ((ExitPage)data.wizardPages[current]).Close();
                    break;
                case 9:
                    ((DigitalAnalog)data.wizardPages[current]).Close();
                    break;
            }
            // The pop comes last; PageOrder keeps the old entry, which the next push overwrites.
            data.top--;
        }

        private void BackDisable(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // OnInit sets this property to true on the normal start path. This handler only
            // disables the button and never re-enables it.
            if ((bool)Application.Current.Properties["BackDisable"])
            {
                button.IsEnabled = false;
            }
        }

        private void LogoMarginRTL(object sender, RoutedEventArgs e)
        {
        }

        private void LogoMarginRTL1(object sender, RoutedEventArgs e)
        {
        }

        private void TitleChange(object sender, RoutedEventArgs e)
        {
        }

        private void MouseDown(object sender, RoutedEventArgs e)
        {
            TextBlock text = sender as TextBlock;
            Window owner = text.TemplatedParent as Window;
            WindowInteropHelper helper = new WindowInteropHelper(owner);
            IntPtr handle = helper.Handle;
            // ReleaseCapture lets the system take the mouse, and the message starts the standard
            // caption move. SendMessage returns once that move ends, so the position read next is
            // the final one.
            ReleaseCapture();
            SendMessage(handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            data.WindowLeft = owner.Left;
            data.WindowTop = owner.Top;
        }
        #endregion
    }
}
