// Stand-in for the game server: the account area's state — the SMS codes sent for finding a password, by phone.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class World
    {
        /// <summary>The last code sent to each phone (C2S10009); C2S10010 must bring it back.</summary>
        public readonly Dictionary<string, int> SmsCodes = new Dictionary<string, int>();
        public readonly Random SmsRandom = new Random();
    }
}
