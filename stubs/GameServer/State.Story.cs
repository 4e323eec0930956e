// Stand-in for the game server: the story and bomb modes' state — whether an account's next room entry starts one of them.
namespace GameServer
{
    public sealed partial class Account
    {
        // StoryIn (State.cs): 1 = the story is still to play: S2C10006 says so and entering room 1 starts it (S2C10100)
        public int BombIn;            // 1: the next room entry starts the bomb mode (S2C10101) instead
    }

    public sealed partial class Config
    {
        public int NewUserStory;      // 1: new accounts start with the story (StoryIn 1), as a first login does on the real server
    }
}
