/*
 * Sets up and starts a WPF wizard whose pages share state through the static data class. Main
 * builds AppClass, wires its Startup and Exit handlers, and runs it. OnInit then checks for a
 * duplicate instance and reads two registry values, ending the process if either check fails. If
 * both pass, it builds the page list and pushes a page index onto data.PageOrder at data.top
 * before showing that page. The LangSel page turns the chosen list item into a culture name, sets
 * the UI culture, rebuilds page 1, pushes index 1 and closes itself.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Win32;

namespace TVWizard2ft
{
    /// <summary>
    /// Each member is a distinct single bit, so values can be OR'd into one mask. The 32 members
    /// use every bit of the uint, and the top one, 0x80000000, is beyond int range, which is why
    /// the base type is uint.
    /// </summary>
    enum TVFORMATS : uint
    {
        IGFX_TV_STANDARD_NTSC_M   =       0x00000001,
        IGFX_TV_STANDARD_NTSC_M_J =       0x00000002,
        IGFX_TV_STANDARD_PAL_B    =       0x00000004,
        IGFX_TV_STANDARD_PAL_D    =       0x00000008,
        IGFX_TV_STANDARD_PAL_H    =       0x00000010,
        IGFX_TV_STANDARD_PAL_I    =       0x00000020,
        IGFX_TV_STANDARD_PAL_M    =       0x00000040,
        IGFX_TV_STANDARD_PAL_N    =       0x00000080,
        IGFX_TV_STANDARD_SECAM_B  =       0x00000100,
        IGFX_TV_STANDARD_SECAM_D  =       0x00000200,
        IGFX_TV_STANDARD_SECAM_G  =       0x00000400,
        IGFX_TV_STANDARD_SECAM_H  =       0x00000800,
        IGFX_TV_STANDARD_SECAM_K  =       0x00001000,
        IGFX_TV_STANDARD_SECAM_K1 =       0x00002000,
        IGFX_TV_STANDARD_SECAM_L  =       0x00004000,        
        IGFX_TV_STANDARD_WIN_VGA  =       0x00008000,	                    
        IGFX_TV_STANDARD_NTSC_433 =       0x00010000,  // NEW. NTSC (4.43 MHz carrier)
        IGFX_TV_STANDARD_PAL_G    =       0x00020000,  // NEW. PAL (no known broadcasts)
        IGFX_TV_STANDARD_PAL_60   =       0x00040000,  // NEW. PAL-M (4.43 MHz carrier)
        IGFX_TV_STANDARD_SECAM_L1 =       0x00080000,  // NEW. SECAM (no known broadcasts)
        IGFX_HDTV_SMPTE_170M_480i59 =     0x00100000,  // NEW. TV Mode: 480i at 59.94Hz
        IGFX_HDTV_SMPTE_293M_480p60 =     0x00200000,  // NEW. TV Mode: 480p at 60Hz
        IGFX_HDTV_SMPTE_293M_480p59 =     0x00400000,  // NEW. TV Mode: 480p at 59.94Hz
        IGFX_HDTV_ITURBT601_576i50  =     0x00800000,  // NEW. TV Mode: 576i at 50Hz
        IGFX_HDTV_ITURBT601_576p50 =      0x01000000,  // NEW. TV Mode: 576p at 50Hz
        IGFX_HDTV_SMPTE_296M_720p50   =   0x02000000,  // NEW. TV Mode: 720p at 50Hz
        IGFX_HDTV_SMPTE_296M_720p59 =     0x04000000,  // NEW. TV Mode: 720p at 59.94Hz
        IGFX_HDTV_SMPTE_296M_720p60 =     0x08000000,  // NEW. TV Mode: 720p at 60Hz        
        IGFX_HDTV_SMPTE_274M_1080i50 =    0x10000000,  // NEW. TV Mode: 1080i at 50Hz
        IGFX_HDTV_SMPTE_274M_1080i59 =    0x20000000,  // NEW. TV Mode: 1080i at 59.94Hz
        IGFX_HDTV_SMPTE_274M_1080i60 =    0x40000000,  // NEW. TV Mode: 1080i at 60Hz        
        IGFX_HDTV_SMPTE_274M_1080p60 =    0x80000000,  // NEW. TV Mode: 1080p at 60Hz         
    };
    
    /// <summary>
    /// Seven single-bit flags from 0x01 to 0x40, combinable into one mask in the same way as
    /// TVFORMATS.
    /// </summary>
    enum TVDACS : uint
    {
        IGFX_FLAG_DACMODERGB           =  0x00000001,  // VGA over Composite Video port
        IGFX_FLAG_DACMODEYC            =  0x00000002,  // Separate Y and C signals
        IGFX_FLAG_DACMODECOMPOSITE     =  0x00000004,  // Composite video
        IGFX_FLAG_DACMODEHDTV          =  0x00000008,  // HDTV signal
        IGFX_FLAG_DACMODEHDRGB         =  0x00000010,  // VGA signal for HDTV mode
        IGFX_FLAG_DACMODECOMPONENT     =  0x00000020,  // NEW. Component signal
        IGFX_FLAG_AUTO_CONNECTOR_SELECTION =  0x00000040,  // NEW. To determine connector and depending on platform		
    };
    
 
//	\brief Declares a managed class that implements the Application pattern
//	by deriving from an application class and also provides the entry point
//	for the application.
//	This is the main entry point for your application
//	Application flow:
//	- AppClass::Main() builds and runs the application
//	- After startup, the Startup event is launched
//	- The Startup also lanches the main window.
//	- Main window closing terminates the App  
    //
    /// <summary>
    /// Interaction logic for app.xaml
    /// </summary>

    public class AppClass : Application
    {		
        /// <summary>
        /// Makes InitializeComponent one-shot; a second run would attach OnExit and OnInit again
        /// and reload app.xaml.
        /// </summary>
        private bool _contentLoaded;

        void test(object sender, EventArgs e)
        {
        }

		// This is the action code for App::Startup. This code is executed whwen the
		// App::Startup event is fired.
        void OnInit(object sender, EventArgs args)
        {
            // -1 means no page is current yet; LangSel.NextPage later sets it from the top of
            // PageOrder.
            data.currentP = -1;
            // The helper is created and its OnInit called before the duplicate-instance check, so
            // a second copy also runs it before killing itself.
            data.CommonUtils = new UtilFunctions();
            data.CommonUtils.OnInit();
            // If more than one instance of the app is running , kill it otherwise continue.
            Process currp = Process.GetCurrentProcess();
            // The returned array includes this process too, so a length above 1 means another
            // process with the same name is already running.
            Process[] myrgProc = Process.GetProcessesByName(currp.ProcessName);
            if(myrgProc.Length > 1)
            {
                Process myg = Process.GetCurrentProcess();
                // Kill ends the process without the WPF Exit event, so OnExit and data.TvObj.Exit
                // are not reached on this path; the return stops the method if Kill comes back
                // before termination.
                myg.Kill();
                return;
            }

            //If Chipset not greater than BW and Non-Cloverwicky system , pops up msg "This utility is Min Reqd Error desc... and exit the app, else continue.
            object ivalue = 0;
            // GetValue returns ivalue (boxed 0) when the key exists but IsInternal is absent, and
            // null when the key is missing, so both count as 0; the unbox to int needs the stored
            // value to be a DWORD.
            object iinternal = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Intel\Display\igfxcui\igfxcfg","IsInternal",ivalue);
            int value = (int)(iinternal ?? ivalue);
            // The error exit needs both conditions, so any nonzero IsInternal skips the chipset
            // test. For example, IsInternal 1 with IsChipsetAboveBW 0 carries on, while IsInternal
            // 0 with IsChipsetAboveBW 0 shows the error and exits.
            if((value == (int)ivalue) && (data.TvObj.IsChipsetAboveBW == 0))  //This reg key Only present in Clarkdale systems
            {
                // This Welcome window is never shown; it is built only so its XAML supplies the
                // MinReqError text and title. InitializeComponent has to run before those named
                // elements can be read.
                Welcome ErWindow = new Welcome();
                data.title = "Intel® TV Wizard";
                ErWindow.InitializeComponent();
                MessageBox.Show(ErWindow.MinReqError.Text, ErWindow.MinReqErrorTitle.Text, MessageBoxButton.OK, MessageBoxImage.Error);
                Process myg1 = Process.GetCurrentProcess();
                myg1.Kill();
                return;
            }

            //If no latest IGFX version pops up msg "Your driver is older than... and click yes and newer igfx driver to update, else continue.
            object iisGT = 0;
            // A missing IsUpdateNOTRequired, or a missing key, also yields 0, so it triggers the
            // update prompt just as an explicit 0 does.
            object iGt = Registry.GetValue(@"HKEY_LOCAL_MACHINE\software\Intel\Display\igfxcui\igfxcfg", "IsUpdateNOTRequired", iisGT);
            int irfreq = (int)(iGt ?? iisGT);
            // The wizard goes on only when IsUpdateNOTRequired is nonzero. At 0, Yes starts the
            // setup program and ends this process, and No ends it without launching anything.
            if(irfreq == (int)iisGT)
            {
                // As above, a hidden Welcome instance supplies the localized prompt text and title
                // for the message box.
                Welcome whd = new Welcome();
                data.title = "Intel® TV Wizard";               
                whd.InitializeComponent();            
                MessageBoxResult resultform = MessageBox.Show(whd.VersionUpdateMsg.Text, whd.VersionUpdateTitle.Text, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (resultform == MessageBoxResult.No)
                {
                    Process myg1 = Process.GetCurrentProcess();
                    myg1.Kill();
                    return;                
                }
                else
                {
                    string windows_directory = "";
                    // SystemDirectory has no trailing separator, hence the added backslash before
                    // the file name.
                    windows_directory = System.Environment.SystemDirectory;
                    Process.Start(windows_directory + "\\TvWsetup.exe");
                    Process myg1 = Process.GetCurrentProcess();
                    myg1.Kill();
                    return;
                    
                }
            }



            // Subscribed only after both registry gates pass, so an instance that exits early
            // never registers for display-change events.
            SystemEvents.DisplaySettingsChanged += new  EventHandler(data.CommonUtils.Displaychange);
            // PageOrder works as a stack of page indices, with data.top as the index of its top
            // entry. It has 15 slots, so a sixteenth push would go past the array's end.
            data.PageOrder = new uint[15];
            // Pages are reached by position elsewhere, e.g. [1] cast to Default, [8] to Welcome
            // and [10] to Exiting. Inserting or reordering entries here would break those casts.
            data.wizardPages = new System.Collections.Generic.List<System.Windows.Window>();
            data.wizardPages.Add(new LangSel());               // Page 0
            data.wizardPages.Add(new Default());               // Page 1
            data.wizardPages.Add(new ConnectorSelectionPage());// Page 2
            data.wizardPages.Add(new HDTVPage());              // Page 3
            data.wizardPages.Add(new SDTVPage());              // Page 4 
            data.wizardPages.Add(new SizingPage());            // Page 5
            data.wizardPages.Add(new NoTv());                  // Page 6
            data.wizardPages.Add(new ExitPage());              // Page 7            
            data.wizardPages.Add(new Welcome());               // Page 8
            data.wizardPages.Add(new DigitalAnalog());         // Page 9
            data.wizardPages.Add(new Exiting());               // Page 10

			
			
			// if tv active then launch exiting page.
			if(data.TvObj.IsTVDualActive == 1)
			{
                // Unlike the else branch, data.top is not reset to -1 first, so the slot that
                // receives 10 depends on the value data.top already holds. Page 1 is initialized
                // here even though only page 10 is shown.
                data.PageOrder[++data.top] = 10;                
                ((Default)data.wizardPages[1]).InitializeComponent();
                ((Exiting)data.wizardPages[10]).InitializeComponent();
                ((Exiting)data.wizardPages[10]).Show();
            }
            else
            {
                // The automatic flag is set only on the path that starts with the Welcome page.
                data.automatic = true;
                try
                {
                    // BackDisable goes into the application-wide Properties dictionary, where
                    // pages can read it.
                    Application.Current.Properties["BackDisable"] = true;
                }
                catch (Exception)
                {
                }

                // Resetting top to -1 makes the pre-increment store Welcome's index 8 in slot 0.
                data.top = -1;
                data.PageOrder[++data.top] = 8;
                // LangSel reads these shared coordinates when it opens and again when it places
                // the next page, so the pages appear at the same screen position.
                data.WindowLeft = 100;
                data.WindowTop = 100;                
                ((Default)data.wizardPages[1]).InitializeComponent();
                ((Welcome)data.wizardPages[8]).InitializeComponent();
                ((Welcome)data.wizardPages[8]).Show();
                // Stored after Welcome is shown, so the flag is not yet set while that page is
                // being built.
                Application.Current.Properties["sizingpage"] = true;
			}
        }
        private void MainWindow_Deactivated(object o, EventArgs ea)
        {
            Application.Current.MainWindow.Visibility = Visibility.Collapsed;
        }
		private void testing(object oo,DependencyPropertyChangedEventArgs ce)
		{
		}
        // This is the code for App::Exit. This code is executed when the 
        // App::Exit event is fired.
        void OnExit(object sender, EventArgs args)
        {
            // Any exception from TvObj.Exit is swallowed so that application shutdown still
            // completes.
            try
            {              
                data.TvObj.Exit();                
            }
            catch (Exception)
            {
                
            }
        }
        
        /// <summary>
        /// Ends the process at once with Kill, so the Exit event and OnExit cleanup do not run on
        /// this path.
        /// </summary>
        void ExitingApp(object sender, SessionEndingCancelEventArgs ee)
        {         
            
            Process currp = Process.GetCurrentProcess();
            currp.Kill(); 
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            this.Exit += new System.Windows.ExitEventHandler(this.OnExit);
            this.Startup += new System.Windows.StartupEventHandler(this.OnInit);
            System.Uri resourceLocater = new System.Uri("/TvWizard2ft;component/app.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        public static void Main()
        {
            // InitializeComponent must run before Run, because it attaches OnInit to Startup,
            // which Run raises.
            TVWizard2ft.AppClass app = new TVWizard2ft.AppClass();
            app.InitializeComponent();
            app.Run();
        }
    }
}


namespace TVWizard2ft
{
    /// <summary>
    /// The language-selection window. Its fields are filled by Connect with the elements from
    /// langsel.xaml, matched by connection ID.
    /// </summary>
    public class LangSel : Window, IComponentConnector
    {
        /// <summary>
        /// Connection 1 is the window itself, so this points back to the instance, and Init and the
        /// drag handler are attached through it.
        /// </summary>
        internal LangSel langSel;
        internal System.Windows.Documents.Paragraph Body_P1;
        internal System.Windows.Controls.ListBox Lang;
        /// <summary>
        /// Item names serve as culture names once underscores become hyphens: en_US gives "en-US",
        /// and pt_BR gives "pt-BR".
        /// </summary>
        internal System.Windows.Controls.ListBoxItem en_US;
        internal System.Windows.Controls.ListBoxItem ar;
        internal System.Windows.Controls.ListBoxItem zh_CHS;
        internal System.Windows.Controls.ListBoxItem zh_CHT;
        internal System.Windows.Controls.ListBoxItem cs;
        internal System.Windows.Controls.ListBoxItem da;
        internal System.Windows.Controls.ListBoxItem nl;
        internal System.Windows.Controls.ListBoxItem fi;
        internal System.Windows.Controls.ListBoxItem fr;
        internal System.Windows.Controls.ListBoxItem German;
        internal System.Windows.Controls.ListBoxItem el;
        internal System.Windows.Controls.ListBoxItem he;
        internal System.Windows.Controls.ListBoxItem hu;
        internal System.Windows.Controls.ListBoxItem it;
        internal System.Windows.Controls.ListBoxItem ja;
        internal System.Windows.Controls.ListBoxItem ko;
        internal System.Windows.Controls.ListBoxItem no;
        internal System.Windows.Controls.ListBoxItem pl;
        internal System.Windows.Controls.ListBoxItem pt_BR;
        internal System.Windows.Controls.ListBoxItem pt_PT;
        internal System.Windows.Controls.ListBoxItem ru;
        internal System.Windows.Controls.ListBoxItem Swedish;
        internal System.Windows.Controls.ListBoxItem es;
        internal System.Windows.Controls.ListBoxItem th_TH;
        internal System.Windows.Controls.ListBoxItem tr;
        internal System.Windows.Controls.Button Nxt;
        internal System.Windows.Controls.Button Can;
        private bool _contentLoaded;

		/// <summary>
		/// Runs on the Initialized event that Connect attaches. The button labels come from
		/// Application Properties, so a missing "Next" or "Cancel" entry leaves that button's
		/// Content null.
		/// </summary>
		void Init(object sender,EventArgs args)
		{
			Nxt.Content = Application.Current.Properties["Next"];
			Can.Content = Application.Current.Properties["Cancel"];
            Title = data.title;
            FlowDirection = data.fd;           
			// With no window chrome, moving the window depends on OnTitleBarDrag.
			WindowStyle = WindowStyle.None;
			Lang.Focus();
            GotFocus += new RoutedEventHandler(this.testing);
            Left = data.WindowLeft;
            Top = data.WindowTop;
			// Stops at the first item whose converted name equals data.culture. For example,
			// data.culture "zh-CHT" selects zh_CHT, and a culture with no matching item leaves
			// nothing selected.
			for(int i_Index=0;i_Index<(int)Lang.Items.Count;i_Index++)
			{
				ListBoxItem Item = (ListBoxItem)Lang.Items[i_Index];
				String Name = Item.Name;
				Name = Name.Replace('_','-');
				if(Name == data.culture)
				{
					Lang.SelectedIndex = i_Index;
					break;
				}
			}
		}
		private void testing(object sender, RoutedEventArgs rr)
		{
		}
		private void Main_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{			
			// Alt+F4 arrives as a system key, so it is checked through SystemKey; Unforce runs
			// before the window closes.
			if(e.SystemKey.ToString()== "F4")
			{
				data.CommonUtils.Unforce();
			}
			// Tab on Cancel wraps back to the list, which keeps focus cycling among the list and
			// the two buttons.
			if(Can.IsFocused && e.Key == Key.Tab)
			{
				Lang.Focus();
				e.Handled = true;
				return;
			}
			TraversalRequest request;
		   FocusNavigationDirection direction = FocusNavigationDirection.Next;
			// Only Left, Right and Return set Handled, and only those keys move focus below. Up
			// and any other key leave Handled false and get the default handling.
			switch(e.Key)
			{
				case Key.Left:
				direction = FocusNavigationDirection.Previous;
				e.Handled = true;
				break;
				case Key.Right:
				direction = FocusNavigationDirection.Next;
				e.Handled = true;
				break;
				case Key.Return:
				direction = System.Windows.Input.FocusNavigationDirection.Next;
				e.Handled = true;
				break;
				case Key.Up:
				break;
			}
			request = new TraversalRequest(direction);
			request.Wrapped = true;
			// Focus moves from whichever of the three controls has it. If none does, focus goes to
			// Nxt.
			if(e.Handled)
			{
				if(Can.IsFocused)
				{
					Can.MoveFocus(request);
				}
				else
				{
					if(Nxt.IsFocused)
					{
						Nxt.MoveFocus(request);
					}
					else
					{
						if(Lang.IsFocused)
						{
							Lang.MoveFocus(request);
						}
						else
						{
							Nxt.Focus();
						}
					}
				}
			}
		}
		private void OnTitleBarDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Attached to MouseLeftButtonDown on the window, so a press anywhere that isn't
			// handled by a child control drags the chrome-less window.
			DragMove();
		}
		private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs args)
		{
		}
		public void ChangeUser(object sender, RoutedEventArgs e)
		{
		}
		private void SelectLang(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Both buttons are wired to this handler, and the sender decides which one was clicked.
		/// Cancel only calls Unforce and doesn't close the window here.
		/// </summary>
		private void NextPage(System.Object sender,EventArgs e)
		{
			if(sender.Equals(Nxt))
			{
				// Init preselects an item only when data.culture matches one; with no item
				// selected, data.culture is kept.
				ListBoxItem Item =(ListBoxItem) Lang.SelectedItem;
				if (Item != null)
					data.culture = Item.Name.Replace('_','-');				
				System.Globalization.CultureInfo U_Culture = new System.Globalization.CultureInfo(data.culture);
				try
				{
					// Each supported culture is expected to map to a boxed int 1 in Properties. A
					// missing key unboxes null and throws, and a value of another type fails the
					// cast, so both fall back to en-US. For example, "fr" mapped to 1 keeps
					// French, while an absent "fr" gives en-US.
					if((int)(Application.Current.Properties[data.culture]) != 1)
					{
						U_Culture = new System.Globalization.CultureInfo("en-US");
					}
				}
				catch(Exception)
				{
					U_Culture = new System.Globalization.CultureInfo("en-US");
				}
				// The UI culture is set before the new Default page is built, so that page is
				// created under the chosen language.
				System.Threading.Thread.CurrentThread.CurrentUICulture = U_Culture;
				// Replaces the Default instance created at startup, so page 1 is built again under
				// the new culture.
				data.wizardPages[1] = new Default();
				((Default)data.wizardPages[1]).InitializeComponent();
                // The next page takes this window's size and the shared position, so the switch
                // does not move or resize the wizard.
                data.wizardPages[1].Height=this.Height;
                data.wizardPages[1].Width=this.Width;
                 ((Default)data.wizardPages[1]).Left = data.WindowLeft;
                ((Default)data.wizardPages[1]).Top = data.WindowTop;
                ((Default)data.wizardPages[1]).Show();
				// Pushes index 1 onto the page stack; the next line reads it back so currentP
				// becomes 1.
				data.PageOrder[++data.top] = 1;
				Close();
				data.currentP = (int)data.PageOrder[data.top];
			}
			else
			{
				data.CommonUtils.Unforce();
			}
		}
        private void ClosingApp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            data.CommonUtils.Unforce();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TvWizard2ft;component/langsel.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// The XAML loader calls this once for each connection ID in langsel.xaml, and the IDs must
        /// match that file's element order. Each case stores its element, and cases 1, 3, 29 and 30
        /// also attach event handlers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.langSel = ((TVWizard2ft.LangSel)(target));
                    this.langSel.Initialized += new System.EventHandler(this.Init);
                    this.langSel.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnTitleBarDrag);
                    return;
                case 2:
                    this.Body_P1 = ((System.Windows.Documents.Paragraph)(target));
                    return;
                case 3:
                    this.Lang = ((System.Windows.Controls.ListBox)(target));
                    this.Lang.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SelectLang);
                    return;
                case 4:
                    this.en_US = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 5:
                    this.ar = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 6:
                    this.zh_CHS = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 7:
                    this.zh_CHT = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 8:
                    this.cs = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 9:
                    this.da = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 10:
                    this.nl = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 11:
                    this.fi = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 12:
                    this.fr = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 13:
                    this.German = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 14:
                    this.el = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 15:
                    this.he = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 16:
                    this.hu = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 17:
                    this.it = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 18:
                    this.ja = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 19:
                    this.ko = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 20:
                    this.no = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 21:
                    this.pl = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 22:
                    this.pt_BR = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 23:
                    this.pt_PT = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 24:
                    this.ru = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 25:
                    this.Swedish = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 26:
                    this.es = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 27:
                    this.th_TH = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 28:
                    this.tr = ((System.Windows.Controls.ListBoxItem)(target));
                    return;
                case 29:
                    this.Nxt = ((System.Windows.Controls.Button)(target));
                    this.Nxt.Click += new System.Windows.RoutedEventHandler(this.NextPage);
                    return;
                case 30:
                    this.Can = ((System.Windows.Controls.Button)(target));
                    this.Can.Click += new System.Windows.RoutedEventHandler(this.NextPage);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
