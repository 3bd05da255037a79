/*
 * Holds an input file reference built on BaseRef's id, path and optional operation provider id,
 * and adds static helpers that copy lists of these references, convert FileReference items into
 * them, and expand them into host-view references.
 */
using JALVIREX.Common.Utils;
using System;
using System.Collections.Generic;

namespace JALVIREX.Core.FileReferences
{
    [Serializable]
    public sealed class FileReferenceIn : BaseRef, ICloneable
    {
        public FileReferenceIn(string refId, string path) : base(refId, path)
        {
        }

        public FileReferenceIn(string refId, string path, Guid? operationProviderId) : base(refId, path, operationProviderId)
        {
        }

        public FileReferenceIn(BaseRef baseRef) : base(baseRef)
        {
        }

        /// <summary>
        /// Hides the base Path so that callers holding this type can read the path but not set it.
        /// </summary>
        public new string Path
        {
            get => base.Path;
            private set
            {
                base.Path = value;
            }
        }

        public static IList<FileReferenceIn> CloneList(IEnumerable<FileReferenceIn> refs)
        {
            IList<FileReferenceIn> newRefs = new List<FileReferenceIn>();
            // A null sequence yields an empty list, not null.
            if (refs != null)
            {
                foreach (FileReferenceIn fileRef in refs)
                {
                    // Clone always builds a FileReferenceIn, so the cast does not produce null.
                    newRefs.Add(fileRef.Clone() as FileReferenceIn);
                }
            }
            return newRefs;
        }

        public static IList<JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.FileReferenceIn> MAFList(IEnumerable<FileReferenceIn> refs)
        {
            IList<JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.FileReferenceIn> newRefs = new List<JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.FileReferenceIn>();
            if (refs != null)
            {
                foreach (Core.FileReferences.FileReferenceIn fileRef in refs)
                {
                    // RefId may hold several ids joined by GlobalConstants.Separator; each
                    // non-empty piece becomes its own host-view reference with the same Path and
                    // OperationProviderId, so two joined ids give two entries.
                    foreach (string refId in fileRef.RefId.Split(new string[] { GlobalConstants.Separator }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        newRefs.Add(new JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.FileReferenceIn(refId, fileRef.Path, fileRef.OperationProviderId));
                    }   
                } 
            }
            return newRefs;
        }

        public static IList<FileReferenceIn> ConvertToFileReferenceIns(IEnumerable<Core.FileReferences.FileReference> refs)
        {
            IList<FileReferenceIn> newRefs = new List<FileReferenceIn>();
            if (refs != null)
            {
                foreach (Core.FileReferences.FileReference fileRef in refs)
                {
                    // Goes through the BaseRef copy constructor.
                    newRefs.Add(new FileReferenceIn(fileRef));
                }
            }
            return newRefs;
        }

        public object Clone()
        {
            // Copies the id, path and provider id into a new instance.
            return new FileReferenceIn(base.RefId, base.Path, base.OperationProviderId);
        }
    }
}
