namespace Elledor.Smartcard
{
    /// <summary>
    /// Company container: pages 5 and 6, card blocks 6 to 31 on each (52 blocks, 416 bytes), opened
    /// with the debit keys that SetApplicationKeys gives these pages. Same layout as Container2.
    /// </summary>
    public class Container3 : DataContainer
    {
        /// <summary>
        /// Both pages use the volatile key slot. Only the key bytes change between application
        /// keys.
        /// </summary>
        private byte key_slot1 = keyslot_volatile;
        private byte key_slot2 = keyslot_volatile;
        /// <summary>
        /// These defaults stay in force for any ApplicationKey_enum value that Init does not list.
        /// C# runs field initializers before the base constructor, so they are already set if Init
        /// is reached from there.
        /// </summary>
        private byte[] key1 = iClassConnection.cardkey2d_elledor;
        private byte[] key2 = iClassConnection.cardkey2d_elledor;

        #region Constructor

        /// <summary>
        /// All setup happens in Init. The constructor only forwards appKey to DataContainer.
        /// </summary>
        public Container3(ApplicationKey_enum appKey) : base(appKey)
        {
        }

        /// <summary>
        /// Picks the page keys first and then rebuilds Blocks, because every entry takes key1 or
        /// key2 at the moment it is built. Reassigning key1 or key2 afterwards does not reach
        /// entries already in Blocks. Calling Init again replaces all 52 entries.
        /// </summary>
        public override void Init(ApplicationKey_enum appKey)
        {
            switch (appKey)
            {
                case ApplicationKey_enum.Factory:
                    // Factory keys: each page gets its own debit key, cardkey5d for page 5 and
                    // cardkey6d for page 6.
                    key1 = iClassConnection.cardkey5d;
                    key2 = iClassConnection.cardkey6d;
                    break;
                case ApplicationKey_enum.Salamander:
                    // Salamander keys: one key opens both pages, the same one the field defaults
                    // hold.
                    key1 = iClassConnection.cardkey2d_elledor;
                    key2 = iClassConnection.cardkey2d_elledor;
                    break;
            }

            // The two-byte ID is BasePrefix followed by this container's own code. Each block
            // entry below starts as eight 0xFF bytes, so 26 blocks per page give 208 bytes and
            // both pages give 416.
            ContainerID = new byte[2] { BasePrefix, Container3 };
            // Entries 0 to 25 are page 5 and entries 26 to 51 page 6, blocks 6 to 31 each.
            Blocks = new DataContainer.Container[52] {
                new Container( /*0*/0, 5, 6, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*1*/0, 5, 7, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*2*/0, 5, 8, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*3*/0, 5, 9, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*4*/0, 5, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*5*/0, 5, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*6*/0, 5, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*7*/0, 5, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*8*/0, 5, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*9*/0, 5, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*10*/0, 5, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*11*/0, 5, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*12*/0, 5, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*13*/0, 5, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*14*/0, 5, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*15*/0, 5, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*16*/0, 5, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*17*/0, 5, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*18*/0, 5, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*19*/0, 5, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*20*/0, 5, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*21*/0, 5, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*22*/0, 5, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*23*/0, 5, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*24*/0, 5, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*25*/0, 5, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),

                new Container( /*26*/0, 6, 6, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*27*/0, 6, 7, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*28*/0, 6, 8, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*29*/0, 6, 9, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*30*/0, 6, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*31*/0, 6, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*32*/0, 6, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*33*/0, 6, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*34*/0, 6, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*35*/0, 6, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*36*/0, 6, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*37*/0, 6, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*38*/0, 6, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*39*/0, 6, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*40*/0, 6, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*41*/0, 6, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*42*/0, 6, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*43*/0, 6, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*44*/0, 6, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*45*/0, 6, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*46*/0, 6, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*47*/0, 6, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*48*/0, 6, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*49*/0, 6, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*50*/0, 6, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*51*/0, 6, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
            };
        }
        #endregion
    }
}
