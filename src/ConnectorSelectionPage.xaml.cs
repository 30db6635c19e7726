/*
 * Shows the TV-out cable choices, lets an optional Custom.xml hide or relabel each one, and
 * applies the chosen connector to the graphics driver before opening the next wizard page. Init
 * builds the page, reads the config, and preselects the driver's current connector. ConnSel keeps
 * the shared data.ConType and the preview image in step with the radio buttons. NextPage
 * sends ConType to the driver and picks the HDTV or SDTV page. Window position, page stack and
 * driver object all live in the shared static data class, which every wizard page reads and
 * writes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using IGFXTVCXLib;
using System.IO;
using System.Reflection;

namespace TVWizard2ft
{
    /// <summary>
    /// Interaction logic for ConnectorSelectionPage.xaml
    /// </summary>

	public partial class ConnectorSelectionPage : Window
	{
		/// <summary>
		/// Values that ConnSel stores in ConType and NextPage passes to SetTvConnector; the
		/// preselection in Init compares the driver's reading against them.
		/// </summary>
		private const uint SVideoConnector = 1;
		private const uint CompositeConnector = 4;
		private const uint ComponentConnector = 32;

		private void Init(object sender, EventArgs args) // Init method that is called when load ConnectorSelectionpage
		{
			FlowDirection = data.fd;
			Title = data.title;
			Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
			XmlDocument config = new XmlDocument();
			// Checking S-Video here fires ConnSel, so ConType and the S-Video image are set even
			// if the driver reports none of the known connectors below.
			SVideo.IsChecked = true;
			Next.Content = Application.Current.Properties["Next"];
			Cancel.Content = Application.Current.Properties["Cancel"];
			Application.Current.LoadCompleted += new System.Windows.Navigation.LoadCompletedEventHandler(OnLoadCompleted);
			Closed += delegate { Application.Current.LoadCompleted -= new System.Windows.Navigation.LoadCompletedEventHandler(OnLoadCompleted); };

			// If Custom.xml is missing or malformed, config stays empty, every
			// GetElementsByTagName below returns no nodes, and all five choices keep their XAML
			// labels.
			try
			{
				string fullexepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
				config.Load(fullexepath + @"\Custom.xml"); // loading custom file if such avail in applcation folder.
			}
			catch (Exception)
			{
				// Custom file is not available.
			}
			try
			{
				// Only the first matching element counts, and both tag name and the "no" value
				// match case-sensitively. For example, <Svideo>no</Svideo> hides the panel, while
				// <Svideo>Y/C</Svideo> relabels the button as "Y/C". Hidden keeps the panel's
				// layout space, so the other choices do not shift.
				XmlNodeList nodeList = config.GetElementsByTagName("Svideo"); // Check if Svideo is specified in config
				if (nodeList.Count != 0)
				{
					if (nodeList.Item(0).InnerText == "no") // if No then make the Svideo panel to Hidden
					{
						SVPanel.Visibility = Visibility.Hidden;

					}
					else
					{
						SVideo.Content = nodeList.Item(0).InnerText; // if there change the label of SVideo
					}
				}
			}
			catch (Exception)
			{
				// Exception in Tag Svideo

			}

			try
			{
				XmlNodeList nodeList = config.GetElementsByTagName("Composite"); // assign composite with node list.
				if (nodeList.Count != 0)
				{

					if (nodeList.Item(0).InnerText == "no") // if contains No hide the composite panel.
					{
						CompositePanel.Visibility = Visibility.Hidden;

					}
					else
					{
						Composite.Content = nodeList.Item(0).InnerText; // or change the label as custom.
					}
				}

			}
			catch (Exception)
			{
				// Exception in Tag Composite

			}
			try
			{
				XmlNodeList nodeList = config.GetElementsByTagName("Component");
				if (nodeList.Count != 0)
				{
					if (nodeList.Item(0).InnerText == "no")
					{
						ComponentPanel.Visibility = Visibility.Hidden;

					}
					else
					{
						Component.Content = nodeList.Item(0).InnerText;
					}
				}
			}
			catch (Exception)
			{
				// Exception in Tag Component

			}
			try
			{
				XmlNodeList nodeList = config.GetElementsByTagName("SCART");
				if (nodeList.Count != 0)
				{
					if (nodeList.Item(0).InnerText == "no")
					{
						ScartPanel.Visibility = Visibility.Hidden;

					}
					else
					{
						Scart.Content = nodeList.Item(0).InnerText;
					}
				}
			}
			catch (Exception)
			{
				// Exception in Tag SCART

			}
			try
			{
				XmlNodeList nodeList = config.GetElementsByTagName("DConnector");
				if (nodeList.Count != 0)
				{
					if (nodeList.Item(0).InnerText == "no")
					{
						DconnectorPanel.Visibility = Visibility.Hidden;

					}
					else
					{
						Dconnector.Content = nodeList.Item(0).InnerText;
					}
				}
			}
			catch (Exception)
			{
				// Exception in Tag DConnector

			}
			Next.Focus();
			WindowStyle = WindowStyle.None;
			data.ConType = data.TvObj.ActiveTVConnector;
			data.ConType = data.TvObj.ConnectedTVOut;

			// ConType now holds the driver's ConnectedTVOut value. If it equals none of the three
			// constants, S-Video stays checked from the earlier line, and ConnSel below sets
			// ConType to the checked choice.
			if (data.ConType == SVideoConnector)
			{
				SVideo.IsChecked = true;
			}
			if (data.ConType == CompositeConnector)
			{
				Composite.IsChecked = true;
			}
			if (data.ConType == ComponentConnector)
			{
				Component.IsChecked = true;
			}
			ConnSel(this, null);
			Next.Focus();
		}

		private void Main_KeyDown(object sender, KeyEventArgs e) // keyboard handling 
		{
			// Alt+F4 arrives as a system key and goes through the same Unforce path as Back and
			// Cancel.
			if (e.SystemKey.ToString() == "F4")
			{
				data.CommonUtils.Unforce();
			}

			// Tab from Cancel wraps to the first choice instead of leaving the window.
			if(Cancel.IsFocused && e.Key == Key.Tab)
            {
				SVideo.Focus();
				e.Handled = true;
				return;
            }

			FocusNavigationDirection direction = FocusNavigationDirection.Next;

			switch (e.Key)
			{
				case Key.Left:
					direction = FocusNavigationDirection.Previous;
					e.Handled = true;
					break;
				case Key.Right:
					direction = FocusNavigationDirection.Next;
					e.Handled = true;
					break;
				// Down walks the choices in on-screen order and ends on Back. Hidden panels are
				// not skipped.
				case Key.Down:
					if (SVideo.IsFocused)
					{
						Component.Focus();
					}
					else if (Component.IsFocused)
					{
						Composite.Focus();
					}
					else if (Composite.IsFocused)
					{
						Scart.Focus();
					}
					else if (Scart.IsFocused)
					{
						Dconnector.Focus();
					}
                    else if (Dconnector.IsFocused)
                    {
						Back.Focus();
                    }
					e.Handled = true;
					return;

				// Enter checks the focused choice, which fires ConnSel.
				case Key.Return:
					if (SVideo.IsFocused)
					{
						SVideo.IsChecked = true;
					}
					else if (Component.IsFocused)
					{
						Component.IsChecked = true;
					}
					else if (Composite.IsFocused)
					{
						Composite.IsChecked = true;
					}
					else if (Scart.IsFocused)
					{
						Scart.IsChecked = true;
					}
					else if (Dconnector.IsFocused)
					{
						Dconnector.IsChecked = true;
					}

					e.Handled = true;
					return;

				case Key.Up:

					// Up from any button jumps to Composite, not to the last choice.
					if (Back.IsFocused || Next.IsFocused || Cancel.IsFocused)
					{
						Composite.Focus();
						e.Handled = true;
						return;
					}

					if (SVideo.IsFocused)
					{
						Cancel.Focus();
					}
					else if (Component.IsFocused)
					{
						SVideo.Focus();
					}
					else if (Composite.IsFocused)
					{
						Component.Focus();
					}
					else if (Scart.IsFocused)
					{
						Composite.Focus();
					}
                    else if (Dconnector.IsFocused)
                    {
						Scart.Focus();
                    }
					e.Handled = true;
					return;
			}

			TraversalRequest request = new TraversalRequest(direction);
			request.Wrapped = true;

			// Only Left and Right reach this point with Handled set. From Back or Next they move
			// focus to the neighbouring control, wrapping at the ends. From Cancel they go to
			// S-Video, and from anywhere else to Next.
			if (e.Handled)
			{
				if (Cancel.IsFocused)
					SVideo.Focus();
				else if (Back.IsFocused)
				{
					Back.MoveFocus(request);
					return;
				}
				else if (Next.IsFocused)
				{
					Next.MoveFocus(request);
					return;
				}
				else
					Next.Focus();

			}
		}
		private void OnMouseEnter(object sender, MouseEventArgs args)
		{

		}



		private void OnTitleBarDrag(object sender, MouseButtonEventArgs e) // to Drag the page
		{
			// DragMove returns only after the mouse button is released. The final position is then
			// saved so NextPage can open the next page at the same spot.
			this.DragMove();
			data.WindowLeft = this.Left;
			data.WindowTop = this.Top;
		}
		/// <summary>
		/// All five images are hidden first so that exactly one preview shows. The checks run in a
		/// fixed order, and the first checked button wins. D-Connector stores the Component value,
		/// so it routes to the HDTV page. SCART, being the fallback branch, stores the S-Video
		/// value and routes to the SDTV page.
		/// </summary>
		private void ConnSel(object sender, RoutedEventArgs e) // when the radio buttons are pressed.
		{
			CompositeBig.Visibility = System.Windows.Visibility.Hidden;
			ComponentBig.Visibility = System.Windows.Visibility.Hidden;
			ScartBig.Visibility = System.Windows.Visibility.Hidden;
			SvideoBig.Visibility = System.Windows.Visibility.Hidden;
			DconnectorBig.Visibility = System.Windows.Visibility.Hidden;

			if ((bool)SVideo.IsChecked)
			{
				data.ConType = SVideoConnector;
				SvideoBig.Visibility = System.Windows.Visibility.Visible;
			}
			else if ((bool)Composite.IsChecked)
			{
				data.ConType = CompositeConnector;
				CompositeBig.Visibility = System.Windows.Visibility.Visible;
			}
			else if ((bool)Component.IsChecked)
			{
				data.ConType = ComponentConnector;
				ComponentBig.Visibility = System.Windows.Visibility.Visible;
			}
			else if ((bool)Dconnector.IsChecked)
			{
				data.ConType = ComponentConnector;
				DconnectorBig.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				data.ConType = SVideoConnector;
				ScartBig.Visibility = System.Windows.Visibility.Visible;
			}
		}

		private void NextPage(object sender, EventArgs e) // navigate to the next page
		{
			// Back and Cancel leave nextPage at 0, so they show wizardPages[0] without touching
			// the driver.
			int nextPage = 0;
			if (sender.Equals(this.Next))
			{
				data.TvObj.SetTvConnector(data.ConType); // setting the connector type
				// Init re-reads the driver after the connector is set. An ActiveTVConnector of 0
				// means the setting did not take, and the user stays on this page.
				data.TvObj.Init();
				uint tvtype = data.TvObj.TvType;

				if (data.TvObj.ActiveTVConnector == 0)
				{

					return;
				}
				else
				{
					if (data.ConType == ComponentConnector)
					{
						// If the connector selected is Component, check for HD display
						data.wizardPages[(int)WizardPage.HDTVPage] = new HDTVPage();
						((HDTVPage)(data.wizardPages[(int)WizardPage.HDTVPage])).InitializeComponent();
						nextPage = (int)WizardPage.HDTVPage;
						// The page index is pushed onto PageOrder so a later Back can pop it. For
						// example, with top at 2, choosing Component sets PageOrder[3] = 3 and top
						// = 3.
						data.PageOrder[++data.top] = (uint)WizardPage.HDTVPage;

					}
					else
					{
						// If tv out type is other than Component, navigate to SDTVPage

						data.wizardPages[(int)WizardPage.SDTVPage] = new SDTVPage();
						((SDTVPage)(data.wizardPages[(int)WizardPage.SDTVPage])).InitializeComponent();
						nextPage = (int)WizardPage.SDTVPage;
						data.PageOrder[++data.top] = (uint)WizardPage.SDTVPage;
					}
				}

			}
			else
			{

				data.CommonUtils.Unforce();

			}


			data.wizardPages[nextPage].Left = data.WindowLeft;
			data.wizardPages[nextPage].Top = data.WindowTop;
			// The next page takes over this window's size and saved position, so it appears in the
			// same place.
			data.wizardPages[nextPage].Height = this.Height;
			data.wizardPages[nextPage].Width = this.Width;
			data.wizardPages[nextPage].Show();
			Close();
			// currentP always follows the top of the page stack; Back and Cancel leave the stack
			// unchanged.
			data.currentP = (int)data.PageOrder[data.top];
		}
		private void OnLoadCompleted(object sender, EventArgs e)
		{

		}
	}
}
