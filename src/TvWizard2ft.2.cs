/*
 * Runs a multi-page TV setup wizard. OnInit creates the TV configuration COM object and saves the
 * driver's current configuration. It then probes for a TV by forcing the connector, picks a UI
 * culture, and reads overrides from Custom.xml. SetConfig and Defaults push a format, position and
 * size to the driver using the overscan values OnInit read, while Unforce restores the saved
 * configuration and ends the process. Navigation uses a shared stack, data.PageOrder indexed by
 * data.top, whose entries are page codes selecting a window in data.wizardPages; Welcome.NextPage
 * pushes onto it and NavigateBack2ft pops it, while Welcome_Closing and Displaychange decide from
 * data.currentP and the stack top whether to restore settings or switch to the exiting screen.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Configuration;
using System.Windows.Navigation;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using IGFXTVCXLib;

namespace TVWizard2ft
{
    /// <summary>
    /// Wizard-wide operations shared by the pages, which call them through data.CommonUtils; most
    /// methods read and write fields on data and call the COM object in data.TvObj.
    /// </summary>
    public class UtilFunctions
    {
        /// <summary>
        /// Size overrides read from the overscan and digitaloverscan elements of Custom.xml; -1
        /// means no element was given or its text failed to parse, and SetConfig and Defaults then
        /// fall back to the driver's SizeDefault.
        /// </summary>
        private int overscan, Digitaloverscan;

        /// <summary>
        /// P/Invoke declaration of the Win32 GetSystemDefaultLangID, which returns the system
        /// default language identifier.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern short GetSystemDefaultLangID();

        /// <summary>
        /// Initializes TV Wizard2
        /// </summary>
        public void OnInit()
        {
            // Reset to the no-override marker before Custom.xml is read, so a missing file or
            // element leaves both at -1.
            overscan = -1;
            Digitaloverscan = -1;

            // CheckLocalization records the working directory's subfolders in
            // Application.Properties; initializeCountryFormats builds the default CountryFmt
            // table, which must exist before the Custom.xml pass below overrides entries in it.
            CheckLocalization();
            initializeCountryFormats();

            try
            {
                // Every later method dereferences data.TvObj, so creating and initializing it here
                // is the precondition for the rest of the class.
                data.TvObj = new IGFXTVCXLib.TvConfigClass();
                data.TvObj.Init();

                data.TvType = data.TvObj.TvType;
                // SaveCurrentConfig here pairs with RestoreOldConfig in Unforce, which puts the
                // saved settings back when the wizard is left.
                data.TvObj.SaveCurrentConfig();                //save the current configuration from registry
                
                data.Forced = false;               //whether the device has ever been forced by the wizard
                
                if (data.TvObj.TvType != 0)         //VDD is aware of a TV connected
                {
                    data.ConType = data.TvObj.ActiveTVConnector;     //get the active connector type
                }
                else data.Forced = false;          //if not a VDD aware TV, give a chance to Detect TV using FORCE  
                data.TvObj.SetTvConnector(0x00000040);  //force TV
                // Forced is what Unforce later checks to decide whether it has to write the
                // connector again.
                if (data.TvObj.TvType == 0 && data.ConType != 0)   //if TV was NOT originally connected and we have TV now after forcing for detection, set forced true (Forced TV was found) 
                {
                    data.Forced = true;
                    data.TvObj.SetTvConnector(data.ConType);        //revert back to the adapter connector type
                }
                data.ConType = data.TvObj.ActiveTVConnector;
                data.ConType = data.TvObj.ConnectedTVOut;
                data.Digital = 0;
                data.TvType = data.TvObj.TvType;
                // Digital is cleared and then reloaded from the driver; DigitalSelected starts
                // false and later decides, in SetConfig and Defaults, whether digitaloverscan
                // replaces overscan.
                data.Digital = data.TvObj.IsDigitalTVConnected;           //Is a digital TV connected
                data.DigitalSelected = false;            //so far user hasn't selected any TV type
                // Maps the registry language code to a culture name, falling back to en-US.
                data.culture = GetLangCharacterCode();

                string dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6);
                    
                // A culture is used only if a folder with its name sits next to the assembly;
                // otherwise English is used, so a registry language with no resources still loads.
                if (Directory.Exists(dirName + "\\" + data.culture) == false)
                {
                    data.culture = "en-US";
                }

                CultureInfo ci = new CultureInfo(data.culture);
                // Setting CurrentUICulture makes resource lookups on this thread use the chosen
                // language.
                Thread.CurrentThread.CurrentUICulture = ci;

                // The three-letter ISO region code is in the same form as the CountryFmt keys.
                data.country = RegionInfo.CurrentRegion.ThreeLetterISORegionName;
               }

            catch
            {
                // Any failure in the block above shows this message and ends the process, since
                // the rest of the wizard needs the COM object.
                MessageBox.Show("Error: Loading COM Object igfxtvcx");
                Process.GetCurrentProcess().Kill();
                data.TvObj = null;
            }

            // Get data from Custom.XML
          

            XmlDocument xmlDoc = new XmlDocument();

            // Custom.xml is optional. If it cannot be loaded, the outer catch swallows the error
            // and the defaults stay: CountryFmt as built, demoMode and the LangSel property not
            // assigned here, and both overscan fields at -1.
            try
            {
                string strAssemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                xmlDoc.Load(strAssemblyDir + "\\Custom.xml");
               
              try
                {
                    // Only these country codes can be overridden from Custom.xml, and each element
                    // named after a code must hold a decimal integer, as int.Parse is used.
                    string[] MyArray = { "IND", "ARG", "AUS", "AUT", "BHR", "BEL", "BRA", "BGR", "CAN", "CHL", "CHN", "COL", "CRI", "HRV", "CZE", "DNK", "DOM", "EGY", "FIN", "FRA", "DEU", "GRC", "GTM", "HKG", "HUN", "IDN", "IRN", "IRQ", "IRL", "ISR", "ITA", "JAM", "JPN", "JOR", "KEN", "KOR", "KWT", "LBN", "LBY", "LUX", "MYS", "MEX", "MAR", "NLD", "NZL", "NOR", "PAK", "PHL", "POL", "PRT", "ROM", "RUS", "SAU", "SGP", "SVK", "ZAF", "ESP", "SWE", "CHE", "SYR", "TWN", "THA", "TTO", "TUR", "ARE", "GBR", "USA", "VNM", "ZWE" };
                    

                    for (int i = 0; i < MyArray.Length; i++)
                    {
                        try
                        {
                            // Only the first element with a given tag is read; for example
                            // <GBR>4</GBR> replaces the default 0x20 for GBR with 4.
                            XmlNodeList xmlNL = xmlDoc.GetElementsByTagName(MyArray[i]);
                            if (xmlNL.Count != 0)
                            {
                                string strTemp = xmlNL.Item(0).InnerText;
                                // Remove comes before Add because Hashtable.Add throws on a
                                // duplicate key; Remove on an absent key does nothing, so a code
                                // missing from the defaults is simply added.
                                data.CountryFmt.Remove(MyArray[i]);
                                data.CountryFmt.Add(MyArray[i], int.Parse(strTemp));
                            }
                        }

                        catch (Exception exception)
                        {
                            // A non-numeric value makes int.Parse throw and is skipped, leaving
                            // that country's default; the loop carries on with the next code.
                            ;
                        }
                    }
                }

                catch (Exception exception)
                {
                    ;
                }

          

                try
                {
                    // Demo mode is off only for the exact lowercase text no; any other text, such
                    // as No or yes, turns it on, and without a Demo element data.demoMode is left
                    // untouched.
                    XmlNodeList xmlNL = xmlDoc.GetElementsByTagName("Demo");

                    if(xmlNL.Count != 0)
                    {
                        if (xmlNL.Item(0).InnerText == "no")
                        {
                            data.demoMode = false;
                        }

                        else
                        {
                            data.demoMode = true;
                        }
                    }
                }

                 catch (Exception exception)
                {
                    data.demoMode = false;
                }

                //Overscan info

                try
                {
                    // For example <overscan>12</overscan> sets overscan to 12; SetConfig and
                    // Defaults later check it against the driver's SizeMax.
                    XmlNodeList xmlNL = xmlDoc.GetElementsByTagName("overscan");

                    if (xmlNL.Count != 0)
                    {
                        string strTemp = xmlNL.Item(0).InnerText.ToString();
                        overscan = int.Parse(strTemp);
                    }
                }

                catch (Exception exception)
                {
                    // A value that fails to parse falls back to -1, the same as having no element.
                    overscan = -1;
                }

                try
                {
                    // digitaloverscan takes the place of overscan only when the user has chosen a
                    // digital TV, that is when data.DigitalSelected is true.
                    XmlNodeList xmlNL = xmlDoc.GetElementsByTagName("digitaloverscan");

                    if (xmlNL.Count != 0)
                    {
                        string strTemp = xmlNL.Item(0).InnerText.ToString();
                        Digitaloverscan = int.Parse(strTemp);
                    }
                }

                catch (Exception exception)
                {
                    Digitaloverscan = -1;
                }


                try
                {
                    // Chooses where Welcome's Next button goes. Text yes or Yes stores
                    // LangSel.Xaml and any other text Default.Xaml; with no element the property
                    // stays unset, which Welcome treats like Default.
                    XmlNodeList xmlNL = xmlDoc.GetElementsByTagName("LanguageSelection");

                    if(xmlNL.Count != 0)
                    {
                        if (xmlNL.Item(0).InnerText == "yes" || xmlNL.Item(0).InnerText == "Yes")
                        {
                            System.Windows.Application.Current.Properties["LangSel"] = "LangSel.Xaml";
                        }

                        else
                        {
                            System.Windows.Application.Current.Properties["LangSel"] = "Default.Xaml";
                        }
                    }
                }

                catch (Exception exception)
                {
                    System.Windows.Application.Current.Properties["LangSel"] = "Default.Xaml";
                }
            }
            catch (Exception exception)
            {
                ;
            }
        }
        /// <summary>
        /// Sets the Configuration in the graphics driver if user has selected HDTV or SDTV
        /// </summary>
        /// <param name="auto">True if called from any other page except SizingPage</param>
        public void SetConfig(bool auto)
        {

            // With auto true the driver's default format and default sizes are applied; with auto
            // false data.SelFmt is kept as chosen and the current position and size read back from
            // the driver are reapplied.
            if (auto == true)
            {
                data.SelFmt = data.TvObj.GetDefaultFormat;
            }
                // The format's bit mask picks the resolution passed with it: bits in 0x0E000000
                // give 1280x720, otherwise bits in 0xF0000000 give 1920x1080, and any other format
                // 800x600. The 720 test comes first, so a value with bits in both masks gets
                // 1280x720.
                if ((data.SelFmt & 0x0E000000) > 0)
                {
                    data.TvObj.SetFormatParams(1280, 720, data.SelFmt);
                }
                else if ((data.SelFmt & 0xF0000000) > 0)//if HD format
                {
                    data.TvObj.SetFormatParams(1920, 1080, data.SelFmt);
                }
                else
                    data.TvObj.SetFormatParams(800, 600, data.SelFmt);


                uint type = data.TvObj.TvType;

                if (auto == true)
                {
                    // For example overscan 12 with SizeMax 10 gives SizeDefault, while with
                    // SizeMax 20 defSz becomes 12; the test is greater-than, so a value equal to
                    // SizeMax is accepted here.
                    if (overscan != -1)
                    {
                        data.defSz = overscan;

                        if (data.defSz > data.TvObj.SizeMax)
                            data.defSz = (int)data.TvObj.SizeDefault;
                    }
                    // This runs after the analog check, so for a digital selection a valid
                    // digitaloverscan overrides overscan.
                    if (data.DigitalSelected == true && Digitaloverscan != -1)
                    {
                        data.defSz = Digitaloverscan;

                        if (data.defSz > data.TvObj.SizeMax)
                            data.defSz = (int)data.TvObj.SizeDefault;
                    }

                }


                // TvType is read right after the format change, and if it no longer matches
                // data.TvType the method returns before touching size or position.
                if (data.TvType != type) return;


                // With neither an analog overscan nor, for a digital TV, a digital one, the
                // default size is used.
                if (overscan == -1 && !(data.DigitalSelected == true && Digitaloverscan != -1))
                    data.defSz = (int)data.TvObj.SizeDefault;
                // Defaults and current values are read after SetFormatParams, so they belong to
                // the format just applied.
                data.defPX = (int)data.TvObj.PosXDefault;
                data.defPY = (int)data.TvObj.PosYDefault;
               
               

                // Only SizeX is read, and the same value is passed for both size arguments below.
                data.PX = (int)data.TvObj.PosX;
                data.PY = (int)data.TvObj.PosY;
                data.CSz = (int)data.TvObj.SizeX;

                if (auto == true)
                {
                    // Each set of parameters is sent twice, first with last argument 1 and then
                    // with 0; Defaults follows the same pairing.
                    data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 1);
                    data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 0);

                }

                else
                {
                    data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 1);
                    data.TvObj.SetControlParams((uint)data.PX, (uint)data.PY, (uint)data.CSz, (uint)data.CSz, 0);

                }


                uint output;
                output = data.TvObj.TvType;

            
        }

        /// <summary>
        /// Sets Default Configuration in the graphics driver
        /// </summary>
        public void Defaults()
        {
            

            // Defaults uses a strict less-than test, so overscan 10 with SizeMax 10 falls back to
            // SizeDefault.
            if (overscan != -1 && overscan < data.TvObj.SizeMax)
            {
                data.defSz = overscan;
            }
            else
            {
                data.defSz = (int)data.TvObj.SizeDefault;
            }

            // For a digital selection the analog result is discarded: a missing or too-large
            // digitaloverscan gives SizeDefault even when overscan was valid.
            if (data.DigitalSelected == true)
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


            // Unlike SetConfig, the format is left as it is, and only position and size are reset.
            data.defPX = (int)data.TvObj.PosXDefault;
            data.defPY = (int)data.TvObj.PosYDefault;
            data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 1);
            data.TvObj.SetControlParams((uint)data.defPX, (uint)data.defPY, (uint)data.defSz, (uint)data.defSz, 0);
        }

        /// <summary>
        /// Unforce TV if TV is forced and then restores old configuration from TVWizardBU
        /// </summary>
        public void Unforce()
        {

            // The connector is written here only when Forced is false, with the same value OnInit
            // forced; when Forced is true, OnInit already wrote data.ConType back.
            if (data.Forced == false)
            {
                data.TvObj.SetTvConnector(0x00000040);
            }
            if (data.TvSet == true)  //revert back to settings earlier used if any change was saved
            {
                data.TvObj.RestoreOldConfig();
            }
            // Kill ends the process at once after the short sleep, so nothing after a call to
            // Unforce ever runs in the caller.
            Thread.Sleep(200);
            Process.GetCurrentProcess().Kill();
 
            
        }

        /// <summary>
        /// Checks for display change in real-time by firing DisplayChange event.
        /// Causes the application to exit if display is changed.
        /// </summary>
        public void Displaychange(Object sender, EventArgs e)
        {
            

            // Acts only when the driver reports IsTVDualActive as 1. Page code 10 is the exiting
            // screen, so if it is already current or on top of the stack nothing more is done, and
            // repeated events do not open it twice.
            if ((data.TvObj.IsTVDualActive == 1))
            {
                if (data.PageOrder[data.top] == 10 || data.currentP == 10)
                {
                    return;
                }

                else
                {
                    // currentP is set to 10 before the current page is closed, so Welcome_Closing
                    // on that page takes its empty branch instead of calling Unforce.
                    Exiting exit = new Exiting();
                    data.currentP = 10;
                    exit.InitializeComponent();
                    exit.Left = data.WindowLeft;
                    exit.Top = data.WindowTop;
                    exit.Show();


                    int top;

                    // Page codes: 0 LangSel, 1 Default, 2 ConnectorSelectionPage, 3 HDTVPage, 4
                    // SDTVPage, 5 SizingPage, 6 NoTv, 7 ExitPage, 8 Welcome, 9 DigitalAnalog; each
                    // is cast to its window type to close it.
                    top = (int)data.PageOrder[data.top];

                    if (top == 1)
                    {
                        ((Default)data.wizardPages[top]).Close();
                    }

                    else if (top == 2)
                    {
                        ((ConnectorSelectionPage)data.wizardPages[top]).Close();
                    }

                    else if (top == 3)
                    {
                        ((HDTVPage)data.wizardPages[top]).Close();
                    }

                    else if (top == 4)
                    {
                        ((SDTVPage)data.wizardPages[top]).Close();
                    }

                    else if (top == 5)
                    {
                        ((SizingPage)data.wizardPages[top]).Close();
                    }

                    else if (top == 6)
                    {
                        ((NoTv)data.wizardPages[top]).Close();
                    }

                    else if (top == 0)
                    {
                        ((LangSel)data.wizardPages[top]).Close();
                    }

                    else if (top == 7)
                    {
                        ((ExitPage)data.wizardPages[top]).Close();
                    }

                    else if (top == 9)
                    {
                        ((DigitalAnalog)data.wizardPages[top]).Close();
                    }

                    else if (top == 8)
                    {
                        ((Welcome)data.wizardPages[top]).Close();
                    }
                }
            }

       
        }

        /// <summary>
        /// Returns the LangID from registry.
        /// </summary>
        private string GetLangCharacterCode()
        {
            // The two arrays are parallel: the registry code at index i of ListLang maps to the
            // culture at index i of ListLangType, so DEU at index 10 gives de-DE.
            string[] ListLangType = new string[] { "ar-SA", "zh-TW", "sk-SK", "sl-SI", "zh-CN", "cs-CZ", "da-DK", "nl-NL", "fi-FI", "fr-FR", "de-DE", "el-GR", "he-IL", "hu-HU", "it-IT", "ja-JP", "ko-KR", "nb-NO", "pl-PL", "ru-RU", "es-ES", "sv-SE", "th-TH", "en-US", "pt-BR", "pt-PT", "tr-TR", "hr-HR", "ro-RO" };
            string[] ListLang = new string[] { "ARA", "CHT", "SKY", "SLV", "CHS", "CSY", "DAN", "NLD", "FIN", "FRA", "DEU", "ELL", "HEB", "HUN", "ITA", "JPN", "KOR", "NOR", "PLK", "RUS", "ESN", "SVE", "THA", "ENU", "PTB", "PTG", "TRK", "HRV", "ROM" };
            string lang = "en-US";
            string key = "ENU";


            // Registry.GetValue returns ENU when the key exists but the value does not, and null
            // when the key itself is absent; a null or unmatched code leaves lang at en-US.
            object keyValue = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Intel\\Display\\igfxcui\\TVWizard", "TVWizardLangID", key);

            string key2 = (string)keyValue;

            for (int i = 0; i < ListLang.Length; ++i)
            {
                if (key2 == ListLang[i])
                {
                    lang = ListLangType[i];
                    break;
                }
            }
            return lang;
        } 

        
        /// <summary>
        /// Normalizes data.culture against the supported list: an exact match first, then the first
        /// entry sharing its two-letter prefix (fr-CA becomes fr-FR, zh-HK becomes zh-CN), and
        /// otherwise the registry-based culture.
        /// </summary>
        private void CheckCurrentCulture()
        {
            string[] ListLangType = new string[] { "ar-SA", "zh-CN", "sk-SK", "sl-SI", "zh-TW", "cs-CZ", "da-DK", "nl-NL", "fi-FI", "fr-FR", "de-DE", "el-GR", "he-IL", "hu-HU", "it-IT", "ja-JP", "ko-KR", "nb-NO", "pl-PL", "ru-RU", "es-ES", "sv-SE", "th-TH", "en-US", "pt-BR", "pt-PT", "tr-TR" };

            int k=0;

            for ( k = 0; k < ListLangType.Length; ++k)
            {
                if (data.culture == ListLangType[k])
                {
                    break;
                }
            }

            // k equals the length only when the scan above ran off the end without a match; the
            // same test after the prefix scan detects that it found nothing either.
            if (k == ListLangType.Length)
            {
                string tempcul;
                tempcul = data.culture.Substring(0, 2);

                for (k = 0; k < ListLangType.Length; ++k)
                {
                    string str;
                    str = ListLangType[k].Substring(0, 2);

                    if (str == tempcul)
                    {
                        data.culture = ListLangType[k];
                        break;
                    }
                }
            }

            if (k == ListLangType.Length)
            {
                data.culture = GetLangCharacterCode();
            }
        }

        private void GetCountryIndex()
        {
            String code;
            code = RegionInfo.CurrentRegion.ThreeLetterISORegionName;
        }

        /// <summary>
        /// Stores 1 under each subdirectory name of the current working directory in
        /// Application.Properties; ./ is relative to the working directory, while OnInit's culture
        /// check uses the assembly folder.
        /// </summary>
        public void CheckLocalization()
        {
            DirectoryInfo dir = new DirectoryInfo("./");
            DirectoryInfo[] sub_dirs = dir.GetDirectories();

            for (int i = 0; i < sub_dirs.Length; ++i)
            {
                System.Windows.Application.Current.Properties[sub_dirs[i].Name] = 1;          
            }
        }

        /// <summary>
        /// Sets the previous page (Navigates Back from the current Page).
        /// </summary>
        public void NavigateBack()
        {
            NavigationWindow nw = (NavigationWindow)System.Windows.Application.Current.MainWindow;
            
           
        }

        /// <summary>
        /// Pops the page stack. It builds a fresh window for the previous page code a, gives it the
        /// current page's size and the saved position, and shows it; it then closes the current
        /// page b and decrements data.top.
        /// </summary>
        public void NavigateBack2ft()
        {
            // With only one page on the stack there is nothing to go back to, so only currentP is
            // synced.
            if (data.top == 0)
            {
                data.currentP = (int) data.PageOrder[data.top];
                return;
            }

            else
            {
                int a = (int)data.PageOrder[data.top - 1];
                int b = (int)data.PageOrder[data.top];



                // The previous page is rebuilt rather than reshown because pages close themselves
                // when moving forward, as Welcome.NextPage does.
                if (a == 8)
                {
                    data.wizardPages[a] = new Welcome();
                    ((Welcome)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 0)
                {
                    data.wizardPages[a] = new LangSel();
                    ((LangSel)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 1)
                {
                    data.wizardPages[a] = new Default();
                    ((Default)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 2)
                {
                    data.wizardPages[a] = new ConnectorSelectionPage();
                    ((ConnectorSelectionPage)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 3)
                {
                    data.wizardPages[a] = new HDTVPage();
                    ((HDTVPage)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 4)
                {
                    data.wizardPages[a] = new SDTVPage();
                    ((SDTVPage)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 5)
                {
                    data.wizardPages[a] = new SizingPage();
                    ((SizingPage)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 6)
                {
                    data.wizardPages[a] = new NoTv();
                    ((NoTv)data.wizardPages[a]).InitializeComponent();
                }

                else if (a == 9)
                {
                    data.wizardPages[a] = new DigitalAnalog();
                    ((DigitalAnalog)data.wizardPages[a]).InitializeComponent();
                }

                // The new window is shown before b is closed, so the two overlap briefly rather
                // than leaving no window on screen.
                data.wizardPages[a].Left = data.WindowLeft;
                data.wizardPages[a].Top = data.WindowTop;
                data.wizardPages[a].Height = data.wizardPages[b].Height;
                data.wizardPages[a].Width = data.wizardPages[b].Width;
                data.wizardPages[a].Show();

                a = b;

                if (a == 1)
                {
                    ((Default)data.wizardPages[a]).Close();
                }

                else if (a == 2)
                {
                    ((ConnectorSelectionPage)data.wizardPages[a]).Close();
                }

                else if (a == 3)
                {
                    ((HDTVPage)data.wizardPages[a]).Close();
                }

                else if (a == 4)
                {
                    ((SDTVPage)data.wizardPages[a]).Close();
                }

                else if (a == 5)
                {
                    ((SizingPage)data.wizardPages[a]).Close();
                }

                else if (a == 6)
                {
                    ((NoTv)data.wizardPages[a]).Close();
                }

                else if (a == 0)
                {
                    ((LangSel)data.wizardPages[a]).Close();
                }

                else if (a == 7)
                {
                    ((ExitPage)data.wizardPages[a]).Close();
                }

                else if (a == 9)
                {
                    ((DigitalAnalog)data.wizardPages[a]).Close();
                }

                // data.top is lowered only after the current page is closed, and currentP is then
                // synced to the new top.
                data.top--;

                data.currentP  = (int)data.PageOrder[data.top];
                    
            }
        }

       
        /// <summary>
        /// Minimizes the Wizard.
        /// </summary>
        public void Minimize()
        {
            // Application.Current.MainWindow is the first window the application created unless
            // reassigned, so it is not necessarily the page currently on screen.
            System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
            return;
        }
        /// <summary>
        /// Builds a fresh CountryFmt table mapping three-letter region codes to format values,
        /// replacing any earlier one. Hashtable.Add throws on a repeated key, so each code may
        /// appear only once.
        /// </summary>
        public void initializeCountryFormats()
        { 
           data.CountryFmt = new Hashtable();

           // The boxed types differ: ARG is stored as int, the other defaults as uint, and
           // Custom.xml values as int, so a reader must unbox with the matching type.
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
        /// Event fired when Wizard is closing.
        /// Unforce is called to restore the settings before wizard was loaded.
        /// </summary>
        public void Welcome_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Does nothing while the exit page (7) or exiting screen (10) is current or on top.
            // Otherwise, if currentP equals the top page code, Unforce restores the settings and
            // ends the process.
            try
            {
                if (data.currentP == 7 || data.PageOrder[data.top] == 7 || data.PageOrder[data.top] == 10 || data.currentP ==10)
                {
                }

                else if (data.PageOrder[data.top] == 10)
                {
                    Process.GetCurrentProcess().Kill();
                }

                else if (data.currentP == (int)data.PageOrder[data.top])
                {
                    data.CommonUtils.Unforce();
                }
            }
            catch (Exception exception)
            {
                // Exceptions are ignored, and the window still closes since e.Cancel is never set.
                ;
            }
        }
    }

    /// <summary>
    /// Interaction logic for Welcome.xaml
    /// </summary>

    public partial class Welcome : Window
    {
        private void testing(object oo, ToolTipEventArgs te)
        {
            return;
        }

        /// <summary>
        /// Sets up the welcome page: Back is disabled through the shared BackDisable property,
        /// button captions come from Application.Properties, and currentP becomes 8.
        /// Welcome_Closing is hooked so that closing this window can restore the saved TV settings.
        /// </summary>
        private void Init(object sender, EventArgs args)
        {
            System.Windows.Application.Current.Properties["BackDisable"] = true;
            Next.Content = System.Windows.Application.Current.Properties["Next"];
            Cancel.Content = System.Windows.Application.Current.Properties["Cancel"];

            data.currentP = 8;
            this.Closing += new CancelEventHandler(data.CommonUtils.Welcome_Closing);
            this.Title = data.title;
            this.WindowStyle = System.Windows.WindowStyle.None;
            this.FlowDirection = data.fd;
            this.KeyDown += new System.Windows.Input.KeyEventHandler(this.Main_KeyDown);
            this.Left = data.WindowLeft;
            this.Top = data.WindowTop;

            object disableValue = 1;
            // EnableTvWizard equal to 1 leaves the box unchecked, while any other value or no
            // value checks it; DontShowWizard writes the inverse back.
            object keyValue = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Intel\\Display\\igfxcui\\TVWizard", "EnableTvWizard", null);

            if (keyValue != null)
            {
                int currentValue = (int)keyValue;

                if (currentValue == (int)disableValue)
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
            // CVT stays hidden unless the driver's IsChipsetAboveBW reports 2.
            CVT.Visibility = Visibility.Hidden;
            this.FlowDirection = data.fd;

            if (data.TvObj.IsChipsetAboveBW == 2)
            {
                CVT.Visibility = Visibility.Visible;
            }
            Next.Focus();
        }

        private void testing(object oo, DependencyPropertyChangedEventArgs ce)
        {
            return;
        }
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as a system key, so SystemKey rather than Key is tested; Unforce then
            // restores settings and ends the process.
            if (e.SystemKey.ToString() == "F4")
            {
                data.CommonUtils.Unforce();
            }

            else if (e.Key == Key.Tab && DontShow.IsFocused)
            {
                // Tab from the checkbox is redirected to Next and marked handled, so focus lands
                // on Next.
                Next.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets the next skin in the Wizard.
        /// </summary>
        private void NextPage(object sender, EventArgs e)
        {

            // Next moves forward, and any other sender is treated as cancel and goes through
            // Unforce. The next page is LangSel (code 0) when Custom.xml asked for language
            // selection, otherwise Default (code 1).
            System.Windows.Application.Current.Properties["BackDisable"] = false;
 
            if (sender.Equals(Next))
            {
                int nextpage=1;
                               

                // Properties returns object, so == compares references; the literal stored by
                // OnInit is the same interned string, and an unset property (null) selects
                // Default.
                if (System.Windows.Application.Current.Properties["LangSel"] == "LangSel.Xaml")
                {
                    data.wizardPages[0] = new LangSel();
                    ((LangSel)data.wizardPages[0]).InitializeComponent();
                    nextpage = 0;
                }
                else
                {
                    data.wizardPages[1] = new Default();
                    ((Default)data.wizardPages[1]).InitializeComponent();
                    nextpage = 1;
                }

                // The new page takes this window's size and the saved position, and is shown
                // before this one closes.
                data.wizardPages[nextpage].Height = this.Height;
                data.wizardPages[nextpage].Width = this.Width;
               
                 data.wizardPages[nextpage].Left = data.WindowLeft;
                 data.wizardPages[nextpage].Top = data.WindowTop;
                

                data.wizardPages[nextpage].Show();

                // The pre-increment stores the new page code one slot above the previous top.
                data.PageOrder[++data.top] = (uint)nextpage;

                // Close runs Welcome_Closing while currentP is still 8 and the top holds 0 or 1,
                // so they differ and Unforce is not called; that is why currentP is updated only
                // afterwards.
                Close();

                data.currentP = (int)data.PageOrder[data.top];
            }

            else
            {
                data.CommonUtils.Unforce();
                return;
            }
        }
        /// <summary>
        /// Checks if user wants to display Wizard next time the Graphics Driver is installed.
        /// Sets a registry key accordingly.
        /// </summary>
        private void DontShowWizard(Object sender, EventArgs e)
        {
            // Stores 1 in EnableTvWizard when the box is unchecked and 0 when checked, and Init
            // reads the same value back to set the box.
            int checkBoxValue = 0;


            if (!(bool)DontShow.IsChecked)
            {
                checkBoxValue = 1;
            }

            else if ((bool)DontShow.IsChecked)
            {
                checkBoxValue = 0;
            }

            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\Intel\\Display\\igfxcui\\TVWizard", "EnableTvWizard", checkBoxValue);

        }

        private void OnTitleBarDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove returns when the mouse button is released, so the Left and Top read
            // afterward are the final position; saving them lets the next page open in the same
            // place.
            DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }

    }
}
