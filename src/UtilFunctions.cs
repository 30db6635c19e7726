/*
 * Sets up the TV wizard, applies picture settings and moves between wizard pages, with all shared
 * state kept in members of data. OnInit must run first: it creates the TV configuration COM
 * object, saves the current setup, probes the connector, picks the UI culture and loads
 * per-country format defaults. It then lets Custom.xml override those defaults and supply
 * overscan, demo and language-selection settings. SetConfig and Defaults use the stored overscan
 * values to push format, size and position to the COM object. Unforce, Displaychange and
 * Welcome_Closing handle leaving the wizard, while NavigateBack2ft pops the page stack kept in
 * data.PageOrder and data.top.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

using System.Threading;
using System.Windows;
using IGFXTVCXLib;
using System.Windows.Navigation;
using System.Reflection;

namespace TVWizard2ft
{
    /// <summary>
    /// Page ids: each page's slot in data.wizardPages, in the order AppClass.OnInit fills it.
    /// </summary>
    public enum WizardPage
    {
        LangSel, Default, ConnectionSelection, HDTVPage, SDTVPage, Sizing, NoTv, ExitPage, Welcome, DualTVPage, Exiting
    }

    public class UtilFunctions
    {       
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern short GetSystemDefaultLangID();

        /// <summary>
        /// Overscan sizes read from Custom.xml, with -1 meaning the file gave no usable value. They
        /// are set only by OnInit and are read by SetConfig and Defaults to choose data.defSz.
        /// </summary>
        int overscan, Digitaloverscan;
      
        /// <summary>
        /// The steps below run in a fixed order: country defaults exist before Custom.xml overrides
        /// them, and the COM object is created before any method that reads data.TvObj. A failure
        /// anywhere in the COM block shows a message box and ends the process.
        /// </summary>
        public void OnInit()
        {
            // Start from the "no value" marker so that a missing Custom.xml or a missing element
            // leaves both sizes at -1.
            overscan = -1;
            Digitaloverscan = -1;
              	      

            CheckLocalization();
            // Must run before the Custom.xml loop below, because that loop removes and replaces
            // entries in the table created here.
            initializeCountryFormats();

            try
            {
                data.TvObj = new TvConfigClass();
                data.TvObj.Init();
                data.TvType = data.TvObj.TvType;
                // This snapshot is what RestoreOldConfig in Unforce returns to when data.TvSet is
                // true.
                data.TvObj.SaveCurrentConfig();
                data.Forced = false;

                // When a TV type is reported, the active connector is remembered; otherwise
                // ConType keeps whatever value it held before OnInit ran.
                if (data.TvObj.TvType != 0)
                {
                    data.ConType = data.TvObj.ActiveTVConnector;
                }

                else
                {
                    data.Forced = false;
                }

                // Automatic connector selection, which Unforce also sends when the connector was not
                // forced here.
                data.TvObj.SetTvConnector((uint)TVDACS.IGFX_FLAG_AUTO_CONNECTOR_SELECTION);

                // If no TV type is reported after that call but a connector was remembered, that
                // connector is set again and Forced is marked, so Unforce later skips resetting
                // it.
                if (data.TvObj.TvType == 0 && data.ConType != 0)
                {
                    data.Forced = true;
                    data.TvObj.SetTvConnector(data.ConType);
                }
                // The second assignment is the one that stays: ConType ends up holding
                // ConnectedTVOut.
                data.ConType = data.TvObj.ActiveTVConnector;
                data.ConType = data.TvObj.ConnectedTVOut;
                data.Digital = 0;
                // TvType is read again after the connector calls, and SetConfig later compares
                // this value with the type it reads after a format change.
                data.TvType = data.TvObj.TvType;
                data.Digital = data.TvObj.IsDigitalTVConnected;
                data.DigitalSelected = false;

                data.culture = GetLangCharacterCode();

                String path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                path = path.Substring(6);

                // The culture is kept only if a folder of that exact name, for example "de-DE",
                // sits beside the executable; otherwise the UI falls back to "en-US".
                if (!Directory.Exists(path + "\\" + data.culture))
                {
                    data.culture = "en-US";
                }

                var ci = new System.Globalization.CultureInfo(data.culture);
                Thread.CurrentThread.CurrentUICulture = ci;

                // Three-letter region code such as "USA", the same form as the keys in
                // data.CountryFmt.
                data.country = System.Globalization.RegionInfo.CurrentRegion.ThreeLetterISORegionName;

            }
            catch
            {
                MessageBox.Show("Error: Loading COM Object igfxtvcx");
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                data.TvObj = null;
            }

            uint i = 0;
            // Each code is looked up as an element name in Custom.xml; a code missing from this
            // list is never overridden from the file.
            string[] countriesList =  {"IND", "ARG", "AUS", "AUT", "BHR", "BEL", "BRA", "BGR", "CAN", "CHL",
                                  "CHN", "COL", "CRI", "HRV", "CZE", "DNK", "DOM", "EGY", "FIN", "FRA",
                                  "DEU", "GRC", "GTM", "HKG", "HUN", "IDN", "IRN", "IRQ", "IRL", "ISR",
                                  "ITA", "JAM", "JPN", "JOR", "KEN", "KOR", "KWT", "LBN", "LBY", "LUX",
                                  "MYS", "MEX", "MAR", "NLD", "NZL", "NOR", "PAK", "PHL", "POL", "PRT",
                                  "ROM", "RUS", "SAU", "SGP", "SVK", "ZAF", "ESP", "SWE", "CHE", "SYR",
                                  "TWN", "THA", "TTO", "TUR", "ARE", "GBR", "USA", "VNM", "ZWE"};

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the file fetches no external DTDs or entities.
            doc.XmlResolver = null;

            try
            {
                string execPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                // If the load fails, the outer catch leaves doc empty, so every lookup after this
                // finds nothing and the built-in defaults and -1 markers stay.
                doc.Load(execPath + "\\Custom.xml");

                for (i = 0; i < countriesList.Length; i++)
                {
                    try
                    {
                        // Only the first matching element counts. For example, <GBR>1</GBR>
                        // replaces the built-in GBR entry with 1.
                        XmlNodeList countriesNodeList = doc.GetElementsByTagName(countriesList[i]);

                        if (countriesNodeList.Count != 0)
                        {
                            String strCountryVal;
                            strCountryVal = countriesNodeList.Item(0).InnerText;
                            // Hashtable.Add throws on an existing key, so the old entry is removed
                            // first; Remove on an absent key does nothing. If int.Parse then
                            // throws, the entry stays removed, and the inner catch moves on to the
                            // next country.
                            data.CountryFmt.Remove(countriesList[i]);
                            data.CountryFmt.Add(countriesList[i], int.Parse(strCountryVal));
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }

            try
            {
                // Exactly "no" turns demo mode off and any other text turns it on. With no Demo
                // element, demoMode keeps its current value.
                XmlNodeList demoNodeList = doc.GetElementsByTagName("Demo");

                if (demoNodeList.Count != 0)
                {
                    if (demoNodeList.Item(0).InnerText == "no")
                        data.demoMode = false;
                    else data.demoMode = true;
                }
            }
            catch (Exception)
            {
                data.demoMode = false;
            }

            try
            {
                // A non-numeric value lands in the catch and resets overscan to -1. An absent
                // element leaves the -1 from the start of this method.
                XmlNodeList overscanNodeList = doc.GetElementsByTagName("overscan");

                if (overscanNodeList.Count != 0)
                {
                    String overscanVal;
                    overscanVal = overscanNodeList.Item(0).InnerText;
                    overscan = int.Parse(overscanVal);
                }
            }
            catch (Exception)
            {
                overscan = -1;
            }

            try
            {
                // Same rules as the analog value; SetConfig and Defaults use this one instead when
                // data.DigitalSelected is true.
                XmlNodeList DigitaloverscanNodeList = doc.GetElementsByTagName("digitaloverscan");

                if (DigitaloverscanNodeList.Count != 0)
                {
                    String overscanVal;
                    overscanVal = DigitaloverscanNodeList.Item(0).InnerText;
                    Digitaloverscan = int.Parse(overscanVal);
                }
            }
            catch (Exception)
            {
                Digitaloverscan = -1;
            }

            try
            {
                XmlNodeList LangSelSubKeyNodeList = doc.GetElementsByTagName("LanguageSelection");

                if (LangSelSubKeyNodeList.Count != 0)
                {
                    // Only "yes" or "Yes" selects LangSel.Xaml. Any other text, or an exception,
                    // selects Default.Xaml, and an absent element sets no property at all.
                    if (LangSelSubKeyNodeList.Item(0).InnerText == "yes" || LangSelSubKeyNodeList.Item(0).InnerText == "Yes")
                        Application.Current.Properties["LangSel"] = "LangSel.Xaml";
                    else Application.Current.Properties["LangSel"] = "Default.Xaml";
                }
            }
            catch (Exception)
            {
                Application.Current.Properties["LangSel"] = "Default.Xaml";
            }
        }

        /// <summary>
        /// With auto true, the driver's default format, default position and overscan-based size
        /// are applied. With auto false, the format already in data.SelFmt is applied and the
        /// current position and size are written back.
        /// </summary>
        public void SetConfig(bool auto)
        {
            uint type;

            if (auto)
            {
                data.SelFmt = data.TvObj.GetDefaultFormat;
            }

            // The resolution comes from which mask SelFmt has bits in, and the first test wins.
            // For example, 0x02000000 gives 1280x720, 0x10000000 gives 1920x1080, and 0x4 matches
            // neither mask, giving 800x600.
            if ((data.SelFmt & 0x0e000000) > 0)
            {
                data.TvObj.SetFormatParams(1280, 720, data.SelFmt);
            }

            else
            {
                if ((data.SelFmt & 0xf0000000) > 0)
                {
                    data.TvObj.SetFormatParams(1920, 1080, data.SelFmt);
                }

                else
                {
                    data.TvObj.SetFormatParams(800, 600, data.SelFmt);
                }
            }

            // TV type as reported after the format change; if it differs from data.TvType, the
            // method returns before touching position and size.
            type = data.TvObj.TvType;

            if (auto)
            {
                // A value above SizeMax falls back to SizeDefault, while a value equal to SizeMax
                // is kept. For example, with SizeMax 100, overscan 120 gives SizeDefault and 100
                // stays 100.
                if (overscan != -1)
                {
                    data.defSz = overscan;
                    if (data.defSz > data.TvObj.SizeMax)
                    {
                        data.defSz = (int)data.TvObj.SizeDefault;
                    }
                }

                // When digital is selected and the file has a digital value, that value replaces
                // the analog one assigned just above.
                if (data.DigitalSelected)
                {
                    if (Digitaloverscan != -1)
                    {
                        data.defSz = Digitaloverscan;
                        if (data.defSz > data.TvObj.SizeMax)
                        {
                            data.defSz = (int)data.TvObj.SizeDefault;
                        }
                    }
                }
            }

            if (data.TvType != type)
            {
                return;
            }

            else
            {
                // Runs even when auto is false. If the file gave neither an analog overscan nor,
                // with digital selected, a digital one, defSz becomes the driver default here.
                if(overscan == -1 && !(data.DigitalSelected && Digitaloverscan != -1))
                data.defSz = (int)data.TvObj.SizeDefault;
            }

            data.defPX = (int)data.TvObj.PosXDefault;
            data.defPY = (int)data.TvObj.PosYDefault;

            // Current position and horizontal size, used by the non-auto branch so the existing
            // picture is re-applied unchanged.
            data.PX = (int)data.TvObj.PosX;
            data.PY = (int)data.TvObj.PosY;
            data.CSz = (int)data.TvObj.SizeX;

            if (auto)
            {
                // The same values are sent twice, with last argument 1 and then 0, in the same
                // order Defaults uses.
                data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 1);
                data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 0);
            }
            else
            {
                data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 1);
                data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 0);
            }
        }

        /// <summary>
        /// Resets size and position to defaults without changing the format. Unlike SetConfig, an
        /// overscan must be strictly below SizeMax to be used: with SizeMax 100, an overscan of 100
        /// falls back to SizeDefault.
        /// </summary>
        public void Defaults()
        {
            if (overscan != -1 && overscan < data.TvObj.SizeMax)
            {
                data.defSz = overscan;
            }

            else
            {
                data.defSz = (int)data.TvObj.SizeDefault;
            }

            // The digital branch always overwrites defSz, either with Digitaloverscan or with
            // SizeDefault, so the analog result only matters when digital is not selected.
            if (data.DigitalSelected)
            {
                if (Digitaloverscan != -1 && Digitaloverscan < data.TvObj.SizeMax)
                {
                    data.defSz = Digitaloverscan;
                }

                else
                {
                    data.defSz = (int)data.TvObj.SizeDefault;
                }
            }

            data.defPX = (int)data.TvObj.PosXDefault;
            data.defPY = (int)data.TvObj.PosYDefault;

            data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 1);
            data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 0);
        }

        /// <summary>
        /// Never returns, because it ends the process. The connector is reset only when OnInit did
        /// not force one, and the configuration saved in OnInit is restored only when data.TvSet is
        /// true.
        /// </summary>
        public void Unforce()
        {
            if (!data.Forced)
            {
                data.TvObj.SetTvConnector((uint)TVDACS.IGFX_FLAG_AUTO_CONNECTOR_SELECTION);
            }

            if (data.TvSet)
            {
                data.TvObj.RestoreOldConfig();
            }

            // Waits 200 ms after the COM calls before the process is killed.
            System.Threading.Thread.Sleep(200);

            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Runs on a display change. When IsTVDualActive reports 1 and the Exiting page is not
        /// already current or on top, it shows the Exiting window at the saved position and closes
        /// the page on top of the stack.
        /// </summary>
        public void Displaychange(object sender, EventArgs e)
        {
            uint tvd = data.TvObj.IsTVDualActive;

            if (tvd == 1)
            {
                if (data.PageOrder[data.top] == (uint)WizardPage.Exiting || data.currentP == (int)WizardPage.Exiting)
                {
                }

                else
                {

                    Exiting displayChangedExit = new Exiting();
                    // currentP is set to Exiting before the top page is closed, so a Closing
                    // handler such as Welcome_Closing sees Exiting and does not call Unforce.
                    data.currentP = (int)WizardPage.Exiting;
                    displayChangedExit.InitializeComponent();

                    displayChangedExit.Left = data.WindowLeft;
                    displayChangedExit.Top = data.WindowTop;

                    displayChangedExit.Show();
                    // wizardPages holds the pages by their WizardPage index, so each one is cast
                    // to its own type before Close; a page type with no case here stays open.
                    int toClose = (int)data.PageOrder[data.top];

                    switch (toClose)
                    {
                        case (int)WizardPage.Default:
                            ((Default)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.ConnectionSelection:
                            ((ConnectorSelectionPage)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.HDTVPage:
                            ((HDTVPage)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.SDTVPage:
                            ((SDTVPage)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.Sizing:
                            ((SizingPage)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.NoTv:
                            ((NoTv)data.wizardPages[toClose]).Close();
                            break;
                        case (int)WizardPage.LangSel:
                            {
                                ((LangSel)data.wizardPages[toClose]).Close();
                                break;
                            }
                        case (int)WizardPage.ExitPage:
                            {
                                ((ExitPage)data.wizardPages[toClose]).Close();
                                break;
                            }
                        case (int)WizardPage.DualTVPage:
                            {
                                ((DigitalAnalog)data.wizardPages[toClose]).Close();
                                break;
                            }
                        case (int)WizardPage.Welcome:
                            {
                                ((Welcome)data.wizardPages[toClose]).Close();
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the three-letter language code stored in the registry to a culture name. The two
        /// arrays are parallel, so the same index is used in both: "DEU" is at index 10, which
        /// gives "de-DE".
        /// </summary>
        private String GetLangCharacterCode()
        {
            String[] LangNamesMUI = {     
                                         "ar-SA",
                                         "zh-TW",                               
                                         "sk-SK", 
                                         "sl-SI", 
                                         "zh-CN",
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
                                         "tr-TR",
                                         "hr-HR",
                                         "ro-RO"
                                     };
            // Must keep the same length and order as LangNamesMUI, or the lookup returns the wrong
            // culture.
            String[] LangNamesDriverPropName = {
                                         "ARA",
                                         "CHT",                               
                                         "SKY", 
                                         "SLV", 
                                         "CHS",
                                         "CSY",
                                         "DAN", 
                                         "NLD",
                                         "FIN",
                                         "FRA",
                                         "DEU",
                                         "ELL",
                                         "HEB",
                                         "HUN",
                                         "ITA",
                                         "JPN",
                                         "KOR",
                                         "NOR",
                                         "PLK", 
                                         "RUS",
                                         "ESN",
                                         "SVE",
                                         "THA",
                                         "ENU",
                                         "PTB",
                                         "PTG",
                                         "TRK",
                                         "HRV",
                                         "ROM"
                                     };

            String langCharacterCode = "en-US";
            String DefaultLangUI = "ENU";
            // Registry.GetValue returns the default "ENU" when the value name is missing, and null
            // when the key itself is missing. A null or unknown code matches nothing and leaves
            // "en-US".
            String AssignedLangNameDriverPropName = (String)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Intel\Display\igfxcui\TVWizard", "TVWizardLangID", DefaultLangUI);

            int index = 0;
            for (index = 0; index < LangNamesDriverPropName.Length; index++)
            {
                if (AssignedLangNameDriverPropName == LangNamesDriverPropName[index])
                {
                    langCharacterCode = LangNamesMUI[index];
                    break;
                }
            }

            return langCharacterCode;
        }

        /// <summary>
        /// Normalizes data.culture to a name in GLBNames. It tries an exact match first, then the
        /// first entry with the same two-letter prefix, then the registry language.
        /// </summary>
        private void CheckCurrentCulture()
        {
            String[] GLBNames = {     
                                         "ar-SA",
                                         "zh-CN",                               
                                         "sk-SK", 
                                         "sl-SI", 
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

            int i;
            String firstChars;

            for (i = 0; i < GLBNames.Length; i++)
            {
                if (data.culture == GLBNames[i])
                    break;
            }

            // Reached only when no exact match broke out of the loop early. The prefix search
            // takes the first hit in array order, so "de-AT" becomes "de-DE" and "zh-HK" becomes
            // "zh-CN". Substring(0, 2) throws if the culture is shorter than two characters.
            if (i == GLBNames.Length)
            {
                firstChars = data.culture.Substring(0, 2);
                for (i = 0; i < GLBNames.Length; i++)
                {
                    String currentGLB = GLBNames[i];
                    String firstCharsCurrentGLB = currentGLB.Substring(0, 2);

                    if (firstCharsCurrentGLB == firstChars)
                    {
                        data.culture = GLBNames[i];
                        break;
                    }
                }
            }

            // i equals the length here only if both loops ran to the end without a match.
            if (i == GLBNames.Length)
            {
                data.culture = GetLangCharacterCode();
            }
        }



        private void GetCountryIndex()
        {
            String countryCode = System.Globalization.RegionInfo.CurrentRegion.ThreeLetterISORegionName;

        }

        /// <summary>
        /// "./" resolves against the process's current working directory. Every subfolder name
        /// becomes an application property set to 1, so a folder named "fr-FR" sets
        /// Properties["fr-FR"] = 1.
        /// </summary>
        public void CheckLocalization()
        {
            DirectoryInfo di = new DirectoryInfo(@"./");
            DirectoryInfo[] dirs = di.GetDirectories();
            for (int i = 0; i < dirs.Length; i++)
            {
                Application.Current.Properties[dirs[i].Name] = 1;
            }
        }

        public void NavigateBack()
        {
            NavigationWindow win = (NavigationWindow)Application.Current.MainWindow;
        }

        /// <summary>
        /// Treats data.PageOrder as a stack, with data.top indexing the page now shown. For
        /// example, with [Welcome, Default, Sizing] and top 2, it shows a new Default page, closes
        /// Sizing, and leaves top at 1 with currentP set to Default.
        /// </summary>
        public void NavigateBack2ft()
        {
            // At the bottom of the stack there is nothing to go back to, so only currentP is
            // synchronized.
            if (data.top == 0)
            {
                data.currentP = (int)data.PageOrder[data.top];
            }

            else
            {
                int toOpen = (int)data.PageOrder[data.top - 1];
                int toClose = (int)data.PageOrder[data.top];

                // A closed WPF window cannot be shown again, so the previous page is created as a
                // new instance and stored back into wizardPages.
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

                // The new page takes the saved window position and the size of the page being
                // closed, so it appears in the same place.
                data.wizardPages[toOpen].Left = data.WindowLeft;
                data.wizardPages[toOpen].Top = data.WindowTop;
                data.wizardPages[toOpen].Height = data.wizardPages[toClose].Height;
                data.wizardPages[toOpen].Width = data.wizardPages[toClose].Width;

                // The previous page is shown before the current one closes, so a wizard window
                // stays on screen throughout.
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
                    {
                        ((LangSel)data.wizardPages[toOpen]).Close();
                    }
                }
                else if (toOpen == (int)WizardPage.ExitPage)
                {
                    ((ExitPage)data.wizardPages[toOpen]).Close();
                }
                else if (toOpen == (int)WizardPage.DualTVPage)
                {
                    ((DigitalAnalog)data.wizardPages[toOpen]).Close();
                }

                // Pop the stack only after the close, so currentP still names the closing page
                // while it closes.
                data.top--;
                data.currentP = (int)data.PageOrder[data.top];
            }
        }

        public void Minimize()
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Builds a new table on every call, keyed by three-letter region code. Add throws on a
        /// duplicate key, so each code may appear only once, and OnInit later overrides entries
        /// from Custom.xml.
        /// </summary>
        public void initializeCountryFormats()
        {
            data.CountryFmt = new System.Collections.Hashtable();

            data.CountryFmt.Add("ARG", 0x00000080);
            data.CountryFmt.Add("AUS", 0x00000004u);
            data.CountryFmt.Add("AUT", 0x00000004u);
            data.CountryFmt.Add("BHR", 0x00000004u);
            data.CountryFmt.Add("BEL", 0x00000004u);
            data.CountryFmt.Add("BRA", 0x00000040u);
            data.CountryFmt.Add("BGR", 0x00000004u);
            data.CountryFmt.Add("CAN", 0x00000001u);
            data.CountryFmt.Add("CHL", 0x00000001u);
            data.CountryFmt.Add("CHN", 0x00000008u);
            data.CountryFmt.Add("COL", 0x00000001u);
            data.CountryFmt.Add("CRI", 0x00000001u);
            data.CountryFmt.Add("HRV", 0x00000004u);
            data.CountryFmt.Add("CZE", 0x00000008u);
            data.CountryFmt.Add("DNK", 0x00000004u);
            data.CountryFmt.Add("DOM", 0x00000001u);
            data.CountryFmt.Add("EGY", 0x00000004u);
            data.CountryFmt.Add("FIN", 0x00000004u);
            data.CountryFmt.Add("FRA", 0x00000004u);
            data.CountryFmt.Add("DEU", 0x00000004u);
            data.CountryFmt.Add("GRC", 0x00000004u);
            data.CountryFmt.Add("GTM", 0x00000001u);
            data.CountryFmt.Add("HKG", 0x00000020u);
            data.CountryFmt.Add("HUN", 0x00000004u);
            data.CountryFmt.Add("IND", 0x00000004u);
            data.CountryFmt.Add("IDN", 0x00000004u);
            data.CountryFmt.Add("IRN", 0x00000004u);
            data.CountryFmt.Add("IRQ", 0x00000004u);
            data.CountryFmt.Add("IRL", 0x00000020u);
            data.CountryFmt.Add("ISR", 0x00000004u);
            data.CountryFmt.Add("ITA", 0x00000004u);
            data.CountryFmt.Add("JAM", 0x00000001u);
            data.CountryFmt.Add("JPN", 0x00000002u);
            data.CountryFmt.Add("JOR", 0x00000004u);
            data.CountryFmt.Add("KEN", 0x00000004u);
            data.CountryFmt.Add("KOR", 0x00000001u);
            data.CountryFmt.Add("KWT", 0x00000004u);
            data.CountryFmt.Add("LBN", 0x00000004u);
            data.CountryFmt.Add("LBY", 0x00000004u);
            data.CountryFmt.Add("LUX", 0x00000004u);
            data.CountryFmt.Add("MYS", 0x00000004u);
            data.CountryFmt.Add("MEX", 0x00000001u);
            data.CountryFmt.Add("MAR", 0x00000004u);
            data.CountryFmt.Add("NLD", 0x00000004u);
            data.CountryFmt.Add("NZL", 0x00000004u);
            data.CountryFmt.Add("NOR", 0x00000004u);
            data.CountryFmt.Add("PAK", 0x00000004u);
            data.CountryFmt.Add("PHL", 0x00000004u);
            data.CountryFmt.Add("POL", 0x00000008u);
            data.CountryFmt.Add("PRT", 0x00000004u);
            data.CountryFmt.Add("ROM", 0x00000004u);
            data.CountryFmt.Add("RUS", 0x00000004u);
            data.CountryFmt.Add("SAU", 0x00000004u);
            data.CountryFmt.Add("SLO", 0x00000008u);
            data.CountryFmt.Add("SGP", 0x00000004u);
            data.CountryFmt.Add("SVK", 0x00000008u);
            data.CountryFmt.Add("ZAF", 0x00000020u);
            data.CountryFmt.Add("ESP", 0x00000004u);
            data.CountryFmt.Add("SWE", 0x00000004u);
            data.CountryFmt.Add("CHE", 0x00000004u);
            data.CountryFmt.Add("SYR", 0x00000004u);
            data.CountryFmt.Add("TWN", 0x00000001u);
            data.CountryFmt.Add("THA", 0x00000004u);
            data.CountryFmt.Add("TTO", 0x00000001u);
            data.CountryFmt.Add("TUR", 0x00000004u);
            data.CountryFmt.Add("ARE", 0x00000004u);
            data.CountryFmt.Add("GBR", 0x00000020u);
            data.CountryFmt.Add("USA", 0x00000001u);
            data.CountryFmt.Add("VNM", 0x00000004u);
            data.CountryFmt.Add("ZWE", 0x00000001u);
        }

        /// <summary>
        /// Runs when a wizard window is closing. Any exception is swallowed so that the close
        /// itself goes ahead.
        /// </summary>
        public void Welcome_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Nothing is done while on ExitPage or Exiting, because those paths end the wizard
                // themselves.
                if (data.currentP == (int)WizardPage.ExitPage || data.PageOrder[data.top] == (uint)WizardPage.ExitPage || data.PageOrder[data.top] == (uint)WizardPage.Exiting || data.currentP == (int)WizardPage.Exiting)
                { }
                else
                {
                    // Only closing the page that is current and on top of the stack counts as the
                    // user quitting. That calls Unforce, which restores the setup and ends the
                    // process.
                    if (data.currentP == data.PageOrder[data.top])
                    {
                        data.CommonUtils.Unforce();
                    }
                }
            }
            catch (Exception) { }
        }
       

    }
}
