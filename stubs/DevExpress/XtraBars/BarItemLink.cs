// Stand-in for DevExpress.XtraBars' item links: a link of a menu to one of its items, with the
// caption it shows and a tag the caller may keep on it.
namespace DevExpress.XtraBars
{
    public partial class BarItemLink
    {
        private readonly LinkPersistInfo m_info;

        internal BarItemLink(LinkPersistInfo info)
        {
            m_info = info;
        }

        public BarItem Item
        {
            get { return m_info.Item; }
        }

        public string Caption
        {
            get { return m_info.Item.Caption; }
            set { m_info.Item.Caption = value; }
        }

        /// <summary> The caller's tag, kept with the menu entry. </summary>
        public object Data
        {
            get { return m_info.Data; }
            set { m_info.Data = value; }
        }
    }

    public partial class LinkPersistInfo
    {
        /// <summary> The tag of the entry's link. </summary>
        public object Data { get; set; }
    }
}
