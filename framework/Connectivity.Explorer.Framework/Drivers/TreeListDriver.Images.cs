using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework.Util;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.Framework
{
    public partial class TreeListDriver
    {
        private ImageInfoList m_imageInfoListField;

        /// <summary> The images the nodes show; the tree's select images come from it. </summary>
        protected ImageInfoList m_imageInfoList
        {
            get
            {
                if (m_imageInfoListField == null)
                {
                    m_imageInfoListField = new ImageInfoList(false);
                    m_treeList.SelectImageList = m_imageInfoListField.ImageList;
                }
                return m_imageInfoListField;
            }
        }

        /// <summary> Gives each node the image of its object. </summary>
        protected void ApplyNodeImage(TreeListNode node, ImageInfo image)
        {
            if (image != null)
                node.SelectImageIndex = node.ImageIndex = m_imageInfoList.GetImageIndex(image);
        }
    }
}
