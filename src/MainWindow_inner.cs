namespace WpfApplication1 {
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Win32;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Shapes;
    using System.Resources;
    using System.Windows.Threading;
    using CefSharp;

    /// <summary>
    /// MainWindow.
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.mainwindow = ((WpfApplication1.MainWindow)(target));
            
            #line 11 "..\..\MainWindow.xaml"
            this.mainwindow.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            
            #line default
            #line hidden
            
            #line 12 "..\..\MainWindow.xaml"
            this.mainwindow.Closing += new System.ComponentModel.CancelEventHandler(this.mainwindow_Closing);
            
            #line default
            #line hidden
            
            #line 12 "..\..\MainWindow.xaml"
            this.mainwindow.SizeChanged += new System.Windows.SizeChangedEventHandler(this.mainwindow_SizeChanged);
            
            #line default
            #line hidden
            
            #line 14 "..\..\MainWindow.xaml"
            this.mainwindow.StateChanged += new System.EventHandler(this.Window_StateChanged);
            
            #line default
            #line hidden
            break;
            case 2:
            
            #line 13 "..\..\MainWindow.xaml"
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CommandBinding_Increase_CanExecute);
            
            #line default
            #line hidden
            
            #line 13 "..\..\MainWindow.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CommandBinding_Increase_Executed);
            
            #line default
            #line hidden
            break;
            case 3:
            
            #line 14 "..\..\MainWindow.xaml"
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CommandBinding_Decrease_CanExecute);
            
            #line default
            #line hidden
            
            #line 14 "..\..\MainWindow.xaml"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CommandBinding_Decrease_Executed);
            
            #line default
            #line hidden
            break;
            case 4:
            
            #line 17 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Grid)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.test_PreviewKeyDown);
            
            #line default
            #line hidden
            
            #line 19 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Grid)(target)).DragEnter += new System.Windows.DragEventHandler(this.filelist_DragEnter);
            
            #line default
            #line hidden
            
            #line 23 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Grid)(target)).Drop += new System.Windows.DragEventHandler(this.filelist_Drop);
            
            #line default
            #line hidden
            break;
            case 5:
            this.test = ((System.Windows.Controls.StackPanel)(target));
            
            #line 52 "..\..\MainWindow.xaml"
            this.test.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.test_PreviewKeyDown);
            
            #line default
            #line hidden
            
            #line 52 "..\..\MainWindow.xaml"
            this.test.KeyDown += new System.Windows.Input.KeyEventHandler(this.test_KeyDown);
            
            #line default
            #line hidden
            break;
            case 6:
            this.grid1 = ((System.Windows.Controls.Grid)(target));
            break;
            case 7:
            this.gridProgressbar = ((System.Windows.Controls.Grid)(target));
            break;
            case 8:
            this.mov_contrl = ((System.Windows.Controls.Slider)(target));
            
            #line 63 "..\..\MainWindow.xaml"
            this.mov_contrl.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.mov_contrl_ValueChanged);
            
            #line default
            #line hidden
            
            #line 64 "..\..\MainWindow.xaml"
            this.mov_contrl.MouseMove += new System.Windows.Input.MouseEventHandler(this.mov_contrl_MouseMove);
            
            #line default
            #line hidden
            break;
            case 9:
            this.speedgrid = ((System.Windows.Controls.Grid)(target));
            break;
            case 10:
            this.spdCuve = ((System.Windows.Controls.Label)(target));
            break;
            case 11:
            this.speedpaint = ((System.Windows.Controls.Canvas)(target));
            
            #line 71 "..\..\MainWindow.xaml"
            this.speedpaint.SizeChanged += new System.Windows.SizeChangedEventHandler(this.speedpaint_SizeChanged);
            
            #line default
            #line hidden
            break;
            case 12:
            this.dataLable = ((System.Windows.Controls.Label)(target));
            break;
            case 13:
            this.timeLable = ((System.Windows.Controls.Label)(target));
            break;
            case 14:
            this.gridRightColumn = ((System.Windows.Controls.Grid)(target));
            break;
            case 15:
            this.btn_max = ((System.Windows.Controls.Button)(target));
            
            #line 87 "..\..\MainWindow.xaml"
            this.btn_max.Click += new System.Windows.RoutedEventHandler(this.btn_max_Click);
            
            #line default
            #line hidden
            break;
            case 16:
            this.btn_snapshoot = ((System.Windows.Controls.Button)(target));
            
            #line 88 "..\..\MainWindow.xaml"
            this.btn_snapshoot.Click += new System.Windows.RoutedEventHandler(this.btn_snapshoot_Click);
            
            #line default
            #line hidden
            break;
            case 17:
            this.btn_voute = ((System.Windows.Controls.Button)(target));
            
            #line 89 "..\..\MainWindow.xaml"
            this.btn_voute.Click += new System.Windows.RoutedEventHandler(this.btn_voute_Click);
            
            #line default
            #line hidden
            break;
            case 18:
            this.volumectrl = ((System.Windows.Controls.Slider)(target));
            
            #line 90 "..\..\MainWindow.xaml"
            this.volumectrl.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.volume_contrl_ValueChanged);
            
            #line default
            #line hidden
            break;
            case 19:
            this.beilv = ((System.Windows.Controls.Label)(target));
            break;
            case 20:
            this.front_beilv = ((System.Windows.Controls.Label)(target));
            break;
            case 21:
            this.btn_previous = ((System.Windows.Controls.Button)(target));
            
            #line 96 "..\..\MainWindow.xaml"
            this.btn_previous.Click += new System.Windows.RoutedEventHandler(this.btn_previous_Click);
            
            #line default
            #line hidden
            break;
            case 22:
            this.btn_speedup_previous = ((System.Windows.Controls.Button)(target));
            
            #line 97 "..\..\MainWindow.xaml"
            this.btn_speedup_previous.Click += new System.Windows.RoutedEventHandler(this.btn_speedup_previous_Click);
            
            #line default
            #line hidden
            break;
            case 23:
            this.btn_play_pause = ((System.Windows.Controls.Button)(target));
            
            #line 98 "..\..\MainWindow.xaml"
            this.btn_play_pause.Click += new System.Windows.RoutedEventHandler(this.btn_play_pause_Click);
            
            #line default
            #line hidden
            break;
            case 24:
            this.btn_speedup_next = ((System.Windows.Controls.Button)(target));
            
            #line 99 "..\..\MainWindow.xaml"
            this.btn_speedup_next.Click += new System.Windows.RoutedEventHandler(this.btn_speedup_next_Click);
            
            #line default
            #line hidden
            break;
            case 25:
            this.btn_next = ((System.Windows.Controls.Button)(target));
            
            #line 100 "..\..\MainWindow.xaml"
            this.btn_next.Click += new System.Windows.RoutedEventHandler(this.btn_next_Click);
            
            #line default
            #line hidden
            break;
            case 26:
            this.btn_stop = ((System.Windows.Controls.Button)(target));
            
            #line 101 "..\..\MainWindow.xaml"
            this.btn_stop.Click += new System.Windows.RoutedEventHandler(this.btn_stop_Click);
            
            #line default
            #line hidden
            break;
            case 27:
            this.Mediagrid = ((System.Windows.Controls.Grid)(target));
            
            #line 113 "..\..\MainWindow.xaml"
            this.Mediagrid.DragEnter += new System.Windows.DragEventHandler(this.filelist_DragEnter);
            
            #line default
            #line hidden
            
            #line 117 "..\..\MainWindow.xaml"
            this.Mediagrid.Drop += new System.Windows.DragEventHandler(this.filelist_Drop);
            
            #line default
            #line hidden
            break;
            case 28:
            this.myControl = ((Vlc.DotNet.Wpf.VlcControl)(target));
            
            #line 120 "..\..\MainWindow.xaml"
            this.myControl.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.mediaElement_MouseLeftButtonDown);
            
            #line default
            #line hidden
            
            #line 121 "..\..\MainWindow.xaml"
            this.myControl.SizeChanged += new System.Windows.SizeChangedEventHandler(this.vlc_video_SizeChanged);
            
            #line default
            #line hidden
            break;
            case 29:
            this.gridmenu = ((System.Windows.Controls.Grid)(target));
            
            #line 124 "..\..\MainWindow.xaml"
            this.gridmenu.KeyDown += new System.Windows.Input.KeyEventHandler(this.gridmenu_KeyDown);
            
            #line default
            #line hidden
            break;
            case 30:
            this.filemenu = ((System.Windows.Controls.MenuItem)(target));
            break;
            case 31:
            this.fileopenmenu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 129 "..\..\MainWindow.xaml"
            this.fileopenmenu.Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click_fileopen);
            
            #line default
            #line hidden
            break;
            case 32:
            this.filefolderopenmenu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 130 "..\..\MainWindow.xaml"
            this.filefolderopenmenu.Click += new System.Windows.RoutedEventHandler(this.btn_add_Click);
            
            #line default
            #line hidden
            break;
            case 33:
            this.exitmenu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 132 "..\..\MainWindow.xaml"
            this.exitmenu.Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click_3);
            
            #line default
            #line hidden
            break;
            case 34:
            this.fsettingmenu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 135 "..\..\MainWindow.xaml"
            this.fsettingmenu.Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click_2);
            
            #line default
            #line hidden
            break;
            case 35:
            this.fboutmenu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 136 "..\..\MainWindow.xaml"
            this.fboutmenu.Click += new System.Windows.RoutedEventHandler(this.fboutmenu_Click);
            
            #line default
            #line hidden
            break;
            case 36:
            this.webview_p = ((System.Windows.Controls.Grid)(target));
            break;
            case 37:
            this.webview = ((System.Windows.Controls.Grid)(target));
            break;
            case 38:
            this.webview1 = ((System.Windows.Controls.Grid)(target));
            break;
            case 39:
            this.datadisplay = ((System.Windows.Controls.Grid)(target));
            break;
            case 40:
            this.btn_search = ((System.Windows.Controls.Button)(target));
            break;
            case 41:
            this.griddatainfo = ((System.Windows.Controls.Grid)(target));
            break;
            case 42:
            this.speedlable = ((System.Windows.Controls.Label)(target));
            break;
            case 43:
            this.spdunit = ((System.Windows.Controls.Label)(target));
            break;
            case 44:
            this.latLable = ((System.Windows.Controls.Label)(target));
            break;
            case 45:
            this.lonLable = ((System.Windows.Controls.Label)(target));
            break;
            case 46:
            this.gridbottomColumn = ((System.Windows.Controls.Grid)(target));
            break;
            case 47:
            this.btn_del = ((System.Windows.Controls.Button)(target));
            
            #line 226 "..\..\MainWindow.xaml"
            this.btn_del.Click += new System.Windows.RoutedEventHandler(this.btn_del_Click);
            
            #line default
            #line hidden
            break;
            case 48:
            this.btn_add = ((System.Windows.Controls.Button)(target));
            
            #line 228 "..\..\MainWindow.xaml"
            this.btn_add.Click += new System.Windows.RoutedEventHandler(this.btn_add_Click);
            
            #line default
            #line hidden
            break;
            case 49:
            this.btn_add_file = ((System.Windows.Controls.Button)(target));
            
            #line 230 "..\..\MainWindow.xaml"
            this.btn_add_file.Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click_fileopen);
            
            #line default
            #line hidden
            break;
            case 50:
            this.filelist = ((System.Windows.Controls.DataGrid)(target));
            
            #line 232 "..\..\MainWindow.xaml"
            this.filelist.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.filelist_MouseDoubleClick);
            
            #line default
            #line hidden
            break;
            case 51:
            this.fileBtn = ((System.Windows.Controls.DataGridTextColumn)(target));
            break;
            case 52:
            this.filedate = ((System.Windows.Controls.DataGridTextColumn)(target));
            break;
            case 53:
            this.filesize = ((System.Windows.Controls.DataGridTextColumn)(target));
            break;
            case 54:
            this.filepath = ((System.Windows.Controls.DataGridTextColumn)(target));
            break;
            case 55:
            this.spddata = ((System.Windows.Controls.Label)(target));
            break;
            case 56:
            this.gsenseor = ((System.Windows.Controls.Canvas)(target));
            break;
            case 57:
            this.nodata = ((System.Windows.Controls.Label)(target));
            break;
            default:
                this._contentLoaded = true;
                break;
            }
        }

        public class MenuHandler : IContextMenuHandler
        {
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                //Disable for all Menu
                model.Clear();
            }

            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                return false;
            }

            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {

            }

            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
            {

                return false;
            }
        }

        public class FileListData
        {
            private string fName;
            private string size;
            private string fDate;
            private string filePath;

            public string FName
            {
                get { return fName; }
                set { fName = value; }
            }

            public string Size
            {
                get { return size; }
                set { size = value; }
            }

            public string FDate
            {
                get { return fDate; }
                set { fDate = value; }
            }

            public string filepath
            {
                get { return filePath; }
                set { filePath = value; }
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "MP4文件(*.MP4)|*.MP4|MOV文件(*.MOV)|*.MOV|TS文件(*.TS)|*.TS";
            if (fileDialog.ShowDialog() == true)
            {
                string fName = fileDialog.FileName;
                string Path = fName.Remove(fName.LastIndexOf('\\'));
                DirectoryInfo drInfo = new DirectoryInfo(Path);
                FileInfo[] files = drInfo.GetFiles();
                double size = 0;
                int j = -1;
                int i = -1;
                foreach (FileInfo file in files)
                {
                    string filename = file.FullName;
                    string kzm = file.Extension;
                    kzm = kzm.ToUpper();
                    int t = 0;
                    string s = "0";

                    if (kzm.Equals(".MP4") || kzm.Equals(".MOV") || kzm.Equals(".TS"))
                    {
                        FileListData FileList = new FileListData();
                        FileList.FName = file.Name;
                        FileList.FDate = file.LastWriteTime.ToString();
                        size = file.Length * 1.0 / (1024 * 1024);

                        FileList.Size = size.ToString("f1") + "M";
                        FileList.filepath = System.IO.Path.GetDirectoryName(file.FullName);
                        int flag = 0;
                        for (int k = 0; k < arraytemp.Count; k++)
                        {
                            if ((arraytemp[k].filepath + '\\' + arraytemp[k].FName).Equals(filename))
                            {
                                flag++;
                            }
                        }

                        if (flag == 0) arraytemp.Add(FileList);
                    }
                }

                for (int k = 0; k < arraytemp.Count; k++)
                {
                    if ((arraytemp[k].filepath + '\\' + arraytemp[k].FName).Equals(fName))
                    {
                        i = k;
                        FileInfo fileInfo = new FileInfo(arraytemp[k].filepath + '\\' + arraytemp[k].FName);
                        string kzm = fileInfo.Extension.ToUpper();
                        if (kzm.Equals(".MP4")) this.ext_type = 0;
                        if (kzm.Equals(".MOV")) this.ext_type = 1;
                        if (kzm.Equals(".TS")) this.ext_type = 2;
                    }
                }
                filelist.ItemsSource = null;
                filelist.ItemsSource = arraytemp;
                filelist.SelectedIndex = i;
                this.CurrentPath = fName;

                this.Play_index = i;
                this.hwnd = new WindowInteropHelper(this).Handle;
                SendMessage(hwnd, 8244, 0, 0);



            }
        }

        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = true;
            fileDialog.Filter = "MP4文件(*.MP4)|*.MP4|MOV文件(*.MOV)|*.MOV|TS文件(*.TS)|*.TS";
            if (fileDialog.ShowDialog() == true)
            {
                int i = -1;
                int j = -1;
                int tianjiao_num = 0;
                int chongfu_num = 0;
                int chongfu_ff = 0;
                double size = 0;


                if (fileDialog.FileNames.Length == 0) return;
                this.stop_play_moov();
                foreach (string fName in fileDialog.FileNames)
                {


                    FileInfo fileInfo = new FileInfo(fName);
                    string kzm = fileInfo.Extension;
                    kzm = kzm.ToUpper();
                    string s = "0";
                    if (kzm.Equals(".MP4") || kzm.Equals(".MOV") || kzm.Equals(".TS"))
                    {
                        FileListData FileList = new FileListData();
                        FileList.FName = fileInfo.Name;
                        FileList.FDate = fileInfo.LastWriteTime.ToString();
                        size = fileInfo.Length * 1.0 / (1024 * 1024);

                        FileList.Size = size.ToString("f1") + "M";
                        FileList.filepath = System.IO.Path.GetDirectoryName(fileInfo.FullName);
                        int flag = 0;
                        for (int k = 0; k < arraytemp.Count; k++)
                        {
                            if (arraytemp[k].FName.Equals(fileInfo.Name))
                            {
                                flag++;
                                if (chongfu_ff == 0)
                                {
                                    chongfu_ff++;

                                }
                            }
                        }



                        if (flag == 0)
                        {
                            tianjiao_num++;
                            arraytemp.Add(FileList);
                        }

                    }

                }
                if (tianjiao_num == 0 && chongfu_ff == 0)
                {
                    return;
                }
                i = this.tmp_playdex;


                filelist.ItemsSource = null;
                filelist.ItemsSource = arraytemp;

                if (chongfu_ff > 0 && tianjiao_num == 0)
                {
                    i--;

                    filelist.SelectedIndex = i;
                }
                else
                {
                    filelist.SelectedIndex = i;
                }


                FileInfo fileInfo1 = new FileInfo(arraytemp[i].filepath + '\\' + arraytemp[i].FName);
                string kzm2 = fileInfo1.Extension.ToUpper();
                if (kzm2.Equals(".MP4")) this.ext_type = 0;
                if (kzm2.Equals(".MOV")) this.ext_type = 1;
                if (kzm2.Equals(".TS")) this.ext_type = 2;

                this.CurrentPath = arraytemp[i].filepath + '\\' + arraytemp[i].FName;
                this.Play_index = i;

                this.hwnd = new WindowInteropHelper(this).Handle;
                SendMessage(hwnd, 8244, 0, 0);


            }

        }
    }
}
