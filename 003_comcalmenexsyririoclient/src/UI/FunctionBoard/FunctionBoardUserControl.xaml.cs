/*
 * Builds a clickable grid of function icons from the shared GlobalsVars.FunctionBoard list and
 * shows or hides three header sections by the current user's permissions. viewFunctionBoard is the
 * single rebuild path: it runs on Loaded, when GlobalStatus reports an operator change, and when
 * GlobalValuesManager raises its update event, which is marshalled onto the UI thread. Each icon
 * and label gets a name made of a three-character prefix plus the FunctionID, and the shared click
 * handler strips that prefix to find the entry and open its link. The permission and value-added
 * headers open their pages by putting a new user control into the last tab of the main window's
 * tab control.
 */
using com.calmenex.syririo.client.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using com.calmenex.syririo.client.Common.DataBean;


namespace com.calmenex.syririo.client.UI.FunctionBoard
{
    /// <summary>
    /// FunctionBoardUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class FunctionBoardUserControl : UserControl
    {
        /// <summary>
        /// Shared log4net logger; the catch blocks below write failures here instead of letting
        /// them escape from UI event handlers.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        // 数据是否已经加载
        private bool isFirst = true;

        public FunctionBoardUserControl()
        {
            // InitializeComponent must run first so the named elements (shangjia, zengzhi,
            // quanxian, svBoard, gridBoard) exist before any refresh can touch them.
            InitializeComponent();
            // Subscribes to operator changes at construction time, so the board refreshes on an
            // operator change even before its first Loaded.
            init();
        }

        /// <summary>
        /// 功能大全更新后的处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GlobalValuesManager_OnUpdateFunctionBoard(object sender, EventArgs e)
        {
            // The update event may be raised off the UI thread, and WPF elements may only be
            // changed on their own thread, so the rebuild is run synchronously through the
            // control's Dispatcher.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(
                             delegate()
                             {
                                 viewFunctionBoard();
                             }
                        ));
        }

        /// <summary>
        /// userControl Loaded事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FunctionBoard_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same instance, for example when the control
            // is taken out of the visual tree and added back; the flag keeps the update handler
            // from being added twice, which would rebuild the board twice per event.
            if (isFirst)
            {
                GlobalValuesManager.OnUpdateFunctionBoard += GlobalValuesManager_OnUpdateFunctionBoard;

                isFirst = false;
            }

            // 当前用户权限
            viewFunctionBoard();
        }

        /// <summary>
        /// userControl UnLoaded事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// 客户端，我要升级，点击申请
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgShopsInfo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the click as handled so it does not bubble further up to parent elements.
            e.Handled = true;

            Login.SignUpWindow si = new Login.SignUpWindow();
            // ShowDialog blocks this handler until the sign-up window is closed.
            si.ShowDialog();
        }

        /// <summary>
        /// 权限控制 双击打开权限修改界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgShopsPermission_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
                System.Windows.Window win = null;

                // Without the permission-setting right the click does nothing at all.
                if (CheckUtils.HavePermission(CheckUtils.PermissionType.PERMISSIONSETTING_HEADER))
                {
                    // 获取主窗口
                    foreach (System.Windows.Window iwin in System.Windows.Application.Current.Windows)
                    {
                        // Compares the exact runtime type, so only a window of type MainWindow
                        // itself matches, and the first such window in Application.Current.Windows
                        // is used.
                        if (iwin.GetType() == typeof(MainWindow))
                        {
                            win = iwin;
                            break;
                        }
                    }

                    if (win != null)
                    {
                        // 声明一个TabItem
                        System.Windows.Controls.TabItem ti = new TabItem();
                        
                        // 新建Grid
                        Grid g = new Grid();

                        //添加Margin    
                        g.Margin = new Thickness(0, 0, 0, 0);

                        // 添加背景
                        g.Background = Brushes.White;

                        // A fresh settings control is created on each click, so whatever the tab
                        // showed before is replaced, not reused.
                        PermissionSetting.PermissionSettingUserControl asuc = new PermissionSetting.PermissionSettingUserControl();
                        
                        // 在Grid中添加control
                        g.Children.Add(asuc);

                        // The last item in calmenexTabControl is selected and its content is
                        // replaced; with no tab items the index is -1, and the exception is caught
                        // and logged below.
                        int count = ((MainWindow)win).calmenexTabControl.Items.Count;

                        // 当前Tab页为被选中状态
                        ((System.Windows.Controls.TabItem)((MainWindow)win).calmenexTabControl.Items[count - 1]).IsSelected = true;
                        ((System.Windows.Controls.TabItem)((MainWindow)win).calmenexTabControl.Items[count - 1]).Content = g;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("打开权限修改界面失败!", ex);
            }
        }


        /// <summary>
        /// 初始化处理
        /// </summary>
        private void init()
        {
            //权限用户变更事件（打开本界面后，才处理界面按钮的颜色！）
            EvroRel.Common.GlobalStatus.operatorChange += new EvroRel.Common.GlobalStatus.deleOperator(FuncBoard_operatorChange);
        }

        /// <summary>
        /// 权限用户变更的情况下、重新刷新对应界面
        /// </summary>
        /// <param name="operatorId"></param>
        private void FuncBoard_operatorChange(string operatorId)
        {
            // Permissions may differ for the new operator, so the headers and icons are rebuilt
            // for them.
            viewFunctionBoard();
        }
        
        /// <summary>
        /// 显示功能大全
        /// </summary>
        private void viewFunctionBoard()
        {
            try
            {
                // 设置头部的显示
                int cnt = 0;

                // Each of the three headers is collapsed when its permission is missing, and cnt
                // counts how many were collapsed.
                if (!CheckUtils.HavePermission(CheckUtils.PermissionType.SHOPSINFO_HEADER))
                {
                    this.shangjia.Visibility = System.Windows.Visibility.Collapsed;
                    cnt++;
                }
                else
                {
                    this.shangjia.Visibility = System.Windows.Visibility.Visible;
                }

                if (!CheckUtils.HavePermission(CheckUtils.PermissionType.SPECIFICFUNCTION_HEADER))
                {
                    this.zengzhi.Visibility = System.Windows.Visibility.Collapsed;
                    cnt++;
                }
                else
                {
                    this.zengzhi.Visibility = System.Windows.Visibility.Visible;
                }

                if (!CheckUtils.HavePermission(CheckUtils.PermissionType.PERMISSIONSETTING_HEADER))
                {
                    this.quanxian.Visibility = System.Windows.Visibility.Collapsed;
                    cnt++;
                }
                else
                {
                    this.quanxian.Visibility = System.Windows.Visibility.Visible;
                }

                // When all three headers are hidden the board moves up and grows by the same
                // amount: the top margin drops from 106 to 30 (76 less) and the height rises from
                // 160 to 236 (76 more).
                if (cnt == 3)
                {
                    svBoard.Margin = new Thickness(0, 30, 0, 0);
                    svBoard.Height = 236;
                }
                else
                {
                    svBoard.Margin = new Thickness(0, 106, 0, 0);
                    svBoard.Height = 160;
                }

                // Clearing first keeps repeated rebuilds from stacking duplicate icons and labels
                // on top of the old ones.
                gridBoard.Children.Clear();

                List<Common.DataBean.FunctionBoard> lst = GlobalsVars.FunctionBoard;

                // The grid is only filled once the list has been fetched and has entries;
                // otherwise it stays empty after the Clear above.
                if (GlobalsVars.FunctionBoardGot && lst != null && lst.Count != 0)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        // 图片定义
                        int imgleft = 25 + i % 3 * 75;
                        // Icons sit three per row: the column is i % 3 and the row is i / 3, so
                        // for i = 4 the icon sits at left 25 + 75 = 100, top 78.
                        int imgtop = i / 3 * 78;

                        // 标签定义
                        int lbleft = 10 + i % 3 * 75;
                        // Labels use the same grid, shifted 15 left and 40 down under their icon;
                        // for i = 4 the label sits at left 85, top 118.
                        int lbtop = 40 + i / 3 * 78;

                        Image img = new Image();
                        img.Height = 35;
                        img.Width = 35;
                        img.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        img.Margin = new System.Windows.Thickness(imgleft, imgtop, 0, 0);
                        // The three-character "img" prefix must stay that long, because
                        // imgIcon_MouseLeftButtonDown strips exactly three characters to recover
                        // the FunctionID.
                        img.Name = "img" + lst[i].FunctionID;
                        img.Stretch = System.Windows.Media.Stretch.Fill;
                        img.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        String strPicAddr = String.Format(Consts.FUNCTIONBOARD_DOWNLOADPICTURE, lst[i].FunctionIconName);
                        // The icon address comes from the FUNCTIONBOARD_DOWNLOADPICTURE format
                        // filled with the icon name; RelativeOrAbsolute accepts both kinds of
                        // address.
                        BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage(new Uri(strPicAddr, UriKind.RelativeOrAbsolute));

                        // 设置图片源
                        img.Source = bi;

                        // 点击事件监听
                        img.MouseLeftButtonDown += imgIcon_MouseLeftButtonDown;

                        gridBoard.Children.Add(img);


                        Label l = new Label();
                        l.Width = 60;
                        // A fully transparent brush instead of no background makes the whole label
                        // area respond to clicks, not just its text.
                        l.Background = new SolidColorBrush(Color.FromArgb(0, 1, 1, 1));
                        l.Content = lst[i].FunctionName;
                        // Uses the "lbl" prefix, also three characters long, so a click on a label
                        // resolves to the same entry as a click on its icon.
                        l.Name = "lbl" + lst[i].FunctionID;
                        l.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        l.HorizontalContentAlignment = HorizontalAlignment.Center;
                        l.Margin = new System.Windows.Thickness(lbleft, lbtop, 0, 0);
                        l.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        l.MouseLeftButtonDown += imgIcon_MouseLeftButtonDown;

                        gridBoard.Children.Add(l);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("显示功能大全失败!", ex);
            }
        }

        /// <summary>
        /// 功能大全图标的简要处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgIcon_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Declared outside the try so the catch block can inspect which link failed to open.
            string url = "";

            try
            {
                // 备用
                FrameworkElement fe = sender as FrameworkElement;

                e.Handled = true;

                List<Common.DataBean.FunctionBoard> lst = GlobalsVars.FunctionBoard;

                if (lst != null && lst.Count != 0)
                {
                    // 遍历所有的图标, 根据点击的图片找出所对应的对象
                    for (int i = 0; i < lst.Count; i++)
                    {
                        // Strips the three-character prefix from the clicked element's name, so
                        // "img12" or "lbl12" both match FunctionID "12"; the first match wins, and
                        // with no match url stays empty and nothing opens.
                        if (fe.Name.ToString().Substring(3) == lst[i].FunctionID)
                        {
                            url = lst[i].OpenURL;
                            break;
                        }
                    }

                    // Only links that IsLinkUrl accepts are handed to the shell, which opens them
                    // with their registered handler.
                    if (url != "" && IsLinkUrl(url))
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                        {
                            FileName = url
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // If the failing link contains the same name as the custom scheme accepted by
                // IsLinkUrl, the user gets a localized warning instead of a log entry; other
                // failures are only logged.
                if (url.ToLower().IndexOf("tencent") != -1)
                {
                    MessageBox.Show(ConvertUtils.GetResource("FUNCTIONBOARD_QQINSTALL_NOTICE"),
                                            ConvertUtils.GetResource("TITLE_WARING"),
                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    log.Error("点击功能大全图标时出错!", ex);
                }
            }
        }

        /// <summary>
        /// 判断功能大全的链接是否为可打开的网页或QQ链接
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static bool IsLinkUrl(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
            {
                return false;
            }

            string scheme = uri.Scheme.ToLowerInvariant();
            return scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps || scheme == "tencent";
        }


        /// <summary>
        /// 增值服务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgSpecificFunction_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;

                // Only counter type "A" may open the value-added page; any other value, null
                // included, shows a notice and stops here.
                if ("A" != EvroRel.Common.GlobalStatus.CounterType)
                {
                    MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"),
                                        ConvertUtils.GetResource("TITLE_INFORMATION"),
                                        MessageBoxButton.OK, MessageBoxImage.Warning);

                    return;
                }

                if (CheckUtils.HavePermission(CheckUtils.PermissionType.SPECIFICFUNCTION_HEADER))
                {
                    System.Windows.Window win = null;

                    // 获取主窗口
                    foreach (System.Windows.Window iwin in System.Windows.Application.Current.Windows)
                    {
                        if (iwin.GetType() == typeof(MainWindow))
                        {
                            win = iwin;
                            break;
                        }
                    }

                    if (win != null)
                    {
                        // 声明一个TabItem
                        System.Windows.Controls.TabItem ti = new TabItem();
                        
                        // 新建Grid
                        Grid g = new Grid();

                        //添加Margin    
                        g.Margin = new Thickness(0, 0, 0, 0);

                        // 添加背景
                        g.Background = Brushes.White;

                        // Opens the same way as the permission page: a new control in a white Grid
                        // becomes the content of the last tab, which is also selected.
                        SpecificFunction.SpecificFunctionUserControl asuc = new SpecificFunction.SpecificFunctionUserControl();
                        
                        // 在Grid中添加control
                        g.Children.Add(asuc);

                        int count = ((MainWindow)win).calmenexTabControl.Items.Count;

                        // 当前Tab页为被选中状态
                        ((System.Windows.Controls.TabItem)((MainWindow)win).calmenexTabControl.Items[count - 1]).IsSelected = true;
                        ((System.Windows.Controls.TabItem)((MainWindow)win).calmenexTabControl.Items[count - 1]).Content = g;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("打开增值服务界面时出错!", ex);
            }
        }
    }
}
