/*
 * Declares fixed-size value types laid out to match native document-manager objects: an 8-byte
 * adapter and two 24-byte iterator types nested inside it. Each type names a single long field,
 * and the explicit Size reserves the remaining bytes. Only the mutable iterator defines copy
 * construction and destruction, and both forward their pointers to native routines. The const
 * iterator has no such members.
 */
namespace acap{

        // --- class --- VaacDocManagerAdapter ---
        [System.Runtime.InteropServices.StructLayout(
            System.Runtime.InteropServices.LayoutKind.Sequential  ,
            Size = 8 )]
        [System.Runtime.CompilerServices.NativeCppClass]
        internal struct VaacDocManagerAdapter{

                /// <summary>
                /// Fills the whole 8-byte size, so the adapter is exactly one long wide.
                /// </summary>
                private long m_data;

                // --- struct --- mutable_document_iterator ---
                [System.Runtime.InteropServices.StructLayout(
                    System.Runtime.InteropServices.LayoutKind.Sequential  ,
                    Size = 24 )]
                [System.Runtime.CompilerServices.NativeCppClass, System.CLSCompliant(false)]
                public unsafe struct mutable_document_iterator{

                        /// <summary>
                        /// Names only the first 8 of the iterator's 24 bytes; the rest exist only
                        /// through the Size setting.
                        /// </summary>
                        private long m_data;

                        [System.Runtime.CompilerServices.SpecialName]
                        public static void CopyConstruct( mutable_document_iterator* target, mutable_document_iterator* source )
                        {
                                // A null target skips the native copy, in the same way as
                                // NativeBuffer.CopyConstruct.
                                if (target != null)
                                {
                                        NativeMethods.CopyDocumentIterator(target, source);
                                }
                        }

                        [System.Runtime.CompilerServices.SpecialName]
                        public static void Destroy( mutable_document_iterator* iterator )
                        {
                                NativeMethods.DestroyDocumentIterator(iterator);
                        }

                } // --- struct ---  mutable_document_iterator


                // --- struct --- const_document_iterator ---
                [System.Runtime.InteropServices.StructLayout(
                    System.Runtime.InteropServices.LayoutKind.Sequential  ,
                    Size = 24 )]
                [System.Runtime.CompilerServices.NativeCppClass, System.CLSCompliant(false)]
                public struct const_document_iterator{
                        /// <summary>
                        /// Like the mutable iterator, it names 8 of its 24 bytes, but it declares
                        /// no copy or destroy member.
                        /// </summary>
                        private long m_data;
        } // --- struct ---  const_document_iterator

    }; // --- class ---  VaacDocManagerAdapter

};
