using System;
using System.Configuration;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    /**
    *  @class    PeriphCollection
    *  @ingroup  ReaderPCExt
    *  @brief    Inherits the configuration collection element, containing
    *             all items of PeriphConfigElement (the "devices" of ConfiguredHardware).
    *             Built like SerialPortCollection: a new collection holds one default element,
    *             so a new ConfiguredHardware's Devices[0] can be filled in directly.
    */
    public class PeriphCollection
        : ConfigurationElementCollection
    {
        /// <summary>
        /// The default element added here gives a new collection a Count of 1, so Devices[0] can be
        /// filled in without an Add. Code that needs an empty collection must call Clear first.
        /// </summary>
        public PeriphCollection()
        {
            Add((PeriphConfigElement)CreateNewElement());
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
        }

        public new int Count
        {
            get { return base.Count; }
        }

        public PeriphConfigElement this[int index]
        {
            get { return (PeriphConfigElement)BaseGet(index); }
            set
            {
                // The old entry is removed first so the new element takes this index. Otherwise
                // the old one would be pushed along to the next index.
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);
                BaseAdd(index, value);
            }
        }

        public new PeriphConfigElement this[string Name]
        {
            get { return (PeriphConfigElement)BaseGet(Name); }
        }

        public int IndexOf(PeriphConfigElement element)
        {
            return BaseIndexOf(element);
        }

        public void Add(PeriphConfigElement element)
        {
            BaseAdd(element);
        }

        protected override void BaseAdd(ConfigurationElement element)
        {
            // throwIfExists is false, so adding an element whose Name is already present replaces
            // that element instead of throwing.
            BaseAdd(element, false);
        }

        public void Remove(PeriphConfigElement element)
        {
            // An element that is not in the collection is ignored. A present one is removed by its
            // Name key.
            if (BaseIndexOf(element) >= 0)
                BaseRemove(element.Name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            return new PeriphConfigElement(elementName);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PeriphConfigElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((PeriphConfigElement)element).Name;
        }
    }
}
