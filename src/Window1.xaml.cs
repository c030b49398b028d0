/*
 * Settings dialog for the language, speed-unit and map choices that a MainWindow keeps as string
 * codes. After the owner sets mainobj, InitSettingForm ticks the matching radio buttons. OK copies
 * the ticked buttons back, saves the codes to a file and calls UpdateUI on the main window.
 * Closing only hides the window, so one instance is reused.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using CefSharp.Wpf;
using MahApps.Metro.Controls;
using WpfApplication1;
using Application = System.Windows.Application;

namespace WpfApplication1
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : MetroWindow
    {
        /// <summary>
        /// Main window whose code fields this dialog reads and writes; nothing in this class
        /// assigns it.
        /// </summary>
        public MainWindow mainobj;

        public Window1()
        {
            InitializeComponent();
        }

        public void FreeSelf()
        {

        }

        /// <summary>
        /// Cancelling the close keeps the window alive so it can be shown again; a closed WPF
        /// window cannot be reopened.
        /// </summary>
        private void MetroWindow_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        private void cn_Checked_1(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        public void InitSettingForm()
        {
            // Any exception, such as from a null mainobj or a null code, is swallowed and leaves
            // the buttons unchanged.
            try
            {
                // Language codes 1 to 5 tick cn, en, jp, va and tw in that order; an unknown code
                // ticks nothing.
                if (mainobj.languangeindex.Equals("1"))
                {
                    cn.IsChecked = true;
                }
                else if (mainobj.languangeindex.Equals("2"))
                {
                    en.IsChecked = true;
                }
                else if (mainobj.languangeindex.Equals("3"))
                {
                    jp.IsChecked = true;
                }
                else if (mainobj.languangeindex.Equals("4"))
                {
                    va.IsChecked = true;
                }
                else if (mainobj.languangeindex.Equals("5"))
                {
                    tw.IsChecked = true;
                }

                if (mainobj.unitindex.Equals("1"))
                {
                    kmh.IsChecked = true;
                }
                else if (mainobj.unitindex.Equals("2"))
                {
                    mph.IsChecked = true;
                }

                if (mainobj.mapindex.Equals("1"))
                {
                    baidumap.IsChecked = true;
                }
                else if (mainobj.mapindex.Equals("2"))
                {
                    googlemap.IsChecked = true;
                }
                else if (mainobj.mapindex.Equals("3"))
                {
                    openstreetmap.IsChecked = true;
                }
            }
            catch (Exception e)
            {
                // ignored
            }
        }

        private void okbtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Buttons are tested in order and each tick overwrites the code, so if none is
                // ticked the old code stays.
                if (cn.IsChecked == true)
                    mainobj.languangeindex = "1";

                if (en.IsChecked == true)
                    mainobj.languangeindex = "2";

                if (jp.IsChecked == true)
                    mainobj.languangeindex = "3";

                if (va.IsChecked == true)
                    mainobj.languangeindex = "4";

                if (tw.IsChecked == true)
                    mainobj.languangeindex = "5";


                // With MediaStatus 1 or 2 only the language changes; unit, map and zoom keep their
                // old values but are still saved below.
                if (mainobj.MediaStatus != 1 && mainobj.MediaStatus != 2)
                {
                    if (kmh.IsChecked == true)
                    {
                        mainobj.unitindex = "1";
                    }

                    if (mph.IsChecked == true)
                        mainobj.unitindex = "2";

                    if (baidumap.IsChecked == true)
                        mainobj.mapindex = "1";

                    if (googlemap.IsChecked == true)
                        mainobj.mapindex = "2";

                    if (openstreetmap.IsChecked == true)
                        mainobj.mapindex = "3";

                    // Zoom follows the resulting map code: 2 gives 16, 1 gives 14, and anything
                    // else, such as 3, gives 15.
                    if (mainobj.mapindex.Equals("2"))
                    {
                        mainobj.mapzoom = 16;
                    }
                    else if (mainobj.mapindex.Equals("1"))
                    {
                        mainobj.mapzoom = 14;
                    }
                    else
                    {
                        mainobj.mapzoom = 15;
                    }

                }
                FileStream fs = null;
                string path = System.AppDomain.CurrentDomain.BaseDirectory;
                String myDocuments = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                String filePath = myDocuments + "\\config.dat";
                // Saved as language,map,unit, e.g. "2,1,1" for en, baidumap and kmh;
                // FileMode.Create replaces any earlier file.
                String fileString = mainobj.languangeindex + "," + mainobj.mapindex + "," + mainobj.unitindex;
                fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                Byte[] bytes = System.Text.Encoding.Default.GetBytes(fileString);
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush();
                fs.Close();
                // Hiding and UpdateUI happen only after the write succeeds; on any exception the
                // window stays open, yet codes already assigned on mainobj stay changed.
                this.Hide();

                mainobj.UpdateUI();
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Cancel only hides, without resetting the ticked buttons to the saved codes.
        /// </summary>
        private void canclebtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Hide();
        }
    }
}
