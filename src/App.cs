/*
 * Starts the TV wizard: a static data class holds the values the pages share, and the
 * application's init handler runs checks before opening the first page. OnInit ends the process if
 * another process with the same name is running, if the IsInternal registry value is 0 and TvObj
 * reports IsChipsetAboveBW as 0, or if IsUpdateNOTRequired is 0. Otherwise it creates the wizard
 * windows once into data.wizardPages and shows either the Exiting page or the Welcome page. Pages
 * navigate by pushing list indices onto data.PageOrder, with data.top as the stack index.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;
using IGFXTVCXLib;
using System.Diagnostics;
using System.Media;
using System.Collections.Generic;

namespace TVWizard2ft
{
    #region Data Class
    /// <summary>
    /// Class for TVWizard Extensible UI for access across classes.
    /// </summary>
    /// 

    public class data
    {

        /// <summary>
        /// Every member is static, so all windows read and write one shared copy; unassigned
        /// numbers start at 0, bools at false and references at null.
        /// </summary>
        public static uint ConType;
        public static uint SelFmt;
        public static uint TvType;
        public static TvConfigClass TvObj;



        public static bool automatic;
        public static int defSz;
        public static int defPX;
        public static int defPY;
        public static int PX;
        public static int PY;
        public static int CSz;
        public static bool TvSet;
        public static bool backing;
        public static bool formatByCountry;
        public static Hashtable CountryFmt;
        public static Hashtable FmtCode;
        public static string title;
        public static string culture;
        public static string[] cntries;

        public static uint Digital;
        /// <summary>
        /// Holds one window per page; a window's position in the list is the page index that
        /// PageOrder entries and WizardPage casts refer to.
        /// </summary>
        public static List<Window> wizardPages;

        /// <summary>
        /// Stack of visited page indices. top points at the current entry, and NavigateBack pops
        /// it. Its fixed length of 15 bounds how deep the stack can go.
        /// </summary>
        public static uint[] PageOrder;
        /// <summary>
        /// Index of the top PageOrder entry, with -1 meaning empty. As a static int it is 0 until
        /// OnInit resets it on the normal path.
        /// </summary>
        public static int top;
        public static timer td;

        public static bool demoMode;
        /// <summary>
        /// Shared screen position. New pages are placed here, and title-bar drags update it.
        /// </summary>
        public static double WindowLeft;
        public static double WindowTop;
        public static bool Forced;
        public static UtilFunctions CommonUtils;
        public static int currentFormat;
        public static uint[] HDTVFormats;
        public static uint[] SDTVFormats;
        public static ArrayList HDTVStrings;
        public static ArrayList SDTVStrings;
        public static string country;
        public static FlowDirection fd;
        public static bool DigitalSelected;
        public static int currentP;
    }
    #endregion
    #region AppClass
    ///<summary>
    /// Extensible UI APP class
    /// constructor-appEvents
    /// </summary>
    public partial class AppClass : Application
    {

        void test(Object sender, EventArgs e)
        {
        }
        #endregion



        #region Event Handlers


        #region OnINIT

        private void OnInit(object sender, EventArgs args)
        {

            // -1 means no page is current yet; LangSel and NavigateBack later store the index of
            // the page being shown.
            data.currentP = -1;


            data.CommonUtils = new UtilFunctions();
            data.CommonUtils.OnInit();

            Process currentProcess = Process.GetCurrentProcess();
            Process[] ByName;

            // The running instance is counted in ByName too, so a length above 1 means another
            // copy exists; this new one kills itself and the first copy keeps running.
            ByName = Process.GetProcessesByName(currentProcess.ProcessName);
            if (ByName.Length > 1)
            {
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                object val = 0;
                // The default 0 is returned when the value is absent. A missing key yields null,
                // which counts as 0 too.
                object RegistryDisable = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Display\\igfxcui\\igfxcfg", "IsInternal", val);
                int MinReq = (int)(RegistryDisable ?? val);

                // Start is refused only when both conditions hold: IsInternal is 0 (or missing)
                // and the chipset flag is 0. The Welcome page is built here only to read its
                // localized error text and title.
                if (MinReq == (int)val && data.TvObj.IsChipsetAboveBW == 0)
                {
                    Welcome welcomePage = new Welcome();
                    data.title = "Intel® TV Wizard";
                    welcomePage.InitializeComponent();
                    MessageBox.Show(welcomePage.MinReqError.Text, welcomePage.MinReqErrorTitle.Text, MessageBoxButton.OK, MessageBoxImage.Error);
                    Process.GetCurrentProcess().Kill();

                }
                object UpdVal = 0;
                object UpdateDisable = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Display\\igfxcui\\igfxcfg", "IsUpdateNOTRequired", UpdVal);
                int UpdReq = (int)(UpdateDisable ?? UpdVal);
                // A value of 0, or no value or key, prompts for an update. Yes starts TvWsetup.exe from
                // the system directory; either answer ends this process.
                if (UpdReq == (int)UpdVal)
                {
                    Welcome welcomePage = new Welcome();
                    data.title = "Intel® TV Wizard";
                    welcomePage.InitializeComponent();
                    MessageBoxResult result = MessageBox.Show(welcomePage.VersionUpdateMsg.Text, welcomePage.VersionUpdateTitle.Text, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)
                    {
                        Process.GetCurrentProcess().Kill();
                    }
                    else
                    {
                        string ss = Environment.SystemDirectory;
                        Process.Start(ss + "\\TvWsetup.exe");
                        Process.GetCurrentProcess().Kill();
                    }

                }



                // Listen to display setting changes
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged +=
                    new EventHandler(data.CommonUtils.Displaychange);

                data.PageOrder = new uint[15];
                // Pages are added in a fixed order that defines their indices: 0 LangSel, 1
                // Default, 2 ConnectorSelectionPage, 3 HDTVPage, 4 SDTVPage, 5 SizingPage, 6 NoTv,
                // 7 ExitPage, 8 Welcome, 9 DigitalAnalog, 10 Exiting. WizardPage casts and
                // NavigateBack's numeric cases both index this list.
                data.wizardPages = new List<Window>();
                data.wizardPages.Add(new LangSel());
                data.wizardPages.Add(new Default());
                data.wizardPages.Add(new ConnectorSelectionPage());
                data.wizardPages.Add(new HDTVPage());
                data.wizardPages.Add(new SDTVPage());
                data.wizardPages.Add(new SizingPage());
                data.wizardPages.Add(new NoTv());
                data.wizardPages.Add(new ExitPage());
                data.wizardPages.Add(new Welcome());
                data.wizardPages.Add(new DigitalAnalog());
                data.wizardPages.Add(new Exiting());

                if (data.TvObj.IsTVDualActive == 1)
                {
                    // Exiting is pushed without resetting top, so with top at its initial 0 the
                    // entry lands in PageOrder[1]. Default is initialised too, but only Exiting is
                    // shown.
                    data.PageOrder[data.top = data.top + 1] = (uint)WizardPage.Exiting;
                    ((Default)data.wizardPages[(int)WizardPage.Default]).InitializeComponent();
                    ((Exiting)data.wizardPages[(int)WizardPage.Exiting]).InitializeComponent();
                    ((Exiting)data.wizardPages[(int)WizardPage.Exiting]).Show();
                }
                else
                {
                    // Normal path: automatic mode is turned on, and the Back button starts
                    // disabled through the BackDisable property read by the shared templates. The
                    // stack is reset so that Welcome sits at PageOrder[0].
                    data.automatic = true;

                    try
                    {
                        Application.Current.Properties["BackDisable"] = true;
                    }

                    catch (Exception)
                    {

                    }
                    data.top = -1;
                    data.PageOrder[data.top = data.top + 1] = (uint)WizardPage.Welcome;
                    // The first page opens at 100,100. Later pages copy WindowLeft and WindowTop,
                    // which title-bar drags keep updated.
                    data.WindowLeft = 100;
                    data.WindowTop = 100;
                    ((Default)data.wizardPages[(int)WizardPage.Default]).InitializeComponent();
                    ((Welcome)data.wizardPages[(int)WizardPage.Welcome]).InitializeComponent();
                    ((Welcome)data.wizardPages[(int)WizardPage.Welcome]).Show();

                    Application.Current.Properties["sizingpage"] = true;
                }
            }

        }
        /// <summary>
        /// Hides the main window instead of closing it when it loses activation.
        /// </summary>
        private void MainWindow_Deactivated(object o, EventArgs ea)
        {
            Application.Current.MainWindow.Visibility = Visibility.Collapsed;


        }
        void testing(Object oo, DependencyPropertyChangedEventArgs ce)
        {
        }

        #endregion
        #region OnExit


        /// <summary>
        /// Lets the TV object end its work on shutdown; any exception from it is swallowed so that
        /// exit still completes.
        /// </summary>
        private void OnExit(object sender, EventArgs args)
        {

            try
            {

                data.TvObj.Exit();
            }
            catch (Exception)
            {
            }


        }
        private void ExitingApp(Object sender, SessionEndingCancelEventArgs ee)
        {

            // When the Windows session ends, the process is killed outright, so the normal
            // shutdown work in OnExit does not run on that path.
            Process.GetCurrentProcess().Kill();
        }
        #endregion

    }
    #endregion
}
