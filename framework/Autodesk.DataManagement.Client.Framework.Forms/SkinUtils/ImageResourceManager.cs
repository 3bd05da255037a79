using System;
using System.Collections.Generic;
using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    /// <summary>
    /// The client's image pools ("stock16x16", "stock32x32", ...): each plug-in merges its images
    /// under a category of its own, each with a default, a dark and a light theme variant, and
    /// reads them back by id in the variant of the current theme.
    /// </summary>
    public class ImageResourceManager
    {
        private readonly Dictionary<string, Dictionary<short, Image[]>> m_pools = new Dictionary<string, Dictionary<short, Image[]>>();

        /// <summary> One image id with its default, dark and light theme images. </summary>
        public class ResourceMap<T> where T : struct
        {
            public ResourceMap(T id, Image defaultImage, Image darkImage, Image lightImage)
            {
                Id = id;
                DefaultImage = defaultImage;
                DarkImage = darkImage;
                LightImage = lightImage;
            }

            public T Id { get; private set; }
            public Image DefaultImage { get; private set; }
            public Image DarkImage { get; private set; }
            public Image LightImage { get; private set; }
        }

        /// <summary> Adds (or replaces) the images of a category in a pool. </summary>
        public void MergeAssemblyImages<T>(string pool, string category, ResourceMap<T>[] map) where T : struct
        {
            Dictionary<short, Image[]> images;
            string key = pool + "|" + category;
            if (!m_pools.TryGetValue(key, out images))
                m_pools[key] = images = new Dictionary<short, Image[]>();
            foreach (ResourceMap<T> entry in map)
                images[Convert.ToInt16(entry.Id)] = new[] { entry.DefaultImage, entry.DarkImage, entry.LightImage };
        }

        /// <summary> The image of an id in the current theme's variant; null when the category has no such image. </summary>
        public Image GetImage(string pool, string category, short id)
        {
            Dictionary<short, Image[]> images;
            Image[] variants;
            if (!m_pools.TryGetValue(pool + "|" + category, out images) || !images.TryGetValue(id, out variants))
                return null;
            bool dark = WinFormsTheme.Instance.CurrentTheme == Theme.Dark;
            return (dark ? variants[1] : null) ?? variants[0];
        }

        /// <summary> The pool's image for the file's extension (category: the extension, id 0); null when none is merged. </summary>
        public Image FindExtensionImage(string pool, string fileName)
        {
            return GetImage(pool, System.IO.Path.GetExtension(fileName).ToLowerInvariant(), 0);
        }
    }
}
