/*
 * Static string markers told apart by nullness: _safe_true holds a shared readonly string, and
 * _safe_false holds null.
 */
using System;

namespace msclr
{
    internal struct _detail_class
    {
        public static String _safe_true = dummy_struct.dummy_string;
        public static String _safe_false = null;

        public struct dummy_struct
        {
            public static readonly String dummy_string = "";
        }
    }
}
