namespace Elledor.Smartcard
{
    /// <summary>
    /// General (personnel) container: pages 1 and 2, card blocks 6 to 31 on each (52 blocks, 416 bytes), opened
    /// with the debit keys that SetApplicationKeys gives these pages. Same layout as Container2.
    /// </summary>
    public class Container1 : DataContainer
    {
        /// <summary>
        /// Field initializers run before the base constructor, so these defaults are already in
        /// place if Init is reached during construction. Both pages use the volatile key slot, and
        /// nothing in this class changes it.
        /// </summary>
        private byte key_slot1 = keyslot_volatile;
        private byte key_slot2 = keyslot_volatile;
        /// <summary>
        /// These defaults are the same keys the Salamander case picks, so an unhandled appKey on a
        /// first Init still gives both pages a key.
        /// </summary>
        private byte[] key1 = iClassConnection.cardkey0d_elledor;
        private byte[] key2 = iClassConnection.cardkey0d_elledor;

        #region Constructor

        /// <summary>
        /// This only passes appKey on to the base class. Key choice and the block table are set up
        /// in Init.
        /// </summary>
        public Container1(ApplicationKey_enum appKey) : base(appKey)
        {
        }

        public override void Init(ApplicationKey_enum appKey)
        {
            // Any appKey other than Factory or Salamander leaves key1 and key2 unchanged. That
            // means the field defaults on a first call, or whatever an earlier Init chose.
            switch (appKey)
            {
                // Factory gives each page its own key: cardkey1d for page 1 and cardkey2d for page
                // 2.
                case ApplicationKey_enum.Factory:
                    key1 = iClassConnection.cardkey1d;
                    key2 = iClassConnection.cardkey2d;
                    break;
                // Salamander opens both pages with the same key.
                case ApplicationKey_enum.Salamander:
                    key1 = iClassConnection.cardkey0d_elledor;
                    key2 = iClassConnection.cardkey0d_elledor;
                    break;
            }

            // Keys must be chosen before Blocks is built, because each entry is handed the key1 or
            // key2 array held at that moment. Reassigning the fields afterwards does not change
            // entries already built, so a key change needs Init to run again. Entry i maps to page
            // 1 + i / 26 and block 6 + i % 26; for example, entry 30 is page 2, block 10. Every
            // block starts as eight 0xFF bytes, and page 1 entries take key_slot1/key1 while page
            // 2 entries take key_slot2/key2.
            ContainerID = new byte[2] { BasePrefix, Container1 };
            // Entries 0 to 25 are page 1 and entries 26 to 51 page 2, blocks 6 to 31 each.
            Blocks = new DataContainer.Container[52] {
                new Container( /*0*/0, 1, 6, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*1*/0, 1, 7, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*2*/0, 1, 8, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*3*/0, 1, 9, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*4*/0, 1, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*5*/0, 1, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*6*/0, 1, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*7*/0, 1, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*8*/0, 1, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*9*/0, 1, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*10*/0, 1, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*11*/0, 1, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*12*/0, 1, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*13*/0, 1, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*14*/0, 1, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*15*/0, 1, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*16*/0, 1, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*17*/0, 1, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*18*/0, 1, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*19*/0, 1, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*20*/0, 1, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*21*/0, 1, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*22*/0, 1, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*23*/0, 1, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*24*/0, 1, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*25*/0, 1, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),

                new Container( /*26*/0, 2, 6, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*27*/0, 2, 7, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*28*/0, 2, 8, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*29*/0, 2, 9, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*30*/0, 2, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*31*/0, 2, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*32*/0, 2, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*33*/0, 2, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*34*/0, 2, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*35*/0, 2, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*36*/0, 2, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*37*/0, 2, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*38*/0, 2, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*39*/0, 2, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*40*/0, 2, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*41*/0, 2, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*42*/0, 2, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*43*/0, 2, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*44*/0, 2, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*45*/0, 2, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*46*/0, 2, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*47*/0, 2, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*48*/0, 2, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*49*/0, 2, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*50*/0, 2, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*51*/0, 2, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
            };
        }
        #endregion
    }
}
