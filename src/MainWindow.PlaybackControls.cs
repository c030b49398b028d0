/*
 * Handles the main window's playback controls: stepping to the next file in filelist, seeking with
 * the mov_contrl slider, volume and mute, single and double clicks on the video area, snapshots,
 * and forward and reverse speed steps. Playback goes through myControl.MediaPlayer, while the
 * shared fields MediaStatus, play_mode, speed_next_right, speed_next_left and current_pos hold the
 * mode that each handler reads and changes. Forward speed changes the player rate and sets
 * play_mode 1; reverse speed sets play_mode 2 and starts a DispatcherTimer whose timer_tick steps
 * current_pos back and writes it to the player and slider until it reaches zero. A two-second
 * timer_delay keeps btn_next_Click from starting another file while isplaying is 1, and a single
 * click on the video waits 500 ms so that a double click can cancel it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Threading;
using System.ComponentModel; //必须引入
using DevComponents.DotNetBar;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro;
using winform = System.Windows.Forms;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Linq.Expressions;


namespace WpfApplication1
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Moves to the next entry of filelist and plays it, wrapping from the last entry to the
        /// first; with count 3 and Play_index 2 the index becomes 3 and is reset to 0. Any
        /// exception raised inside is caught and ignored.
        /// </summary>
        private void btn_next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // isplaying is set to 1 further down and cleared by timer_delay_tick two seconds
                // later, so repeated clicks within that window are ignored.
                if (isplaying == 1) return;
                // No switch happens while parsing is non-zero.
                if (parsing != 0) return;
                this.Invoke(() =>
                {
                    int count = filelist.Items.Count;
                    if (count > 0)
                    {
                        if (myControl.MediaPlayer.IsPlaying)
                        {
                            myControl.MediaPlayer.Stop();
                        }
                        // Resets both speed counters and the rate to normal, so the next forward
                        // speed click starts again at 2, the 1/4 x step, rather than continuing
                        // from the previous file's speed.
                        beilv.Visibility = Visibility.Hidden;
                        speed_next_right = 1;
                        speed_next_left = 1;
                        myControl.MediaPlayer.Rate = 1;
                        Play_index++;
                        if (Play_index >= count)
                        {
                            Play_index = 0;
                        }
                        filelist.SelectedIndex = Play_index;
                        // The full path is the entry's filepath folder and its FName joined by a
                        // backslash.
                        String path = ((FileListData)filelist.Items[Play_index]).filepath + "\\" + ((FileListData)filelist.Items[Play_index]).FName;
                        Console.WriteLine(path);
                        CurrentPath = path;
                        // The delay timer is created on first use and reused for every later file
                        // switch.
                        if (timer_delay == null) timer_delay = new DispatcherTimer();
                        isplaying = 1;
                        timer_delay.Interval = TimeSpan.FromSeconds(2);
                        // Removing the handler before adding it keeps exactly one subscription, so
                        // timer_delay_tick runs once per interval however many files have been
                        // played.
                        timer_delay.Tick -= new EventHandler(timer_delay_tick);
                        timer_delay.Tick += new EventHandler(timer_delay_tick);
                        timer_delay.Start();
                        // The lock is armed before PlayNewFile starts, so a click that arrives
                        // while the new file is loading is already blocked.
                        PlayNewFile(CurrentPath);
                    }
                });
            }
            catch (Exception er)
            {

            }
        }

        private void mov_contrl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            System.Console.WriteLine("VLUE!!=" + this.mov_contrl.Value.ToString());

            // The slider value is written straight to MediaPlayer.Time, in the same unit as
            // current_pos, which timer_tick divides by 1000 to get Postion.
            double d = mov_contrl.Value;
            if (MediaStatus == 1)
            {
                // Only a change the user makes on the slider seeks; 0x2037 and the reverse timer only move it.
                if (Mouse.LeftButton == MouseButtonState.Pressed && mov_contrl.IsMouseOver)
                    myControl.MediaPlayer.Time = (long)d;
            }
        }

        /// <summary>
        /// Applies the volumectrl value to the player and switches the volume button between its
        /// mute and normal look, with tooltips chosen by languangeindex.
        /// </summary>
        private void volume_contrl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int volume = (int)volumectrl.Value;
            if (MediaStatus == 1)
            {
                // Here the player is written only in the Playing or Stopped state; the mute branch
                // below writes 0 to it regardless of state.
                if (myControl.MediaPlayer.State == Vlc.DotNet.Core.Interops.Signatures.MediaStates.Playing || myControl.MediaPlayer.State == Vlc.DotNet.Core.Interops.Signatures.MediaStates.Stopped)
                {
                    myControl.MediaPlayer.Audio.Volume = (int)volumectrl.Value;
                }
            }
            // A value of 0 switches the button to its mute look, and volumeStatus records the muted
            // state.
            if(volume == 0)
            {
                btn_voute.Style = this.FindResource("mute_style") as Style;
                btn_voute.ApplyTemplate();
                // The fixed text is the default; entry 39 of the table for languangeindex "1" to
                // "4" replaces it, and any other value, "5" included, keeps the default.
                btn_voute.ToolTip = "点击恢复音量";
                if (languangeindex.Equals("2"))
                {
                    btn_voute.ToolTip = mlang.english[39];
                }
                else if (languangeindex.Equals("1"))
                {
                    btn_voute.ToolTip = mlang.chinese[39];
                }
                else if (languangeindex.Equals("3"))
                {
                    btn_voute.ToolTip = mlang.jplish[39];
                }
                else if (languangeindex.Equals("4"))
                {
                    btn_voute.ToolTip = mlang.valish[39];
                }

                // Written to the player whatever MediaStatus and player state are, unlike the
                // guarded write above.
                myControl.MediaPlayer.Audio.Volume = 0;
                volumectrl.Value = 0;
                volumeStatus = 1;
                
            }
            else if(volume>0)
            {
                btn_voute.Style = this.FindResource("volume_style") as Style;
                btn_voute.ApplyTemplate();
                // Same fallback as the mute branch, using entry 38 of the selected table.
                btn_voute.ToolTip = "点击静音";
                if (languangeindex.Equals("2"))
                {
                    btn_voute.ToolTip = mlang.english[38];
                }
                else if (languangeindex.Equals("1"))
                {
                    btn_voute.ToolTip = mlang.chinese[38];
                }
                else if (languangeindex.Equals("3"))
                {
                    btn_voute.ToolTip = mlang.jplish[38];
                }
                else if (languangeindex.Equals("4"))
                {
                    btn_voute.ToolTip = mlang.valish[38];
                }
                volumectrl.Value = volume;
                // volumeValue takes the volume the player reports, read after the guarded write
                // above, so it only changes while a media is active.
                if(MediaStatus == 1)
                {
                    volumeValue = myControl.MediaPlayer.Audio.Volume;
                }
                

            }

        }

        /// <summary>
        /// Ends the two-second lock set by btn_next_Click, and stops the timer so that it fires
        /// once per file switch.
        /// </summary>
        private void timer_delay_tick(object sender, EventArgs e)
        {
            isplaying = 0;
            timer_delay.Stop();
        }
        /// <summary>
        /// Runs on each tick of the DispatcherTimer that btn_speedup_previous_Click creates.
        /// play_mode 0 only posts 0x2036 to hwnd, mode 1 does nothing, and mode 2 steps playback
        /// backwards.
        /// </summary>
        private void timer_tick(object sender, EventArgs e)
        {
            if (play_mode == 0)
            { 
                SendMessage(hwnd, 0x2036, 0, 0);
            }
            else if (play_mode == 1)
            {
            }
            else if (play_mode == 2)
            {
                // Each tick moves current_pos back by 1000 plus 1000 × beilv_f; at -2x (beilv_f 2,
                // interval 0.5 s) that is 3000 per tick, and at -1/4 x (beilv_f 0.25, interval 4
                // s) it is 1250 per tick.
                current_pos -= 1000;
                current_pos -= (long)(1000 * beilv_f);
                // Reaching zero or below ends reverse playback: the timer stops, the player and
                // slider go back to the start, both speed counters reset, the button takes the
                // play look and MediaStatus becomes 1.
                if (current_pos <= 0)
                {
                    timer.Stop();

                    play_mode = 0;
                    myControl.MediaPlayer.Time = 0;
                    mov_contrl.Value = 0;
                    reversePaused = 0;

                    
                    Postion = 0;
                    //设置参数
                    beilv.Visibility = Visibility.Hidden;
                    speed_next_right = 1;
                    speed_next_left = 1;

                    btn_play_pause.Style = this.Resources["{StaticResource play_style}"] as Style;

                    btn_play_pause.Style = this.FindResource("play_style") as Style;
                    btn_play_pause.ApplyTemplate();
                    myControl.MediaPlayer.Rate = 1f;
                    beilv.Visibility = Visibility.Hidden;
                    speed_next_right = 1;
                    speed_next_left = 1;
                    myControl.MediaPlayer.Rate = 1f;

                    // The fixed default tooltip is replaced by entry 13 of the table for
                    // languangeindex "1" to "5".
                    btn_play_pause.ToolTip = "播放视频";
                    if (languangeindex.Equals("2"))
                    {
                        btn_play_pause.ToolTip = mlang.english[13];
                    }
                    else if (languangeindex.Equals("1"))
                    {
                        btn_play_pause.ToolTip = mlang.chinese[13];
                    }
                    else if (languangeindex.Equals("3"))
                    {
                        btn_play_pause.ToolTip = mlang.jplish[13];
                    }
                    else if (languangeindex.Equals("4"))
                    {
                        btn_play_pause.ToolTip = mlang.valish[13];
                    }
                    else if (languangeindex.Equals("5"))
                    {
                        btn_play_pause.ToolTip = mlang.twchinese[13];
                    }
                    MediaStatus = 1;
                    SendMessage(hwnd, 0x2036, 0, 0);
                }
                else
                {
                    // Otherwise the player time, the slider and Postion follow the new position;
                    // current_pos 7500, for example, gives Postion 7.
                    myControl.MediaPlayer.Time = current_pos;
                    mov_contrl.Value = current_pos;
                    Postion = (int)(current_pos / 1000);


                    SendMessage(hwnd, 0x2036, 0, 0);
                }

            }
        }


        /// <summary>
        /// The single-click action, called 500 ms after a click by mediaElement_MouseLeftButtonDown
        /// unless a second click cancels it. It swaps MediaStatus between 1 and 2, sets the
        /// matching button look and tooltip, and sets play_mode 0, which leaves a running reverse
        /// timer only posting messages.
        /// </summary>
        private void UIElement_Click(object sender, MouseButtonEventArgs e)
        {
            if (MediaStatus == 1)
            {

                btn_play_pause.Style = this.FindResource("play_style") as Style;
                btn_play_pause.ApplyTemplate();
                // No default tooltip is set in this handler, so a languangeindex outside "1" to
                // "5" keeps the previous text.
                if (languangeindex.Equals("2"))
                {
                    btn_play_pause.ToolTip = mlang.english[13];
                }
                else if (languangeindex.Equals("1"))
                {
                    btn_play_pause.ToolTip = mlang.chinese[13];
                }
                else if (languangeindex.Equals("3"))
                {
                    btn_play_pause.ToolTip = mlang.jplish[13];
                }
                else if (languangeindex.Equals("4"))
                {
                    btn_play_pause.ToolTip = mlang.valish[13];
                }
                else if (languangeindex.Equals("5"))
                {
                    btn_play_pause.ToolTip = mlang.twchinese[13];
                }

                // A MediaStatus other than 1 or 2 leaves the button and both fields unchanged.
                MediaStatus = 2; play_mode = 0;
            }
            else if (MediaStatus == 2)
            {

                btn_play_pause.Style = this.FindResource("pause_style") as Style;
                btn_play_pause.ApplyTemplate();

                if (languangeindex.Equals("2"))
                {
                    btn_play_pause.ToolTip = mlang.english[14];
                }
                else if (languangeindex.Equals("1"))
                {
                    btn_play_pause.ToolTip = mlang.chinese[14];
                }
                else if (languangeindex.Equals("3"))
                {
                    btn_play_pause.ToolTip = mlang.jplish[14];
                }
                else if (languangeindex.Equals("4"))
                {
                    btn_play_pause.ToolTip = mlang.valish[14];
                }
                else if (languangeindex.Equals("5"))
                {
                    btn_play_pause.ToolTip = mlang.twchinese[14];
                }

                MediaStatus = 1; play_mode = 0;
            }

        }
        /// <summary>
        /// Toggles between a maximized window with grid1 hidden and a normal window with grid1
        /// shown; currentMaxStatus records which one, 1 or 0.
        /// </summary>
        private void UIElement_DoubleClick(object sender, MouseButtonEventArgs e)
        {


            if (currentMaxStatus == 0)
            {
                this.WindowState = WindowState.Maximized;
                // grid1's size is read before it is hidden, and myControl takes that size.
                myControl.Width = grid1.ActualWidth;
                myControl.Height = grid1.ActualHeight;

                grid1.Visibility = Visibility.Hidden;
                test.Visibility = Visibility.Visible;
                currentMaxStatus = 1;
                test.Margin = new Thickness(0, 0, 0, 0);
            }
            else
            {
                this.WindowState = WindowState.Normal;
                test.Visibility = Visibility.Visible;
                grid1.Visibility = Visibility.Visible;
                currentMaxStatus = 0;
                // On restore myControl takes Mediagrid's size, and test gets back the fixed margin
                // 0, 30, 290, 211.
                myControl.Width = Mediagrid.ActualWidth;
                myControl.Height = Mediagrid.ActualHeight;
                test.Margin = new Thickness(0, 30, 290, 211);
            }
            
           


        }

        

        /// <summary>
        /// Tells single clicks from double clicks. The first click starts a one-shot 500 ms
        /// System.Timers.Timer kept in element.Tag; if a second click arrives before it fires, the
        /// timer is stopped and disposed and the double-click handler runs instead.
        /// </summary>
        private void mediaElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Timers.Timer timer;
            FrameworkElement element = (FrameworkElement)sender;

            if (e.ClickCount == 1)
            {
                timer = new System.Timers.Timer(500);
                timer.AutoReset = false;
                // Elapsed is raised on a thread-pool thread, so the click handler is sent back
                // through element.Dispatcher before it touches any UI.
                timer.Elapsed += delegate {
                    element.Dispatcher.Invoke(() => UIElement_Click(element, e));
                };
                timer.Start();
                element.Tag = timer;
            }

            if (e.ClickCount > 1)
            {
                timer = element.Tag as System.Timers.Timer;
                // If Tag holds no timer, the extra click is ignored.
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    UIElement_DoubleClick(sender, e);
                }
            }

        }
        /// <summary>
        /// A newly opened media starts with the slider at zero.
        /// </summary>
        private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            mov_contrl.Value = 0;
        }

        /// <summary>
        /// Works only while MediaStatus is 1 or 2. The dialog offers a name stamped down to
        /// ten-thousandths of a second, the frame is saved at the path chosen with 1000 by 1000
        /// passed as the size, and cancelling the dialog saves nothing.
        /// </summary>
        private void btn_snapshoot_Click(object sender, RoutedEventArgs e)
        {
            if (MediaStatus == 1 || MediaStatus == 2)
            {
                //截图
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "(*.png)|*.png";
                String jpg_path = sfd.FileName + "LANDAVEL_GPSPlayer_img_" + DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss_ffff") + ".jpg";
                sfd.FileName = jpg_path;
                if (sfd.ShowDialog() == true)
                {
                  

                    myControl.MediaPlayer.TakeSnapshot(sfd.FileName, 1000, 1000);
                }

            }
        }

        /// <summary>
        /// Forward speed steps: speed_next_right doubles on each click through 1, 2, 4, 8, 16 and
        /// 32, and past 32 goes back to 1. Step 2 gives rate 1/4, 4 gives 1/2, 8 and 1 give 1, 16
        /// gives 2 and 32 gives 4; the label is hidden at normal speed.
        /// </summary>
        private void btn_speedup_next_Click(object sender, RoutedEventArgs e)
        {
            if (MediaStatus == 1 || MediaStatus == 2)
            {
                speed_next_right *= 2;
                if (speed_next_right > 32)
                    speed_next_right = 1;


                float r;
                // At step 1 the rate is taken from speed_next_right itself, so it is 1.
                if (speed_next_right == 1)
                {
                    r = 0.25f;
                    myControl.MediaPlayer.Rate = speed_next_right;
                    
                    btn_speedup_previous.IsEnabled = true;
                    beilv.Content = speed_next_right.ToString() + "x";
                    beilv.Visibility = Visibility.Hidden;
                }
                if (speed_next_right == 2)
                {
                    r = 0.25f;
                    myControl.MediaPlayer.Rate = r;
             
                    btn_speedup_previous.IsEnabled = true;
                    beilv.Content = "1/4 x";
                    beilv.Visibility = Visibility.Visible;
                }
                if (speed_next_right == 4)
                {
                    r = 0.5f;
                    myControl.MediaPlayer.Rate = r;
                 
                    btn_speedup_previous.IsEnabled = true;
                    beilv.Content = "1/2 x";
                    beilv.Visibility = Visibility.Visible;
                }
                if (speed_next_right == 8)
                {
                    r = 1;
                    myControl.MediaPlayer.Rate = r;
                    beilv.Content = "1x";
                    beilv.Visibility = Visibility.Hidden;
                    btn_speedup_previous.IsEnabled = true;
                }
                if (speed_next_right == 16)
                {
                    r = 2;
                    myControl.MediaPlayer.Rate = r;
                    beilv.Content = "2x";
                    beilv.Visibility = Visibility.Visible;
                    btn_speedup_previous.IsEnabled = true;
                }
                if (speed_next_right == 32)
                {
                    r = 4;
                    myControl.MediaPlayer.Rate = r;
                    beilv.Content = "4x";
                    btn_speedup_previous.IsEnabled = true;
                    beilv.Visibility = Visibility.Visible;
                }
                // play_mode 1 makes any reverse timer still running do nothing on its ticks; Play
                // then resumes forward playback and the button shows the pause look.
                play_mode = 1;

                myControl.MediaPlayer.Play();
                btn_play_pause.Style = this.FindResource("pause_style") as Style;
                btn_play_pause.ApplyTemplate();
                btn_play_pause.ToolTip = "暂停视频";
                if (languangeindex.Equals("2"))
                {
                    btn_play_pause.ToolTip = mlang.english[14];
                }
                else if (languangeindex.Equals("1"))
                {
                    btn_play_pause.ToolTip = mlang.chinese[14];
                }
                else if (languangeindex.Equals("3"))
                {
                    btn_play_pause.ToolTip = mlang.jplish[14];
                }
                else if (languangeindex.Equals("4"))
                {
                    btn_play_pause.ToolTip = mlang.valish[14];
                }
                else if (languangeindex.Equals("5"))
                {
                    btn_play_pause.ToolTip = mlang.twchinese[14];
                }
            }
            else
            {
                // With no media active, only the speed label is hidden.
                beilv.Visibility = Visibility.Hidden;
            }

        }


        /// <summary>
        /// Reverse speed steps: each click stops the previous timer, creates a new DispatcherTimer
        /// for timer_tick and doubles speed_next_left through the same 1 to 32 cycle. beilv_f sets
        /// how far timer_tick steps back and the interval sets how often.
        /// </summary>
        private void btn_speedup_previous_Click(object sender, RoutedEventArgs e)
        {
            if (MediaStatus == 1 || MediaStatus == 2)
            {
                beilv.Visibility = Visibility.Visible;
              
                

                play_mode = 2;
                // Stopping the old timer first keeps a single timer stepping current_pos.
                if (timer != null) timer.Stop();
                reversePaused = 0;
                    timer = new DispatcherTimer();

                    speed_next_left *= 2;
                    if (speed_next_left > 32)
                        speed_next_left = 1;

                    float r;
                    // Step 1, reached by wrapping past 32, gives -1x with a 1 s interval but hides
                    // the label, as forward 1x does.
                    if (speed_next_left == 1)
                    {
                        beilv_f = 1.0;

                        r = 1.0f;
                        myControl.MediaPlayer.Rate = r;
                        beilv.Content = "-1x";

                        timer.Interval = TimeSpan.FromSeconds(1);
                        beilv.Visibility = Visibility.Hidden;
                    }
                    // Only steps 1 and 8 write the player rate, setting it to 1; the other steps
                    // leave the rate unchanged and vary only beilv_f and the interval.
                    if (speed_next_left == 2)
                    {

                        beilv.Content = "-1/4 x";
                        beilv_f = 0.25;
                        timer.Interval = TimeSpan.FromSeconds(1*4);
                        beilv.Visibility = Visibility.Visible;
                    }
                    if (speed_next_left == 4)
                    {
                        beilv_f = 0.5;
                        beilv.Content = "-1/2 x";
                        timer.Interval = TimeSpan.FromSeconds(2);
                        beilv.Visibility = Visibility.Visible;
                    }
                    // At step 8 each 1 s tick moves back 2000; at step 32 (beilv_f 4, 0.25 s
                    // interval) each tick moves back 5000, which is 20000 per second.
                    if (speed_next_left == 8)
                    {
                        beilv_f = 1.0;
                   
                        r = 1.0f;
                        myControl.MediaPlayer.Rate = r;
                        beilv.Content = "-1x";
                        timer.Interval = TimeSpan.FromSeconds(1);
                        beilv.Visibility = Visibility.Visible;
                    }
                    if (speed_next_left == 16)
                    {
                        r = 2;
                        beilv.Content = "-2x";
                        beilv_f = r;
                        timer.Interval = TimeSpan.FromSeconds(0.5);
                        beilv.Visibility = Visibility.Visible;
                    }
                    if (speed_next_left == 32)
                    {
                        beilv.Content = "-4x";
                        beilv_f = 4;
                        timer.Interval = TimeSpan.FromSeconds(0.25);
                        beilv.Visibility = Visibility.Visible;
                    }

                   System.Console.WriteLine("current_pos=" + current_pos.ToString());
                  
                    // The handler is attached to the newly created timer, so each click sets up
                    // one subscription on one running timer.
                    timer.Tick += new EventHandler(timer_tick);
                    timer.Start();
                
            }
            else
            {

                beilv.Visibility = Visibility.Hidden;

            }

        }
    }
}
