namespace WpfApplication1
{
    public struct AXIS_DATA
    {
        public uint Xacc;
        public uint Yacc;
        public uint Zacc;
    }

    /// <summary>
    /// Field order and Pack=1 must match the recorded bytes exactly. With the default ANSI
    /// marshalling each char array is 16 bytes, so the whole record is 16+16+44+20 = 96 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct GPSStruct
    {
        //头部数据 文件类型 IQGPS 版本 V1.0
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] IQVer;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] IQBuildDate;
        public RMCINFO rmcinfo;
        public Gsensor_Data gs_data;
    }

    /// <summary>
    /// This has the same fields in the same order as RMCINFO, so a change to one layout must be
    /// made in both. It marshals to 24 bytes of int, 4 of char and 16 of float, 44 in all.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct GPSStruct_MOV
    {
        public int time_hour;
        public int time_min;
        public int time_sec;

        public int Year;
        public int Month;
        public int Day;

        /// <summary>
        /// Each char marshals as a single byte here, so status, NSInd, EWInd and reserved fill one
        /// 4-byte block before the floats.
        /// </summary>
        public char status;               /*! Status ('V'= Navigation receiver warning)A=active/V=void */
        public char NSInd;               /*! North/South indicator 'N'=north of equator,'S'=south of equator*/
        public char EWInd;                /*! East/West indicator 'E'=east of Prime Meridian,'W'=west of Prime Meridian*/
        public char reserved;

        public float weidu;               /*! Latitude  Degrees,+ is North, - is South*/
        public float jingdu;              /*! Longitude Degrees,+ is East, - is West */
        public float sudu;                /*! Speed over ground km/h*/
        public float Angle;              /*! Course over ground in degrees from true north*/

    }




        /// <summary>
        /// Enums default to an int base type, so each enum field takes 4 bytes of the record.
        /// Changing the base type would shift every following field.
        /// </summary>
        public enum GSENSOR_ORIENT
    {
        //竖直状态
        GSENSOR_ORIENT_0 = 0x0,//横屏正放         
        GSENSOR_ORIENT_90 = 0x1,//竖屏正放
        GSENSOR_ORIENT_180 = 0x2,//屏幕顶部向下的顺屏中中放
        GSENSOR_ORIENT_270 = 0x3,//横屏反放
    }

    public enum GSENSOR_SHAKE
    {
        GSENSOR_SHAKE_LEFT = 0x0,
        GSENSOR_SHAKE_RIGHT = 0x1,
    }
    /// <summary>
    /// Axis takes 12 bytes and Ori and SH take 4 each, so this struct is 20 bytes.
    /// </summary>
    public struct Gsensor_Data
    {
        public AXIS_DATA Axis;
        public GSENSOR_ORIENT Ori;
        public GSENSOR_SHAKE SH;
    }



    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct RMCINFO
    {
        public int time_hour;
        public int time_min;
        public int time_sec;

        public int Year;
        public int Month;
        public int Day;

        public char status;               /*! Status ('V'= Navigation receiver warning)A=active/V=void */
        public char NSInd;               /*! North/South indicator 'N'=north of equator,'S'=south of equator*/
        public char EWInd;                /*! East/West indicator 'E'=east of Prime Meridian,'W'=west of Prime Meridian*/
        public char reserved;

        public float weidu;               /*! Latitude  Degrees,+ is North, - is South*/
        public float jingdu;              /*! Longitude Degrees,+ is East, - is West */
        public float sudu;                /*! Speed over ground km/h*/
        public float Angle;              /*! Course over ground in degrees from true north*/

    }

  
}
