/*
 * Code-behind for the window template used by the wizard page windows. Its handlers drag, minimize
 * and close the window that hosts the template, and its back button steps back through the page
 * history. They share state through the static data class: the data.PageOrder stack with data.top,
 * the page windows in data.wizardPages indexed by WizardPage value, data.currentP, and the last
 * window position in data.WindowLeft and data.WindowTop. Page classes push onto data.PageOrder
 * when moving forward and NavigateBack pops it, so both sides must keep data.top pointing at the
 * page on screen.
 */
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Windows.Interop;



namespace TVWizard2ft
{
    public partial class Resources_TvWizard : ResourceDictionary
    {
        /// <summary>
        /// MouseDown sends this Win32 message with this hit-test code, so Windows treats a click on
        /// the title text as a press on a native caption and runs its own move loop.
        /// </summary>
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HTCAPTION = 0x2;
        /// <summary>
        /// CheckCurrentCulture checks and may replace this culture name; it is separate from the
        /// static data.culture.
        /// </summary>
        public String culture;
        [DllImport("user32.dll")]
        extern static bool ReleaseCapture();
        [DllImport("user32.dll")]
        extern static Int32 SendMessage(IntPtr hWnd, Int32 uMsg, Int32 wParam, Int32 lParam);

        /// <summary>
        /// Keeps culture only if it exactly matches one of the listed names (an ordinal,
        /// case-sensitive comparison); otherwise it becomes en-US, and a null culture falls back
        /// the same way. For example, "fr-CA" or "FR-fr" runs the loop to the end, so index equals
        /// the array length and culture is set to en-US.
        /// </summary>
        private void CheckCurrentCulture()
        {
            string[] suppCulture = {
                                     "ar-SA", 
                                     "zh-CN", 
                                     "zh-TW", 
                                     "cs-CZ", 
                                     "da-DK", 
                                     "nl-NL", 
                                     "fi-FI", 
                                     "fr-FR", 
                                     "de-DE", 
                                     "el-GR", 
                                     "he-IL", 
                                     "hu-HU",
                                     "it-IT", 
                                     "ja-JP", 
                                     "ko-KR", 
                                     "nb-NO", 
                                     "pl-PL", 
                                     "ru-RU", 
                                     "es-ES", 
                                     "sv-SE", 
                                     "th-TH", 
                                     "en-US", 
                                     "pt-BR", 
                                     "pt-PT", 
                                     "tr-TR"
            };
            int index = 0;
            for (index = 0; index < suppCulture.Length; index++)
            {
                if (culture == suppCulture[index])
                    break;
            }
            if (index == suppCulture.Length)
            {
                culture = "en-US";
            }

        }
        /// <summary>
        /// Stores every subdirectory of the process's current working directory as an application
        /// property with value 1, keyed by folder name, so other code can test whether a folder
        /// exists by looking up its name. The path is relative to the working directory, not the
        /// executable's folder. A property that already has the same name is overwritten.
        /// </summary>
        public void CheckLocalization()
        {
            DirectoryInfo dirInfo = new DirectoryInfo("./");
            DirectoryInfo[] dirArray = dirInfo.GetDirectories();
            for (int idx = 0; idx < dirArray.Length; idx++)
            {
                Application.Current.Properties[dirArray[idx].Name] = 1;
            }
        }
        public Resources_TvWizard()
        {
            InitializeComponent();
        }



        void NextTask()
        {

        }



        /// <summary>
        /// Minimizes the page on top of the history stack, data.PageOrder[data.top], not the
        /// sender's own window, so it depends on data.top being current.
        /// </summary>
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            Window wpfWindow = data.wizardPages[(int)data.PageOrder[data.top]];
            wpfWindow.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Closing is handed to the shared data.CommonUtils.Unforce, the same call the pages make
        /// on Alt+F4 and on Cancel.
        /// </summary>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {

