/*
 * Redraws the speed chart on the speedpaint canvas every time that canvas changes size. It clears
 * the canvas, draws a 100-pixel-tall grid centred horizontally, and plots the first totalSecs
 * speed samples of gpsData as a white curve. The peak speed chooses one of four vertical scales
 * (50, 100, 150 or 200 units) and stores the choice in SpeedCureveMode. When totalSecs is above
 * 180, the time axis switches to 5-minute ticks and TimeCureveMode is set to five-second sampling.
 * Axis labels are Label controls placed only by their Margin. The field elements txtunit and elisp
 * are added back after the clear, and elispleft, elisptop and ZSpeed are also updated here.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Label = System.Windows.Controls.Label;
using Line = System.Windows.Shapes.Line;

namespace WpfApplication1
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Rebuilds the whole chart from scratch on every size change. Every position comes from
        /// the canvas's current ActualWidth and ActualHeight truncated to int. The plot area is
        /// speedareaWidth pixels wide and centred horizontally, and its baseline sits 20 pixels
        /// above the bottom edge.
        /// </summary>
        private void speedpaint_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //数据图表

            elispleft = (int)(speedpaint.ActualWidth - speedareaWidth) / 2;
            elisptop = ((int)speedpaint.ActualHeight - 20) -40;

            // Left edge of the plot area. The width is truncated before subtracting and the
            // integer division rounds down, so ActualWidth 500.7 with speedareaWidth 360 gives
            // (500 - 360) / 2 = 70. The value is negative when the canvas is narrower than
            // speedareaWidth.
            int leftpos = ((int)speedpaint.ActualWidth - speedareaWidth) / 2; ;
            if (leftpos > 0)
            {
                Console.WriteLine(leftpos.ToString());
            }

         // Clearing first keeps each resize from stacking a new copy of the grid, labels and curve
         // on top of the old one. It also detaches txtunit and elisp, so both can be added back
         // below without already belonging to the panel.
         speedpaint.Children.Clear();

            // X axis along the baseline at ActualHeight - 20, spanning exactly speedareaWidth
            // pixels from leftpos.
            Line linex = new Line();
            linex.X1 = (double)((((int)speedpaint.ActualWidth-  speedareaWidth) / 2));
            linex.Y1 = (double)((int)speedpaint.ActualHeight - 20 );
            linex.X2 = (double)((((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth));
            linex.Y2 = (double)((int)speedpaint.ActualHeight - 20 );
            // Each chart element gets its own new white brush and a 1-pixel stroke.
            linex.Stroke = new SolidColorBrush(Colors.White);
            linex.StrokeThickness = 1;
            speedpaint.Children.Add(linex);

            Line liney = new Line();
            Line line_axis = new Line();

            // Y axis at the left edge, running 100 pixels up from the baseline to ActualHeight -
            // 120. The grid below divides this height into five 20-pixel bands.
            line_axis.X1 = (double)(((int)speedpaint.ActualWidth - speedareaWidth ) / 2 );
            line_axis.Y1 = (double)((int)speedpaint.ActualHeight - 20);
            line_axis.X2 = (double)(((int)speedpaint.ActualWidth-  speedareaWidth) / 2);
            line_axis.Y2 = (double)((int)speedpaint.ActualHeight - 50 - 70);
            line_axis.Stroke = new SolidColorBrush(Colors.White);
            line_axis.Stroke = new SolidColorBrush(Colors.White);
            line_axis.StrokeThickness = 1;
            speedpaint.Children.Add(line_axis);

            //水平坐标刻度
            for (int ind = 1; ind < 5; ind++)
            {
                Line tmpline = new Line();
                tmpline.X1 = (double)((int)leftpos);
                tmpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - 100 + 20 * ind);
                tmpline.X2 = (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth);
                tmpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - 100 + 20 * ind);
                tmpline.Stroke = new SolidColorBrush(Colors.White);
                tmpline.StrokeThickness = 1;
                speedpaint.Children.Add(tmpline);
            }
            for (int ind = 1; ind < 4; ind++)
            {
                Line tmpline = new Line();
                // Vertical grid lines at one, two and three thirds of the width. speedareaWidth /
                // 3 is integer division, so with a width of 361 the step is 120 pixels and the
                // third line lands at leftpos + 360, one pixel left of the x axis end.
                tmpline.X1 = (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2 + ind* (   speedareaWidth /3));
                tmpline.Y1 = (double)((int)speedpaint.ActualHeight - 20);
                tmpline.X2 = (double)(leftpos + ind * (speedareaWidth / 3));
                tmpline.X2 = (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2 + ind * (speedareaWidth / 3));
                tmpline.Y2 = (double)((int)speedpaint.ActualHeight - 50 - 70);
                tmpline.Stroke = new SolidColorBrush(Colors.White);
                tmpline.StrokeThickness = 1;
                speedpaint.Children.Add(tmpline);
            }
            //刻度
            //水平
            Line tmpline1 = new Line();
            // Top border closing the grid at ActualHeight - 120, the same height the Y axis and
            // the vertical grid lines reach.
            tmpline1.X1 = (double)((int)leftpos );
            tmpline1.Y1 = (double)((int)speedpaint.ActualHeight - 50 - 70);
            tmpline1.X2 = (double)(((int)speedpaint.ActualWidth - speedareaWidth) / 2 + speedareaWidth);
            tmpline1.Y2 = (double)((int)speedpaint.ActualHeight - 50 - 70);
            tmpline1.Stroke = new SolidColorBrush(Colors.White);
            tmpline1.StrokeThickness = 1;
            speedpaint.Children.Add(tmpline1);

            //Y轴数值


            uint max_v = 0;
            uint min_v = 0;
            // Scans the first totalSecs samples for the largest and smallest speed. If totalSecs
            // is zero or below, the loop never runs and both stay 0, which later selects the 50
            // scale.
            for (int index = 0; index < totalSecs; index++)
            {
                // Each reading is multiplied by 1.852, the same factor the curve applies, and
                // truncated to a whole number. The scale is therefore picked from km/h values
                // regardless of unitindex.
                uint tmpv = (uint)((gpsData[index].rmcinfo.sudu) *1.852);

                if (index == 0)  
                {
                    // The first sample seeds both the maximum and the minimum, so later samples
                    // only need to be compared against real readings.
                    max_v = tmpv;
                    min_v = tmpv;
                }
                else
                {
                    if (tmpv > max_v)
                        max_v = tmpv;
                    if (tmpv < min_v)
                        min_v = tmpv;
                }
            }
            // v is the peak in km/h. The mph curve is that value times 0.621372, so a scale chosen
            // from v still leaves room for the curve when unitindex is not "1".
            int v = (int)(max_v * 1);

            txtunit.FontSize = 8;
            // Places the unit caption at the plot's left edge and 10 pixels above the canvas top.
            // Only Margin positions it, because no Canvas.Left or Canvas.Top is set.
            txtunit.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2, -10, 0, 0);
            // Only "1" and "2" set the caption text. Any other unitindex leaves the label's
            // previous Content, while the curve below treats every value other than "1" as mph.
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


            // Up to 180 seconds, the three vertical grid lines are labelled as minutes 1, 2 and 3,
            // so each third of the width stands for 60 seconds. This branch does not change
            // TimeCureveMode, so the curve is drawn in whichever mode the field already holds.
            if (totalSecs <= 180)
            {
                Label label31 = new Label();
                label31.FontSize = 8;
                // Each minute label sits at its grid line's x offset shifted 6 pixels left (-20 +
                // 14), and 105 pixels below the canvas top. The "min" caption further down lands 5
                // pixels right of the "3".
                label31.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20+ speedareaWidth/3+14, 20 * 5 + 5, 0, 0);
                label31.Content = "1";
                label31.Foreground = new SolidColorBrush(Colors.White);
                Label label32 = new Label();
                label32.FontSize = 8;
                label32.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3*2 + 14, 20 * 5 + 5, 0, 10);
                label32.Content = "2";
                label32.Foreground = new SolidColorBrush(Colors.White);
                Label label33 = new Label();
                label33.FontSize = 8;
                label33.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 14, 20 * 5 + 5, 0, 10);
                label33.Content = "3";
                label33.Foreground = new SolidColorBrush(Colors.White);
                Label label34 = new Label();
                label34.FontSize = 8;
                label34.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + speedareaWidth / 3 * 3 + 24-5, 20 * 5 + 5, 0, 10);
                label34.Content = "min";
                label34.Foreground = new SolidColorBrush(Colors.White);
                // Children added later paint over earlier ones in the Canvas, so the add order
                // only decides overlap, not position.
                speedpaint.Children.Add(label31);
                speedpaint.Children.Add(label32);
                speedpaint.Children.Add(label33);
                speedpaint.Children.Add(label34);
            }
            else
            {
                // Longer trips get 5, 10, 15 and 20 minute ticks at fixed 60 px steps rather than
                // thirds of the width. This branch also switches the curve to five-second sampling
                // through TimeCureveMode = 2.
                if (totalSecs > 180)
                {
                    Label label31 = new Label();
                    label31.FontSize = 8;
                    // Here the ticks are fixed pixel offsets of 60, 120, 180 and 240 from leftpos,
                    // each shifted 6 pixels left like the short-trip labels. They do not depend on
                    // speedareaWidth.
                    label31.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 15 * 4 + 14, 20 * 5 + 5, 0, 0);
                    label31.Content = "5";
                    label31.Foreground = new SolidColorBrush(Colors.White);
                    Label label32 = new Label();
                    label32.FontSize = 8;
                    label32.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 120 + 14, 20 * 5 + 5, 0, 10);
                    label32.Content = "10";
                    label32.Foreground = new SolidColorBrush(Colors.White);
                    Label label33 = new Label();
                    label33.FontSize = 8;
                    label33.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 180 + 14, 20 * 5 + 5, 0, 10);
                    label33.Content = "15";
                    label33.Foreground = new SolidColorBrush(Colors.White);
                    Label label34 = new Label();
                    label34.FontSize = 8;
                    label34.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 240 + 14, 20 * 5 + 5, 0, 10);
                    label34.Content = "20";
                    label34.Foreground = new SolidColorBrush(Colors.White);
                    Label label35 = new Label();
                    label35.FontSize = 8;
                    label35.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20 + 240 + 24-5, 20 * 5 + 5, 0, 10);
                    label35.Content = "min";
                    label35.Foreground = new SolidColorBrush(Colors.White);
                    speedpaint.Children.Add(label31);
                    speedpaint.Children.Add(label32);
                    speedpaint.Children.Add(label33);
                    speedpaint.Children.Add(label34);
                    speedpaint.Children.Add(label35);

                    // The curve loop below reads this value in the same pass, so it has to be set
                    // before drawing starts.
                    TimeCureveMode = 2;
                }
            }

            // The peak picks the scale. For example, v = 72 fails v <= 49 and passes 49 < v <= 99,
            // so the 0–100 labels are drawn and SpeedCureveMode becomes 2. Every int value falls
            // into exactly one of the four branches.
            if (v <= 49)
            {
                Label label = new Label();
                label.FontSize = 8;
                // Label tops are fixed distances from the canvas top: 0, 15, 35, 55, 75 and 95 for
                // the six values from the top value down to 0. The grid lines are measured from
                // the bottom, so both step by 20 pixels, but how they line up vertically depends
                // on ActualHeight.
                label.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 2 - 5, 0, 0);
                label.Content = "30";
                label.Foreground = new SolidColorBrush(Colors.White);

                Label label_1 = new Label();
                label_1.FontSize = 8;
                label_1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 3 - 5, 0, 0);
                label_1.Content = "20";
                label_1.Foreground = new SolidColorBrush(Colors.White);

                Label label_2 = new Label();
                label_2.FontSize = 8;
                label_2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 4 - 5, 0, 0);
                label_2.Content = "10";
                label_2.Foreground = new SolidColorBrush(Colors.White);

                Label label_3 = new Label();
                label_3.FontSize = 8;
                label_3.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 5 - 5, 0, 0);
                label_3.Content = "0";
                label_3.Foreground = new SolidColorBrush(Colors.White);

                Label label1 = new Label();
                label1.FontSize = 8;
                label1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 1 -5, 0, 0);
                label1.Content = "40";
                label1.Foreground = new SolidColorBrush(Colors.White);

                Label label2 = new Label();
                label2.FontSize = 8;
                label2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 0, 0, 0);
                label2.Content = "50";
                label2.Foreground = new SolidColorBrush(Colors.White);
                speedpaint.Children.Add(label);
                speedpaint.Children.Add(label_1);
                speedpaint.Children.Add(label_2);
                speedpaint.Children.Add(label_3);

                speedpaint.Children.Add(label1);
                speedpaint.Children.Add(label2);
                // Mode 1 tells the plotting code below to divide by 50, so 50 km/h or mph fills
                // the full plot height.
                SpeedCureveMode = 1;
            }
            else
            {
                // Peaks from 50 to 99 get labels 0 to 100 in steps of 20 and mode 2, which divides
                // by 100 when plotting.
                if (v > 49 && v <= 99)
                {
                    Label label = new Label();
                    label.FontSize = 8;
                    label.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 2 - 5, 0, 0);
                    label.Content = "60";
                    label.Foreground = new SolidColorBrush(Colors.White);

                    Label label_1 = new Label();
                    label_1.FontSize = 8;
                    label_1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 3 - 5, 0, 0);
                    label_1.Foreground = new SolidColorBrush(Colors.White);
                    label_1.Content = "40";

                    Label label_2 = new Label();
                    label_2.FontSize = 8;
                    label_2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 4 - 5, 0, 0);
                    label_2.Content = "20";
                    label_2.Foreground = new SolidColorBrush(Colors.White);

                    Label label_3 = new Label();
                    label_3.FontSize = 8;
                    label_3.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 5 - 5, 0, 0);
                    label_3.Content = "0";
                    label_3.Foreground = new SolidColorBrush(Colors.White);

                    Label label1 = new Label();
                    label1.FontSize = 8;
                    label1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 1 -5, 0, 0);
                    label1.Content = "80";
                    label1.Foreground = new SolidColorBrush(Colors.White);

                    Label label2 = new Label();
                    label2.FontSize = 8;
                    label2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                    label2.Content = "100";
                    label2.Foreground = new SolidColorBrush(Colors.White);


                    speedpaint.Children.Add(label);
                    speedpaint.Children.Add(label_1);
                    speedpaint.Children.Add(label_2);
                    speedpaint.Children.Add(label_3);

                    speedpaint.Children.Add(label1);
                    speedpaint.Children.Add(label2);
                    SpeedCureveMode = 2;

                }
                else
                {
                    // Peaks from 100 to 149 get labels 0 to 150 in steps of 30 and mode 3, which
                    // divides by 150 when plotting.
                    if (v > 99 && v <= 149)
                    {
                        Label label = new Label();
                        label.FontSize = 8;
                        label.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 2 - 5, 0, 0);
                        label.Content = "90";
                        label.Foreground = new SolidColorBrush(Colors.White);

                        Label label_1 = new Label();
                        label_1.FontSize = 8;
                        label_1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 3 - 5, 0, 0);
                        label_1.Content = "60";
                        label_1.Foreground = new SolidColorBrush(Colors.White);

                        Label label_2 = new Label();
                        label_2.FontSize = 8;
                        label_2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 4 - 5, 0, 0);
                        label_2.Content = "30";
                        label_2.Foreground = new SolidColorBrush(Colors.White);

                        Label label_3 = new Label();
                        label_3.FontSize = 8;
                        label_3.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 5 - 5, 0, 0);
                        label_3.Content = "0";
                        label_3.Foreground = new SolidColorBrush(Colors.White);

                        Label label1 = new Label();
                        label1.FontSize = 8;
                        label1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 1 -5, 0, 0);
                        label1.Content = "120";
                        label1.Foreground = new SolidColorBrush(Colors.White);

                        Label label2 = new Label();
                        label2.FontSize = 8;
                        label2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 0, 0, 0);
                        label2.Content = "150";
                        label2.Foreground = new SolidColorBrush(Colors.White);

                        speedpaint.Children.Add(label);
                        speedpaint.Children.Add(label_1);
                        speedpaint.Children.Add(label_2);
                        speedpaint.Children.Add(label_3);

                        speedpaint.Children.Add(label1);
                        speedpaint.Children.Add(label2);
                        SpeedCureveMode = 3;
                    }
                    else
                    {
                        // Above 200 the 200 scale is kept.
                        if (v > 149)
                        {
                            // Peaks of 150 and above get labels 0 to 200 in steps of 40 and mode
                            // 4, which divides by 200 when plotting.
                            Label label = new Label();
                            label.FontSize = 8;
                            label.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 2 - 5, 0, 0);
                            label.Content = "120";
                            label.Foreground = new SolidColorBrush(Colors.White);

                            Label label_1 = new Label();
                            label_1.FontSize = 8;
                            label_1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 20 * 3 - 5, 0, 0);
                            label_1.Content = "80";
                            label_1.Foreground = new SolidColorBrush(Colors.White);

                            Label label_2 = new Label();
                            label_2.FontSize = 8;
                            label_2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 4 - 5, 0, 0);
                            label_2.Content = "40";
                            label_2.Foreground = new SolidColorBrush(Colors.White);

                            Label label_3 = new Label();
                            label_3.FontSize = 8;
                            label_3.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 5 - 5, 0, 0);
                            label_3.Content = "0";
                            label_3.Foreground = new SolidColorBrush(Colors.White);

                            Label label1 = new Label();
                            label1.FontSize = 8;
                            label1.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth- speedareaWidth) / 2 - 20, 20 * 1 -5, 0, 0);
                            label1.Content = "160";
                            label1.Foreground = new SolidColorBrush(Colors.White);

                            Label label2 = new Label();
                            label2.FontSize = 8;
                            label2.Margin = new System.Windows.Thickness(((int)speedpaint.ActualWidth - speedareaWidth) / 2 - 20, 0, 0, 0);
                            label2.Content = "200";
                            label2.Foreground = new SolidColorBrush(Colors.White);

                            speedpaint.Children.Add(label);
                            speedpaint.Children.Add(label_1);
                            speedpaint.Children.Add(label_2);
                            speedpaint.Children.Add(label_3);

                            speedpaint.Children.Add(label1);
                            speedpaint.Children.Add(label2);
                            SpeedCureveMode = 4;
                        }

                    }

                }
            }

            // Console trace of the peak that chose the scale.
            Console.WriteLine("max v ="+v.ToString());

            //绘制行程线
            Line oldline = new Line();
            // One pass per sample from 0 to totalSecs - 1. Each sample draws a 1-pixel vertical
            // tick at its point. From the second sample on, a segment also joins that point to the
            // previous one, and together the ticks and segments form the curve.
            for (int ind = 0; ind < totalSecs; ind++)
            {
                Line mpline = new Line();
                float sudu = 0f;
                float datav = 0f;

                //按秒绘制
                 if (TimeCureveMode == 1)
                {
                    // Per-second mode reads sample ind directly and applies the 1.852 factor. If
                    // TimeCureveMode is neither 1 nor 2, sudu stays 0 and neither drawing branch
                    // below runs, so nothing is added for that sample.
                    sudu = (float)(gpsData[ind].rmcinfo.sudu * 1.852);
                }
                //每5秒取一次速度
                 else if (TimeCureveMode == 2)
                {
                    // In five-second mode every index in a block reads the block's first sample;
                    // for example, ind 7 reads gpsData[5]. The five samples also share one x
                    // position, because X uses ind / 5 * speedSampleWidth.
                    sudu = (float)(gpsData[ind / 5 * 5].rmcinfo.sudu * 1.852);
                }



                    //判断速度单位
                    if (unitindex.Equals("1"))
                {
                    // For unitindex "1" the km/h value is plotted unchanged.
                    datav = (float)sudu;
                }
                else
                {
                    // Any other unitindex converts km/h to mph with 0.621372; for example, 100
                    // km/h becomes about 62.1 mph.
                    datav = (float)(sudu * 0.621372);
                }

                int speed = (int)datav;
               
                //计算轨迹
                if (TimeCureveMode == 1)
                {

                    // x advances speedSampleWidth pixels per second from leftpos, so the last
                    // sample lands at leftpos + (totalSecs - 1) * speedSampleWidth.
                    mpline.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + ind * speedSampleWidth;
                    //Y轴在图中的数据计算
                    if (SpeedCureveMode == 1)
                    {
                        // Y maps the value linearly, with ActualHeight - 30 pixels standing for
                        // the full scale, measured up from the baseline. With ActualHeight 150,
                        // mode 2 and 50 km/h: 50 * 120 / 100 = 60, so Y1 = 130 - 60 = 70. The
                        // product is truncated to int before it is subtracted.
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 50.0)));
                    }
                    else if (SpeedCureveMode == 2)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 100.0)));
                    }
                    else if (SpeedCureveMode == 3)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 150.0)));
                    }
                    else if (SpeedCureveMode == 4)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 200.0)));

                    }


                    mpline.X2 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + ind * speedSampleWidth;
                    if (SpeedCureveMode == 1)
                    {
                        // Y2 is one pixel below Y1, which makes mpline a 1-pixel vertical tick at
                        // the sample point rather than a segment between samples.
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 50.0)) + 1);
                    }
                    else if (SpeedCureveMode == 2)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 100.0)) + 1);
                    }
                    else if (SpeedCureveMode == 3)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 150.0)) + 1);
                    }
                    else if (SpeedCureveMode == 4)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 200.0)) + 1);
                    }
                    mpline.Stroke = new SolidColorBrush(Colors.White);
                    mpline.StrokeThickness = 1;
                    speedpaint.Children.Add(mpline);

                    // Sample 0 has no predecessor, so joining segments start at ind 1. Without
                    // this guard, the segment would run from oldline's default start at (0, 0).
                    if (ind > 0)
                    {
                        Line mpline11 = new Line();
                        mpline11.X1 = oldline.X1;
                        mpline11.Y1 = oldline.Y1;
                        mpline11.X2 = mpline.X1;
                        mpline11.Y2 = mpline.Y1;
                        mpline11.Stroke = new SolidColorBrush(Colors.White);
                        mpline11.StrokeThickness = 1;
                        speedpaint.Children.Add(mpline11);
                    }
                    // oldline keeps the previous tick, so the next sample can connect from its top
                    // point (X1, Y1).
                    oldline = mpline;


                }               
                else if (TimeCureveMode == 2)
                {

                    // The same y mapping as per-second mode applies here, but x advances by speedSampleWidth
                    // only once every five samples.
                    mpline.X1 = ((int)speedpaint.ActualWidth - speedareaWidth) / 2 + ind / 5 * speedSampleWidth;
                    //Y轴在图中的数据计算
                    if (SpeedCureveMode == 1)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 50.0)));

                    }
                    else if (SpeedCureveMode == 2)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 100.0)));
                    }
                    else if (SpeedCureveMode == 3)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 150.0)));
                    }
                    else if (SpeedCureveMode == 4)
                    {
                        mpline.Y1 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 200.0)));

                    }


                    mpline.X2 = ((int)speedpaint.ActualWidth- speedareaWidth) / 2 + ind / 5 * speedSampleWidth;
                    if (SpeedCureveMode == 1)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 50.0)) + 1);
                    }
                    else if (SpeedCureveMode == 2)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 100.0)) + 1);
                    }
                    else if (SpeedCureveMode == 3)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 150.0)) + 1);
                    }
                    else if (SpeedCureveMode == 4)
                    {
                        mpline.Y2 = (double)((int)speedpaint.ActualHeight - 20 - (int)(datav * (((float)speedpaint.ActualHeight - 30f) / 200.0)) + 1);
                    }
                    mpline.Stroke = new SolidColorBrush(Colors.White);
                    mpline.StrokeThickness = 1;
                    speedpaint.Children.Add(mpline);

                    // In five-second mode, the five samples of a block share both x and value, so
                    // the segments joining them have zero length. Only the segment from a block's
                    // last sample to the next block's first draws a visible step; for example, ind
                    // 4 in block 0 joins ind 5 in block 1.
                    if (ind > 0)
                    {
                        Line mpline11 = new Line();
                        mpline11.X1 = oldline.X1;
                        mpline11.Y1 = oldline.Y1;
                        mpline11.X2 = mpline.X1;
                        mpline11.Y2 = mpline.Y1;
                        mpline11.Stroke = new SolidColorBrush(Colors.White);
                        mpline11.StrokeThickness = 1;
                        speedpaint.Children.Add(mpline11);
                    }
                    oldline = mpline;


                }
            }


            // ZSpeed gets a fixed x of 20 rather than leftpos, and spans from 50 to 90 pixels
            // above the bottom edge. This method sets its coordinates but does not add it to
            // speedpaint's children.
            ZSpeed.X1 =20;
            ZSpeed.Y1 = (double)((int)speedpaint.ActualHeight - 50);
            ZSpeed.X2 = 20;
            ZSpeed.Y2 = (double)((int)speedpaint.ActualHeight - 50 - 40);    
            liney.Stroke = new SolidColorBrush(Colors.White);

            liney.StrokeThickness = 1;


            // elisp is reused across redraws. Its size and colours are set again, and it is then
            // added back after the Clear above.
            elisp.Width = 10;
            elisp.Height = 10;
            elisp.Stroke = new SolidColorBrush(Colors.White);
            elisp.Fill = new SolidColorBrush(Colors.White);            
            // Left equals the plot's left edge and top is ActualHeight - 30. The 10-pixel circle's
            // bottom therefore rests on the baseline at the start of the x axis.
            elisp.SetValue(Canvas.LeftProperty, (double)((int)speedpaint.ActualWidth - speedareaWidth) / 2);
            elisp.SetValue(Canvas.TopProperty, (double)((int)speedpaint.ActualHeight - 20) - 10);
            speedpaint.Children.Add(elisp);
        }
    }
}
