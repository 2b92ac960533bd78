/*
 * Protobuf-net message holding signature bytes labelled with a signature type and a hash method;
 * its TAG constants fix the field numbers used on the wire.
 */
using ProtoBuf;
namespace Elledor.Tags.IO {

  [ProtoContract]
  sealed class ElledorSignature {
    private const int TAG_SIGNATURETYPE = 1;
    private const int TAG_SIGNATURE = 2;
    private const int TAG_HASHMETHOD = 3;

    [ProtoMember( TAG_SIGNATURETYPE )]
    public SignatureType SignatureType {
      get;
      set;
    }

    [ProtoMember( TAG_SIGNATURE )]
    public byte[] Signature {
      get;
      set;
    }

    [ProtoMember( TAG_HASHMETHOD )]
    public HashMethod HashMethod {
      get;
      set;
    }

  }

}