            data.CommonUtils.Unforce();
        }
        /// <summary>
        /// The sender must be a Button inside a Window's template. DragMove returns only after the
        /// mouse button is released, so Left and Top read afterwards are the final position; they
        /// are saved so the next page opens in the same place.
        /// </summary>
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {

            Button minimizeButton = sender as Button;
            Window wpfWindow = minimizeButton.TemplatedParent as Window;

            wpfWindow.DragMove();
            data.WindowLeft = wpfWindow.Left;
            data.WindowTop = wpfWindow.Top;

        }
        /// <summary>
        /// Applies only in right-to-left layout: the title's right margin becomes 83 and its other
        /// sides are kept. Thickness is a struct, so it is copied, changed and assigned back;
        /// setting Margin.Right directly would not compile.
        /// </summary>
        private void RTLCheckMargin(object sender, RoutedEventArgs e)
        {
            if (data.fd == FlowDirection.RightToLeft)
            {
                TextBlock titleTextBlock = sender as TextBlock;
                Thickness currTitle = titleTextBlock.Margin;
                currTitle.Right = 83;
                titleTextBlock.Margin = currTitle;
            }

        }
        /// <summary>
        /// If a format was confirmed (HDTVPage sets data.TvSet after its timer dialog), the
        /// previous TV configuration is restored before the application shuts down.
        /// </summary>
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            if (data.TvSet)
            {
                data.TvObj.RestoreOldConfig();
            }
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Unlike OnMinimizeButtonClick, this minimizes the window whose template holds the clicked
        /// button.
        /// </summary>
        private void MinimizeWindow(object sender, RoutedEventArgs e)
        {
            Button minimizeButton = sender as Button;
            Window wpfWindow = minimizeButton.TemplatedParent as Window;
            wpfWindow.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Pops one entry from the page history. Each listed page type is rebuilt as a new window,
        /// because a closed WPF window cannot be shown again; it takes the saved position and the
        /// size of the page it replaces. Example: if PageOrder holds Welcome, Default, HDTVPage
        /// with top 2, Default is recreated and shown, HDTVPage is closed, and top becomes 1.
        /// Entries above top are not cleared; the next forward push overwrites them.
        /// </summary>
        private void NavigateBack(object sender, RoutedEventArgs e)
        {
            // On the first page there is nothing to go back to, so only currentP is synced and the
            // stack stays unchanged.
            if (data.top == 0)
            {
                data.currentP = (int)data.PageOrder[data.top];
                return;

            }
            int toOpen = (int)data.PageOrder[data.top - 1];
            data.currentP = toOpen;
            int toClose;
            toClose = (int)data.PageOrder[data.top];
            if (toOpen == (int)WizardPage.Welcome)
            {
                data.wizardPages[toOpen] = new Welcome();
                ((Welcome)data.wizardPages[toOpen]).InitializeComponent();
            }
            else if (toOpen == (int)WizardPage.LangSel)
            {
                data.wizardPages[toOpen] = new LangSel();
                ((LangSel)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.Default)
            {
                data.wizardPages[toOpen] = new Default();
                ((Default)data.wizardPages[toOpen]).InitializeComponent();
            }
            else if (toOpen == (int)WizardPage.ConnectionSelection)
            {
                data.wizardPages[toOpen] = new ConnectorSelectionPage();
                ((ConnectorSelectionPage)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.HDTVPage)
            {
                data.wizardPages[toOpen] = new HDTVPage();
                ((HDTVPage)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.SDTVPage)
            {
                data.wizardPages[toOpen] = new SDTVPage();
                ((SDTVPage)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.Sizing)
            {
                data.wizardPages[toOpen] = new SizingPage();
                ((SizingPage)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.NoTv)
            {
                data.wizardPages[toOpen] = new NoTv();
                ((NoTv)data.wizardPages[toOpen]).InitializeComponent();

            }
            else if (toOpen == (int)WizardPage.DualTVPage)
            {
                data.wizardPages[toOpen] = new DigitalAnalog();
                ((DigitalAnalog)data.wizardPages[toOpen]).InitializeComponent();
            }
            // The new page is shown before the current one is closed, so a wizard window stays on
            // screen during the switch.
            data.wizardPages[toOpen].Left = data.WindowLeft;
            data.wizardPages[toOpen].Top = data.WindowTop;
            data.wizardPages[toOpen].Height = data.wizardPages[toClose].Height;
            data.wizardPages[toOpen].Width = data.wizardPages[toClose].Width;
            data.wizardPages[toOpen].Show();
            // toOpen is reused to hold the index of the page being closed.
            toOpen = toClose;

            if (toOpen == (int)WizardPage.Default)
            {
                ((Default)data.wizardPages[toOpen]).Close();
            }
            else if (toOpen == (int)WizardPage.ConnectionSelection)
            {
                ((ConnectorSelectionPage)data.wizardPages[toOpen]).Close();

            }
            else if (toOpen == (int)WizardPage.HDTVPage)
            {
                ((HDTVPage)data.wizardPages[toOpen]).Close();

            }
            else if (toOpen == (int)WizardPage.SDTVPage)
            {
                ((SDTVPage)data.wizardPages[toOpen]).Close();

            }
            else if (toOpen == (int)WizardPage.Sizing)
            {
                ((SizingPage)data.wizardPages[toOpen]).Close();
            }
            else if (toOpen == (int)WizardPage.NoTv)
            {
                ((NoTv)data.wizardPages[toOpen]).Close();
            }
            else if (toOpen == (int)WizardPage.LangSel)
            {
                ((LangSel)data.wizardPages[toOpen]).Close();
            }
            else if (toOpen == (int)WizardPage.ExitPage)
            {
                ((ExitPage)data.wizardPages[toOpen]).Close();
            }
            else if (toOpen == (int)WizardPage.DualTVPage)
            {
                ((DigitalAnalog)data.wizardPages[toOpen]).Close();
            }
            // The decrement comes last, after both windows are handled, so data.top again points
            // at the page now on screen.
            data.top--;
        }
        /// <summary>
        /// Disables the back button when the BackDisable application property is true. Welcome sets
        /// it true on load and false when moving on. The property must already exist as a bool,
        /// because unboxing a missing value throws. This handler never re-enables the button.
        /// </summary>
        private void BackDisable(object sender, RoutedEventArgs e)
        {
            Button backButton = sender as Button;
            if ((bool)Application.Current.Properties["BackDisable"] == true)
            {
                backButton.IsEnabled = false;
                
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

        /// <summary>
        /// Drags the title bar through Win32. WPF's mouse capture is released first, so the system
        /// move loop started by the WM_NCLBUTTONDOWN/HTCAPTION message receives the mouse.
        /// SendMessage is synchronous, so the window position is final when it returns.
        /// </summary>
        private void MouseDown(object sender, RoutedEventArgs e)
        {


            TextBlock titleTextBlock = sender as TextBlock;

            Window wpfWindow = titleTextBlock.TemplatedParent as Window;
            WindowInteropHelper helper = new WindowInteropHelper(wpfWindow);
            IntPtr hWnd = helper.Handle;
            ReleaseCapture();
            SendMessage(hWnd, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            data.WindowLeft = wpfWindow.Left;
            data.WindowTop = wpfWindow.Top;
            e.Handled = true;
        }

    }
}
