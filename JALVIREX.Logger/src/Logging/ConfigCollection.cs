/*
 * Generic System.Configuration element collection whose entries supply their own keys.
 * GetElementKey casts each element to ConfigCollectionElement and asks it for its key, rejecting
 * null with ArgumentNullException. CreateNewElement builds a fresh T through the new() constraint
 * whenever an entry is read.
 */
namespace JALVIREX.Logger.Logging
{
    using System;
    using System.Configuration;

    public abstract class ConfigCollectionElement : ConfigurationElement
    {
        public abstract object GetElementKey();
    }

    public class ConfigCollection<T> : ConfigurationElementCollection where T: ConfigCollectionElement, new()
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return ((ConfigCollectionElement)element).GetElementKey();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }
    }
}
