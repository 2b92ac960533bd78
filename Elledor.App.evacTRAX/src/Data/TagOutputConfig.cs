/*
 * Packs a tag output choice into 16 bits: bit 15 marks automatic output, and the low byte holds
 * the output type. Implicit conversions to and from int and ushort let the setting be stored as a
 * plain number. The four static presets combine these two parts.
 */
using System;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;

namespace Elledor.App.evacTRAX.Data
{
    struct TagOutputConfig
    {
        private ushort flags;

        public static TagOutputConfig AutoPrint
        {
            get { return new TagOutputConfig { IsAutomatic = true }; }
        }

        public static TagOutputConfig ManualPrint
        {
            // Every bit is zero: not automatic, with OutputType (TagOutputType)0.
            get { return new TagOutputConfig() { }; }
        }

        public static TagOutputConfig ManualEncode
        {
            get { return new TagOutputConfig { OutputType = TagOutputType.SmartCard }; }
        }

        public static TagOutputConfig AutoEncode
        {
            get { return new TagOutputConfig { IsAutomatic = true, OutputType = TagOutputType.SmartCard }; }
        }

        public bool IsAutomatic
        {
            get { return ((flags >> 15) & 0x0001) == 0x0001; }
            // Sets bit 15 and keeps bits 0–10 while clearing bits 11–14. Example: flags 0x0005
            // with true gives 0x8000 | 0x0005 = 0x8005.
            set { flags = (ushort)(Convert.ToUInt16(value) << 15 | flags & 0x07FF); }
        }

        public TagOutputType OutputType
        {
            get { return (TagOutputType)(flags & 0x00FF); }
            // Replaces only the low byte and keeps bit 15. Example: 0x8005 set to a type with
            // value 2 gives 0x8002.
            set { flags = (ushort)((flags & 0xFF00) | (byte)value); }
        }

        public override string ToString()
        {
            switch (OutputType)
            {
                case TagOutputType.Printer:
                    return IsAutomatic ? Resources.TxtAutoPrint : Resources.TxtManualPrint;
                case TagOutputType.SmartCard:
                    return IsAutomatic ? Resources.TxtAutoEncode : Resources.TxtManualEncode;
                default:
                    return Resources.TxtUnknownTagOutput;
            }
        }

        public static implicit operator int(TagOutputConfig config)
        {
            return config.flags;
        }

        public static implicit operator ushort(TagOutputConfig config)
        {
            return config.flags;
        }

        /// <summary>
        /// Keeps only the low 16 bits; for example, 0x18005 becomes 0x8005.
        /// </summary>
        public static implicit operator TagOutputConfig(int flags)
        {
            return new TagOutputConfig { flags = (ushort)(flags & 0xFFFF) };
        }

        public static implicit operator TagOutputConfig(ushort flags)
        {
            return new TagOutputConfig { flags = flags };
        }
    }
}
