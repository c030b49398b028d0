/*
 * Runs the window's message hook and its language refresh. WndProc drives a two-step parse:
 * message 0x2034 allocates an unmanaged buffer of 7200 records and hands it to PraseData. Message
 * 0x2033 copies those records into gpsData or gpsData_Mov according to ext_type, frees the buffer,
 * fills isolated zero speeds, then sends 0x2035, which resets the UI and restarts the media player
 * on CurrentPath. The steps share state through the fields parsing, size, infosIntptr, ext_type
 * and totalPoints. UpdateUI changes the unit labels and map page only while MediaStatus is neither
 * 1 nor 2, then relabels the main and settings windows from the string table chosen by
 * languangeindex.
 */
using System;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Drawing.Imaging;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using System.Timers;
using CefSharp.Wpf;
using System.Windows.Interop;
using Vlc.DotNet.Core;

namespace WpfApplication1
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow  
    {
        //进程按照数据处理函数
        protected virtual IntPtr WndProc(IntPtr hwnd,int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The hook returns IntPtr.Zero for every message and sets handled only for one system
            // command, so the custom 0x2033 to 0x2037 messages are still passed on after this hook
            // has acted on them.
            switch (msg)
            {
                case 0x0200:
                    break;
                case 0x0112://系统窗口消息
                    {
                        int keyValue = wParam.ToInt32();
                         switch (keyValue)
                          {
                              // Only wParam 0xF032 is marked handled; every other system command
                              // keeps its default processing.
                              case 0xF032:
                                  handled = true;
                                  break;
                          }
                        break;
                    }
                // This case reads back and frees the buffer that 0x2034 allocated, so it needs
                // infosIntptr, size and ext_type to be unchanged from that call.
                case (0x2033):
                    {
                        Console.WriteLine("解码完成!");
                        // ext_type 0 and 2 share the GPSStruct layout and 1 uses GPSStruct_MOV.
                        // All 7200 slots are copied, which is the full capacity allocated in
                        // 0x2034 and not just the filled points.
                        if(ext_type==0|| ext_type == 2)
                        {
                            for (int i = 0; i < 7200; i++)
                            {
                                // Record i starts at the buffer base plus i * size, where size is
                                // the unmanaged size chosen for the same ext_type when the buffer
                                // was allocated.
                                IntPtr ptr1 = (System.IntPtr)((int)infosIntptr + i * size);
                                this.gpsData[i] = (GPSStruct)Marshal.PtrToStructure(ptr1, typeof(GPSStruct));
                            }
                        }
                        if (ext_type == 1)
                        {
                            for (int i = 0; i < 7200; i++)
                            {
                                IntPtr ptr1 = (System.IntPtr)((int)infosIntptr + i * size);
                                this.gpsData_Mov[i] = (GPSStruct_MOV)Marshal.PtrToStructure(ptr1, typeof(GPSStruct_MOV));
                            }
                        }

                        // The buffer is freed only after both copy loops, because PtrToStructure
                        // reads from it. infosIntptr is not reset, so it must not be used again
                        // until 0x2034 allocates a new block.
                        Marshal.FreeHGlobal(infosIntptr);
                        // totalPoints bounds the speed loops below, so it is read after the arrays
                        // are filled.
                        totalPoints = GetPoints();
                        float sudu = 0.0f;
                        int suduCnt = 0;
                        if (ext_type == 0 || ext_type == 2)
                        {
                            // A speed that truncates to 0 after scaling by 1000 (anything between
                            // -0.001 and 0.001 exclusive) takes the previous point's speed when
                            // that speed is positive, the next one is non-negative and the one
                            // after is positive. The loop skips the first point and the last two.
                            // Because it runs forward, a filled value can feed the next test:
                            // speeds 5,0,0,4,6 become 5,5,5,4,6, but 5,0,0,0,4,6 stays unchanged
                            // because the third zero fails the i+2 test. With totalPoints of 3 or
                            // less, nothing runs.
                            for (int i = 1; i < totalPoints - 2; i++)
                            {
                                //设置速度和左右加速度补偿
                                if (((int)(gpsData[i].rmcinfo.sudu * 1000)) == 0 && gpsData[i - 1].rmcinfo.sudu > 0 && gpsData[i + 1].rmcinfo.sudu >= 0 && gpsData[i + 2].rmcinfo.sudu > 0)
                                    gpsData[i].rmcinfo.sudu = gpsData[i - 1].rmcinfo.sudu;
                            }
                            // Writes the speeds of points 1 to totalPoints-2 to the console.
                            for (int i = 1; i < totalPoints - 1; i++)
                            {
                                System.Console.WriteLine(gpsData[i].rmcinfo.sudu.ToString());
                            }
                        }
                        if (ext_type == 1)
                        {
                            // This is the same fill rule for GPSStruct_MOV records, which hold
                            // sudu directly instead of under rmcinfo.
                            for (int i = 1; i < totalPoints - 2; i++)
                            {
                                //设置速度和左右加速度补偿
                                if (((int)(gpsData_Mov[i].sudu * 1000)) == 0 && gpsData_Mov[i - 1].sudu > 0 && gpsData_Mov[i + 1].sudu >= 0 && gpsData_Mov[i + 2].sudu > 0)
                                    gpsData_Mov[i].sudu = gpsData_Mov[i - 1].sudu;
                            }
                            for (int i = 1; i < totalPoints - 1; i++)
                            {
                                System.Console.WriteLine(gpsData_Mov[i].sudu.ToString());
                            }
                        }
                        // parsing is cleared before 0x2035 is sent, so a new parse request is
                        // accepted as soon as playback restarts.
                        parsing = 0;
                        IntPtr windowHandle = new WindowInteropHelper(this).Handle;
                        // SendMessage is synchronous, so the whole 0x2035 reset and playback start
                        // runs inside this call before this case returns.
                        MainWindow.SendMessage(windowHandle, 0x2035, 0, 0);
                    }
                    break;
                case (0x2034):
                    {
                        // parsing blocks a second parse while one is running. It is cleared only
                        // by the completion handler above, so a parse that never completes leaves
                        // new requests ignored.
                        if (parsing == 0)
                        {
                            parsing = 1 ;
                            // The window handle is passed to RisterHandle before PraseData starts.
                            RisterHandle(hwnd);

                            // If ext_type is none of 0, 1 or 2, size keeps its value from the
                            // previous parse, and 0x2033 later copies nothing but still frees the
                            // buffer.
                            if (ext_type == 0|| ext_type == 2)
                                size = Marshal.SizeOf(typeof(GPSStruct));
                            if (ext_type == 1)
                                size = Marshal.SizeOf(typeof(GPSStruct_MOV));
                            // Capacity is fixed at 7200 records. For example, a 64-byte record
                            // gives a 460,800-byte block.
                            infosIntptr = Marshal.AllocHGlobal(size * 7200);
                            // PraseData gets the format, the file path and the buffer. The buffer
                            // stays allocated until the 0x2033 handler copies it out and frees it.
                            PraseData(ext_type, CurrentPath, infosIntptr);
                        }
                    }
                    break;
                case (0x2035):
                    {
                        try
                        {
                            // MediaStatus is 0 while initUI runs and 1 afterward. UpdateUI skips
                            // the unit and map changes while MediaStatus is 1 or 2.
                            MediaStatus = 0;
                            TimerRun = 0;
                            Postion = -1;
                            initUI();
                            initSmallMaped = 0;
                            MediaStatus = 1;
                            // Stop comes before Play so the player restarts from the start of
                            // CurrentPath instead of carrying on with what it had loaded.
                            this.myControl.MediaPlayer.Stop();
                            this.myControl.MediaPlayer.Play(new FileInfo(CurrentPath));
                        }
                        catch(Exception ee)
                        {
                            // Any exception from the reset or from playback is shown with its full
                            // text. If Stop or Play throws, MediaStatus has already been set to 1;
                            // if initUI throws, it stays 0.
                            MessageBox.Show(ee.ToString());
                        }

                    }
                    break;
                case (0x2036):
                    {
                        // Moves the map to the current playback point.
                        UpdateMapPosition();
                    }
                    break;
                case (0x2037):
                    {
                        // Value comes from weizhi and Maximum from the player's length, so both
                        // must be in the player's length units.
                        this.mov_contrl.Value = weizhi;
                        this.mov_contrl.Maximum = myControl.MediaPlayer.Length;
                    }
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// 更新UI主程序（语言切换时使用）
        /// </summary>
        public void UpdateUI()
        {
            // The unit labels change only when MediaStatus is neither 1 nor 2. unitindex "1"
            // selects km/h, and any other value, including an unrecognised one, selects mph.
            if (MediaStatus != 1 && MediaStatus != 2)
            {
                if (unitindex.Equals("1"))
                {
                    spdunit.Content = "km/h";
                    txtunit.Content = "km/h";
                }
                else
                {
                    spdunit.Content = "mph";
                    txtunit.Content = "mph";

                }

            }
            // The map page is reloaded under the same MediaStatus condition. mapindex "1" and "2"
            // pick the two named pages, and anything else falls back to the OpenStreetMap page.
            if (MediaStatus != 1 && MediaStatus != 2)
            {
                string a = AppDomain.CurrentDomain.BaseDirectory;
                if (mapindex.Equals("1"))
                {
                    // Page paths are built from the application base directory plus the res
                    // folder, so the html files must be deployed there.
                    webBrower.Address = a + "\\res\\Baidu-earth-SC.html";
                }
                else if (mapindex.Equals("2"))
                {
                    webBrower.Address = a + "\\res\\Google-earth-EN.html";
                }
                else
                    webBrower.Address = a + "\\res\\Openstreet-map-EN.html";
            }
            // languangeindex "1" to "5" select mlang.chinese, english, jplish, valish and
            // twchinese. Any other value leaves every label unchanged, although InitSettingForm
            // still runs at the end.
            if (languangeindex.Equals("1"))
            {
                //主窗口
                this.mainwindow.Title = mlang.chinese[0].ToString();
                //一级菜单
                //设置窗体中标头的文本当菜单
                this.filemenu.Header = mlang.chinese[1].ToString();
                // Each block maps the same table index to the same control, so a new string or
                // control must be added at one index in all five tables. Indices 13, 29, 30, 31
                // and 36 are not read here.
                this.fileopenmenu.Header = mlang.chinese[28].ToString();
                this.filefolderopenmenu.Header = mlang.chinese[37].ToString();
                this.exitmenu.Header = mlang.chinese[3].ToString();
                //二级菜单
                windows1obj.sysSetting.Title = mlang.chinese[18].ToString();
                // The settings window's texts are set through windows1obj, so that object must
                // exist before UpdateUI is called.
                windows1obj.setting_lan.Header = mlang.chinese[6].ToString();
                windows1obj.setting_unit.Header = mlang.chinese[5].ToString();
                windows1obj.cn.Content = mlang.chinese[7].ToString();
                windows1obj.en.Content = mlang.chinese[8].ToString();
                windows1obj.jp.Content = mlang.chinese[9].ToString();
                windows1obj.va.Content = mlang.chinese[10].ToString();
                windows1obj.kmh.Content = mlang.chinese[19].ToString();
                windows1obj.mph.Content = mlang.chinese[20].ToString();
                windows1obj.baidumap.Content = mlang.chinese[11].ToString();
                windows1obj.googlemap.Content = mlang.chinese[12].ToString();
                windows1obj.mapbtn.Header = mlang.chinese[4].ToString();
                windows1obj.okbtn.Content = mlang.chinese[21].ToString();
                windows1obj.canclebtn.Content = mlang.chinese[22].ToString();
                //按钮信息
                btn_play_pause.ToolTip = mlang.chinese[14].ToString();
                btn_stop.ToolTip = mlang.chinese[23].ToString();
                btn_previous.ToolTip = mlang.chinese[16].ToString();
                btn_next.ToolTip = mlang.chinese[15].ToString();
                btn_speedup_previous.ToolTip = mlang.chinese[24].ToString();
                btn_speedup_next.ToolTip = mlang.chinese[25].ToString();
                btn_add_file.ToolTip = mlang.chinese[26].ToString();
                // Index 37 labels both the folder-open menu item and the btn_add tooltip.
                btn_add.ToolTip = mlang.chinese[37].ToString();
                btn_del.ToolTip = mlang.chinese[27].ToString();
                spddata.Content = mlang.chinese[32].ToString();
                spdCuve.Content = mlang.chinese[33].ToString();
                btn_snapshoot.ToolTip = mlang.chinese[17].ToString();
                // The tooltip follows volumeStatus, so UpdateUI has to run again after the volume
                // state changes for the tooltip to match.
                if(volumeStatus==0)
                    btn_voute.ToolTip = mlang.chinese[38].ToString();
                else
                    btn_voute.ToolTip = mlang.chinese[39].ToString();
                // Each table needs at least 40 entries, because index 39 is read for the volume
                // tooltip.
                btn_max.ToolTip = mlang.chinese[34].ToString();
                fsettingmenu.Header = mlang.chinese[2].ToString();
                fboutmenu.Header = mlang.chinese[35].ToString();
            }
            else if (languangeindex.Equals("2"))
            {
                //主窗口
                this.mainwindow.Title = mlang.english[0].ToString();
                //一级菜单
                //设置窗体中标头的文本当菜单
                this.filemenu.Header = mlang.english[1].ToString();
                // This is the English block, using the same index-to-control mapping as the
                // Chinese one.
                this.fileopenmenu.Header = mlang.english[28].ToString();
                this.filefolderopenmenu.Header = mlang.english[37].ToString();
                this.exitmenu.Header = mlang.english[3].ToString();
                //二级菜单
                windows1obj.sysSetting.Title = mlang.english[18].ToString();
                windows1obj.setting_lan.Header = mlang.english[6].ToString();
                windows1obj.setting_unit.Header = mlang.english[5].ToString();
                windows1obj.cn.Content = mlang.english[7].ToString();
                windows1obj.en.Content = mlang.english[8].ToString();
                windows1obj.jp.Content = mlang.english[9].ToString();
                windows1obj.va.Content = mlang.english[10].ToString();
                windows1obj.kmh.Content = mlang.english[19].ToString();
                windows1obj.mph.Content = mlang.english[20].ToString();
                windows1obj.baidumap.Content = mlang.english[11].ToString();
                windows1obj.googlemap.Content = mlang.english[12].ToString();
                windows1obj.mapbtn.Header = mlang.english[4].ToString();
                windows1obj.okbtn.Content = mlang.english[21].ToString();
                windows1obj.canclebtn.Content = mlang.english[22].ToString();
                //按钮信息
                btn_play_pause.ToolTip = mlang.english[14].ToString();
                btn_stop.ToolTip = mlang.english[23].ToString();
                btn_previous.ToolTip = mlang.english[16].ToString();
                btn_next.ToolTip = mlang.english[15].ToString();
                btn_speedup_previous.ToolTip = mlang.english[24].ToString();
                btn_speedup_next.ToolTip = mlang.english[25].ToString();
                btn_add_file.ToolTip = mlang.english[26].ToString();
                btn_add.ToolTip = mlang.english[37].ToString();
                // The volume tooltip is placed before btn_del here but after snapshot in other
                // blocks. Each assignment stands alone, so the order has no effect.
                if (volumeStatus == 0)
                    btn_voute.ToolTip = mlang.english[38].ToString();
                else
                    btn_voute.ToolTip = mlang.english[39].ToString();
                btn_del.ToolTip = mlang.english[27].ToString();
                spddata.Content = mlang.english[32].ToString();
                spdCuve.Content = mlang.english[33].ToString();
                btn_snapshoot.ToolTip = mlang.english[17].ToString();
                btn_max.ToolTip = mlang.english[34].ToString();
                fsettingmenu.Header = mlang.english[2].ToString();
                fboutmenu.Header = mlang.english[35].ToString();
            }
            else if (languangeindex.Equals("3"))
            {
                //主窗口
                this.mainwindow.Title = mlang.jplish[0].ToString();
                //一级菜单
                //设置窗体中标头的文本当菜单
                this.filemenu.Header = mlang.jplish[1].ToString();
                // This is the Japanese table, with the same index mapping as the other blocks.
                this.fileopenmenu.Header = mlang.jplish[28].ToString();
                this.filefolderopenmenu.Header = mlang.jplish[37].ToString();
                this.exitmenu.Header = mlang.jplish[3].ToString();
                //二级菜单
                windows1obj.sysSetting.Title = mlang.jplish[18].ToString();
                windows1obj.setting_lan.Header = mlang.jplish[6].ToString();
                windows1obj.setting_unit.Header = mlang.jplish[5].ToString();
                windows1obj.cn.Content = mlang.jplish[7].ToString();
                windows1obj.en.Content = mlang.jplish[8].ToString();
                windows1obj.jp.Content = mlang.jplish[9].ToString();
                windows1obj.va.Content = mlang.jplish[10].ToString();
                windows1obj.kmh.Content = mlang.jplish[19].ToString();
                windows1obj.mph.Content = mlang.jplish[20].ToString();
                windows1obj.baidumap.Content = mlang.jplish[11].ToString();
                windows1obj.googlemap.Content = mlang.jplish[12].ToString();
                windows1obj.mapbtn.Header = mlang.jplish[4].ToString();
                windows1obj.okbtn.Content = mlang.jplish[21].ToString();
                windows1obj.canclebtn.Content = mlang.jplish[22].ToString();
                //按钮信息
                btn_play_pause.ToolTip = mlang.jplish[14].ToString();
                btn_stop.ToolTip = mlang.jplish[23].ToString();
                btn_previous.ToolTip = mlang.jplish[16].ToString();
                btn_next.ToolTip = mlang.jplish[15].ToString();
                btn_speedup_previous.ToolTip = mlang.jplish[24].ToString();
                btn_speedup_next.ToolTip = mlang.jplish[25].ToString();
                btn_add_file.ToolTip = mlang.jplish[26].ToString();
                btn_add.ToolTip = mlang.jplish[37].ToString();
                btn_del.ToolTip = mlang.jplish[27].ToString();
                if (volumeStatus == 0)
                    btn_voute.ToolTip = mlang.jplish[38].ToString();
                else
                    btn_voute.ToolTip = mlang.jplish[39].ToString();
                spddata.Content = mlang.jplish[32].ToString();
                spdCuve.Content = mlang.jplish[33].ToString();
                btn_snapshoot.ToolTip = mlang.jplish[17].ToString();
                btn_max.ToolTip = mlang.jplish[34].ToString();
                fsettingmenu.Header = mlang.jplish[2].ToString();
                fboutmenu.Header = mlang.jplish[35].ToString();
            }
            else if (languangeindex.Equals("4"))
            {
                //主窗口
                this.mainwindow.Title = mlang.valish[0].ToString();
                //一级菜单
                //设置窗体中标头的文本当菜单
                this.filemenu.Header = mlang.valish[1].ToString();
                // This block reads mlang.valish with the same index mapping.
                this.fileopenmenu.Header = mlang.valish[28].ToString();
                this.filefolderopenmenu.Header = mlang.valish[37].ToString();
                this.exitmenu.Header = mlang.valish[3].ToString();
                //二级菜单
                windows1obj.sysSetting.Title = mlang.valish[18].ToString();
                windows1obj.setting_lan.Header = mlang.valish[6].ToString();
                windows1obj.setting_unit.Header = mlang.valish[5].ToString();
                windows1obj.cn.Content = mlang.valish[7].ToString();
                windows1obj.en.Content = mlang.valish[8].ToString();
                windows1obj.jp.Content = mlang.valish[9].ToString();
                windows1obj.va.Content = mlang.valish[10].ToString();
                windows1obj.kmh.Content = mlang.valish[19].ToString();
                windows1obj.mph.Content = mlang.valish[20].ToString();
                windows1obj.baidumap.Content = mlang.valish[11].ToString();
                windows1obj.googlemap.Content = mlang.valish[12].ToString();
                windows1obj.mapbtn.Header = mlang.valish[4].ToString();
                windows1obj.okbtn.Content = mlang.valish[21].ToString();
                windows1obj.canclebtn.Content = mlang.valish[22].ToString();
                //按钮信息
                btn_play_pause.ToolTip = mlang.valish[14].ToString();
                btn_stop.ToolTip = mlang.valish[23].ToString();
                btn_previous.ToolTip = mlang.valish[16].ToString();
                btn_next.ToolTip = mlang.valish[15].ToString();
                btn_speedup_previous.ToolTip = mlang.valish[24].ToString();
                btn_speedup_next.ToolTip = mlang.valish[25].ToString();
                btn_add_file.ToolTip = mlang.valish[26].ToString();
                btn_add.ToolTip = mlang.valish[37].ToString();
                btn_del.ToolTip = mlang.valish[27].ToString();
                if (volumeStatus == 0)
                    btn_voute.ToolTip = mlang.valish[38].ToString();
                else
                    btn_voute.ToolTip = mlang.valish[39].ToString();
                spddata.Content = mlang.valish[32].ToString();
                spdCuve.Content = mlang.valish[33].ToString();
                btn_snapshoot.ToolTip = mlang.valish[17].ToString();
                btn_max.ToolTip = mlang.valish[34].ToString();
                fsettingmenu.Header = mlang.valish[2].ToString();
                fboutmenu.Header = mlang.valish[35].ToString();
            }
            else if (languangeindex.Equals("5"))
            {
                //主窗口
                this.mainwindow.Title = mlang.twchinese[0].ToString();
                //一级菜单
                //设置窗体中标头的文本当菜单
                this.filemenu.Header = mlang.twchinese[1].ToString();
                // This is the traditional Chinese table, again with the same index mapping.
                this.fileopenmenu.Header = mlang.twchinese[28].ToString();
                this.filefolderopenmenu.Header = mlang.twchinese[37].ToString();
                this.exitmenu.Header = mlang.twchinese[3].ToString();
                //二级菜单
                windows1obj.sysSetting.Title = mlang.twchinese[18].ToString();
                windows1obj.setting_lan.Header = mlang.twchinese[6].ToString();
                windows1obj.setting_unit.Header = mlang.twchinese[5].ToString();
                windows1obj.cn.Content = mlang.twchinese[7].ToString();
                windows1obj.en.Content = mlang.twchinese[8].ToString();
                windows1obj.jp.Content = mlang.twchinese[9].ToString();
                windows1obj.va.Content = mlang.twchinese[10].ToString();
                windows1obj.kmh.Content = mlang.twchinese[19].ToString();
                windows1obj.mph.Content = mlang.twchinese[20].ToString();
                windows1obj.baidumap.Content = mlang.twchinese[11].ToString();
                windows1obj.googlemap.Content = mlang.twchinese[12].ToString();
                windows1obj.mapbtn.Header = mlang.twchinese[4].ToString();
                windows1obj.okbtn.Content = mlang.twchinese[21].ToString();
                windows1obj.canclebtn.Content = mlang.twchinese[22].ToString();
                //按钮信息
                btn_play_pause.ToolTip = mlang.twchinese[14].ToString();
                btn_stop.ToolTip = mlang.twchinese[23].ToString();
                btn_previous.ToolTip = mlang.twchinese[16].ToString();
                btn_next.ToolTip = mlang.twchinese[15].ToString();
                btn_speedup_previous.ToolTip = mlang.twchinese[24].ToString();
                btn_speedup_next.ToolTip = mlang.twchinese[25].ToString();
                btn_add_file.ToolTip = mlang.twchinese[26].ToString();
                btn_add.ToolTip = mlang.twchinese[37].ToString();
                btn_del.ToolTip = mlang.twchinese[27].ToString();
                if (volumeStatus == 0)
                    btn_voute.ToolTip = mlang.twchinese[38].ToString();
                else
                    btn_voute.ToolTip = mlang.twchinese[39].ToString();
                spddata.Content = mlang.twchinese[32].ToString();
                spdCuve.Content = mlang.twchinese[33].ToString();
                btn_snapshoot.ToolTip = mlang.twchinese[17].ToString();
                btn_max.ToolTip = mlang.twchinese[34].ToString();
                fsettingmenu.Header = mlang.twchinese[2].ToString();
                fboutmenu.Header = mlang.twchinese[35].ToString();
            }
            // InitSettingForm runs after every call, even when no language branch matched, so the
            // settings form is refreshed against whatever labels it already has.
            windows1obj.InitSettingForm();
        }
    }
}
