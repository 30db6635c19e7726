/*
 * Three wizard pages are defined here, and they share state through the data object. HDTVPage
 * lists the output formats the TV supports, optionally relabelled or hidden by a Custom.xml file,
 * preselects one and can show a recommended format. DigitalAnalog sets the TV control mode and
 * then picks the next page. Exiting is the final page. Each forward move stores a new page in
 * data.wizardPages, pushes its index onto data.PageOrder, opens it at the saved window position
 * and size, closes the current window and sets data.currentP from the top of PageOrder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml;
using Microsoft.Win32 ;
using System.IO ;
using System.Reflection;
using System.Security.Permissions ;

namespace TVWizard2ft
{
	public partial class HDTVPage : System.Windows.Window
	{
		public HDTVPage()
		{
				
		}


		
		//********NEW******
		private string strRecommendFormat = null;
		/// <summary>
		/// Rebuilds the Formats list from the TV's format bitmask, restores the selection and sets
		/// the recommendation text. Button labels come from application properties filled
		/// elsewhere.
		/// </summary>
		private void MyInit()
		{
			Nxt.Content = Application.Current.Properties["Next"];
			Can.Content = Application.Current.Properties["Cancel"];
			Title = data.title;
			this.FlowDirection = data.fd;
			
			string cn;
			Image img=new Image();
			// MyInit runs again on every display change, so the handler is removed before it is
			// added, and Init removes it when the page closes.
			SystemEvents.DisplaySettingsChanged -= new EventHandler(this.Displaychange);
			SystemEvents.DisplaySettingsChanged += new EventHandler(this.Displaychange);

			// Each ListBoxItem Tag holds a hex string, and an item counts as supported only when
			// every bit of its key is set in nfs. For example, Tag "400" with nfs 0x600 gives
			// 0x600 & 0x400 = 0x400, so the item is kept; with nfs 0x200 the result is 0, so it is
			// removed.
			int tyy=data.TvObj.TvType;
			uint nfs =data.TvObj.AvailableFormats;
			XmlDocument xdoc=new XmlDocument();
			try
			{
				// Custom.xml is looked up next to the executing assembly. Any failure to find or
				// load it lands in the outer catch, which filters by the bitmask alone.
				cn = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
				xdoc.Load(cn + "\\Custom.xml");    	  
				// The loop walks backwards so that removing item k does not shift the indexes of
				// items not yet visited.
				for (int k = Formats.Items.Count - 1; k >= 0; k--)		
				{			
					try			
					{				
						ListBoxItem LB = (ListBoxItem)Formats.Items[k];
						// Elements are matched by the ListBoxItem's Name, and only the first match
						// is read. An item with no matching element is left as it is.
						XmlNodeList xnl = xdoc.GetElementsByTagName(LB.Name);
						uint numberKey = UInt32.Parse((string)LB.Tag, System.Globalization.NumberStyles.AllowHexSpecifier);	
						if (xnl.Count != 0  )
						{	
							// An item is removed when it is unsupported or when its element text
							// is "no". Otherwise that text becomes its label.
							if (((nfs & numberKey)!=numberKey)  || ((nfs & numberKey)==numberKey)&& xnl.Item(0).InnerText=="no")
							{					
								Formats.Items.Remove(LB);				
							}				
							else
							{
								LB.Content = xnl.Item(0).InnerText;
							}			
						}		
					}			
					catch (Exception )			
					{			
					}					    
				}
			}
			catch (Exception )
			{
				// This branch runs when Custom.xml could not be used. Only unsupported formats are
				// removed, and the labels stay as declared.
				for (int k = Formats.Items.Count - 1; k >= 0; k--)		
				{			
					try			
					{				
						ListBoxItem LB = (ListBoxItem)Formats.Items[k];
						uint numberKey = UInt32.Parse((string)LB.Tag, System.Globalization.NumberStyles.AllowHexSpecifier);	
						if ((nfs & numberKey)!=numberKey)
						{
						   Formats.Items.Remove(LB);
						}
					}			
					catch (Exception )			
					{			
					}					    
				}			 
				   
			}
			// When returning through Back (data.backing), SelFmt keeps this fixed value and the
			// list selection comes from the index saved in data.currentFormat.
			data.SelFmt = 0x02000000;
			if (!data.backing)
			{
				// The lowest bit is cleared before comparing with the tags. For example, a current
				// format of 0x401 becomes 0x400 and selects the item tagged "400". A result of 0
				// selects the first item.
				data.SelFmt = data.TvObj.CurrentTvFormat & 0xfffffffe;			
				if (data.SelFmt == 0)
				{
					Formats.SelectedIndex = 0;			
				}		
				for (int i = 0; i < Formats.Items.Count; i++)
				{
					ListBoxItem LB = (ListBoxItem)Formats.Items[i];
					uint numberKey = UInt32.Parse((string)LB.Tag, System.Globalization.NumberStyles.AllowHexSpecifier);	
					if (data.SelFmt == numberKey)
					{
						Formats.SelectedIndex = i;
						break;
					}
				
				}
			}
			else
			{
			   Formats.SelectedIndex = data.currentFormat;
			  
			}
			Recommended.Visibility = Visibility.Hidden;
			// The recommendation appears only for a digital selection, or for TvType 0 with
			// Digital nonzero. It also needs the native resolution to equal the key of an item
			// still in the list, and that item's label is appended after a space.
			if (data.DigitalSelected || (data.TvType == 0 && data.Digital != 0))
			{
				uint x = data.TvObj.NativeResolution;
				for (int k = 0; k < Formats.Items.Count; k++)
				{
					ListBoxItem LB = (ListBoxItem)Formats.Items[k];
					uint numberKey = UInt32.Parse((string)LB.Tag, System.Globalization.NumberStyles.AllowHexSpecifier);
					if (x == numberKey)
					{
						Recommended.Visibility = Visibility.Visible;
						Recommended.Text = null;
						Recommended.Text = strRecommendFormat;
						Recommended.Text += " " + LB.Content;
						break;
					}
				}
			}
			Nxt.Focus();
			WindowStyle = WindowStyle.None;
		}
		/// <summary>
		/// Closing and Closed are hooked here rather than in MyInit, so repeated MyInit runs after
		/// display changes add no duplicate handlers.
		/// </summary>
		private void Init(object sender, EventArgs args)
		{
			Closing += data.CommonUtils.Welcome_Closing;
			// SystemEvents is static, so without this unsubscription it would keep calling
			// Displaychange on a closed window.
			Closed += delegate { SystemEvents.DisplaySettingsChanged -= new EventHandler(this.Displaychange); };
			MyInit();
		}
		
		
		/// <summary>
		/// Tab from Cancel goes back to the list. Left and Right move focus backward or forward
		/// with wrapping, and Up returns to the list. Enter outside the three buttons only moves
		/// focus to Next. Other keys stay unhandled and get default processing.
		/// </summary>
		private void Main_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.SystemKey.ToString()=="F4")
			{
				data.CommonUtils.Unforce();                       
			}
			if (Can.IsFocused && e.Key==Key.Tab)
			{
				Formats.Focus();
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
			TraversalRequest tRequest = new TraversalRequest(focusDirection);
			tRequest.Wrapped = true;
			// Left or Right traversal starts from whichever control has focus. If none of the four
			// has it, focus goes to Next.
			if (e.Handled)
			{
				// Change keyboard focus.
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
				else
				{
					Nxt.Focus();
				}
			}
		}
	
		private void OnMouseEnter(object sender, MouseEventArgs args)
		{
		}
		
		/// <summary>
		/// The selected item's Tag becomes data.SelFmt. The five named 480/576 formats show the
		/// standard-shape TV images, and every other format shows the widescreen ones.
		/// </summary>
		private void FormatChange(object sender, RoutedEventArgs e)
		{
			TVImageW.Visibility = Visibility.Hidden;
			TVImageO.Visibility = Visibility.Hidden;
			ListBoxItem LB=(ListBoxItem) Formats.SelectedItem;
			data.SelFmt = UInt32.Parse((string)LB.Tag, System.Globalization.NumberStyles.AllowHexSpecifier);	
			WideScreenTV.Visibility=Visibility.Hidden;
			NormalTV.Visibility = Visibility.Hidden;
			if (LB.Name == "F480i59" || LB.Name == "F480p60" || LB.Name == "F480p59" || LB.Name == "F576i50" || LB.Name == "F576p50")
			{
				TVImageO.Visibility = Visibility.Visible;
				NormalTV.Visibility = Visibility.Visible;
			}
			else
			{
				TVImageW.Visibility=Visibility.Visible;
				WideScreenTV.Visibility = Visibility.Visible;
			}
		}
		
		/// <summary>
		/// DragMove returns only when the mouse button is released, so Left and Top are the final
		/// position. They are stored so the next page opens in the same place.
		/// </summary>
		private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
		{
            DragMove();
			data.WindowLeft=Left;
			data.WindowTop=Top;
		}


		/// <summary>
		/// Next saves the list index for Back and applies the configuration. It then shows the
		/// timer dialog modally. A "Cancel" result restores the old configuration and keeps this
		/// page open. Otherwise data.TvSet is set and the sizing page (slot 5) follows. Any other
		/// sender calls Unforce and then shows wizardPages[0].
		/// </summary>
		private void NextPage(object sender, EventArgs e)
		{
			ListBoxItem LB = (ListBoxItem)Formats.SelectedValue;
			int nextPage = 0;
			if (sender.Equals(Nxt))
			{
                // NEW for timeout (Next button)              
                data.currentFormat = Formats.SelectedIndex;                    
				data.CommonUtils.SetConfig(false);                   
                data.td =new timer();
                data.td.InitializeComponent();
                data.td.ShowDialog();				
				if (((string)Application.Current.Properties["Timer"]) == "Cancel")
				{
					data.TvObj.RestoreOldConfig();
					return;
				}
				else
				{ 
					data.TvSet=true;
				    data.wizardPages[5]=new SizingPage();                    
					((SizingPage)data.wizardPages[5]).InitializeComponent();		
					nextPage = 5;			
					// top is incremented before the store, so PageOrder[top] always names the page
					// being shown, and currentP reads it after Close.
					data.PageOrder[++data.top]=5;
				}
			}
			else
			{
				data.CommonUtils.Unforce();
			}
			data.wizardPages[nextPage].Left = data.WindowLeft;
			data.wizardPages[nextPage].Top = data.WindowTop;
			data.wizardPages[nextPage].Height = Height;
			data.wizardPages[nextPage].Width = Width;			
			data.wizardPages[nextPage].Show();
			Close();
			data.currentP=(int)data.PageOrder[data.top];
		}
		
		/// <summary>
		/// Reruns the whole page setup whenever the display settings change.
		/// </summary>
		public void Displaychange(object sender, EventArgs e)
		{
		
			   MyInit();
		
		}
	}

	public partial class DigitalAnalog : System.Windows.Window
	{
		/// <summary>
		/// Digital is checked at start, so Next proceeds with digital control unless the user picks
		/// analog.
		/// </summary>
		private void Init(object sender, EventArgs args)
		{
			Closing += data.CommonUtils.Welcome_Closing;
			Next.Content = Application.Current.Properties["Next"];
			Cancel.Content = Application.Current.Properties["Cancel"];
			Title = data.title;
			this.FlowDirection = data.fd;
			DigitalRadio.IsChecked = true;
			Next.Focus();
			WindowStyle = WindowStyle.None;
		}
		
		/// <summary>
		/// Down moves from Digital to Analog to Next, and Up moves from Analog to Digital and then
		/// from Digital to Next. Enter on a radio button checks it and moves to Next. Enter is
		/// marked handled in every case.
		/// </summary>
		private void Main_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.SystemKey.ToString()=="F4")
			{
				data.CommonUtils.Unforce();
			}
			if (Cancel.IsFocused && e.Key==Key.Tab)
			{
				DigitalRadio.Focus();
				e.Handled = true;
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
				case Key.Down:
					if (DigitalRadio.IsFocused)
					{
						AnalogRadio.Focus();
						e.Handled = true;
						return;
					}
					else if (AnalogRadio.IsFocused)
					{
						Next.Focus();
						e.Handled = true;
						return;
					}
					break;
				case Key.Up:
					if (AnalogRadio.IsFocused)
					{
						DigitalRadio.Focus();
						e.Handled = true;
						return;
					}
					else if (DigitalRadio.IsFocused)
					{
						Next.Focus();
						e.Handled = true;
						return;
					}
					break;
				case Key.Enter:
					if (DigitalRadio.IsFocused)
					{
						DigitalRadio.IsChecked = true;
						Next.Focus();
					}
					else if (AnalogRadio.IsFocused)
					{
						AnalogRadio.IsChecked = true;
						Next.Focus();
					}
					
					e.Handled=true;
					return;
					
			}
			TraversalRequest tRequest = new TraversalRequest(focusDirection);
			tRequest.Wrapped = true;
			// If none of Back, Next or Cancel has focus, focus returns to DigitalRadio instead of
			// traversing.
			if (e.Handled)
			{
				// Change keyboard focus.
				if (Back.IsFocused)
				{
					Back.MoveFocus(tRequest);
				}
				else if (Next.IsFocused)
				{
					Next.MoveFocus(tRequest);
				}
				else if (Cancel.IsFocused)
				{
					Cancel.MoveFocus(tRequest);
				}
				else
				{
					DigitalRadio.Focus();
				}
				e.Handled = true;
			}
		}
		
		private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
		{
            DragMove();
			data.WindowLeft=Left;
			data.WindowTop=Top;
		}
		
		/// <summary>
		/// Cancel ends through Unforce. Demo mode goes to the HDTV page (slot 3) for digital or the
		/// NoTv page (slot 6) for analog. Otherwise automatic mode applies the configuration behind
		/// the timer dialog and goes to the sizing page (slot 5). Non-automatic mode goes to the
		/// SDTV page (slot 4) or the HDTV page (slot 3).
		/// </summary>
		private void NextPage(object sender, EventArgs e)
		{
			int nextPage=0;
			if (sender.Equals(Cancel))
			{
                 data.CommonUtils.Unforce();
                return;
			}
			if (data.demoMode == true)
			{
				if (DigitalRadio.IsChecked == true)
				{
					// The control mode is set before TvObj.Init, and SaveCurrentConfig runs before
					// any timer dialog, ahead of the RestoreOldConfig call made on cancel.
					data.TvObj.SetTvControlTo(0x00000004);
					// NEW
					data.DigitalSelected = true;
					data.wizardPages[3]=new HDTVPage();	
					nextPage = 3;
					((HDTVPage)data.wizardPages[3]).InitializeComponent();
					data.PageOrder[++data.top]=3;	
				}
				else
				{
					data.TvObj.SetTvControlTo(0x00000001);
					// NEW
					data.DigitalSelected = false;
					
					data.wizardPages[6]=new NoTv();					
					nextPage = 6;
					((NoTv)data.wizardPages[6]).InitializeComponent();
					data.PageOrder[++data.top]=6;	
				}
				data.TvObj.Init();				
				int tyy=data.TvObj.TvType;
				data.TvObj.SaveCurrentConfig();
			}
			else
			{
				if (DigitalRadio.IsChecked == true)
				{					
					data.TvObj.SetTvControlTo(0x00000004);				
					data.TvObj.Init();				
					int tyy=data.TvObj.TvType;
					data.TvObj.SaveCurrentConfig();
					// NEW
					data.DigitalSelected = true;
				}
				else
				{					
					data.TvObj.SetTvControlTo(0x00000001);				
					data.TvObj.Init();				
					int tyy=data.TvObj.TvType;
					data.TvObj.SaveCurrentConfig();
					// new
					data.DigitalSelected	= false;				
				}
				if (data.automatic ==  true)
				{
					// NEW for timeout (Next button)
                    data.CommonUtils.SetConfig(true);
					data.td=new timer();
                    data.td.InitializeComponent();
					data.td.ShowDialog();					
					if (((string)Application.Current.Properties["Timer"]) == "Cancel")
					{
						data.TvObj.RestoreOldConfig();
						return;
					}
					else
					{
						data.TvSet=true;
						if (((string)Application.Current.Properties["Timer"]) != "Cancel")
						{					
							data.wizardPages[5]=new SizingPage();
							nextPage = 5;							
							((SizingPage)data.wizardPages[5]).InitializeComponent();		
							data.PageOrder[++data.top]=5;
						}
						else
						{
							return;
						}
					}
				}
				else
				{
					// The SDTV page is chosen only for TvType 1 when there is no digital support
					// or analog was picked. Every other case goes to the HDTV page.
					if ((data.TvType == 1) && (data.Digital == 0 || DigitalRadio.IsChecked==false))
					{
						data.wizardPages[4]=new SDTVPage();
						nextPage = 4;								
						((SDTVPage)data.wizardPages[4]).InitializeComponent();
					    data.PageOrder[++data.top]=4;	
					}
					else
					{											
						data.wizardPages[3]=new HDTVPage();
						nextPage = 3;
						((HDTVPage)data.wizardPages[3]).InitializeComponent();
						data.PageOrder[++data.top]=3;						
					}
				}
			}
			data.wizardPages[nextPage].Left = data.WindowLeft;
			data.wizardPages[nextPage].Top = data.WindowTop;
			data.wizardPages[nextPage].Height = Height;
			data.wizardPages[nextPage].Width = Width;
			data.wizardPages[nextPage].Show();
			Close();
			data.currentP=(int)data.PageOrder[data.top];
		}
		
		/// <summary>
		/// Shows the image panel that matches the checked radio button.
		/// </summary>
		private void ChangeImage(object sender, RoutedEventArgs e)
		{
			if (DigitalRadio.IsChecked == true)
			{
				DockImages.Visibility = Visibility.Visible;
				DockImagesAnalog.Visibility = Visibility.Hidden;
			}
			else
			{
				DockImages.Visibility = Visibility.Hidden;
				DockImagesAnalog.Visibility = Visibility.Visible;
			}
		}
	}

	public partial class Exiting : System.Windows.Window
	{
		/// <summary>
		/// Sets BackDisable in application properties and fills in a default title when none was
		/// set earlier.
		/// </summary>
		private void Init(object sender, EventArgs args)
		{
			Closing += data.CommonUtils.Welcome_Closing;
			OK.Content = Application.Current.Properties["Ok"];
			Application.Current.Properties["BackDisable"] = true;
			if (data.title == null)
			{
				data.title = "Contoso® TV Wizard";
			}
			Title = data.title;
			WindowStyle = WindowStyle.None;
			this.FlowDirection = data.fd;
			OK.Focus();
		}
		
		/// <summary>
		/// OK ends the wizard through Unforce.
		/// </summary>
		private void NextPage(object sender, EventArgs e)
		{		
                data.CommonUtils.Unforce();
		}
		
		private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
		{
            DragMove();
			data.WindowLeft=Left;
			data.WindowTop=Top;
		}	
	}
}
