/*
 * Describes one fixed-width racer record whose byte layout comes from its fields in declaration
 * order: text is held in fixed-length byte arrays and numbers in 4-byte floats, packed with no
 * padding, for 243 bytes per record. The string properties take no space in the record; they
 * decode the arrays as UTF-8 without trimming. The Bib, Pos1 and Pos2 setters replace their arrays
 * with the bytes of the new text. Moving, adding or resizing a field shifts every later offset and
 * changes the record size Decode uses.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SprintTool.Code
{
    /// <summary>
    /// Pack = 1 keeps the marshaled size equal to the sum of the field sizes, so each field's
    /// offset is the total of the sizes declared before it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Racer_Load
    {
        /// <summary>
        /// These are the first 40 bytes of the record, and ReadRecords checks the decoded name for
        /// its deleted marker.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] name;
        public string Name { get {
                return Encoding.UTF8.GetString(name); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Card;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Club;

        /// <summary>
        /// This field starts at byte 52 (40 + 7 + 5). SeedValue parses this text as a decimal and
        /// throws if the text is not a number.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Seed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] bib;
        /// <summary>
        /// Team decodes the Group array declared further down, and Gender decodes the single
        /// byteGender byte.
        /// </summary>
        public string Team { get { return Encoding.UTF8.GetString(Group); } }
        public string Gender { get { return Encoding.UTF8.GetString(byteGender); } }
        /// <summary>
        /// The setter stores the bytes exactly as given. Callers format with {0,3}, so numbers
        /// below 1000 fill exactly the three bytes the layout reserves.
        /// </summary>
        public string Bib { get { return Encoding.UTF8.GetString(bib); } set { bib = Encoding.UTF8.GetBytes(value); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst =3)]
        public byte[] SPos1;
        public string Pos1 { get { return Encoding.UTF8.GetString(SPos1); } set { SPos1 = Encoding.UTF8.GetBytes(value); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] SPos2;
        public string Pos2 { get { return Encoding.UTF8.GetString(SPos2); } set { SPos2 = Encoding.UTF8.GetBytes(value); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] div;
        public string Div { get { return Encoding.UTF8.GetString(div); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] YOB2;
        /// <summary>
        /// UnmanagedType.R4 writes each float as a 4-byte single, which matches the size of float
        /// itself.
        /// </summary>
        [MarshalAs(UnmanagedType.R4)]
        public float TotalTime;
        [MarshalAs(UnmanagedType.R4)]
        public float RPoints;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Stat1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Stat2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Gate;
        [MarshalAs(UnmanagedType.R4)]
        public float FacTime1;
        [MarshalAs(UnmanagedType.R4)]
        public float FacTime2;
        [MarshalAs(UnmanagedType.R4)]
        public float Time1;
        [MarshalAs(UnmanagedType.R4)]
        public float Time2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] YOB4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Nat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] byteGender;

        /// <summary>
        /// decimal.Parse follows the current culture's number format. ScoreCalculation sorts and
        /// compares on this value, and the text is parsed again on every access.
        /// </summary>
        public decimal SeedValue { get { return decimal.Parse(Encoding.UTF8.GetString(Seed)); } }
        public string YOB { get { return Encoding.UTF8.GetString(YOB4); } }
        [MarshalAs(UnmanagedType.R4)]
        public float BestTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] rank;
        public string Rank { get { return Encoding.UTF8.GetString(rank); } }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] LdrOrder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] HldOrder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] FinOrder;
        [MarshalAs(UnmanagedType.R4)]
        public float pDH;
        [MarshalAs(UnmanagedType.R4)]
        public float pSL;
        [MarshalAs(UnmanagedType.R4)]
        public float pGS;
        [MarshalAs(UnmanagedType.R4)]
        public float pSC;
        [MarshalAs(UnmanagedType.R4)]
        public float pSG;
        [MarshalAs(UnmanagedType.R4)]
        public float pSX;
        [MarshalAs(UnmanagedType.R4)]
        public float pKK;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] rSX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] Group;

        public string Status1 { get { return Encoding.UTF8.GetString(Stat1); }}
        public string Status2 { get { return Encoding.UTF8.GetString(Stat2); } }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] SPtsLR;
        [MarshalAs(UnmanagedType.R4)]
        public float GrpFac;
        [MarshalAs(UnmanagedType.R4)]
        public float TmpTme;
        [MarshalAs(UnmanagedType.R4)]
        public float TmpOrder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ALCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] SXCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] LdrBib;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] LdrStat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] FinRnk;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] DSQGate2;
        [MarshalAs(UnmanagedType.R4)]
        public float RecVer;
        /// <summary>
        /// These are the last two bytes of each 243-byte record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] CRLF;
    }
}
