// Stand-in for the game server: the offline modes — the story (S2C10100, when the account's StoryIn is 1 and it enters
// room 1) and the bomb mode (S2C10101, when its BombIn is set), and the story's end (C2S10304).
using Protocol.Room;
using Protocol.Task;

namespace GameServer
{
    public sealed partial class Handlers
    {
        /// <summary>Called by OnEnterRoom: answers a room entry that starts an offline mode (true) instead of entering the room.</summary>
        private bool EnterOffline(Session s, Account a, int zoneId)
        {
            if (a.StoryIn == 1 && zoneId == 1)
            {
                s.Send(new S2C10100 { UserGold = a.Gold, Gem = a.Gem });
                return true;
            }
            if (a.BombIn == 1)
            {
                a.BombIn = 0;
                s.Send(new S2C10101 { UserGold = a.Gold, Gem = a.Gem });
                return true;
            }
            return false;
        }

        /// <summary>C2S10304: the story is played; the next login goes to the lobby.</summary>
        private void OnCompleteStory(Session s, C2S10304 m)
        {
            if (s.Account == null) return;
            s.Account.StoryIn = 0;
        }
    }
}
