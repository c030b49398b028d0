using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace WpfApplication1.Tests
{
    /// <summary>
    /// Drives the native parser through the DllImport signatures that MainWindow declares, and
    /// reads its buffer back as WndProc's 0x2033 does.
    /// </summary>
    public class GPSDataPraserTests : IDisposable
    {
        [DllImport("GPSDataPraser.dll", EntryPoint = "Add", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Add(int x, int y);

        [DllImport("GPSDataPraser.dll", EntryPoint = "PraseData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PraseData(int ext_type, string strpath, IntPtr gpsPtr);

        [DllImport("GPSDataPraser.dll", EntryPoint = "RisterHandle", CallingConvention = CallingConvention.Cdecl)]
        public static extern int RisterHandle(IntPtr p);

        [DllImport("GPSDataPraser.dll", EntryPoint = "GetPoints", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPoints();

        // The parser reads in 64 KiB blocks.
        private const int Block = 65536;

        private static readonly (int hour, int min, int sec, int year, int month, int day, char ns, char ew, float lat, float lon, float speed)[] Fixes =
        {
            (10, 20, 30, 2024, 6, 15, 'N', 'E', 22.54321f, 113.94567f, 35.5f),
            (10, 20, 31, 2024, 6, 15, 'S', 'W', 33.86882f, 151.20929f, 0f),
            (23, 59, 59, 2025, 12, 31, 'N', 'W', 40.71278f, 74.00601f, 61.25f),
        };

        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        private static byte[] Record(int i)
        {
            var f = Fixes[i];
            var bytes = new MemoryStream();
            var w = new BinaryWriter(bytes);
            w.Write(Encoding.ASCII.GetBytes("IQGPSV1.0\0\0\0\0\0\0\0"));
            w.Write(Encoding.ASCII.GetBytes("2024-06-01\0\0\0\0\0\0"));
            foreach (int v in new[] { f.hour, f.min, f.sec, f.year, f.month, f.day })
                w.Write(v);
            w.Write(new[] { (byte)'A', (byte)f.ns, (byte)f.ew, (byte)0 });
            foreach (float v in new[] { f.lat, f.lon, f.speed, 90f })
                w.Write(v);
            foreach (int v in new[] { 1, 2, 3, 0, 1 })
                w.Write(v);
            return bytes.ToArray();
        }

        /// <summary>
        /// Filler, a record, more filler, a record across the first block boundary, a record, and a
        /// tag at the end with less than a record after it.
        /// </summary>
        private void WriteRecording()
        {
            var file = new MemoryStream();
            file.Write(new byte[1000]);
            file.Write(Record(0));
            file.Write(Encoding.ASCII.GetBytes(new string('x', Block - 40 - (int)file.Length)));
            file.Write(Record(1));
            file.Write(Encoding.ASCII.GetBytes("IQGP filler"));
            file.Write(Record(2));
            file.Write(Encoding.ASCII.GetBytes("IQGPS"));
            file.Write(new byte[50]);
            File.WriteAllBytes(path, file.ToArray());
        }

        private static int Parse(int extType, string file, IntPtr buffer)
        {
            RisterHandle(IntPtr.Zero);
            return PraseData(extType, file, buffer);
        }

        [Fact]
        public void StartCallsAdd()
        {
            Assert.Equal(5, Add(1, 4));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void Mp4AndTsGiveWholeRecords(int extType)
        {
            WriteRecording();
            int size = Marshal.SizeOf(typeof(GPSStruct));
            IntPtr buffer = Marshal.AllocHGlobal(size * 7200);
            try
            {
                Assert.Equal(3, Parse(extType, path, buffer));
                Assert.Equal(3, GetPoints());
                for (int i = 0; i < 3; i++)
                {
                    var record = (GPSStruct)Marshal.PtrToStructure(buffer + i * size, typeof(GPSStruct));
                    Assert.Equal("IQGPS", new string(record.IQVer, 0, 5));
                    AssertFix(i, record.rmcinfo.time_hour, record.rmcinfo.time_min, record.rmcinfo.time_sec, record.rmcinfo.Year, record.rmcinfo.Month, record.rmcinfo.Day,
                        record.rmcinfo.NSInd, record.rmcinfo.EWInd, record.rmcinfo.weidu, record.rmcinfo.jingdu, record.rmcinfo.sudu);
                }
                var after = (GPSStruct)Marshal.PtrToStructure(buffer + 3 * size, typeof(GPSStruct));
                Assert.Equal(0, after.rmcinfo.Year);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void MovGivesTheRmcPartAt44ByteSteps()
        {
            WriteRecording();
            int size = Marshal.SizeOf(typeof(GPSStruct_MOV));
            Assert.Equal(44, size);
            IntPtr buffer = Marshal.AllocHGlobal(size * 7200);
            try
            {
                Assert.Equal(3, Parse(1, path, buffer));
                for (int i = 0; i < 3; i++)
                {
                    var r = (GPSStruct_MOV)Marshal.PtrToStructure(buffer + i * size, typeof(GPSStruct_MOV));
                    AssertFix(i, r.time_hour, r.time_min, r.time_sec, r.Year, r.Month, r.Day, r.NSInd, r.EWInd, r.weidu, r.jingdu, r.sudu);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void StopsAt7200Records()
        {
            var file = new MemoryStream();
            for (int i = 0; i < 7201; i++)
                file.Write(Record(i % 3));
            File.WriteAllBytes(path, file.ToArray());
            // One record more than the player allocates, so a write past it would land in the guard.
            IntPtr buffer = Marshal.AllocHGlobal(96 * 7201);
            try
            {
                Marshal.Copy(new byte[96], 0, buffer + 96 * 7200, 96);
                Assert.Equal(7200, Parse(0, path, buffer));
                Assert.Equal(0, Marshal.ReadInt32(buffer + 96 * 7200 + 32 + 12));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void MissingFileGivesMinusOneAndAZeroedBuffer()
        {
            WriteRecording();
            IntPtr buffer = Marshal.AllocHGlobal(96 * 7200);
            try
            {
                // The buffer holds three records before the second call.
                Assert.Equal(3, Parse(0, path, buffer));

                Assert.Equal(-1, Parse(0, path + ".missing", buffer));
                Assert.Equal(0, GetPoints());
                byte[] after = new byte[96 * 7200];
                Marshal.Copy(buffer, after, 0, after.Length);
                Assert.All(after, b => Assert.Equal(0, b));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static void AssertFix(int i, int hour, int min, int sec, int year, int month, int day, char ns, char ew, float lat, float lon, float speed)
        {
            var f = Fixes[i];
            Assert.Equal((f.hour, f.min, f.sec), (hour, min, sec));
            Assert.Equal((f.year, f.month, f.day), (year, month, day));
            Assert.Equal((f.ns, f.ew), (ns, ew));
            Assert.Equal((f.lat, f.lon, f.speed), (lat, lon, speed));
        }
    }
}
