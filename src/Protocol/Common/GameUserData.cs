/*
 * Packs a player's game data as Type, Uin, the Name string, seven more 32-bit integers and finally
 * a list of BuffInfo entries, and unpacks them in that order. Fields are read purely by position,
 * so UnPackMsg must match PackMsg in both order and width. Adding or moving a field means editing
 * both methods together, or every later value, including the buff list, is read from the wrong
 * bytes.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class GameUserData : MessageBase
	{
		public int Type;

		public int Uin;

		public string Name;

		public int PosId;

		public int FaceId;

		public int UserGold;

		public int Rank;

		public int VipLev;

		public int HeroId;

		public int Medal;

		public List<BuffInfo> Buffs;

		public GameUserData()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(Type);
			writer.WriteI32(Uin);
			writer.WriteStr(Name, -1);
			writer.WriteI32(PosId);
			writer.WriteI32(FaceId);
			writer.WriteI32(UserGold);
			writer.WriteI32(Rank);
			writer.WriteI32(VipLev);
			writer.WriteI32(HeroId);
			writer.WriteI32(Medal);
			writer.WriteArray<BuffInfo>(Buffs);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref Type);
			reader.ReadI32(ref Uin);
			reader.ReadStr(ref Name, -1);
			reader.ReadI32(ref PosId);
			reader.ReadI32(ref FaceId);
			reader.ReadI32(ref UserGold);
			reader.ReadI32(ref Rank);
			reader.ReadI32(ref VipLev);
			reader.ReadI32(ref HeroId);
			reader.ReadI32(ref Medal);
			// Buffs is assigned through out and replaces whatever list the object held.
			reader.ReadArray<BuffInfo>(out Buffs);
		}
	}
}
