using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BulkUpload.Utils.Win32API;


namespace BulkUpload
{
    public class ImageMgr
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ImageMgr Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Private default constructor for singleton class
        /// </summary>
        private ImageMgr()
        {
            // The index constants below must match the order of images in this list.
            Images imgs = new Images();
            m_imageList = imgs.ImageList;
        }

        #region Alphabetically sorted ImageList member  and its Indexes

        #region Alphabetically sorted ImageList member

        /// <summary>
        /// Alphabetically sorted ImageList member
        /// </summary>
        private readonly ImageList m_imageList;

        #endregion

        #region Alphabetically sorted ImageList Indexes
        public const int AddingProjectsImageIndex = 0;

        /// <summary>
        /// ImageIndex of 'AddingFolders.bmp'
        /// </summary>
        public const int AddingFoldersImageIndex = 1;

        /// <summary>
        /// ImageIndex of 'AddingFiles.bmp'
        /// </summary>
        public const int AddingFilesImageIndex = 2;

        /// <summary>
        /// ImageIndex of 'Refreshing.bmp'
        /// </summary>
        public const int RefreshingImageIndex = 3;

        /// <summary>
        /// ImageIndex of 'Deleting.bmp'
        /// </summary>
        public const int DeletingImageIndex = 4;

        /// <summary>
        /// ImageIndex of 'Saving.bmp'
        /// </summary>
        public const int SavingImageIndex = 5;

        /// <summary>
        /// ImageIndex of 'OpeningFolder.bmp'
        /// </summary>
        public const int OpeningFolderImageIndex = 6;

        /// <summary>
        /// ImageIndex of "LocalDisk.bmp"
        /// </summary>
        public const int LocalDiskImageIndex = 7;

        /// <summary>
        /// ImageIndex of "MappedNetDisk.bmp"
        /// </summary>
        public const int MappedNetDiskImageIndex = 8;


        /// <summary>
        /// ImageIndex of "Directory.bmp"
        /// </summary>
        public const int DirectoryImageIndex = 9;
        /// <summary>
        /// ImageIndex of "Error.bmp"
        /// </summary>
        public const int ErrorImageIndex = 10;

        /// <summary>
        /// ImageIndex of "Warning.bmp"
        /// </summary>
        public const int WarningImageIndex = 11;

        /// <summary>
        /// ImageIndex of "FixedStatus.bmp"
        /// </summary>
        public const int FixedStatusImageIndex = 12;

        /// <summary>
        /// ImageIndex of "ClosedFolder.bmp"
        /// </summary>
        public const int ClosedFolderImageIndex = 13;

        /// <summary>
        /// ImageIndex of blank box
        /// </summary>
        public const int UncheckedBoxImageIndex = 14;

        /// <summary>
        /// ImageIndex of total checked box
        /// </summary>
        public const int CheckedTotalImageIndex = 15;

        /// <summary>
        /// ImageIndex of partial checked box
        /// </summary>
        public const int PartialCheckedImageIndex = 16;

        /// <summary>
        /// ImageIndex of "Library.bmp"
        /// </summary>
        public const int LibraryImageIndex = 17;

        /// <summary>
        /// ImageIndex of "FlieStore.bmp"
        /// </summary>
        public const int FileStoreImageIndex = 18;

        /// <summary>
        /// ImageIndex of "NOTMDMappedFolder.bmp"
        /// </summary>
        public const int NotmappedFolderImageIndex = 19;

        /// <summary>
        /// ImageIndex of "CHECKMarker.bmp"
        /// </summary>
        public const int CheckMarkerImageIndex = 20;

        /// <summary>
        /// ImageIndex of "Workspace.bmp"
        /// </summary>
        public const int WorkspaceImageIndex = 21;

        /// <summary>
        /// ImageIndex of uploaded file
        /// </summary>
        public const int UploadSuccessfulImageIndex = 22;

        /// <summary>
        /// ImageIndex of to-be-uploaded file
        /// </summary>
        public const int UploadFailedImageIndex = 23;

        /// <summary>
        /// ImageIndex of remaining file
        /// </summary>
        public const int UploadRemainingImageIndex = 24;

        /// <summary>
        /// ImageIndex of BlankImage used to insert defaut empty file status image
        /// </summary>
        public const int BlankImageIndex = 25;


        /// <summary>
        /// ImageIndex of NetDisk.bmp
        /// </summary>
        public const int NetDiskImageIndex = 26;


        public const int ExclaimSymbolIndex = 27;


        public const int AddNewFolderIndex = 28;


        public const int AddNewLibFolderIndex = 29;

        public const int VaultLoggedInIndex = 30;

        public const int VaultLoggedOutIndex = 31;

        /// <summary>The state images of the project list: checked and needing attention.</summary>
        public enum SelectImageIndex
        {
            CheckMark = CheckMarkerImageIndex,
            Exclaim = ExclaimSymbolIndex,
        }
        #endregion

        #endregion

        private readonly Dictionary<string, int> m_tagToIndex = new Dictionary<string, int>();

        /// <summary>
        /// The extension includes the dot and keeps its case, so ".DWG" and ".dwg" get separate
        /// cache entries. Names without a dot, or with a dot only at position 0, share the
        /// empty-extension entry.
        /// </summary>
        public int GetFileImageIndex(string fileName)
        {
            string extension = string.Empty;
            int index = fileName.LastIndexOf('.');
            if (index > 0)
            {
                extension = fileName.Substring(index);
            }

            // check history
            int fileImageIndex = 0;
            if (m_tagToIndex.TryGetValue(extension, out fileImageIndex))
            {
                return fileImageIndex;
            }

            Image image = GetImageForFileExtension(extension);

            // dummy image at first
            if (32 == m_imageList.Images.Count)
            {
                int blankImageIndex = m_imageList.Images.IndexOfKey("Blank.bmp");
                m_imageList.Images.Add("notuseimage", m_imageList.Images[blankImageIndex]);
            }

            // The icon is appended and cached, so each extension calls the shell only once per
            // run.
            m_imageList.Images.Add(extension, image);
            fileImageIndex = m_imageList.Images.Count - 1;
            m_tagToIndex.Add(extension, fileImageIndex);
            return fileImageIndex;
        }

        private static Image GetImageForFileExtension(string extension)
        {
            Shell32.SHFILEINFO fi = new Shell32.SHFILEINFO();
            IntPtr hImg;
            // let the shell find the icon for the file type
            // icon | small icon | use file attributes | display name | type name
            uint filesMask = 0x0100 | 0x0001 | 0x0010 | 0x0200 | 0x0400;
            hImg = Shell32.SHGetFileInfo(extension, 0, ref fi, (uint)Marshal.SizeOf(fi), filesMask);
            // The icon handle returned by the shell is converted to a bitmap and never destroyed
            // here.
            Icon icon = Icon.FromHandle(fi.hIcon);
            return icon.ToBitmap();
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing.
        /// </summary>
        public Image GetIndexImage(int imageIndex)
        {
            if(imageIndex < 0 || imageIndex >= m_imageList.Images.Count)
            {
                return null;
            }

            return m_imageList.Images[imageIndex];
        }

        public ImageList Images
        {
            get
            {
                return m_imageList ;
            }
        }

        private static readonly ImageMgr s_instance = new ImageMgr();
    }
}
