/*
 * Builds a client request whose body is a list of AddressInfo entries written by WriteArray.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bea 增加兑换地址 CLIENT_ACT_EXCHANGE_ADDRESS_ADD
    /// </summary>
    public class C2S11306:MessageBase
    {
        public List<AddressInfo> AdrInfo;
        public C2S11306()
        {
        }

        public override uint GetMsgId()
        {
            return 11306;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // The caller sets AdrInfo before packing, and the list is the entire payload.
            writer.WriteArray<AddressInfo>(AdrInfo);
        }
    }
}
