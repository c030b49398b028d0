/*
 * The partial MainWindow keeps a playlist for a video player. Choosing a file or a folder fills
 * the shared list arraytemp with FileListData entries for MP4, MOV and TS files, skipping paths
 * already listed, and shows that list in filelist. Opening or double-clicking an entry sets
 * Play_index, CurrentPath and ext_type before playback starts, through PlayNewFile or a message to
 * the window. Other handlers seek with the progress slider, step the volume, route Esc and the max
 * button to the full-screen handler, and keep the video the size of its grid. MenuHandler gives an
 * embedded CefSharp browser an empty context menu.
 */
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

        /// <summary>
        /// Context menu handler for a CefSharp browser: it empties every menu before it is shown,
        /// so right-clicking offers no commands.
        /// </summary>
        public class MenuHandler : IContextMenuHandler
        {
            /// <summary>
            /// Clearing the model removes every item, the default ones included, so the menu CEF
            /// builds has nothing in it.
            /// </summary>
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                //Disable for all Menu
                model.Clear();
            }

            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                // False reports the command as not handled; with an empty menu no command can be
                // chosen.
                return false;
            }

            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {

            }

            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
            {

                // False leaves showing the menu to CEF's default path, which here gets the emptied
                // model.
                return false;
            }
        }

        /// <summary>
        /// One playlist row; filepath holds only the directory, so the full path is always rebuilt
        /// as filepath + '\\' + FName, and that string is what duplicate checks and playback
        /// compare.
        /// </summary>
        public class FileListData
        {
            private string fName;
            private string size;
            private string fDate;
            private string filePath;
            private string fileType;
            private int fileIndex;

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

            public string atype
            {
                get { return fileType; }
                set { fileType = value; }
            }

            public int index
            {
                get { return fileIndex; }
                set { fileIndex = value; }
            }
        }

        /// <summary>
        /// Open File: lists every MP4, MOV and TS file in the chosen file's directory, adds those
        /// not listed yet, selects the chosen file and hands playback to the window through a
        /// message.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "MP4文件(*.MP4)|*.MP4|MOV文件(*.MOV)|*.MOV|TS文件(*.TS)|*.TS";
            if (fileDialog.ShowDialog() == true)
            {
                string fName = fileDialog.FileName;
                // Everything before the last backslash is the directory, e.g. C:\v\a.mp4 gives
                // C:\v.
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
                    // Extensions are compared in upper case, so .mp4 and .Mp4 count as MP4.
                    kzm = kzm.ToUpper();
                    int t = 0;
                    string s = "0";

                    if (kzm.Equals(".MP4") || kzm.Equals(".MOV") || kzm.Equals(".TS"))
                    {
                        FileListData FileList = new FileListData();
                        FileList.FName = file.Name;
                        FileList.FDate = file.LastWriteTime.ToString();
                        // Bytes to mebibytes: 1,572,864 bytes gives 1.5, shown as "1.5M" by the
                        // one-decimal format.
                        size = file.Length * 1.0 / (1024 * 1024);

                        FileList.Size = size.ToString("f1") + "M";
                        FileList.filepath = System.IO.Path.GetDirectoryName(file.FullName);
                        int flag = 0;
                        // A file counts as listed when any entry's rebuilt full path equals its
                        // FullName; only unmatched files are appended, so repeated opens add
                        // nothing twice.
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

                // Finds the chosen file's position after the scan; its extension sets ext_type to
                // 0 for MP4, 1 for MOV, 2 for TS.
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
                // Setting ItemsSource to null before assigning the same collection makes the
                // control rebuild its rows from the current contents.
                filelist.ItemsSource = null;
                filelist.ItemsSource = arraytemp;
                filelist.SelectedIndex = i;
                this.CurrentPath = fName;

                this.Play_index = i;
                this.hwnd = new WindowInteropHelper(this).Handle;
                // Sends message 0x2034 to the window's own handle, taken from WindowInteropHelper;
                // unlike btn_add_Click, this method does not call PlayNewFile itself.
                SendMessage(hwnd, 0x2034, 0, 0);



            }
        }

        /// <summary>
        /// Open Folder: adds the chosen folder's MP4, MOV and TS files that are not listed yet and
        /// plays the first one added.
        /// </summary>
        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int i = -1;
                int j = -1;
                int tianjiao_num = 0;
                int chongfu_num = 0;
                int chongfu_ff = 0;
                double size = 0;


                // Directory.GetFiles does not descend into subfolders.
                string[] fileNames = Directory.GetFiles(dialog.SelectedPath);
                if (fileNames.Length == 0) return;
                // Playback stops as soon as the folder holds any file, even if the early return
                // below then leaves the list unchanged.
                this.stop_play_moov();
                // The list length before adding is the index the first new entry will get, e.g. 3
                // entries plus 2 new files puts the first new one at 3.
                this.tmp_playdex = arraytemp.Count;
                foreach (string fName in fileNames)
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
                            if ((arraytemp[k].filepath + '\\' + arraytemp[k].FName).Equals(fileInfo.FullName))
                            {
                                flag++;
                                // chongfu_ff only ever goes from 0 to 1, marking that at least one
                                // file was already listed.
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
                // Nothing new and nothing already listed means the folder had no MP4, MOV or TS
                // files.
                if (tianjiao_num == 0 && chongfu_ff == 0)
                {
                    return;
                }
                i = this.tmp_playdex;


                filelist.ItemsSource = null;
                filelist.ItemsSource = arraytemp;

                // If every file was already listed, nothing was appended, so tmp_playdex equals
                // Count and i-- selects the last entry, e.g. 3 entries give index 2.
                if (chongfu_ff > 0 && tianjiao_num == 0)
                {
                    i--;

                    filelist.SelectedIndex = i;
                }
                else
                {
                    filelist.SelectedIndex = i;
                }


                // ext_type follows the chosen entry's extension with the same 0, 1, 2 mapping as
                // Open File.
                FileInfo fileInfo1 = new FileInfo(arraytemp[i].filepath + '\\' + arraytemp[i].FName);
                string kzm2 = fileInfo1.Extension.ToUpper();
                if (kzm2.Equals(".MP4")) this.ext_type = 0;
                if (kzm2.Equals(".MOV")) this.ext_type = 1;
                if (kzm2.Equals(".TS")) this.ext_type = 2;

                this.CurrentPath = arraytemp[i].filepath + '\\' + arraytemp[i].FName;
                this.Play_index = i;

                PlayNewFile(this.CurrentPath);


            }

        }

        /// <summary>
        /// Stops what plays: the reverse-play timer, if it runs, and the player.
        /// </summary>
        public void stop_play_moov()
        {
            if (timer != null)
                timer.Stop();
            myControl.MediaPlayer.Stop();
        }

        private void btn_max_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the full-screen double-click handler and passes null for its event arguments,
            // so that handler must not read them.
            panelClick_MouseDoubleClick(sender, null);
        }

        private void btn_del_Click(object sender, RoutedEventArgs e)
        {
            FileListData selected = filelist.SelectedItem as FileListData;
            if (selected == null)
                return;
            // Deleting a row above the playing one shifts the playing entry up by one, so
            // Play_index follows it; deleting the playing row itself leaves Play_index on the
            // entry that moves into its place.
            if (filelist.SelectedIndex < Play_index)
                Play_index--;
            arraytemp.Remove(selected);
            filelist.ItemsSource = null;
            filelist.ItemsSource = arraytemp;
        }

        private void filelist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FileListData selected = filelist.SelectedItem as FileListData;
            // As next and previous do, no new file starts while one is being parsed.
            if (selected == null || parsing != 0)
                return;
            // SelectedIndex matches the list position because filelist shows arraytemp in order.
            Play_index = filelist.SelectedIndex;
            CurrentPath = selected.filepath + "\\" + selected.FName;
            // Uses the same extension-to-ext_type mapping as the open handlers, so the player
            // knows the container before PlayNewFile runs.
            string kzm = System.IO.Path.GetExtension(selected.FName).ToUpper();
            if (kzm.Equals(".MP4")) this.ext_type = 0;
            if (kzm.Equals(".MOV")) this.ext_type = 1;
            if (kzm.Equals(".TS")) this.ext_type = 2;
            PlayNewFile(CurrentPath);
        }

        /// <summary>
        /// Dragging the progress slider seeks; its value is in milliseconds, as 0x2037 sets its
        /// maximum to the length.
        /// </summary>
        private void mov_contrl_MouseMove(object sender, MouseEventArgs e)
        {
            // Seeking happens only while the left button is held and MediaStatus is 1 or 2; other
            // states leave the player time alone.
            if (e.LeftButton == MouseButtonState.Pressed && (MediaStatus == 1 || MediaStatus == 2))
                myControl.MediaPlayer.Time = (long)mov_contrl.Value;
        }

        private void CommandBinding_Increase_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the volume shortcut works whatever has focus.
            e.CanExecute = true;
        }

        /// <summary>
        /// The slider keeps its value between its minimum and maximum.
        /// </summary>
        private void CommandBinding_Increase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Each Increase command raises the volume slider by 10.
            volumectrl.Value += 10;
        }

        private void CommandBinding_Decrease_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_Decrease_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Each Decrease command lowers the volume slider by 10; the slider clamps at its
            // minimum.
            volumectrl.Value -= 10;
        }

        /// <summary>
        /// Esc leaves full screen; other keys do nothing.
        /// </summary>
        private void test_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && currentMaxStatus == 1)
                panelClick_MouseDoubleClick(sender, null);
        }

        private void test_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses on the window and on the menu grid go through the same Esc check.
            test_PreviewKeyDown(sender, e);
        }

        private void gridmenu_KeyDown(object sender, KeyEventArgs e)
        {
            test_PreviewKeyDown(sender, e);
        }

        /// <summary>
        /// Outside full screen the video keeps the size of its grid, as panelClick_MouseDoubleClick sets
        /// it when full screen ends.
        /// </summary>
        private void mainwindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // In full screen the handler leaves the video's size alone.
            if (currentMaxStatus == 0)
            {
                myControl.Width = Mediagrid.ActualWidth;
                myControl.Height = Mediagrid.ActualHeight;
            }
        }

        private void vlc_video_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
