/*
 * Ties video playback to a GPS track display and a playlist. UpdateMapPosition reads the GPS
 * sample at Postion, from gpsData (the rmcinfo record) when ext_type is 0 or 2 and from
 * gpsData_Mov when it is 1. It sends signed coordinates to a CefSharp-hosted map page as script
 * calls, fills the latitude, longitude, date, time and speed labels, and moves a marker on the
 * speed canvas. The menu handlers build arraytemp, the list shown in filelist, from open dialogs,
 * and the button handlers drive the VLC control through Play_index, isplaying, MediaStatus and
 * play_mode. The shutdown paths close the settings window, dispose the player and browser, shut
 * Cef down and end the process.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Interop;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.IO;
using CefSharp;
using GPSTEST;


namespace WpfApplication1
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Prints the result of Add(10,20) to the console. Because the method is static, it needs
        /// no window instance.
        /// </summary>
        public static void addtest()
        {
            Console.WriteLine(Add(10,20).ToString());
        }

        /// <summary>
        /// Returns at once, so moving the position slider does nothing through this handler.
        /// </summary>
        private void sliderPosition_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            return;
        }

        /// <summary>
        /// Updates the map, labels and speed-chart marker for the sample at Postion, which must be
        /// a valid index into the array chosen by ext_type. A Postion of -1 means there is no
        /// sample, and the call does nothing. Until initSmallMaped becomes nonzero, calls only
        /// initialize the small map, and no label, script or marker changes.
        /// </summary>
        public void UpdateMapPosition()
        {
            string latval="";
            string lonval="";
            float lat=0;
            float lng=0;
            string Latlable;
            string Lonlable;
            string dataLableStr;
            string timeLableStr;
            string display_rmc;

            if (Postion == -1) return;

            // In this branch the method records the clip length and calls initSmallMap, but only
            // once the current sample has a nonzero longitude and latitude. A zero in either is
            // treated as no fix and the method returns, so the map stays uninitialized until a
            // sample with a fix arrives.
            if (initSmallMaped == 0)
            {
                // MediaPlayer.Length is cast to int before the division by 1000, so a 95,500 ms
                // clip gives totalSecs 95.
                totalSecs = (int)myControl.MediaPlayer.Length / 1000;

                if (ext_type == 0 || ext_type == 2)
                {
                    if (gpsData[Postion].rmcinfo.jingdu == 0 ||gpsData[Postion].rmcinfo.weidu == 0) return;              
                }
                if (ext_type == 1)
                {
                    if (gpsData_Mov[Postion].jingdu == 0 || gpsData_Mov[Postion].weidu == 0) return;
                }

                initSmallMap();
            }
            else
            {
                // RMC coordinates arrive unsigned, with hemisphere letters. The longitude is
                // negated unless EWInd is 'E', and the latitude unless NSInd is 'N', so 113.5 with
                // 'W' becomes "-113.50000". Any letter other than E or N, including 0, counts as
                // west or south.
                if ( ext_type == 0||ext_type == 2)
                {
                    lng = gpsData[Postion].rmcinfo.jingdu;
                    lat = gpsData[Postion].rmcinfo.weidu;

                    if (gpsData[Postion].rmcinfo.EWInd == 'E')
                    {
                        lonval = lng.ToString("F5", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        lonval = (0 - lng).ToString("F5", CultureInfo.InvariantCulture);
                    }

                    if (gpsData[Postion].rmcinfo.NSInd == 'N')
                    {
                        latval = lat.ToString("F5", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        latval = (0 - lat).ToString("F5", CultureInfo.InvariantCulture);
                    }

                    // Latlable and Lonlable start as copies of latval and lonval. For provider "2"
                    // they are later replaced with converted values, while latval and lonval keep
                    // the raw ones.
                    Latlable = latval;
                    Lonlable = lonval;

                    latLable.Content = Latlable;
                    lonLable.Content = Lonlable;
                    if (gpsData[Postion].rmcinfo.status == 'V' || gpsData[Postion].rmcinfo.status == 0)
                        webview1.Visibility = System.Windows.Visibility.Hidden;
                    else
                        webview1.Visibility = System.Windows.Visibility.Hidden;

                        

                    // The script calls, date, time, speed label and marker change only when both
                    // raw values are nonzero. Otherwise only the coordinate labels set above are
                    // updated, and everything else keeps its previous state.
                    if (gpsData[Postion].rmcinfo.jingdu != 0 && gpsData[Postion].rmcinfo.weidu != 0)
                    {
                        // Every call passes the values as bare numbers formatted with "F5" under
                        // the invariant culture, so the decimal separator is always a point.
                        string gotoNextPoint = "gotoNextPoint(" + Latlable + "," + Lonlable + ")";
                        // This call runs with the raw signed values before the provider branch
                        // below sends its own gotoNextPoint. As a result, each update queues
                        // gotoNextPoint twice on the page.
                        webBrower.ExecuteScriptAsync(gotoNextPoint);

                        // mapindex picks the map provider. Provider "1" gets latval,lonval, which
                        // holds the same values as Latlable,Lonlable.
                        if (mapindex.Equals("1"))
                        {
                            gotoNextPoint = "gotoNextPoint(" + latval + "," + lonval + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            // For every provider, setLineNewPoint is queued right after
                            // gotoNextPoint with the same pair of values.
                            string setLineNewPoint = "setLineNewPoint(" + latval + "," + lonval + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }
                        else if (mapindex.Equals("2"))
                        {
                            // Provider "2" gets its points from GPSUtil.gps84_To_Gcj02 rather than
                            // from the raw values. double.Parse reads back the "F5" strings in the
                            // invariant culture that wrote them.
                            double[] temp = GPSUtil.gps84_To_Gcj02(double.Parse(Latlable, CultureInfo.InvariantCulture), double.Parse(Lonlable, CultureInfo.InvariantCulture));
                            // temp[0] is taken as the latitude and temp[1] as the longitude,
                            // matching the argument order. Both are formatted back to five
                            // decimals before they go into the script strings.
                            Latlable = temp[0].ToString("F5", CultureInfo.InvariantCulture);
                            Lonlable = temp[1].ToString("F5", CultureInfo.InvariantCulture);
                            gotoNextPoint = "gotoNextPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            string setLineNewPoint = "setLineNewPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }
                        else
                        {
                            gotoNextPoint = "gotoNextPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            string setLineNewPoint = "setLineNewPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }
                        Console.WriteLine(Latlable + "," + Lonlable);

                        // The date is shown as month/day/year, each part padded by D2 to at least
                        // two digits: month 3, day 7, year 24 give "03/07/24". D2 pads but never
                        // shortens, so a year stored as 2024 stays four digits.
                        string month = String.Format("{0:D2}", gpsData[Postion].rmcinfo.Month);
                        string day = String.Format("{0:D2}", gpsData[Postion].rmcinfo.Day);
                        string year = String.Format("{0:D2}", gpsData[Postion].rmcinfo.Year);
                        dataLableStr = month + "/" + day + "/" + year;

                        dataLable.Content = dataLableStr;

                        // The time is padded the same way, so 9, 5 and 0 give "09:05:00".
                        string hour = String.Format("{0:D2}", gpsData[Postion].rmcinfo.time_hour);
                        string min = String.Format("{0:D2}", gpsData[Postion].rmcinfo.time_min);
                        string sec = String.Format("{0:D2}", gpsData[Postion].rmcinfo.time_sec);
                        timeLableStr = hour + ":" + min + ":" + sec;

                        timeLable.Content = timeLableStr;


                        // sudu is scaled as knots. Multiplying by 1.852 gives km/h when unitindex
                        // is "1", and the extra 0.621372 factor turns that into mph for any other
                        // value. For sudu 10 this is 18.52 km/h, shown as "19", or about 11.51
                        // mph, shown as "12".
                        float predrag = gpsData[Postion].rmcinfo.sudu;

                        float RMCSpeed = 0;
                        if (unitindex.Equals("1"))
                        {
                            RMCSpeed = (float)(predrag * 1.852);
                        }
                        else
                        {
                            RMCSpeed = (float)(predrag * 0.621372 * 1.852);
                        }

                        // In time mode 2, Postion / 5 * 5 is the first sample of Postion's
                        // five-sample block, so Postion 47 reads sample 45.
                        if (TimeCureveMode == 1)
                        {
                            predrag = gpsData[Postion].rmcinfo.sudu;
                        }
                        else if (TimeCureveMode == 2)
                        {
                            predrag = gpsData[Postion / 5 * 5].rmcinfo.sudu;
                        }

                        // The "0" format rounds to a whole number with no decimals.
                        display_rmc = RMCSpeed.ToString("0");
                        Console.WriteLine(display_rmc);
                        speedlable.Content = display_rmc;

                        // In time mode 1 each sample is one step along the chart. ZSpeed becomes a
                        // white vertical line at x = 20 + Postion, spanning from 50 to 90 pixels
                        // above the bottom of speedpaint.
                        if (TimeCureveMode == 1)
                        {
                            ZSpeed.X1 = (20 + Postion);  // x1
                            ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;  // y1
                            ZSpeed.X2 = (20 + Postion);  // x2
                            ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;  // y2
                            ZSpeed.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);
                            ZSpeed.StrokeThickness = 1;

                            int diff_postion = 0;
                            if (Postion > 180)
                                diff_postion = 180 + Postion;
                            else
                                diff_postion = Postion;
                            // The horizontal position is the centring margin plus the offset times
                            // speedSampleWidth. elispleft is truncated to int.
                            elispleft = (int)((speedpaint.ActualWidth - speedareaWidth) / 2 + diff_postion * speedSampleWidth);
                        }
                        else if (TimeCureveMode == 2)
                        {
                            // Time mode 2 groups five samples into one step using integer
                            // division, so Postion 47 puts the line at x = 20 + 9 = 29.
                            ZSpeed.X1 = (20 + Postion / 5);  // x1
                            ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;  // y1
                            ZSpeed.X2 = (20 + Postion / 5);  // x2
                            ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;  // y2
                            ZSpeed.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);
                            ZSpeed.StrokeThickness = 1;

                            // Each step here is speedareaWidth/180 pixels wide, so 180 steps fill
                            // the area. With ActualWidth 800 and speedareaWidth 720, Postion 47
                            // gives 40 + 9 * 4 = 76.
                            elispleft = (int)((speedpaint.ActualWidth - speedareaWidth) / 2 + Postion / 5 * (speedareaWidth * 1d / 180d));
                        }
                            

                        // SpeedCureveMode sets the chart's full-scale speed to 50, 100, 150 or
                        // 200. The marker's y is ActualHeight - 20 minus the speed scaled so that
                        // full scale spans ActualHeight - 30 pixels. With ActualHeight 230 in mode
                        // 1, each unit is 4 pixels, so 18.52 gives (int)74.08 = 74 and elisptop =
                        // 136. A speed of exactly 50 lands 10 pixels below the top. Any other mode
                        // value leaves elisptop unchanged.
                        if (SpeedCureveMode == 1)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50));
                        }
                        else if (SpeedCureveMode == 2)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100));
                        }
                        else if (SpeedCureveMode == 3)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150));
                        }
                        else if (SpeedCureveMode == 4)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200));
                        }

                        // The marker is placed 5 pixels left of and above the computed point. The
                        // canvas properties take doubles, hence the casts.
                        elisp.SetValue(Canvas.LeftProperty, (double)(elispleft - 5));
                        elisp.SetValue(Canvas.TopProperty, (double)(elisptop - 5));
                    }
                }

                // The gpsData_Mov path follows the RMC path, but reads coordinates, date, time and
                // speed directly from the record rather than from rmcinfo.
                if (ext_type == 1)
                {
                    lng = gpsData_Mov[Postion].jingdu;
                    lat = gpsData_Mov[Postion].weidu;

                    if (gpsData_Mov[Postion].EWInd == 'E')
                    {
                        lonval = lng.ToString("F5", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        lonval = (0 - lng).ToString("F5", CultureInfo.InvariantCulture);
                    }

                    if (gpsData_Mov[Postion].NSInd == 'N')
                    {
                        latval = lat.ToString("F5", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        latval = (0 - lat).ToString("F5", CultureInfo.InvariantCulture);
                    }

                    Latlable = latval;
                    Lonlable = lonval;

                    latLable.Content = Latlable;
                    lonLable.Content = Lonlable;

                    if (gpsData[Postion].rmcinfo.status == 'V' || gpsData[Postion].rmcinfo.status == 0)
                        webview1.Visibility = System.Windows.Visibility.Hidden;
                    else
                        webview1.Visibility = System.Windows.Visibility.Hidden;

                    // As in the RMC path, the scripts, date, time, speed and marker change only
                    // when both raw values are nonzero.
                    if (gpsData_Mov[Postion].jingdu != 0 && gpsData_Mov[Postion].weidu != 0)
                    {
                        if (mapindex.Equals("1"))
                        {
                            string gotoNextPoint = "gotoNextPoint(" + latval + "," + lonval + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            string setLineNewPoint = "setLineNewPoint(" + latval + "," + lonval + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }
                        else if (mapindex.Equals("2"))
                        {
                            // For ext_type 1, provider "2" receives the raw values with no GPSUtil
                            // conversion, the same as the default branch.
                            string gotoNextPoint = "gotoNextPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            string setLineNewPoint = "setLineNewPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }
                        else
                        {
                            string gotoNextPoint = "gotoNextPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(gotoNextPoint);

                            string setLineNewPoint = "setLineNewPoint(" + Latlable + "," + Lonlable + ")";
                            webBrower.ExecuteScriptAsync(setLineNewPoint);
                        }

                        Console.WriteLine(Latlable + "," + Lonlable);

                        string month = String.Format("{0:D2}", gpsData_Mov[Postion].Month);
                        string day = String.Format("{0:D2}", gpsData_Mov[Postion].Day);
                        string year = String.Format("{0:D2}", gpsData_Mov[Postion].Year);
                        dataLableStr = month + "/" + day + "/" + year;

                        dataLable.Content = dataLableStr;

                        string hour = String.Format("{0:D2}", gpsData_Mov[Postion].time_hour);
                        string min = String.Format("{0:D2}", gpsData_Mov[Postion].time_min);
                        string sec = String.Format("{0:D2}", gpsData_Mov[Postion].time_sec);
                        timeLableStr = hour + ":" + min + ":" + sec;

                        timeLable.Content = timeLableStr;

                        float predrag = gpsData_Mov[Postion].sudu;

                        float RMCSpeed = 0;
                        if (unitindex.Equals("1"))
                        {
                            RMCSpeed = (float)(predrag * 1.852);
                        }
                        else
                        {
                            RMCSpeed = (float)(predrag * 0.621372 * 1.852);
                        }

                        if (TimeCureveMode == 1)
                        {
                            predrag = gpsData_Mov[Postion].sudu;
                        }
                        else if (TimeCureveMode == 2)
                        {
                            predrag = gpsData_Mov[Postion / 5 * 5].sudu;
                        }

                        display_rmc = RMCSpeed.ToString("0");
                        Console.WriteLine(display_rmc);
                        speedlable.Content = display_rmc;

                        if (TimeCureveMode == 1)
                        {
                            ZSpeed.X1 = (20 + Postion);  // x1
                            ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;  // y1
                            ZSpeed.X2 = (20 + Postion);  // x2
                            ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;  // y2
                            ZSpeed.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);
                            ZSpeed.StrokeThickness = 1;
                            // In this path, time mode 1 offsets the marker by Postion times
                            // speedSampleWidth directly, with no remapping of positions above 180.
                            elispleft = (int)((speedpaint.ActualWidth - speedareaWidth) / 2 + Postion * speedSampleWidth);
                        }
                        else if (TimeCureveMode == 2)
                        {
                            ZSpeed.X1 = (20 + Postion / 5);  // x1
                            ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;  // y1
                            ZSpeed.X2 = (20 + Postion / 5);  // x2
                            ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;  // y2
                            ZSpeed.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);
                            ZSpeed.StrokeThickness = 1;

                            // The grouped-step formula is the same as in the RMC path: integer
                            // division by 5, then speedareaWidth/180 pixels per step.
                            elispleft = (int)((speedpaint.ActualWidth - speedareaWidth) / 2 + Postion / 5 * (speedareaWidth * 1d / 180d));
                        }

                        if (SpeedCureveMode == 1)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50));
                        }
                        else if (SpeedCureveMode == 2)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100));
                        }
                        else if (SpeedCureveMode == 3)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150));
                        }
                        else if (SpeedCureveMode == 4)
                        {
                            elisptop = (int)speedpaint.ActualHeight - 20 - (int)(RMCSpeed * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200));
                        }

                        elisp.SetValue(Canvas.LeftProperty, (double)(elispleft - 5));
                        elisp.SetValue(Canvas.TopProperty, (double)(elisptop - 5));
                    }
                }
            }
        }

        /// <summary>
        /// Writes a fixed message to the console when the browser control has loaded. It changes no
        /// state.
        /// </summary>
        private void webBrower_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("加载完毕");
        }

        /// <summary>
        /// The signature matches System.Timers.ElapsedEventHandler, so this method can be attached
        /// to a timer's Elapsed event. The message it sends is handled by the WndProc hook added in
        /// win_SourceInitialized.
        /// </summary>
        public void theout(object source, System.Timers.ElapsedEventArgs e)
        {
            // This posts message 0x2036 to hwnd on a timer thread. SendMessage blocks that thread
            // until the window procedure has handled the message.
            SendMessage(hwnd, 0x2036, 0,0);
        }

        /// <summary>
        /// SourceInitialized fires once the window's Win32 handle exists, which is the earliest
        /// point an HwndSource can be obtained. WndProc is then hooked to see the messages sent to
        /// this window. FromVisual returns null when the window has no presentation source, and the
        /// check guards against that.
        /// </summary>
        private void win_SourceInitialized(Object sender, EventArgs e)
        {
            HwndSource source = (HwndSource)PresentationSource.FromVisual(this);
            if (source != null)
            {
                source.AddHook(new HwndSourceHook(WndProc));
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            

        }

        /// <summary>
        /// Each click builds a new ChromiumWebBrowser, assigns it to webBrower and adds it to the
        /// webview panel. Repeated clicks therefore add further browser controls, with webBrower
        /// pointing at the latest one.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Cef.Initialize may only run once per process, so it is skipped once Cef is up.
            CefSharp.CefSettings settings = new CefSharp.CefSettings();
            // Initialize cef with the provided settings
            if (!CefSharp.Cef.IsInitialized)
                CefSharp.Cef.Initialize(settings);

            webBrower = new CefSharp.Wpf.ChromiumWebBrowser();

            webBrower.Load("res/Google-earth-SC.html");
            webBrower.Load("http://maps.google.cn");

            webview.Children.Add(webBrower);

            webBrower.WebBrowser.ExecuteScriptAsync("mapinitialize(34.231232,108.2222)");
        }

        /// <summary>
        /// Window closing handler that ends the process rather than letting the close complete. It
        /// closes the settings window first. Then, on the dispatcher, it stops the player before
        /// disposing myControl, shuts Cef down and disposes the browser.
        /// </summary>
        private void mainwindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (windows1obj != null)
                {
                    windows1obj.Close();
                    windows1obj = null;
                }

                if (myControl.MediaPlayer != null)
                {
                    // The cleanup runs through Invoke so the VLC control and browser are handled
                    // on the dispatcher thread that owns them. When MediaPlayer is null the whole
                    // block is skipped, so Cef is not shut down here.
                    this.Invoke(() =>
                    {
                        myControl.MediaPlayer.Stop();
                        myControl.Dispose();
                        myControl = null;

                        CefSharp.Cef.Shutdown();
                        webBrower.Dispose();
                        webBrower = null;
                    });
                }

                // Exit(0) ends the process even if window or thread cleanup is still pending.
                // Exceptions thrown before it are swallowed by the catch, which then exits too.
                System.Environment.Exit(0);

            }
            catch (Exception ex)
            {
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Adds one chosen video to the playlist. Multiselect is on, but only FileName is used, and
        /// with several files selected that is the first one. Exceptions inside are caught and
        /// dropped with no message.
        /// </summary>
        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();

                fileDialog.Multiselect = true;

                //whether has multi-select 

                fileDialog.Title = "Select File";
                //dialog's title

                fileDialog.Filter = "*.MP4,*.MOV,*.TS|*.MP4;*.MOV;*.TS";

                //filter

                this.Invoke(() =>
                {
                    if (fileDialog.ShowDialog().Value == true)
                    {
                        String strtemp;
                        String strfile;
                        String strpath;
                        String ext;

                        strpath = System.IO.Path.GetFullPath(fileDialog.FileName);
                        Console.WriteLine(strpath);
                        strfile = System.IO.Path.GetFileName(fileDialog.FileName);
                        ext = System.IO.Path.GetExtension(fileDialog.FileName);

                        // Only these exact spellings pass, all upper or all lower case, so ".Mp4"
                        // is reported as unsupported.
                        if (ext.Equals(".MOV") || ext.Equals(".mov") || ext.Equals(".MP4") || ext.Equals(".mp4") || ext.Equals(".ts") || ext.Equals(".TS"))
                        {
                            // Each listed entry is checked in turn. The first conflict shows a
                            // message and returns without adding anything.
                            foreach (FileListData filedata in arraytemp)
                            {
                                strtemp = filedata.filepath + "\\" + filedata.FName;
                                // For MP4/MOV, the add is refused as soon as any listed entry has
                                // another extension, whatever its case.
                                if (ext.Equals(".MOV") || ext.Equals(".mp4") || ext.Equals(".mov") || ext.Equals(".MP4"))
                                {
                                    if (!ext.Equals(System.IO.Path.GetExtension(filedata.FName), StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.Invoke(() =>
                                        {
                                            System.Windows.MessageBox.Show("请添加同后缀视频！");
                                        });
                                        
                                        return;
                                    }
                                }

                                // Duplicates are found by comparing against filepath + "\\" +
                                // FName, the listed file's full path.
                                if (strpath.Equals(strtemp))
                                {
                                    this.Invoke(() =>
                                    {
                                        System.Windows.MessageBox.Show("已经在列表中!");
                                    });

                                    return;
                                }
                            }

                            // index is 0 when the grid is empty and otherwise the current count of
                            // arraytemp. That is the position the new entry takes when the grid
                            // and the list hold the same entries.
                            FileListData obj = new FileListData();
                            if (filelist.Items.Count == 0)
                                obj.index = 0;
                            else
                                obj.index = arraytemp.Count;
                           
                            // filepath is the file's folder; the players join it with FName.
                            obj.filepath = System.IO.Path.GetDirectoryName(strpath);
                            obj.FName = strfile;
                            obj.atype = ext;
                            // Capping the first column at 250 pixels keeps long file names from
                            // widening the grid.
                            filelist.Columns[0].MaxWidth = 250;
                            arraytemp.Add(obj);

                            // Setting ItemsSource to null and then back to the same list makes the
                            // grid rebuild its rows, so the new entry appears.
                            filelist.ItemsSource = null;
                            filelist.ItemsSource = arraytemp;
                        } 
                        else
                            this.Invoke(() =>
                            {
                                System.Windows.MessageBox.Show("视频类型不支持！");
                            });
                    }

                });


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Adds every chosen file to the playlist. Unlike MenuItem_Click_1, it does not require
        /// matching extensions. A duplicate or unsupported file is skipped (an unsupported one
        /// silently) while the rest are still added, and exceptions are caught and dropped.
        /// </summary>
        private void MenuItem_Click_fileopen(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();

                fileDialog.Multiselect = true;

                //whether has multi-select 

                fileDialog.Title = "Select File";
                //dialog's title

                fileDialog.Filter = "*.MP4,*.MOV,*.TS|*.MP4;*.MOV;*.TS";

                //filter
                int N = arraytemp.Count;

                // N holds the count before this pass and grows with each file added, so new
                // entries get consecutive indexes. With 3 listed entries, two new files get 3 and
                // 4.
                this.Invoke(() =>
                {
                    if (fileDialog.ShowDialog().Value == true)
                    {
                        foreach (String file in fileDialog.FileNames)
                        {
                            String strtemp;
                            String strfile;
                            String strpath;
                            String ext;
                            bool retvalue = false;

                            strpath = System.IO.Path.GetFullPath(file);
                            Console.WriteLine(strpath);
                            strfile = System.IO.Path.GetFileName(file);
                            ext = System.IO.Path.GetExtension(file);

                            if (ext.Equals(".MOV") || ext.Equals(".mov") || ext.Equals(".MP4") || ext.Equals(".mp4") || ext.Equals(".ts") || ext.Equals(".TS"))
                            {

                                foreach (FileListData filedata in arraytemp)
                                {
                                    strtemp = filedata.filepath + "\\" + filedata.FName;
                                    // A path already in the list shows a message, sets retvalue
                                    // and stops scanning for that file. The outer loop then moves
                                    // on to the next chosen file.
                                    if (strpath.Equals(strtemp))
                                    {
                                        this.Invoke(() =>
                                        {
                                            System.Windows.MessageBox.Show("已经在列表中!");
                                        });
                                        retvalue = true;
                                        break;
                                    }
                                }

                                if (retvalue == false)
                                {
                                    FileListData obj = new FileListData();
                                    if (filelist.Items.Count == 0)
                                        obj.index = 0;
                                    else
                                        obj.index = N;
                                    N++;

                                    obj.filepath = System.IO.Path.GetDirectoryName(strpath);
                                    obj.FName = strfile;
                                    obj.atype = ext;
                                    filelist.Columns[0].MaxWidth = 250;
                                    arraytemp.Add(obj);
                                }

                                
                            }
                        }

                        // The grid is rebound once, after the loop, so all files from this pass
                        // appear together.
                        filelist.ItemsSource = null;
                        filelist.ItemsSource = arraytemp;
                    }



                });


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the settings window modally, and ShowDialog blocks until it closes. windows1obj
        /// must not be null here, but both the closing handler and the exit menu set it to null.
        /// </summary>
        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            windows1obj.InitSettingForm();
            windows1obj.ShowDialog();
        }

        /// <summary>
        /// Exit menu handler. It closes the settings window, shuts Cef down, disposes the browser
        /// and ends the process. Unlike the closing handler, it neither stops nor disposes the VLC
        /// control.
        /// </summary>
        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            try
            {
                if (windows1obj != null)
                {
                    windows1obj.Close();
                    windows1obj = null;
                }

                CefSharp.Cef.Shutdown();
                webBrower.Dispose();
                webBrower = null;

                System.Environment.Exit(0);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Steps back one playlist entry, wrapping from the first to the last: with 3 entries and
        /// Play_index 0, it becomes 2. The click is ignored while isplaying is 1.
        /// </summary>
        private void btn_previous_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isplaying == 1)
                    return;

                // Switching is refused while parsing is nonzero.
                if (parsing != 0)
                    return;

                this.Invoke(() =>
                {
                    int i = filelist.Items.Count;
                    if (i > 0)
                    {                               
                        // Leaving fast or slow playback: the rate indicator is hidden, both
                        // speed-step counters reset to 1, and the player rate returns to normal.
                        this.beilv.Visibility = Visibility.Hidden;
                        speed_next_right = 1;
                        speed_next_left = 1;
                        myControl.MediaPlayer.Rate = 1f;
                        Play_index--;

                        if (Play_index < 0)
                        {
                            Play_index = i - 1;
                        }

                        filelist.SelectedIndex = Play_index;
                        // The full path is rebuilt from filepath and FName, the same form the add
                        // handlers compare against for duplicates.
                        string temp = ((FileListData)filelist.Items[Play_index]).filepath + '\\' + ((FileListData)filelist.Items[Play_index]).FName;
                        
                        Console.WriteLine(temp);

                        CurrentPath = temp;

                        if (timer_delay == null)
                            timer_delay = new System.Windows.Threading.DispatcherTimer();
                        // isplaying is set to 1 before the new file starts, and this handler never
                        // clears it, so later clicks return at the top until it is reset.
                        isplaying = 1;
                        // A 2-second DispatcherTimer starts along with playback. It ticks on the
                        // UI thread and is created only on the first use.
                        timer_delay.Interval = TimeSpan.FromSeconds(2);
                        // The timer object is reused, so the Tick handler is removed before it is
                        // added again.
                        timer_delay.Tick -= new EventHandler(timer_delay_tick);
                        timer_delay.Tick += new EventHandler(timer_delay_tick);
                        timer_delay.Start();

                        PlayNewFile(CurrentPath);
                    }

                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Toggles play and pause on the current file. An empty list does nothing. With files
        /// present, any running timer is stopped first, even when MediaStatus is 0 and the handler
        /// then returns.
        /// </summary>
        private void btn_play_pause_Click(object sender, RoutedEventArgs e)
    {

        if (filelist.Items.Count > 0)
        {
            if (timer != null)
                    timer.Stop();

            if (MediaStatus == 0)
            {
                return;
            }

            // The player's State decides the direction, not MediaStatus. MediaStatus is updated
            // afterwards: 2 for paused, 1 for playing.
            if (myControl.MediaPlayer.State == MediaStates.Playing)
                {
                    myControl.MediaPlayer.Pause();
                        // The style from FindResource, assigned second, is the one that stays.
                        // ApplyTemplate rebuilds the button's visuals at once.
                        btn_play_pause.Style = this.Resources["{StaticResource play_style}"] as Style;
                        btn_play_pause.Style = this.FindResource("play_style") as Style;
                        btn_play_pause.ApplyTemplate();

                    myControl.MediaPlayer.Rate = 1f;
                    this.beilv.Visibility = Visibility.Hidden;
                    speed_next_right = 1;
                    speed_next_left = 1;
                    myControl.MediaPlayer.Rate = 1f;
                    // The tooltip starts as the built-in text and is replaced by entry 13 of the
                    // table chosen by languangeindex "1" to "5". Any other value keeps the default
                    // text.
                    this.btn_play_pause.ToolTip = "播放视频";
                    if (languangeindex.Equals("2"))
                    {
                        this.btn_play_pause.ToolTip = mlang.english[13].ToString(); // "播放视频";
                    }
                    else if (languangeindex.Equals("1"))
                    {
                        this.btn_play_pause.ToolTip = mlang.chinese[13].ToString();  //"播放视频";
                    }
                    else if (languangeindex.Equals("3"))
                    {
                        this.btn_play_pause.ToolTip = mlang.jplish[13].ToString();  //"播放视频";
                    }
                    else if (languangeindex.Equals("4"))
                    {
                        this.btn_play_pause.ToolTip = mlang.valish[13].ToString();  //"播放视频";
                    }
                    else if (languangeindex.Equals("5"))
                    {
                        this.btn_play_pause.ToolTip = mlang.twchinese[13].ToString();  //"播放视频";
                    }
                    MediaStatus = 2;
                // Unless play_mode is 2, the player's time at the moment of pausing is saved in
                // current_pos.
                if (play_mode != 2)
                    current_pos = myControl.MediaPlayer.Time;

            }
            else
                {
                    myControl.MediaPlayer.Play();
                    btn_play_pause.Style = this.FindResource("pause_style") as Style;
                    btn_play_pause.ApplyTemplate();
                    myControl.MediaPlayer.Rate = 1f;
                    this.beilv.Visibility = Visibility.Hidden;
                    speed_next_right = 1;
                    speed_next_left = 1;
                    myControl.MediaPlayer.Rate = 1f;
                    // Same language lookup as for pausing, using entry 14.
                    this.btn_play_pause.ToolTip = "暂停视频";
                    if (languangeindex.Equals("2"))
                    {
                        this.btn_play_pause.ToolTip = mlang.english[14].ToString(); // "暂停视频";
                    }
                    else if (languangeindex.Equals("1"))
                    {
                        this.btn_play_pause.ToolTip = mlang.chinese[14].ToString(); //"暂停视频";
                    }
                    else if (languangeindex.Equals("3"))
                    {
                        this.btn_play_pause.ToolTip = mlang.jplish[14].ToString(); //"暂停视频";
                    }
                    else if (languangeindex.Equals("4"))
                    {
                        this.btn_play_pause.ToolTip = mlang.valish[14].ToString(); //"暂停视频";
                    }
                    else if (languangeindex.Equals("5"))
                    {
                        this.btn_play_pause.ToolTip = mlang.twchinese[14].ToString(); // "暂停视频";
                    }
                    MediaStatus = 1;
                    // Resuming sets play_mode to 0, so the next pause saves the position again.
                    play_mode = 0;
               }
        }
    }

     }
}
