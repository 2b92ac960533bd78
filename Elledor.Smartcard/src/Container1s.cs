namespace Elledor.Smartcard
{
    /// <summary>
    /// The one container of an iClass 2KS card, used whatever container is asked for: page 0, the
    /// credit-key application area, card blocks 19 to 31 (13 blocks, 104 bytes). The credit key is
    /// the one SetApplicationKeys changes on a 2KS card; the debit area (blocks 6 to 18) is left to
    /// the card's own access data. The ID is the General container's.
    /// </summary>
    public class Container1s : DataContainer
    {
        private byte key_slot = keyslot_volatile;
        private byte[] key = iClassConnection.cardkey0c_elledor;

        #region Constructor

        public Container1s(ApplicationKey_enum appKey) : base(appKey)
        {
        }

        public override void Init(ApplicationKey_enum appKey)
        {
            switch (appKey)
            {
                case ApplicationKey_enum.Factory:
                    key = iClassConnection.cardkey0c;
                    break;
                case ApplicationKey_enum.Salamander:
                    key = iClassConnection.cardkey0c_elledor;
                    break;
            }

            ContainerID = new byte[2] { BasePrefix, Container1 };
            Blocks = new DataContainer.Container[13] {
                new Container( /*0*/0, 0, 19, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*1*/0, 0, 20, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*2*/0, 0, 21, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*3*/0, 0, 22, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*4*/0, 0, 23, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*5*/0, 0, 24, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*6*/0, 0, 25, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*7*/0, 0, 26, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*8*/0, 0, 27, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*9*/0, 0, 28, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*10*/0, 0, 29, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*11*/0, 0, 30, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
                new Container( /*12*/0, 0, 31, new byte[8] {255, 255, 255, 255, 255, 255, 255, 255 }, 0x01, key_slot, key),
            };
        }
        #endregion
    }
}
