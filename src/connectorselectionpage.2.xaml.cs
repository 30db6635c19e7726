/*
 * Lets the user pick a TV output connector from radio buttons and opens the next wizard page for
 * that choice. Init reads an optional Custom.xml from the assembly's directory to relabel or hide
 * each choice, then preselects a button from the connected output reported by data.TvObj. ConnSel
 * keeps data.ConType and the enlarged picture in step with the checked button. Main_KeyDown
 * replaces arrow and Return handling with a fixed focus order. On Next, NextPage sends ConType to
 * data.TvObj and shows the HDTV or SDTV page at the shared window position, pushing its index onto
 * data.PageOrder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace TVWizard2ft
{
    public partial class ConnectorSelectionPage : Window
    {
        /// <summary>
        /// Connector codes compared with data.TvObj's reported outputs and passed to
        /// SetTvConnector; Scart and Dconnector have no code of their own and borrow these in
        /// ConnSel.
        /// </summary>
        private const uint SVideoConnector = 1;
        private const uint CompositeConnector = 4;
        private const uint ComponentConnector = 32;
        /// <summary>
        /// Slots in data.wizardPages that NextPage fills, and the values it pushes onto
        /// data.PageOrder.
        /// </summary>
        private const int HdtvPageIndex = 3;
        private const int SdtvPageIndex = 4;

        void Init(object sender, EventArgs args)
        {
            FlowDirection = data.fd;
            Title = data.title;
            this.Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            // S-Video is checked first as the default, so some button is checked even when neither
            // Custom.xml nor the TV object selects another.
            SVideo.IsChecked = true;
            Next.Content = Application.Current.Properties["Next"];            
            Cancel.Content = Application.Current.Properties["Cancel"];
            Application.Current.LoadCompleted += new System.Windows.Navigation.LoadCompletedEventHandler(OnLoadCompleted);
            // The LoadCompleted subscription is removed on Closed so the application-wide event
            // does not keep calling into a closed window; a new delegate of the same target and
            // method is equal, so this removal matches.
            Closed += delegate { Application.Current.LoadCompleted -= new System.Windows.Navigation.LoadCompletedEventHandler(OnLoadCompleted); };

            // A missing or invalid file is ignored: doc stays empty, each lookup below finds no
            // nodes, and every label keeps its default.
            try
            {
                String strSource = (System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase));
                doc.Load(strSource + "\\Custom.xml");
            }
            catch (Exception) { }
            try
            {
                // For each tag only the first element counts: the text "no" collapses that
                // choice's panel, any other text replaces the button label, and an absent tag
                // changes nothing. Each tag has its own try, so a failure on one leaves the others
                // applied.
                System.Xml.XmlNodeList Svid_node = doc.GetElementsByTagName("Svideo");
                if (Svid_node.Count != 0)
                    if (Svid_node.Item(0).InnerText == "no")
                        SVPanel.Visibility = System.Windows.Visibility.Collapsed;
                    else
                        SVideo.Content = Svid_node.Item(0).InnerText;
            }
            catch (Exception) { }
            try
            {
                System.Xml.XmlNodeList Composit_node = doc.GetElementsByTagName("Composite");
                if (Composit_node.Count != 0)
                    if (Composit_node.Item(0).InnerText == "no")
                        CompositePanel.Visibility = System.Windows.Visibility.Collapsed;
                    else
                        Composite.Content = Composit_node.Item(0).InnerText;
            }
           
            catch (Exception) { }
                        try
                        {
                            System.Xml.XmlNodeList Component_node = doc.GetElementsByTagName("Component");
                            if (Component_node.Count != 0) 
                                if (Component_node.Item(0).InnerText == "no")
                                    ComponentPanel.Visibility = System.Windows.Visibility.Collapsed;
                                else
                                    Component.Content = Component_node.Item(0).InnerText;
                        }
                        catch (Exception) { }
                        try
                        {
                            System.Xml.XmlNodeList SCART_node = doc.GetElementsByTagName("SCART");
                            if (SCART_node.Count != 0) 
                                if (SCART_node.Item(0).InnerText == "no")
                                    ScartPanel.Visibility = System.Windows.Visibility.Collapsed;
                                else
                                    Scart.Content = SCART_node.Item(0).InnerText;
                        }
                        catch (Exception) { }
                        try
                        {
                            System.Xml.XmlNodeList DConnector_node = doc.GetElementsByTagName("DConnector");
                            if (DConnector_node.Count != 0)
                                if (DConnector_node.Item(0).InnerText == "no")
                                    DconnectorPanel.Visibility = System.Windows.Visibility.Collapsed;
                                else
                                    Dconnector.Content = DConnector_node.Item(0).InnerText;
                        }
                        catch (Exception) { }
            
            Next.Focus();
            
            // With no system title bar, the window is moved through OnTitleBarDrag instead.
            WindowStyle = WindowStyle.None;

            // The second assignment overwrites the first, so only ConnectedTVOut decides the
            // preselection. Codes other than the three known ones leave S-Video checked, and
            // ConnSel then sets ConType to the checked choice.
            data.ConType = data.TvObj.ActiveTVConnector;
            data.ConType = data.TvObj.ConnectedTVOut;
            // Example: ConnectedTVOut 4 checks Composite; 0 or any other unknown code leaves
            // S-Video checked from the start of Init.
            if (data.ConType == SVideoConnector)
                SVideo.IsChecked = true;
            else if (data.ConType == CompositeConnector)
                Composite.IsChecked = true;
            else if (data.ConType == ComponentConnector)
                Component.IsChecked = true;
            // Called directly so ConType and the large picture match the preselection before the
            // user touches anything.
            ConnSel(this, null);
            Next.Focus();
        }

        private void Main_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Alt+F4 arrives as a system key, so it is recognised through SystemKey rather than
            // Key; the event is not marked handled here.
            if (e.SystemKey.ToString() == "F4")
                data.CommonUtils.Unforce();

            // Tab from Cancel wraps back to the first choice instead of leaving the page's own
            // order.
            if ((Cancel.IsFocused) && (e.Key == Key.Tab))
            {
                SVideo.Focus();
                e.Handled = true;
                return;
            }

            // Only Left and Right reach the traversal code below; every other case returns early,
            // and unlisted keys leave Handled false so nothing further happens.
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
                // Down walks SVideo, Component, Composite, Scart, Dconnector, then Back; from
                // Back, Next or Cancel it moves nothing but still swallows the key.
                case Key.Down:
                    {
                        if (SVideo.IsFocused)
                            Component.Focus();
                        else if (Component.IsFocused)
                            Composite.Focus();
                        else if (Composite.IsFocused)
                            Scart.Focus();
                        else if (Scart.IsFocused)
                            Dconnector.Focus();
                        else if (Dconnector.IsFocused)
                            Back.Focus();
                        e.Handled = true;
                        return;

                    }
                // Return checks the focused choice; on any other element it does nothing but is
                // still marked handled.
                case Key.Return:
                    {
                        if (SVideo.IsFocused)
                            SVideo.IsChecked = true;
                        else if (Component.IsFocused)
                            Component.IsChecked = true;
                        else if (Composite.IsFocused)
                            Composite.IsChecked = true;
                        else if (Scart.IsFocused)
                            Scart.IsChecked = true;
                        else if (Dconnector.IsFocused)
                            Dconnector.IsChecked = true;
                        e.Handled = true;
                        return;
                    }

                // Up from any of the three bottom buttons jumps to Composite, and from SVideo it
                // wraps to Cancel.
                case Key.Up:
                    {
                        if (Back.IsFocused || Next.IsFocused || Cancel.IsFocused)
                        {
                            Composite.Focus();
                            e.Handled = true;
                            return;
                        }
                        if (SVideo.IsFocused)
                            Cancel.Focus();
                        else if (Component.IsFocused)
                            SVideo.Focus();
                        else if (Composite.IsFocused)
                            Component.Focus();
                        else if (Scart.IsFocused)
                            Composite.Focus();
                        else if (Dconnector.IsFocused)
                            Scart.Focus();
                        e.Handled = true;
                        return;
                    }
            }
            TraversalRequest tRequest = new TraversalRequest(focusDirection);
            tRequest.Wrapped = true;
            // Change keyboard focus.
            if (e.Handled)
            {
                // Example: Right with Composite focused falls to the last step and focuses Next;
                // Right on Back or Next moves focus one step; Left or Right on Cancel returns to
                // SVideo.
                if (Cancel.IsFocused)
                {
                    SVideo.Focus();
                    return;
                }
                else if (Back.IsFocused)
                {
                    Back.MoveFocus(tRequest);
                    return;
                }
                else if (Next.IsFocused)
                {
                    Next.MoveFocus(tRequest);
                    return;
                }
                Next.Focus();
            }

        }

        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
        }

        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            // DragMove returns once the mouse button is released, so the saved position is the
            // final one, which NextPage hands to the next page.
            DragMove();
            data.WindowLeft = Left;
            data.WindowTop = Top;
        }
        /// <summary>
        /// All five pictures are hidden first so exactly one shows afterwards; the first checked
        /// button in this order wins. Dconnector maps to the component code, so NextPage sends it
        /// to the HDTV page; Scart, or no button checked, maps to the S-Video code.
        /// </summary>
        private void ConnSel(object sender, RoutedEventArgs e)
        {
            CompositeBig.Visibility = System.Windows.Visibility.Collapsed;
            ComponentBig.Visibility = System.Windows.Visibility.Collapsed;
            ScartBig.Visibility = System.Windows.Visibility.Collapsed;
            SvideoBig.Visibility = System.Windows.Visibility.Collapsed;
            DconnectorBig.Visibility = System.Windows.Visibility.Collapsed;
            if (SVideo.IsChecked == true)
            {
                data.ConType = SVideoConnector;
                SvideoBig.Visibility = System.Windows.Visibility.Visible;
            }
            else if (Composite.IsChecked == true)
            {
                data.ConType = CompositeConnector;
                CompositeBig.Visibility = System.Windows.Visibility.Visible;
            }
            else if (Component.IsChecked == true)
            {
                data.ConType = ComponentConnector;
                ComponentBig.Visibility = System.Windows.Visibility.Visible;
            }
            else if (Dconnector.IsChecked == true)//Add Dconn to Comp connector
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

        private void NextPage(object sender, EventArgs e)
        {
            // conv stays 0 for any sender other than Next, so that path shows the page in slot 0
            // without pushing onto PageOrder.
            int conv = 0;
            if (sender.Equals(Next))
            {
                data.TvObj.SetTvConnector(data.ConType);
                // Init must run after SetTvConnector so ActiveTVConnector reflects the new choice;
                // a result of 0 leaves this page open and navigates nowhere.
                data.TvObj.Init(); 
                var tvType = data.TvObj.TvType;
                if (data.TvObj.ActiveTVConnector == 0)
                    return;
                if (data.ConType == ComponentConnector)
                {
                    // A fresh page replaces any earlier instance in the slot, so each visit starts
                    // from a newly built page.
                    data.wizardPages[HdtvPageIndex] = new HDTVPage();
                    ((HDTVPage)data.wizardPages[HdtvPageIndex]).InitializeComponent();
                    conv = HdtvPageIndex;
                    // Pre-increment makes top point at the new entry; with top 2, PageOrder[3]
                    // receives 3 and top becomes 3.
                    data.PageOrder[++data.top] = HdtvPageIndex;
                }
                else
                {
                    data.wizardPages[SdtvPageIndex] = new SDTVPage();
                    ((SDTVPage)data.wizardPages[SdtvPageIndex]).InitializeComponent();
                    conv = SdtvPageIndex;
                    data.PageOrder[++data.top] = SdtvPageIndex;
                }
            }
            else
                data.CommonUtils.Unforce();
            // The new page takes the position saved by dragging and this window's current size, so
            // the wizard appears not to move.
            data.wizardPages[conv].Left = data.WindowLeft;
            data.wizardPages[conv].Top = data.WindowTop;
            data.wizardPages[conv].Height = Height;
            data.wizardPages[conv].Width = Width;
            data.wizardPages[conv].Show();
            this.Close();
		// currentP is read from the top of PageOrder, which is the page just shown when Next was
		// used.
		data.currentP = (int)data.PageOrder[data.top];
        }

        private void OnLoadCompleted(object sender, EventArgs e)
        {
        }
    }  
}
