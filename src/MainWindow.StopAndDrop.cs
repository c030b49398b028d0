/*
 * Stops playback and redraws an empty speed chart, toggles mute, and takes video files dropped on
 * the file list into the playlist and starts the last one. btn_stop_Click halts the timer and
 * player, resets rate and speed state, localizes the play button tooltip, disables the transport
 * buttons, and rebuilds the grid and axis labels on speedpaint. The speed labels are scaled by the
 * highest speed found in gpsData or gpsData_Mov, and ext_type chooses which of the two arrays is
 * read. filelist_Drop adds new MP4, MOV and TS files to arraytemp and sets ext_type from the file
 * extension. It then calls PlayNewFile, which sets CurrentPath, calls stop_play_moov, re-enables
 * the buttons btn_stop_Click disabled and sends message 0x2034 to hwnd.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Net.Sockets;
using System.Drawing;
using System.Xml.Serialization;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;
using Vlc.DotNet.Wpf;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using System.Xml.Schema;
using Microsoft.Win32;
using CefSharp.Wpf;
using System.Windows.Media.Effects;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using DevComponents.DotNetBar;

namespace WpfApplication1
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// The whole body is in one try block whose catch does nothing. Any exception, such as a
        /// missing resource, a null languangeindex or a GPS array shorter than totalSecs, silently
        /// ends the reset at that step. The chart can then be left half drawn and later state left
        /// as it was.
        /// </summary>
        private void btn_stop_Click(object sender, RoutedEventArgs e)
        {
          
            try
            {
               
                // timer can be null, for example before anything has played, so it is only stopped
                // when it exists.
                if (timer != null)
                    timer.Stop();
                reversePaused = 0;
                    // The player's Stop goes through this.Invoke, while the rest of the method
                    // touches the controls directly.
                    this.Invoke(() => {
                        myControl.MediaPlayer.Stop();
                    }
                  );

                    btn_play_pause.Style = (this.Resources["{StaticResource play_style}"] as Style);
                    // FindResource searches up the resource tree and throws if "play_style" is not
                    // found, which would skip everything after this line. ApplyTemplate then
                    // applies the new style's template right away.
                    btn_play_pause.Style = (this.FindResource("play_style") as Style);
                    btn_play_pause.ApplyTemplate();
                    // Playback speed returns to normal: the rate goes back to 1, the beilv
                    // indicator is hidden, and both step counters for speeding up and slowing down
                    // restart at 1.
                    myControl.MediaPlayer.Rate = 1;
                    this.beilv.Visibility = Visibility.Hidden ;
                    speed_next_right = 1;
                    speed_next_left = 1;
                myControl.MediaPlayer.Rate = 1; 


                    // The Chinese text is the default. Entry 13 of the language table chosen by
                    // languangeindex "1" to "5" replaces it, and any other value keeps the
                    // default.
                    btn_play_pause.ToolTip =  "播放视频";
                    
                    if (languangeindex.Equals("2"))
                    {
                        btn_play_pause.ToolTip = mlang.english[13].ToString();
                    }
                    else if (languangeindex.Equals("1"))
                    {
                        btn_play_pause.ToolTip = mlang.chinese[13].ToString();
                    }
                    else if (languangeindex.Equals("3"))
                    {
                        btn_play_pause.ToolTip = mlang.jplish[13].ToString();
                    }
                    else if (languangeindex.Equals("4"))
                    {
                        btn_play_pause.ToolTip = mlang.valish[13].ToString();
                    }
                    else if(languangeindex.Equals("5"))
                    {
                        btn_play_pause.ToolTip = mlang.twchinese[13].ToString();
                    }

                // The three transport buttons stay disabled until PlayNewFile turns them back on
                // for the next file.
                btn_play_pause.IsEnabled = false;
                btn_speedup_next.IsEnabled = false;
                btn_speedup_previous.IsEnabled = false;


                MediaStatus = 0;
                    initUI();

                    // Clearing speedpaint removes every child, including txtunit and elisp from an
                    // earlier draw. Both are added again below, and adding an element that is
                    // still in a panel would throw.
                    webview1.Visibility = Visibility.Hidden;
                    speedpaint.Children.Clear();
                    // The chart box is computed from speedpaint's current size. Its left edge is
                    // (ActualWidth - speedareaWidth) / 2, its bottom is at ActualHeight - 20 and
                    // its top at ActualHeight - 120. For example, with width 300, speedareaWidth
                    // 240 and height 140, the box runs from x 30 to 270 and from y 20 to 120.
                    Line hline_ss = new Line();
                    hline_ss.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    hline_ss.Y1 = (int)(this.speedpaint.ActualHeight) - 20;
                    hline_ss.X2 = (int)((this.speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth);
                    hline_ss.Y2 = (int)(this.speedpaint.ActualHeight) - 20;
                    hline_ss.Stroke = new SolidColorBrush(Colors.White);
                    hline_ss.StrokeThickness = 1;
                    speedpaint.Children.Add(hline_ss);

                    // hline_s and hline both draw the left vertical edge of the box, from the
                    // bottom line up to ActualHeight - 120.
                    Line hline_s = new Line();
                    hline_s.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    hline_s.Y1 = (int)(this.speedpaint.ActualHeight) - 20; ;
                    hline_s.X2 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    hline_s.Y2 = (int)(this.speedpaint.ActualHeight) - 50 - 70;

                    hline_s.Stroke = new SolidColorBrush(Colors.White);
                    hline_s.StrokeThickness = 1;
                    speedpaint.Children.Add(hline_s);

                    Line hline = new Line();
                    hline.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    hline.Y1 = (int)(this.speedpaint.ActualHeight)-20; ;
                    hline.X2 = (int)(this.speedpaint.ActualWidth-speedareaWidth) / 2;
                    hline.Y2 = (int)(this.speedpaint.ActualHeight)- 50 - 70;
                    
                    hline.Stroke = new SolidColorBrush(Colors.White);
                    hline.StrokeThickness = 1;
                    speedpaint.Children.Add(hline);



                // For i = 1 to 4, lines are drawn at ActualHeight - 100, -80, -60 and -40. With
                // the top and bottom edges, this splits the 100-pixel height into five 20-pixel
                // bands.
                for (int i = 1; i < 5; i++)
                    {
                        Line sline = new Line();
                        sline.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                        sline.Y1 = (int)(this.speedpaint.ActualHeight) - 120 + 20*i;
                        sline.X2 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2+speedareaWidth;
                        sline.Y2 = (int)(this.speedpaint.ActualHeight) - 120 + 20 * i;
                       
                        sline.Stroke = new SolidColorBrush(Colors.White);
                        sline.StrokeThickness = 1;
                        speedpaint.Children.Add(sline);
                    }

                    // For i = 1 to 3, vertical lines are drawn at thirds of speedareaWidth from
                    // the left edge. The third one falls on the right edge, the same x that
                    // hline_r uses.
                    for (int i = 1; i < 4; i++)
                    {
                        Line sline = new Line();
                        sline.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2+i*(speedareaWidth/3);
                        sline.Y1 = (int)(this.speedpaint.ActualHeight) - 20;
                        sline.X2 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 + i * (speedareaWidth / 3);
                        sline.Y2 = (int)(this.speedpaint.ActualHeight) - 50 - 70; ;

                        sline.Stroke = new SolidColorBrush(Colors.White);
                        sline.StrokeThickness = 1;
                        speedpaint.Children.Add(sline);
                    }
                    Line hline_r = new Line();
                    hline_r.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                    hline_r.Y1 = (int)(this.speedpaint.ActualHeight)-20;
                    hline_r.X2 = (int)(this.speedpaint.ActualWidth-speedareaWidth) / 2 + speedareaWidth;
                    hline_r.Y2 = (int)(this.speedpaint.ActualHeight)- 50 - 70; ;

                    hline_r.Stroke = new SolidColorBrush(Colors.White);
                    hline_r.StrokeThickness = 1;
                    speedpaint.Children.Add(hline_r);


                    // case_bom repeats the bottom edge drawn by hline_ss, and case_up closes the
                    // box along the top at ActualHeight - 120.
                    Line case_bom= new Line();
                    case_bom.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    case_bom.Y1 = (int)(this.speedpaint.ActualHeight)-20;
                    case_bom.X2 = (int)(this.speedpaint.ActualWidth-speedareaWidth) / 2 + speedareaWidth;
                    case_bom.Y2 = (int)(this.speedpaint.ActualHeight)-20;

                    case_bom.Stroke = new SolidColorBrush(Colors.White);
                    case_bom.StrokeThickness = 1;
                    speedpaint.Children.Add(case_bom);

                    Line case_up = new Line();
                    case_up.X1 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2;
                    case_up.Y1 = (int)(this.speedpaint.ActualHeight) - 50 - 70; ;
                    case_up.X2 = (int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                    case_up.Y2 = (int)(this.speedpaint.ActualHeight) - 50 - 70; ;

                    case_up.Stroke = new SolidColorBrush(Colors.White);
                    case_up.StrokeThickness = 1;
                    speedpaint.Children.Add(case_up);

                    // vp ends up as the highest speed and vp1 as the lowest over the first
                    // totalSecs samples, and the first sample seeds both. If totalSecs is 0, or
                    // ext_type is none of 0, 1 or 2, both stay 0 and the smallest label scale is
                    // used.
                    uint  vp = 0;
                    uint vp1 = 0;
                    if (ext_type == 0|| ext_type==2)
                    {
                        for (int i = 0; i < totalSecs; i++)
                        {
                            // MP4 (0) and TS (2) files read gpsData[i].rmcinfo.sudu. The value is
                            // multiplied by 1.852 and truncated to a whole number, so 30.0 becomes
                            // 55.56, stored as 55.
                            UInt32 svalue = (uint)(gpsData[i].rmcinfo.sudu * 1.852);
                            if (i == 0)
                            {
                                vp = svalue;
                                vp1 = svalue;
                            }
                            else
                            {
                                if (svalue > vp)
                                    vp = svalue;
                                if (svalue < vp1)
                                    vp1 = svalue;
                            }

                        }
                    }
                    // MOV files (ext_type 1) read the same kind of speed from gpsData_Mov, with
                    // the same scaling and truncation.
                    if(ext_type==1)
                    {
                        for (int i = 0; i < totalSecs; i++)
                        {
                            UInt32 svalue = (uint)(gpsData_Mov[i].sudu * 1.852);
                            if (i == 0)
                            {
                                vp = svalue;
                                vp1 = svalue;
                            }
                            else
                            {
                                if (svalue > vp)
                                    vp = svalue;
                                if (svalue < vp1)
                                    vp1 = svalue;
                            }

                        }
                    }
                    // vpmax is the only result of the scan used below. It picks one of the four
                    // label scales.
                    int vpmax = (int)(vp*1);
                   

                // The unit label sits at the chart's left edge, 10 pixels above the panel's top.
                // unitindex "1" shows km/h and "2" shows mph. Any other value leaves whatever
                // content txtunit already had.
                txtunit.FontSize =8;
                txtunit.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2, -10, 0, 0);
                if (this.unitindex.Equals("1"))
                {
                    txtunit.Content = "km/h";
                }
                else if(this.unitindex.Equals("2"))
                {
                    txtunit.Content = "mph";
                }
                txtunit.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txtunit);

                    // Clips of up to 180 seconds get minute labels 1, 2 and 3 under the thirds of
                    // the grid. For example, with a left edge of 30 and speedareaWidth 240, label
                    // "1" sits at 30 - 20 + 80 + 14 = 104. This branch does not set
                    // TimeCureveMode, so it keeps its earlier value.
                    if (totalSecs <= 180)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3+ 14, 105, 0, 0);
                        txt1.Content = "1";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 2 +14, 105, 0, 10);
                        txt12.Content = "2";
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 +14, 105, 0, 10);
                        txt13.Content = "3";
                        txt13.Foreground = new SolidColorBrush(Colors.White);
                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 24-5, 105, 0, 10);
                        txt14.Content = "min";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt14);
                    }
                    else if (totalSecs > 180)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness(74, 105, 0, 0);
                        txt1.Content = "5";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness(134, 105, 0, 10);
                        txt12.Content = "10";
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness(194, 105, 0, 10);
                        txt13.Content = "15";
                        txt13.Foreground = new SolidColorBrush(Colors.White);

                        Label txt15 = new Label();
                        txt15.FontSize = 8;
                        txt15.Margin = new Thickness(254, 105, 0, 10);
                        txt15.Content = "20";
                        txt15.Foreground = new SolidColorBrush(Colors.White);

                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness(259, 105, 0, 10);
                        txt14.Content = "min";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt15);
                        speedpaint.Children.Add(txt14);
                    TimeCureveMode = 2;
                }

                // The y-axis labels go at fixed top margins of 0, 15, 35, 55, 75 and 95, from the
                // highest value down to 0. A vpmax up to 49 gets 0 to 50 in steps of 10, and
                // SpeedCureveMode 1.
                if (vpmax <= 49)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                        txt1.Content = "30";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                        txt12.Content = "20";
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                        txt13.Content = "10";
                        txt13.Foreground = new SolidColorBrush(Colors.White);
                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                        txt14.Content = "0";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        Label txt15 = new Label();
                        txt15.FontSize = 8;
                        txt15.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                        txt15.Content = "40";
                        txt15.Foreground = new SolidColorBrush(Colors.White);

                        Label txt16 = new Label();
                        txt16.FontSize = 8;
                        txt16.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                        txt16.Content = "50";
                        txt16.Foreground = new SolidColorBrush(Colors.White);
                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt14);
                        speedpaint.Children.Add(txt15);
                        speedpaint.Children.Add(txt16);

                    SpeedCureveMode = 1;
                }
                else if (vpmax > 49 && vpmax <= 99)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                        txt1.Content = "60";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        txt12.Content = "40";
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                        txt13.Content = "20";
                        txt13.Foreground = new SolidColorBrush(Colors.White);
                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                        txt14.Content = "0";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        Label txt15 = new Label();
                        txt15.FontSize = 8;
                        txt15.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                        txt15.Content = "80";
                        txt15.Foreground = new SolidColorBrush(Colors.White);

                        Label txt16 = new Label();
                        txt16.FontSize = 8;
                        txt16.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                        txt16.Content = "100";
                        txt16.Foreground = new SolidColorBrush(Colors.White);
                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt14);
                        speedpaint.Children.Add(txt15);
                        speedpaint.Children.Add(txt16);
                    SpeedCureveMode = 2;
                }

                else if (vpmax > 99 && vpmax <= 149)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                        txt1.Content = "90";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        txt12.Content = "60";
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                        txt13.Content = "30";
                        txt13.Foreground = new SolidColorBrush(Colors.White);
                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                        txt14.Content = "0";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        Label txt15 = new Label();
                        txt15.FontSize = 8;
                        txt15.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                        txt15.Content = "120";
                        txt15.Foreground = new SolidColorBrush(Colors.White);

                        Label txt16 = new Label();
                        txt16.FontSize = 8;
                        txt16.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                        txt16.Content = "150";
                        txt16.Foreground = new SolidColorBrush(Colors.White);
                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt14);
                        speedpaint.Children.Add(txt15);
                        speedpaint.Children.Add(txt16);

                    SpeedCureveMode = 3;
                }
                else if (vpmax > 149)
                    {
                        Label txt1 = new Label();
                        txt1.FontSize = 8;
                        txt1.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                        txt1.Content = "120";
                        txt1.Foreground = new SolidColorBrush(Colors.White);
                        Label txt12 = new Label();
                        txt12.FontSize = 8;
                        txt12.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                        txt12.Foreground = new SolidColorBrush(Colors.White);
                        txt12.Content = "80";
                        Label txt13 = new Label();
                        txt13.FontSize = 8;
                        txt13.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                        txt13.Content = "40";
                        txt13.Foreground = new SolidColorBrush(Colors.White);
                        Label txt14 = new Label();
                        txt14.FontSize = 8;
                        txt14.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                        txt14.Content = "0";
                        txt14.Foreground = new SolidColorBrush(Colors.White);

                        Label txt15 = new Label();
                        txt15.FontSize = 8;
                        txt15.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                        txt15.Content = "160";
                        txt15.Foreground = new SolidColorBrush(Colors.White);

                        Label txt16 = new Label();
                        txt16.FontSize = 8;
                        txt16.Margin = new Thickness((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                        txt16.Content = "200";
                        txt16.Foreground = new SolidColorBrush(Colors.White);
                        speedpaint.Children.Add(txt1);
                        speedpaint.Children.Add(txt12);
                        speedpaint.Children.Add(txt13);
                        speedpaint.Children.Add(txt14);
                        speedpaint.Children.Add(txt15);
                        speedpaint.Children.Add(txt16);

                    SpeedCureveMode = 4;
                    }
                    Console.WriteLine("max v ="+vpmax);
                    
                   
                    // ZSpeed is placed as a 40-pixel vertical line at x 20, from ActualHeight - 50
                    // up to ActualHeight - 90. It is not added to speedpaint here.
                    this.ZSpeed.X1 = 20;
                    this.ZSpeed.Y1 = (int)(this.speedpaint.ActualHeight) - 50; 
                    this.ZSpeed.X2 = 20;
                    this.ZSpeed.Y2 = (int)(this.speedpaint.ActualHeight) - 50 - 40;

                    
                    hline_s.Stroke = new SolidColorBrush(Colors.White);
                    hline_s.StrokeThickness = 1;
                  
                    // elisp is a white 10 by 10 marker. It is placed at the chart's left edge with
                    // its top at ActualHeight - 30, so its bottom rests on the bottom line at
                    // ActualHeight - 20. It must be added again because the Clear above removed
                    // it.
                    this.elisp.Width =10;
                    this.elisp.Height= 10;
                    this.elisp.Stroke = new SolidColorBrush(Colors.White);
                    this.elisp.Fill = new SolidColorBrush(Colors.White); 
                    this.elisp.SetValue(Canvas.LeftProperty, (double)((int)(this.speedpaint.ActualWidth - speedareaWidth) / 2));
                    this.elisp.SetValue(Canvas.TopProperty, (double)((int)this.speedpaint.ActualHeight - 30));
                    this.speedpaint.Children.Add(this.elisp);
             }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Setting the slider to 0 mutes through volume_contrl_ValueChanged, which restyles the
        /// button and sets volumeStatus 1; a second click brings back the last volume.
        /// </summary>
        private void btn_voute_Click(object sender, RoutedEventArgs e)
        {
            if (volumeStatus == 0)
            {
                volumectrl.Value = 0;
            }
            else
            {
                volumeStatus = 0;
                volumectrl.Value = volumeValue;
            }
        }






        /// <summary>
        /// Any file drop is shown as a link. The extension is only checked in filelist_Drop, so
        /// folders and other files are accepted here and then ignored there.
        /// </summary>
        private void filelist_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effects = DragDropEffects.Link;
            else
                e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Sets CurrentPath before stop_play_moov runs, then re-enables the play, forward and back
        /// buttons that btn_stop_Click disabled.
        /// </summary>
        public void PlayNewFile(string path)
        {
            CurrentPath = path;
           
            stop_play_moov();
            btn_play_pause.IsEnabled = true;
            btn_speedup_next.IsEnabled = true;
            btn_speedup_previous.IsEnabled = true;
           
            // SendMessage waits until hwnd's window procedure has handled message 0x2034, which is
            // sent with both parameters 0.
            SendMessage(hwnd, 0x2034, 0, 0);
           
        }
        private void filelist_Drop(object sender, DragEventArgs e)
        {
            // The drop data is cast straight to a string array of paths. The method has no try
            // block, so a failure here or below reaches the caller.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            
            int i = 0;
            double m_filesize = 0;
            int NEW= 0;
            int OLD = 0;
            for (i = 0; i < files.Length; i++)
            {
                FileInfo fileinfo = new FileInfo(files[i]);
                if (fileinfo != null)
                {
                    string  extname= fileinfo.Extension;
                    // The extension is upper-cased, so ".mp4" and ".Mp4" both match. Folders and
                    // files with no extension give an empty string and are skipped.
                    extname = extname.ToUpper();

                    if (extname.Equals(".MP4") || extname.Equals(".MOV") || extname.Equals(".TS"))
                    {
                        FileListData mdata = new FileListData();
                        mdata.FName = fileinfo.Name;
                        mdata.FDate = fileinfo.LastWriteTime.ToString();
                        // The size is bytes divided by 1024 × 1024 and shown to one decimal place,
                        // so 5,242,880 bytes shows as "5.0M".
                        m_filesize = fileinfo.Length * 1.0 / 1048576;
                        mdata.Size = m_filesize.ToString("f1") + "M";
                        // Only the folder is stored in filepath. The full path is rebuilt
                        // everywhere as filepath + "\\" + FName.
                        mdata.filepath = System.IO.Path.GetDirectoryName(fileinfo.FullName);
                        int SFlag = 0;
                        // Duplicates are detected by folder and file name, so a file with the same
                        // name from a different folder is still added. OLD only ever reaches 1,
                        // however many duplicates are found.
                        for (int j = 0; j < arraytemp.Count; j++)
                        {
                            if ((arraytemp[j].filepath + "\\" + arraytemp[j].FName).Equals(fileinfo.FullName))
                            {
                                SFlag++;
                                if (OLD == 0)
                                {
                                    OLD++;
                                }
                            }
                        }
                        // A file is added only if no entry in arraytemp has the same full path.
                        // NEW counts the files added.
                        if (SFlag == 0)
                        {
                            NEW++;
                            arraytemp.Add(mdata);
                        }
                        else
                        {

                        }

                    }
                }
            }

            // ItemsSource is set to null first because assigning the same arraytemp instance again
            // would not count as a change. The list would then not show the newly added entries.
            filelist.ItemsSource = null;
            filelist.ItemsSource = arraytemp;
            // The last entry in the list is played. That is the newest file only if something was
            // added: if every dropped file was a duplicate or not a video, the entry that was
            // already last is played.
            if (files.Length > 0 && filelist.Items.Count > 0)
            {
                CurrentPath = ((FileListData)filelist.Items[filelist.Items.Count - 1]).filepath.ToString() + "\\" + ((FileListData)filelist.Items[filelist.Items.Count - 1]).FName.ToString();
                // While parsing is 1, CurrentPath is still updated but nothing starts playing and
                // the selection is left unchanged.
                if (parsing == 1)
                    return;
                FileInfo fileinfo = new FileInfo(CurrentPath);
                string extname = fileinfo.Extension;
                extname = extname.ToUpper();
                // ext_type is set from the chosen file's extension before playback starts, because
                // btn_stop_Click uses it to choose gpsData or gpsData_Mov.
                if (extname.Equals(".MP4"))
                    ext_type = 0;
                if (extname.Equals(".MOV"))
                {
                    ext_type = 1;
                }
                if (extname.Equals(".TS"))
                {
                    ext_type = 2;
                }

                // After PlayNewFile, Play_index and the list selection are moved to the same last
                // entry.
                PlayNewFile(((FileListData)filelist.Items[filelist.Items.Count - 1]).filepath + "\\" + ((FileListData)filelist.Items[filelist.Items.Count - 1]).FName.ToString());
                Play_index = filelist.Items.Count - 1;
                filelist.SelectedIndex = Play_index;

            }
        }


        /// <summary>
        /// Uses the same rule as filelist_DragEnter: file drops show a link cursor, anything else
        /// is refused.
        /// </summary>
        private void img_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effects = DragDropEffects.Link;
            else
                e.Effects = DragDropEffects.None;
        }

        private void img_Drop(object sender, DragEventArgs e)
        {
        }


    }
}
