/*
 * Holds the bare extension strings that the select-file filters put into their extension arrays,
 * with one named field per extension. Most are lowercase, the CATIA ones keep mixed case, and a
 * few end in a wildcard asterisk.
 */
namespace Connectivity.Inventor.Forms.Utils
{
    public static class FileExtensions
    {
        /// <summary>
        /// Values carry no leading dot, for example "iam" and not ".iam". The fields are static
        /// readonly rather than const, so other assemblies read the value at run time instead of
        /// copying it in at build time.
        /// </summary>
        public static readonly string IAM_EXT = "iam";
        public static readonly string IPJ_EXT = "ipj";
        public static readonly string IPT_EXT = "ipt";
        public static readonly string IPN_EXT = "ipn";
        public static readonly string IDW_EXT = "idw";
        public static readonly string DWG_EXT = "dwg";
        public static readonly string IDE_EXT = "ide";
        public static readonly string STE_EXT = "ste";
        public static readonly string STEP_EXT = "step";
        public static readonly string STP_EXT = "stp";
        public static readonly string EXP_EXT = "exp";
        public static readonly string CGR_EXT = "cgr";
        public static readonly string DLV3_EXT = "dlv3";
        public static readonly string MODEL_EXT = "model";
        public static readonly string SESSION_EXT = "session";
        /// <summary>
        /// Mixed case is kept as written here, unlike the all-lowercase entries above it.
        /// </summary>
        public static readonly string CATPART_EXT = "CATPart";
        public static readonly string CATPRODUCT_EXT = "CATProduct";
        public static readonly string PRT_EXT = "prt";
        /// <summary>
        /// This differs from PRT_EXT only by the trailing asterisk, so the two strings are not
        /// interchangeable. The same holds for ASM_X_EXT and NEU_X_EXT.
        /// </summary>
        public static readonly string PRT_X_EXT = "prt*";
        public static readonly string ASM_EXT = "asm";
        public static readonly string ASM_X_EXT = "asm*";
        public static readonly string NEU_X_EXT = "neu*";
        public static readonly string G_EXT = "g";
        public static readonly string SLDPRT_EXT = "sldprt";
        public static readonly string SLDASM_EXT = "sldasm";
        public static readonly string IGS_EXT = "igs";
        public static readonly string IGE_EXT = "ige";
        public static readonly string IGES_EXT = "iges";
        public static readonly string SAT_EXT = "sat";
        public static readonly string IDV_EXT = "idv";
        public static readonly string LCK_EXT = "lck";
        public static readonly string BAK_EXT = "bak";
        public static readonly string TMP_EXT = "tmp";
        public static readonly string WIRE_EXT = "wire";
        public static readonly string DWF_EXT = "dwf";
        public static readonly string DWFX_EXT = "dwfx";
        public static readonly string DXF_EXT = "dxf";
        public static readonly string BRD_EXT = "brd";
        public static readonly string EMN_EXT = "emn";
        public static readonly string BDF_EXT = "bdf";
        public static readonly string IDB_EXT = "idb";
        public static readonly string X_B_EXT = "x_b";
        public static readonly string X_T_EXT = "x_t";
        public static readonly string STL_EXT = "stl";
        public static readonly string STLA_EXT = "stla";
        public static readonly string STLB_EXT = "stlb";
        public static readonly string JT_EXT = "jt";
        /// <summary>
        /// The leading underscore is there because a C# identifier cannot begin with a digit. The
        /// value is just "3dm", which the Rhino filter uses.
        /// </summary>
        public static readonly string _3DM_EXT = "3dm";
        public static readonly string PAR_EXT = "par";
        public static readonly string PSM_EXT = "psm";
        public static readonly string RVT_EXT = "rvt";
    }
}
