/*
 * Holds the program's interface text as parallel string arrays, one per language, where each
 * position names the same item in every array. Index 0 is the window title, 1 is "File", 2 is
 * "Setting", and 19 and 20 are the speed units. Callers pick an array and read by index, so adding
 * a string means appending it to every array at the same position.
 */
using System;

namespace WpfApplication1
{
    public class lang
    {
        /// <summary>
        /// Returns 0 regardless of the arrays below.
        /// </summary>
        public int getLanCount()
        {
            return 0;
        }

        /// <summary>
        /// Index 36 is the long About text, and 38 and 39 are the mute and restore-volume prompts;
        /// the other arrays keep these positions.
        /// </summary>
        public String[] english = { "LANDAVEL DVR GPS Player V3_2.20 Release", "File", "Setting", "Exit", "Map", "Unit", "Language", "Chinese", "English", "Japanese", "Vietnamese", "Baidu map", "Google Map", "Play", "Pause", "Play the next video", "Play the last video", "Screenshots", "System Setting", "km/h", "mph", "Ok", "Cancel", "Stop", "Back forward", "Fast forward", "Add File", "Delete File", "Open", "File Name", "Date", "Size", "Acceleration", "Speed curve", "Full Screen", "About", "It is a video player synchronizing with GPS data, any question you hold, please contact local device supplier.", "Open Folder","Click silence","Click to restore volume" };
        public String[] chinese = { "JMS行车记录仪GPS播放器  V3_2.20 Release", "文件", "设置", "退出", "地图", "单位", "语言", "中文", "英文", "日文", "越文", "百度地图", "谷歌地图", "点击播放视频", "点击暂停视频", "播放下一个视频", "播放上一个视频", "截屏", "系统设置", "公里/时", "英里/时", "确定", "取消", "停止", "快退", "快进", "添加文件", "删除文件", "打开", "文件名", "日期", "大小", "加速度曲线", "速度曲线", "全屏", "关于", "这是一款可支持GPS轨迹和视频同步的播放器，如有问题，请联系当地设备服务提供商！","打开文件夹","点击静音","点击恢复音量" };

        /// <summary>
        /// Not every entry is translated; jplish keeps Baidu Map, Google Map and About in English
        /// at 11, 12 and 35.
        /// </summary>
        public String[] jplish = { "LANDAVEL DVR GPS Player V3_2.20 Release","ファイル", "設定", "閉じる", "地図", "単位", "言語", "中国語", "英語", "日本語", "ベトナム語", "Baidu Map", "Google Map", "再生", "一時停止", "次の動画を再生", "前の動画を再生", "スクリーンショット", "システム設定", "km/h", "mph", "確認", "キャンセル", "ストップ", "巻き戻し", "早送り", "ファイルを追加", "リストを消去します", "ファイルを開く", "ファイル名", "日付", "サイズ", "加速度曲線", "速度曲線", "フルスクリーン表示", "About", "GPSデータと同期するビデオプレーヤーです。", "フォルダを開く", "ミュートをクリックします", "音量を復元するにはクリックしてください" };
        /// <summary>
        /// twchinese follows the same order in traditional characters; its index 7 labels
        /// simplified Chinese.
        /// </summary>
        public String[] twchinese = { "LANDAVEL DVR行車記錄儀GPS播放器  V3_2.20 Release", "文件", "設置", "退出", "地圖", "單位", "語言", "中文簡體", "英文", "日文", "越文", "百度地圖", "谷歌地圖", "點擊播放視頻", "點擊暫停視頻", "播放下一個視頻", "播放上一個視頻", "截屏", "系統設置", "公里/時", "英里/時", "確定", "取消", "停止", "快退", "快進", "添加文件", "刪除文件", "打開", "文件名", "日期", "大小", "加速度曲線", "速度曲線", "全屏", "關於", "這是一款支持GPS軌跡和視頻同步的播放器，如有問題，請聯繫當地設備服務提供商！", "打開資料夾" , "點擊靜音", "點擊恢復音量" };
        public String[] valish = {"LANDAVEL DVR GPS Player V3_2.20 Release","hồ sơ", "thiết lập", "Thoát", "bản đồ", "đơn vị", "ngôn ngữ", "Trung Quốc", "Anh", "Nhật Bản", "tiếng việt", "Baidu Map", "Google Map", "Nhấn vào đây để chơi video", "Nhấp để tạm dừng video", "Phát video tiếp theo", "Chơi trên một video", "Ảnh chụp màn hình", "Cài đặt hệ thống", "Km/h", "Mil/h", "xác định", "bị hủy bỏ", "dừng lại", "Rewind", "nhanh chóng chuyển tiếp", "Add file", "delete Files", "mở", "mở......", "ngày", "kích thước", "đường cong tăng tốc", "đường cong tốc độ", "Full Screen", "trên", "Phần mềm phát video với thông tin bản đồ, mọi thắc mắc vui lòng liên hệ nhà sản xuất", "Mở thư mục", "Ấn nút lặng", "Nhấn vào để phục hồi âm lượng" };
    }
}
