namespace Elledor.Smartcard
{
    public class Container2 : DataContainer
    {
        /// <summary>
        /// Slot and key fields are only defaults. Init replaces key1 and key2 for the Factory and
        /// Salamander keys, and any other ApplicationKey_enum value leaves them as set here. The
        /// two slots are never changed, so both pages always use keyslot_volatile.
        /// </summary>
        private byte key_slot1 = keyslot_volatile;
        private byte key_slot2 = keyslot_volatile;
        /// <summary>
        /// With these defaults both pages start with the same card key, cardkey1d_elledor. Only the
        /// Factory key set gives the two pages different keys.
        /// </summary>
        private byte[] key1 = iClassConnection.cardkey1d_elledor;
        private byte[] key2 = iClassConnection.cardkey1d_elledor;


        #region Constructor

        /// <summary>
        /// All setup is left to the base constructor. Blocks and ContainerID stay unset until Init
        /// runs.
        /// </summary>
        public Container2(ApplicationKey_enum appKey) : base(appKey)
        {
        }

        /// <summary>
        /// Builds the container layout for the given key set. The switch must run before Blocks is
        /// built, because each Container receives the key1 or key2 reference in force at that
        /// moment. Changing the keys after Init does not update blocks that already exist.
        /// </summary>
        public override void Init(ApplicationKey_enum appKey)
        {            
            // There is no default branch. Any other key set keeps the keys already in the fields,
            // which after construction are the cardkey1d_elledor defaults, or the keys from an
            // earlier Init call.
            switch (appKey)
            {
                case ApplicationKey_enum.Factory:
                    key1 = iClassConnection.cardkey3d;
                    key2 = iClassConnection.cardkey4d;
                    break;
                case ApplicationKey_enum.Salamander:
                    key1 = iClassConnection.cardkey1d_elledor;
                    key2 = iClassConnection.cardkey1d_elledor;
                    break;
            }

            // The two-byte ID pairs BasePrefix with the Container2 constant. It is read from the
            // base or a static scope, not from this class's own name.
            ContainerID = new byte[2] { BasePrefix, Container2 };
            // 52 blocks: entries 0 to 25 are on page 3 and entries 26 to 51 on page 4, each page
            // covering card blocks 6 to 31 (26 blocks). The array index gives the logical order,
            // so entry n on page 4 maps to card block n - 20. For example, entry 40 is block 20.
            // Every block starts as eight 0xFF bytes. Page 3 entries take key_slot1 and key1, and
            // page 4 entries take key_slot2 and key2. Moving an entry to the other page means
            // changing its key arguments as well.
            Blocks = new DataContainer.Container[52] {


                new Container( /*0*/0, 3, 6, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*1*/0, 3, 7, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*2*/0, 3, 8, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*3*/0, 3, 9, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*4*/0, 3, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*5*/0, 3, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*6*/0, 3, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*7*/0, 3, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*8*/0, 3, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*9*/0, 3, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*10*/0, 3, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*11*/0, 3, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*12*/0, 3, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*13*/0, 3, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*14*/0, 3, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*15*/0, 3, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*16*/0, 3, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*17*/0, 3, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*18*/0, 3, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*19*/0, 3, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*20*/0, 3, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*21*/0, 3, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*22*/0, 3, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*23*/0, 3, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*24*/0, 3, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),
                new Container( /*25*/0, 3, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot1, key1),

                new Container( /*26*/0, 4, 6,  new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
                new Container( /*27*/0, 4, 7,  new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*28*/0, 4, 8,  new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*29*/0, 4, 9,  new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*30*/0, 4, 10, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*31*/0, 4, 11, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*32*/0, 4, 12, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*33*/0, 4, 13, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*34*/0, 4, 14, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*35*/0, 4, 15, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*36*/0, 4, 16, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*37*/0, 4, 17, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*38*/0, 4, 18, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*39*/0, 4, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*40*/0, 4, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*41*/0, 4, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*42*/0, 4, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*43*/0, 4, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*44*/0, 4, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*45*/0, 4, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*46*/0, 4, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*47*/0, 4, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*48*/0, 4, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*49*/0, 4, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*50*/0, 4, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2), 
                new Container( /*51*/0, 4, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x00, key_slot2, key2),
            };
        }
        #endregion
    }
}
