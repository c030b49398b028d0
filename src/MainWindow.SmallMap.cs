/*
 * Shows one recorded sample on the map and speed panel, choosing the sample by Postion. It sends
 * JavaScript calls through webBrower to centre the map and, when mapindex is "2", to trace the
 * recorded track. It writes that sample's date, time and speed into dataLable, timeLable and
 * speedlable. It then clears speedpaint and rebuilds a speed-over-time chart, leaving
 * initSmallMaped, TimeCureveMode and SpeedCureveMode set. ext_type 0 or 2 reads gpsData[i].rmcinfo
 * and ext_type 1 reads gpsData_Mov[i], with the two branches repeating the same steps and
 * differing only in a few fixed positions. Chart geometry comes from speedpaint.ActualWidth and
 * ActualHeight, which WPF reports as 0 until the panel has been laid out.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Shapes;
using MahApps.Metro.Controls;
using GPSTEST;
using CefSharp;
using CefSharp.Wpf;
using System.Windows.Media.Animation;
using System.Windows.Media;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;

namespace WpfApplication1
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Nothing here checks bounds. Postion must index a loaded sample, and totalPoints and
        /// totalSecs must not exceed the array being read, or an IndexOutOfRangeException ends the
        /// call with the map or chart only partly built. An ext_type other than 0, 1 or 2 matches
        /// neither branch, so the call changes nothing. Because speedpaint is cleared before the
        /// chart is drawn, a repeated call replaces the previous chart instead of stacking a second
        /// one on top.
        /// </summary>
        public void initSmallMap()
        {
            // latitude and longitude hold the signed coordinates as text and are spliced straight
            // into JavaScript argument lists. That is why every conversion uses
            // CultureInfo.InvariantCulture: a culture with a comma decimal separator would turn
            // one numeric argument into two.
            string latitude = "";
            string longitude = "";
            float latf = 0.0f;
            float longf = 0.0f;

            // ext_type 0 and 2 share this branch, which reads rmcinfo records. The gpsData_Mov
            // branch at the end of the method repeats the same sequence for ext_type 1.
            if ((ext_type == 0) || (ext_type == 2))
            {

                // jingdu and weidu are read as unsigned magnitudes. The sign comes only from the
                // EWInd and NSInd characters checked next.
                longf = gpsData[Postion].rmcinfo.jingdu;
                latf = gpsData[Postion].rmcinfo.weidu;

                // Any EWInd other than 'E', including an unset char, negates the longitude. F5
                // always gives five decimals, so jingdu 113.94 becomes "113.94000" with 'E' and
                // "-113.94000" with 'W'.
                if (gpsData[Postion].rmcinfo.EWInd == 'E')
                {
                    longitude = longf.ToString("F5", CultureInfo.InvariantCulture);
                }
                else
                {
                    longitude = (0 - longf).ToString("F5", CultureInfo.InvariantCulture);
                }

                // By the same rule, any NSInd other than 'N' produces a negative latitude, so a
                // missing indicator puts the point in the southern hemisphere.
                if (gpsData[Postion].rmcinfo.NSInd == 'N')
                {
                    latitude = latf.ToString("F5", CultureInfo.InvariantCulture);
                }
                else
                {
                    latitude = (0 - latf).ToString("F5", CultureInfo.InvariantCulture);
                }



                // mapindex picks the set of script calls. With "2" the start point is converted
                // and the whole track is sent. With "1" mapinitialize gets a fourth flag argument.
                // Any other value only centres the map and marks the start point.
                if (mapindex.Equals("2"))
                {
                    string cmd;
                    double[] correct_latlon;
                    // The F5 strings are parsed back to double, so the values passed to
                    // gps84_To_Gcj02 are already rounded to five decimals. The returned array is
                    // read with element 0 as latitude and element 1 as longitude.
                    correct_latlon = GPSUtil.gps84_To_Gcj02(Double.Parse(latitude, CultureInfo.InvariantCulture), Double.Parse(longitude, CultureInfo.InvariantCulture));

                    // If reading either element throws, the exception is swallowed. latitude may
                    // already hold the converted value while longitude keeps its earlier string,
                    // and the map is still opened at that pair.
                    try
                    {
                        latitude = correct_latlon[0].ToString("F5", CultureInfo.InvariantCulture);
                        longitude = correct_latlon[1].ToString("F5", CultureInfo.InvariantCulture);
                    }
                    catch (Exception e)
                    {

                    }
                    // mapinitialize receives latitude, longitude and mapzoom as they appear in
                    // text and is sent before any marker or track call. ExecuteScriptAsync returns
                    // without waiting for the script to run or to report a result.
                    cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ")";
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                    // The track loop always starts at index 0 rather than at Postion. It uses
                    // default invariant formatting instead of F5, and it takes each point's signed
                    // values as recorded, without calling gps84_To_Gcj02.
                    for (int i = 0; i < totalPoints; i++)
                    {
                        // A point with jingdu or weidu exactly 0 is skipped as unset. If entry
                        // totalPoints - 1 is such a point, no setEndPoint call is sent.
                        if (gpsData[i].rmcinfo.jingdu != 0 && gpsData[i].rmcinfo.weidu != 0)
                        {
                            if (gpsData[i].rmcinfo.EWInd == 'E')
                            {
                                longitude = gpsData[i].rmcinfo.jingdu.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                longitude = (0 - gpsData[i].rmcinfo.jingdu).ToString(CultureInfo.InvariantCulture);
                            }

                            if (gpsData[i].rmcinfo.NSInd == 'N')
                            {
                                latitude = gpsData[i].rmcinfo.weidu.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                latitude = (0 - gpsData[i].rmcinfo.weidu).ToString(CultureInfo.InvariantCulture);
                            }
                            cmd = "gotoNextPoint(" + latitude + "," + longitude + ")";
                            webBrower.ExecuteScriptAsync(cmd);
                            // The end marker is placed only on entry totalPoints - 1, right after
                            // that entry's gotoNextPoint call, at the same coordinates.
                            if (i == (totalPoints - 1))
                            {
                                cmd = "setEndPoint(" + latitude + "," + longitude + ")";
                                webBrower.ExecuteScriptAsync(cmd);
                            }
                        }
                    }
                }
                else if (mapindex.Equals("1"))
                {
                    // The fourth mapinitialize argument is 0 when GPSUtil.outOfChina returns true
                    // and 1 otherwise. In this mode only the start point is sent, with no track.
                    bool isFalse = GPSUtil.outOfChina(Double.Parse(latitude, CultureInfo.InvariantCulture), Double.Parse(longitude, CultureInfo.InvariantCulture));
                    string cmd = "";
                    if (isFalse)
                    {
                        cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ",0)";
                    }
                    else
                    {
                        cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ",1)";
                    }
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                }
                else
                {
                    // For any other mapindex, the map is centred on the current sample with three
                    // arguments and the start point is marked, with no track and no coordinate
                    // conversion.
                    string cmd;
                    cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ")";
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                }
                //设置当前时间
                dataLable.Content = "00/00/00";
                // The "00/00/00" and "00:00:00" placeholders are overwritten a few lines below.
                // They stay on screen only if building the real strings throws.
                timeLable.Content = "00:00:00";

                string lstr, rstr, okstr;

                // D2 pads each field to at least two digits and keeps wider values whole. Month 3,
                // Day 7 and Year 21 give "03/07/21". The fields are joined in month/day/year
                // order.
                lstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.Month);
                ;
                rstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.Day);
                okstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.Year);

                String text3 = lstr + "/" + rstr + "/" + okstr;



                dataLable.Content = text3;
                // The time is built the same way, so hour 9, minute 5 and second 30 give
                // "09:05:30".
                lstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.time_hour);
                rstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.time_min);
                okstr = string.Format("{0:D2}", gpsData[Postion].rmcinfo.time_sec);

                String text4 = lstr + ":" + rstr + ":" + okstr;

                timeLable.Content = text4;

                //设置速度
                float speed = gpsData[Postion].rmcinfo.sudu;
                // sudu is multiplied by 1.852 to give the value labelled "km/h". Any unitindex
                // other than "1" also applies 0.621372, giving mph. For example, sudu 10 gives
                // 18.52, shown as "19", or 11.51 mph, shown as "12".
                if (unitindex.Equals("1"))
                {
                    speed = (float)(speed * (1.852));
                }
                else
                {
                    speed = (float)(speed * (1.852) * 0.621372);
                }
                // The "0" custom format rounds to a whole number, so the readout never shows a
                // fraction. Unlike the coordinates, it uses the current culture.
                string s = speed.ToString("0");
                System.Console.WriteLine(s);
                speedlable.Content = s;

                //初始化速度图表
                initSmallMaped = 1;
                // initSmallMaped is set to 1 just before this line. Clear removes every child,
                // including the txtunit and elisp field elements added by an earlier call. Those
                // same objects are added again below, and WPF refuses to add an element that
                // already has a parent, so this Clear must stay ahead of those Adds.
                speedpaint.Children.Clear();
                Line xLine = new Line();
                // left = ((int)ActualWidth - speedareaWidth) / 2 uses integer division to centre a
                // plot that is speedareaWidth wide, and every later x is offset from it. With
                // ActualWidth 300 and speedareaWidth 240, left is 30. Before layout, ActualWidth 0
                // gives left -120.
                xLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                // The baseline lies 20 px above the bottom, at y = H - 20 where H is
                // (int)ActualHeight. The curve maps a speed of zero to this row.
                xLine.Y1 = (int)speedpaint.ActualHeight - 20;
                xLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                xLine.Y2 = (int)speedpaint.ActualHeight - 20;

                xLine.Stroke = new SolidColorBrush(Colors.White);
                xLine.StrokeThickness = 1;
                speedpaint.Children.Add(xLine);

                // The left axis rises from the baseline to y = H - 120, making the plot box 100 px
                // tall.
                Line yLine = new Line();
                yLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                yLine.Y1 = (int)speedpaint.ActualHeight - 20;
                yLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                yLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;
                yLine.Stroke = new SolidColorBrush(Colors.White);
                yLine.StrokeThickness = 1;
                speedpaint.Children.Add(yLine);
                // index 1 to 4 places inner horizontal grid lines at H - 100, H - 80, H - 60 and H
                // - 40. Together with the baseline and the top border at H - 120, that gives five
                // bands 20 px tall.
                for (int index = 1; index < 5; index++)
                {
                    Line tmpLine = new Line();
                    tmpLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                    tmpLine.Y1 = (int)speedpaint.ActualHeight - 120 + 20 * index;
                    tmpLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                    tmpLine.Y2 = (int)speedpaint.ActualHeight - 120 + 20 * index;

                    tmpLine.Stroke = new SolidColorBrush(Colors.White);
                    tmpLine.StrokeThickness = 1;
                    speedpaint.Children.Add(tmpLine);
                }

                // index 1 to 3 places vertical lines at left + index * (speedareaWidth / 3), with
                // integer division. The third line lands on the right edge when speedareaWidth is
                // divisible by 3. With left 30 and width 240 the lines are at x 110, 190 and 270.
                for (int index = 1; index < 4; index++)
                {
                    Line tmpLine = new Line();
                    tmpLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * (speedareaWidth / 3);
                    tmpLine.Y1 = (int)speedpaint.ActualHeight - 20;
                    tmpLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * (speedareaWidth / 3);
                    tmpLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;

                    tmpLine.Stroke = new SolidColorBrush(Colors.White);
                    tmpLine.StrokeThickness = 1;
                    speedpaint.Children.Add(tmpLine);
                }

                // The top border at H - 120 closes the box, matching the top of the left axis.
                Line bLine = new Line();
                bLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                bLine.Y1 = (int)speedpaint.ActualHeight - 50 - 70;
                bLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                bLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;
                bLine.Stroke = new SolidColorBrush(Colors.White);
                bLine.StrokeThickness = 1;
                speedpaint.Children.Add(bLine);

                // The maximum is scanned over totalSecs samples and always converted with 1.852
                // only, whatever unitindex says, so the scale band depends on km/h alone. With
                // totalSecs 0 the loop never runs, maxSpeed stays 0 and the smallest band is
                // chosen.
                UInt32 maxSpeed = 0;
                UInt32 minSpeed = 0;
                for (int index = 0; index < totalSecs; index++)
                {
                    // Each sample is truncated to a whole number. sudu 27 gives 27 * 1.852 =
                    // 50.004, truncated to 50, which falls in the second band (50 to 99).
                    UInt32 curSpeed = (UInt32)(gpsData[index].rmcinfo.sudu * 1.852);
                    if (index == 0)
                    {
                        maxSpeed = curSpeed;
                        minSpeed = curSpeed;
                    }
                    else
                    {
                        if (curSpeed > maxSpeed)
                            maxSpeed = curSpeed;
                        if (curSpeed < minSpeed)
                            minSpeed = curSpeed;
                    }
                }
                int max_speed = (int)maxSpeed;
                // A negative top margin places txtunit 10 px above the panel top, aligned with the
                // plot's left edge. If unitindex is neither "1" nor "2", Content keeps whatever it
                // held before.
                txtunit.FontSize = 8;
                txtunit.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2, -10, 0, 0);
                if (unitindex.Equals("1"))
                {
                    txtunit.Content = "km/h";
                }
                else if (unitindex.Equals("2"))
                {
                    txtunit.Content = "mph";
                }
                txtunit.Foreground = new SolidColorBrush(Colors.White);
                speedpaint.Children.Add(txtunit);
                // Recordings of up to 180 s use a 1-3 minute axis with one point per second.
                // Longer recordings use a 5-20 minute axis sampled every 5 s.
                if (totalSecs <= 180)
                {
                    // The minute labels use top margin 105 and left margin left - 20 + k *
                    // (speedareaWidth / 3) + 14 for k = 1 to 3. With left 30 and width 240 these
                    // are 104, 184 and 264, and "min" sits 5 px further right at 269.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 + 14, 105, 0, 0);
                    txt1.Content = "1";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 2 + 14, 105, 0, 10);
                    txt2.Content = "2";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 14, 105, 0, 10);
                    txt3.Content = "3";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 24 - 5, 105, 0, 10);
                    txt4.Content = "min";
                    txt4.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    // TimeCureveMode is read by the curve loop below to choose which record each
                    // second reads and how far x advances.
                    TimeCureveMode = 1;
                }
                else if (totalSecs > 180)
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    txt1.FontSize = 8;
                    // Here the left margins step by a fixed 60 px, using left - 20 + 60k + 14 for
                    // k = 1 to 4, instead of thirds of speedareaWidth. With left 30 the labels sit
                    // at 84, 144, 204 and 264, and "min" sits at 269.
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 60 + 14, 105, 0, 0);
                    txt1.Content = "5";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 120 + 14, 105, 0, 10);
                    txt2.Content = "10";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 180 + 14, 105, 0, 10);
                    txt3.Content = "15";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4 = new Label();
                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 240 + 14, 105, 0, 10);
                    txt4.Content = "20";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 240 + 24 - 5, 105, 0, 10);
                    txt_end.Content = "min";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt_end);
                    // The else-if condition is the exact complement of totalSecs <= 180, so one of
                    // the two time modes is always set before the curve loop reads it.
                    TimeCureveMode = 2;
                }
                // The speed scale full range is 50, 100, 150 or 200 km/h, picked from the maximum.
                // The labels step by a fifth of the range, at y = 0, 15, 35, 55, 75 and 95. Above
                // 200 the 200 scale is kept.
                if (max_speed <= 49)
                {
                    // Band 1 applies when max_speed is at most 49. Labels run from "50" down to
                    // "0" in steps of 10, with left margin left - 20, which puts them 20 px left
                    // of the axis. SpeedCureveMode 1 tells the curve loop to use a full range of
                    // 50.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                    txt1.Content = "30";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                    txt2.Content = "20";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                    txt3.Content = "10";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                    txt5.Content = "40";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                    txt_end.Content = "50";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 1;
                }
                else if ((max_speed > 49) && (max_speed <= 99))
                {
                    // Band 2 covers 50 to 99. Labels step by 20 up to "100", in the same left - 20
                    // column, and SpeedCureveMode 2 sets a full range of 100.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                    txt1.Content = "60";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                    txt2.Foreground = new SolidColorBrush(Colors.White);
                    txt2.Content = "40";

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                    txt3.Content = "20";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                    txt5.Content = "80";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                    txt_end.Content = "100";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 2;
                }
                else if ((max_speed > 99) && (max_speed <= 149))
                {
                    // Band 3 covers 100 to 149. Labels step by 30 up to "150". From this band
                    // onward the labels use left margin 0, the panel's own left edge, rather than
                    // left - 20.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(0, 35, 0, 0);
                    txt1.Content = "90";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(0, 55, 0, 0);
                    txt2.Content = "60";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(0, 75, 0, 0);
                    txt3.Content = "30";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(0, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(0, 15, 0, 0);
                    txt5.Content = "120";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(0, 0, 0, 0);
                    txt_end.Content = "150";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 3;
                }
                else if (max_speed > 149)
                {
                    // Band 4 takes every max_speed of 150 or more and has no upper limit. Labels
                    // step by 40 up to "200", and SpeedCureveMode 4 sets a full range of 200.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(0, 35, 0, 0);
                    txt1.Content = "120";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(0, 55, 0, 0);
                    txt2.Content = "80";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(0, 75, 0, 0);
                    txt3.Content = "40";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(0, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(0, 15, 0, 0);
                    txt5.Content = "160";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(0, 0, 0, 0);
                    txt_end.Content = "200";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 4;
                }
                // The selected maximum in km/h is also written to the console.
                System.Console.WriteLine("max v =" + max_speed);
                // lastp holds the previous sample's tick. Its initial empty Line is never read,
                // because a connector is drawn only when index is greater than 0.
                Line lastp = new Line();
                for (int index = 0; index < totalSecs; index++)
                {
                    // Each second adds a one-pixel tick, nextp, plus a connector to the previous
                    // tick, so n seconds add 2n - 1 lines to speedpaint.
                    Line nextp = new Line();
                    UInt32 gsudu = 0;
                    // In mode 2 the index is rounded down to a multiple of 5, so seconds 5 to 9
                    // all read sample 5 and share the x position (index / 5) * speedSampleWidth.
                    if (TimeCureveMode == 1)
                        gsudu = (uint)gpsData[index].rmcinfo.sudu;
                    else if (TimeCureveMode == 2)
                        gsudu = (uint)gpsData[(index / 5) * 5].rmcinfo.sudu;
                    // The uint cast has already truncated gsudu before conversion, so sudu 10.9 is
                    // plotted as 10 * 1.852 = 18.52 km/h. Unlike the maximum scan, this value
                    // follows unitindex and becomes mph for any unitindex other than "1".
                    float speed1 = 0;
                    if (unitindex.Equals("1"))
                    {
                        speed1 = (float)(gsudu * 1.852);
                    }
                    else
                    {
                        speed1 = (float)(gsudu * 1.852 * 0.621372);
                    }
                    int h = (int)speed1;
                    if (TimeCureveMode == 1)
                    {
                        // In time mode 1, x = left + index * speedSampleWidth. With left 30,
                        // speedSampleWidth 1 and index 120, x is 150.
                        nextp.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * speedSampleWidth;
                        // y = H - 20 - (int)(speed1 * (H - 30) / range), where range is 50, 100,
                        // 150 or 200 according to SpeedCureveMode. With H 150, range 100 and
                        // speed1 50, the offset is 50 * 120 / 100 = 60, so y = 130 - 60 = 70. A
                        // speed equal to the range maps to y = 10.
                        if (SpeedCureveMode == 1)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0));
                        else if (SpeedCureveMode == 2)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0));
                        else if (SpeedCureveMode == 3)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0));
                        else if (SpeedCureveMode == 4)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0));
                        // Y2 is Y1 + 1 at the same x, so each tick covers exactly one pixel
                        // vertically.
                        nextp.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0)) + 1;
                        else if (SpeedCureveMode == 2)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0)) + 1;
                        else if (SpeedCureveMode == 3)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0)) + 1;
                        else if (SpeedCureveMode == 4)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0)) + 1;
                        nextp.Stroke = new SolidColorBrush(Colors.White);
                        nextp.StrokeThickness = 1;
                        speedpaint.Children.Add(nextp);
                        // The connector joins the previous tick's (X1, Y1) to this tick's (X1,
                        // Y1). The first sample has no predecessor, so it gets only its tick.
                        if (index > 0)
                        {
                            Line localp = new Line();
                            localp.X1 = lastp.X1;
                            localp.Y1 = lastp.Y1;
                            localp.X2 = nextp.X1;
                            localp.Y2 = nextp.Y1;
                            localp.Stroke = new SolidColorBrush(Colors.White);
                            localp.StrokeThickness = 1;
                            speedpaint.Children.Add(localp);
                        }
                        lastp = nextp;
                    }
                    else if (TimeCureveMode == 2)
                    {
                        // In mode 2, x advances once every five seconds, so the connectors between
                        // seconds in the same group have zero length. Only the step at each group
                        // boundary is visible. totalSecs 1200 reaches x = left + 239 *
                        // speedSampleWidth.
                        nextp.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + (index / 5) * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0));
                        else if (SpeedCureveMode == 2)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0));
                        else if (SpeedCureveMode == 3)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0));
                        else if (SpeedCureveMode == 4)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0));
                        nextp.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + (index / 5) * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0)) + 1;
                        else if (SpeedCureveMode == 2)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0)) + 1;
                        else if (SpeedCureveMode == 3)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0)) + 1;
                        else if (SpeedCureveMode == 4)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0)) + 1;
                        nextp.Stroke = new SolidColorBrush(Colors.White);
                        nextp.StrokeThickness = 1;
                        speedpaint.Children.Add(nextp);
                        if (index > 0)
                        {
                            Line localp = new Line();
                            localp.X1 = lastp.X1;
                            localp.Y1 = lastp.Y1;
                            localp.X2 = nextp.X1;
                            localp.Y2 = nextp.Y1;
                            localp.Stroke = new SolidColorBrush(Colors.White);
                            localp.StrokeThickness = 1;
                            speedpaint.Children.Add(localp);
                        }
                        lastp = nextp;
                    }
                }
                // ZSpeed, a Line held in a field, becomes a vertical 40 px segment at the plot's
                // left edge, running from H - 50 up to H - 90. This method repositions it but does
                // not add it to speedpaint.
                ZSpeed.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;
                ZSpeed.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;
                yLine.Stroke = new SolidColorBrush(Colors.White);
                yLine.StrokeThickness = 1;

                // elisp becomes a 10 x 10 white-filled shape with Canvas.Left at the plot's left
                // edge and Canvas.Top at H - 50, and is added back to speedpaint. The attached
                // Canvas properties place it only when speedpaint is a Canvas.
                elisp.Width = 10;
                elisp.Height = 10;
                elisp.Stroke = new SolidColorBrush(Colors.White);
                elisp.Fill = new SolidColorBrush(Colors.White);
                elisp.SetValue(Canvas.LeftProperty, (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2));
                elisp.SetValue(Canvas.TopProperty, (double)((int)speedpaint.ActualHeight - 50));
                speedpaint.Children.Add(elisp);
            }

            // ext_type 1 runs the same sequence on gpsData_Mov records. These hold jingdu, weidu,
            // the hemisphere indicators, date, time and sudu directly rather than inside rmcinfo.
            if (ext_type == 1)
            {
                longf = gpsData_Mov[Postion].jingdu;
                latf = gpsData_Mov[Postion].weidu;

                // Signs follow the same rule as the rmcinfo branch: any character other than 'E'
                // or 'N' makes the value negative, and F5 keeps five decimals.
                if (gpsData_Mov[Postion].EWInd == 'E')
                {
                    longitude = longf.ToString("F5", CultureInfo.InvariantCulture);
                }
                else
                {
                    longitude = (0 - longf).ToString("F5", CultureInfo.InvariantCulture);
                }

                if (gpsData_Mov[Postion].NSInd == 'N')
                {
                    latitude = latf.ToString("F5", CultureInfo.InvariantCulture);
                }
                else
                {
                    latitude = (0 - latf).ToString("F5", CultureInfo.InvariantCulture);
                }


                // For mapindex "2", this branch sends the start point without calling
                // gps84_To_Gcj02, then runs the same track loop over totalPoints entries.
                if (mapindex.Equals("2"))
                {
                    string cmd;
                    cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ")";
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                    for (int i = 0; i < totalPoints; i++)
                    {
                        // Entries with a zero jingdu or weidu are skipped. setEndPoint is sent
                        // only when entry totalPoints - 1 passes that check.
                        if (gpsData_Mov[i].jingdu != 0 && gpsData_Mov[i].weidu != 0)
                        {
                            if (gpsData_Mov[i].EWInd == 'E')
                            {
                                longitude = gpsData_Mov[i].jingdu.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                longitude = (0 - gpsData_Mov[i].jingdu).ToString(CultureInfo.InvariantCulture);
                            }

                            if (gpsData_Mov[i].NSInd == 'N')
                            {
                                latitude = gpsData_Mov[i].weidu.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                latitude = (0 - gpsData_Mov[i].weidu).ToString(CultureInfo.InvariantCulture);
                            }
                            cmd = "gotoNextPoint(" + latitude + "," + longitude + ")";
                            webBrower.ExecuteScriptAsync(cmd);
                            if (i == (totalPoints - 1))
                            {
                                cmd = "setEndPoint(" + latitude + "," + longitude + ")";
                                webBrower.ExecuteScriptAsync(cmd);
                            }
                        }
                    }
                }
                else if (mapindex.Equals("1"))
                {
                    // The 0 or 1 fourth argument is chosen from GPSUtil.outOfChina exactly as in
                    // the rmcinfo branch, and no track is sent.
                    bool isFalse = GPSUtil.outOfChina(Double.Parse(latitude, CultureInfo.InvariantCulture), Double.Parse(longitude, CultureInfo.InvariantCulture));
                    string cmd = "";
                    if (isFalse)
                    {
                        cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ",0)";
                    }
                    else
                    {
                        cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ",1)";
                    }
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                }
                else
                {
                    // For any other mapindex, the map is centred on the current sample and the
                    // start point is marked, with no conversion and no track.
                    string cmd;
                    cmd = "mapinitialize(" + latitude + "," + longitude + "," + mapzoom + ")";
                    webBrower.ExecuteScriptAsync(cmd);

                    cmd = "setStartPoint(" + latitude + "," + longitude + ")";
                    webBrower.ExecuteScriptAsync(cmd);
                }
                //设置当前时间
                dataLable.Content = "00/00/00";
                // These placeholders are replaced below and remain visible only if building the
                // date or time strings throws.
                timeLable.Content = "00:00:00";

                string lstr, rstr, okstr;

                // D2 formatting is the same as in the rmcinfo branch, month/day/year order with
                // each field padded to two digits, so Month 12, Day 1 and Year 9 give "12/01/09".
                lstr = string.Format("{0:D2}", gpsData_Mov[Postion].Month);
                ;
                rstr = string.Format("{0:D2}", gpsData_Mov[Postion].Day);
                okstr = string.Format("{0:D2}", gpsData_Mov[Postion].Year);

                String text3 = lstr + "/" + rstr + "/" + okstr;



                dataLable.Content = text3;
                lstr = string.Format("{0:D2}", gpsData_Mov[Postion].time_hour);
                rstr = string.Format("{0:D2}", gpsData_Mov[Postion].time_min);
                okstr = string.Format("{0:D2}", gpsData_Mov[Postion].time_sec);

                String text4 = lstr + ":" + rstr + ":" + okstr;

                timeLable.Content = text4;

                //设置速度
                float speed = gpsData_Mov[Postion].sudu;
                // The displayed speed uses the same factors as the rmcinfo branch. sudu 5 gives
                // 9.26 km/h, shown as "9", or 5.75 mph, shown as "6".
                if (unitindex.Equals("1"))
                {
                    speed = (float)(speed * (1.852));
                }
                else
                {
                    speed = (float)(speed * (1.852) * 0.621372);
                }
                string s = speed.ToString("0");
                System.Console.WriteLine(s);
                speedlable.Content = s;

                //初始化速度图表
                initSmallMaped = 1;
                // This Clear must come before txtunit and elisp are added again, because both are
                // field objects that were already placed in speedpaint by any earlier call.
                speedpaint.Children.Clear();
                Line xLine = new Line();
                xLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                xLine.Y1 = (int)speedpaint.ActualHeight - 20;
                xLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                xLine.Y2 = (int)speedpaint.ActualHeight - 20;

                xLine.Stroke = new SolidColorBrush(Colors.White);
                xLine.StrokeThickness = 1;
                speedpaint.Children.Add(xLine);

                Line yLine = new Line();
                yLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                yLine.Y1 = (int)speedpaint.ActualHeight - 20;
                yLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                yLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;
                yLine.Stroke = new SolidColorBrush(Colors.White);
                yLine.StrokeThickness = 1;
                speedpaint.Children.Add(yLine);


                for (int index = 1; index < 5; index++)
                {
                    Line tmpLine = new Line();
                    tmpLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                    tmpLine.Y1 = (int)speedpaint.ActualHeight - 120 + 20 * index;
                    tmpLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                    tmpLine.Y2 = (int)speedpaint.ActualHeight - 120 + 20 * index;

                    tmpLine.Stroke = new SolidColorBrush(Colors.White);
                    tmpLine.StrokeThickness = 1;
                    speedpaint.Children.Add(tmpLine);
                }

                // Vertical lines fall at thirds of speedareaWidth from left, and the third one
                // reaches the right edge when the width is divisible by 3.
                for (int index = 1; index < 4; index++)
                {
                    Line tmpLine = new Line();
                    tmpLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * (speedareaWidth / 3);
                    tmpLine.Y1 = (int)speedpaint.ActualHeight - 20;
                    tmpLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * (speedareaWidth / 3);
                    tmpLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;

                    tmpLine.Stroke = new SolidColorBrush(Colors.White);
                    tmpLine.StrokeThickness = 1;
                    speedpaint.Children.Add(tmpLine);
                }

                Line bLine = new Line();
                bLine.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2;
                bLine.Y1 = (int)speedpaint.ActualHeight - 50 - 70;
                bLine.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth;
                bLine.Y2 = (int)speedpaint.ActualHeight - 50 - 70;
                bLine.Stroke = new SolidColorBrush(Colors.White);
                bLine.StrokeThickness = 1;
                speedpaint.Children.Add(bLine);

                // The maximum is again taken in truncated km/h over totalSecs records. When
                // totalSecs is 0 it stays 0 and band 1 is selected.
                UInt32 maxSpeed = 0;
                UInt32 minSpeed = 0;
                for (int index = 0; index < totalSecs; index++)
                {
                    UInt32 curSpeed = (UInt32)(gpsData_Mov[index].sudu * 1.852);
                    if (index == 0)
                    {
                        maxSpeed = curSpeed;
                        minSpeed = curSpeed;
                    }
                    else
                    {
                        if (curSpeed > maxSpeed)
                            maxSpeed = curSpeed;
                        if (curSpeed < minSpeed)
                            minSpeed = curSpeed;
                    }
                }
                int max_speed = (int)maxSpeed;
                txtunit.FontSize = 8;
                txtunit.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2, -10, 0, 0);
                if (unitindex.Equals("1"))
                {
                    txtunit.Content = "km/h";
                }
                else if (unitindex.Equals("2"))
                {
                    txtunit.Content = "mph";
                }
                txtunit.Foreground = new SolidColorBrush(Colors.White);
                speedpaint.Children.Add(txtunit);
                // Recordings of 180 s or less get the thirds-based minute labels and
                // TimeCureveMode 1. Anything longer gets the 5 to 20 minute labels and
                // TimeCureveMode 2, so one of the two modes is always set.
                if (totalSecs <= 180)
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 + 14, 105, 0, 0);
                    txt1.Content = "1";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 2 + 14, 105, 0, 10);
                    txt2.Content = "2";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 14, 105, 0, 10);
                    txt3.Content = "3";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4 = new Label();
                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 24 - 5, 105, 0, 10);
                    txt4.Content = "min";
                    txt4.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    TimeCureveMode = 1;
                }
                else if (totalSecs > 180)
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    txt1.FontSize = 8;
                    // In this branch the 5 to 20 minute labels use absolute left margins of 74,
                    // 134, 194, 254 and 259. These equal the rmcinfo branch's left - 20 + 60k + 14
                    // only when left is 20, and they do not move with speedpaint.ActualWidth.
                    txt1.Margin = new Thickness(74, 105, 0, 0);
                    txt1.Content = "5";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(134, 105, 0, 10);
                    txt2.Content = "10";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(194, 105, 0, 10);
                    txt3.Content = "15";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4 = new Label();
                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(254, 105, 0, 10);
                    txt4.Content = "20";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(259, 105, 0, 10);
                    txt_end.Content = "min";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt_end);
                    TimeCureveMode = 2;
                }
                // The four band conditions together cover every int value, so SpeedCureveMode is
                // always assigned before the curve loop reads it. The km/h boundaries are the same
                // as in the rmcinfo branch.
                if (max_speed <= 49)
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                    txt1.Content = "30";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                    txt2.Content = "20";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                    txt3.Content = "10";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                    txt5.Content = "40";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                    txt_end.Content = "50";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 1;
                }
                else if ((max_speed > 49) && (max_speed <= 99))
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 35, 0, 0);
                    txt1.Content = "60";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 55, 0, 0);
                    txt2.Foreground = new SolidColorBrush(Colors.White);
                    txt2.Content = "40";

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 75, 0, 0);
                    txt3.Content = "20";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 15, 0, 0);
                    txt5.Content = "80";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                    txt_end.Content = "100";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 2;
                }
                else if ((max_speed > 99) && (max_speed <= 149))
                {
                    // As in the rmcinfo branch, bands 3 and 4 place their labels at left margin 0
                    // instead of left - 20.
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(0, 35, 0, 0);
                    txt1.Content = "90";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(0, 55, 0, 0);
                    txt2.Content = "60";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(0, 75, 0, 0);
                    txt3.Content = "30";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(0, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(0, 15, 0, 0);
                    txt5.Content = "120";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(0, 0, 0, 0);
                    txt_end.Content = "150";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 3;
                }
                else if (max_speed > 149)
                {
                    Label txt1 = new Label();
                    Label txt2 = new Label();
                    Label txt3 = new Label();
                    Label txt4 = new Label();
                    Label txt5 = new Label();
                    txt1.FontSize = 8;
                    txt1.Margin = new Thickness(0, 35, 0, 0);
                    txt1.Content = "120";
                    txt1.Foreground = new SolidColorBrush(Colors.White);

                    txt2.FontSize = 8;
                    txt2.Margin = new Thickness(0, 55, 0, 0);
                    txt2.Content = "80";
                    txt2.Foreground = new SolidColorBrush(Colors.White);

                    txt3.FontSize = 8;
                    txt3.Margin = new Thickness(0, 75, 0, 0);
                    txt3.Content = "40";
                    txt3.Foreground = new SolidColorBrush(Colors.White);

                    txt4.FontSize = 8;
                    txt4.Margin = new Thickness(0, 95, 0, 0);
                    txt4.Content = "0";
                    txt4.Foreground = new SolidColorBrush(Colors.White);


                    txt5.FontSize = 8;
                    txt5.Margin = new Thickness(0, 15, 0, 0);
                    txt5.Content = "160";
                    txt5.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt1);
                    speedpaint.Children.Add(txt2);
                    speedpaint.Children.Add(txt3);
                    speedpaint.Children.Add(txt4);
                    speedpaint.Children.Add(txt5);
                    Label txt_end = new Label();
                    txt_end.FontSize = 8;
                    txt_end.Margin = new Thickness(0, 0, 0, 0);
                    txt_end.Content = "200";
                    txt_end.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(txt_end);
                    SpeedCureveMode = 4;
                }
                System.Console.WriteLine("max v =" + max_speed);
                // lastp starts empty and is read only from index 1 onward, after the first tick
                // has been assigned to it.
                Line lastp = new Line();
                for (int index = 0; index < totalSecs; index++)
                {
                    Line nextp = new Line();
                    UInt32 gsudu = 0;
                    // In mode 2, (index / 5) * 5 reads only every fifth record, so the records in
                    // between have no effect on the curve. Index 1199 reads record 1195.
                    if (TimeCureveMode == 1)
                        gsudu = (uint)gpsData_Mov[index].sudu;
                    else if (TimeCureveMode == 2)
                        gsudu = (uint)gpsData_Mov[(index / 5) * 5].sudu;
                    float speed1 = 0;
                    if (unitindex.Equals("1"))
                    {
                        speed1 = (float)(gsudu * 1.852);
                    }
                    else
                    {
                        speed1 = (float)(gsudu * 1.852 * 0.621372);
                    }
                    int h = (int)speed1;
                    if (TimeCureveMode == 1)
                    {
                        // Each sample's x and y are computed as in the rmcinfo branch. With H 130,
                        // range 50 and speed1 25, the offset is 25 * 100 / 50 = 50, so y = 110 -
                        // 50 = 60.
                        nextp.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0));
                        else if (SpeedCureveMode == 2)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0));
                        else if (SpeedCureveMode == 3)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0));
                        else if (SpeedCureveMode == 4)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0));
                        nextp.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + index * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0)) + 1;
                        else if (SpeedCureveMode == 2)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0)) + 1;
                        else if (SpeedCureveMode == 3)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0)) + 1;
                        else if (SpeedCureveMode == 4)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0)) + 1;
                        nextp.Stroke = new SolidColorBrush(Colors.White);
                        nextp.StrokeThickness = 1;
                        speedpaint.Children.Add(nextp);
                        // The connector runs from the previous tick's top to this tick's top, and
                        // the first sample has only its tick.
                        if (index > 0)
                        {
                            Line localp = new Line();
                            localp.X1 = lastp.X1;
                            localp.Y1 = lastp.Y1;
                            localp.X2 = nextp.X1;
                            localp.Y2 = nextp.Y1;
                            localp.Stroke = new SolidColorBrush(Colors.White);
                            localp.StrokeThickness = 1;
                            speedpaint.Children.Add(localp);
                        }
                        lastp = nextp;
                    }
                    else if (TimeCureveMode == 2)
                    {
                        // Five consecutive seconds share one x, left + (index / 5) *
                        // speedSampleWidth, so only the jumps between groups draw visible
                        // segments.
                        nextp.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + (index / 5) * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0));
                        else if (SpeedCureveMode == 2)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0));
                        else if (SpeedCureveMode == 3)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0));
                        else if (SpeedCureveMode == 4)
                            nextp.Y1 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0));
                        nextp.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + (index / 5) * speedSampleWidth;
                        if (SpeedCureveMode == 1)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 50.0)) + 1;
                        else if (SpeedCureveMode == 2)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 100.0)) + 1;
                        else if (SpeedCureveMode == 3)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 150.0)) + 1;
                        else if (SpeedCureveMode == 4)
                            nextp.Y2 = (int)speedpaint.ActualHeight - 20 - (int)(speed1 * (((float)speedpaint.ActualHeight - 30) * 1.0 / 200.0)) + 1;
                        nextp.Stroke = new SolidColorBrush(Colors.White);
                        nextp.StrokeThickness = 1;
                        speedpaint.Children.Add(nextp);
                        if (index > 0)
                        {
                            Line localp = new Line();
                            localp.X1 = lastp.X1;
                            localp.Y1 = lastp.Y1;
                            localp.X2 = nextp.X1;
                            localp.Y2 = nextp.Y1;
                            localp.Stroke = new SolidColorBrush(Colors.White);
                            localp.StrokeThickness = 1;
                            speedpaint.Children.Add(localp);
                        }
                        lastp = nextp;
                    }
                }
                // Here ZSpeed uses a fixed x of 30 instead of the computed left edge, spanning H -
                // 50 up to H - 90. It is not added to speedpaint in this method.
                ZSpeed.X1 = 30;
                ZSpeed.Y1 = (int)speedpaint.ActualHeight - 50;
                ZSpeed.X2 = 30;
                ZSpeed.Y2 = (int)speedpaint.ActualHeight - 50 - 40;
                yLine.Stroke = new SolidColorBrush(Colors.White);
                yLine.StrokeThickness = 1;

                // elisp gets the same 10 x 10 white shape and computed left edge, but Canvas.Top
                // is H - 30, which is 20 px lower than in the rmcinfo branch.
                elisp.Width = 10;
                elisp.Height = 10;
                elisp.Stroke = new SolidColorBrush(Colors.White);
                elisp.Fill = new SolidColorBrush(Colors.White);
                elisp.SetValue(Canvas.LeftProperty, (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2));
                elisp.SetValue(Canvas.TopProperty, (double)((int)speedpaint.ActualHeight - 30));
                speedpaint.Children.Add(elisp);
            }
        }
    }
}
