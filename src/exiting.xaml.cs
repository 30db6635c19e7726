//-----------------------------------------------------------------
#pragma warning disable 1591

namespace TVWizard2ft
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    /// <summary>
    /// exiting.xaml 的交互逻辑
    /// </summary>
    public partial class Exiting : Window
    {
        #region private methods

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Init(object sender, EventArgs args)
        {
            //增加注册“close button on the Windows title bar”功能的代码
            Closing += new System.ComponentModel.CancelEventHandler(data.CommonUtils.Welcome_Closing);

            // The Ok caption comes from the property the Default page stored. BackDisable is put
            // into the application properties for other pages to read.
            OK.Content = Application.Current.Properties["Ok"];
            Application.Current.Properties["BackDisable"] = true;

            if (data.title == null)
            {
                // This fallback title applies only when no earlier page set data.title.
                data.title = "Intel® TV Wizard";
            }

            Title = data.title;

            //改动发现在CW分辨率时，一个页面中有滚动条
            WindowStyle = WindowStyle.None;

            this.FlowDirection = data.fd;
            OK.Focus();
        }

        /// <summary>
        /// OK button处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPage(object sender, EventArgs e)
        {
            // OK hands control to Unforce and opens no further page.
            data.CommonUtils.Unforce();
        }

        //标题部分加入移动功能
        private void OnTitleBarDrag(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
            // The position is saved after dragging so that any page opened afterwards appears
            // where this one was left.
            data.WindowLeft = this.Left;
            data.WindowTop = this.Top;

        }

        #endregion
    }
}
#pragma warning restore 1591
