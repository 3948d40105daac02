// Stand-in for the Rewired pad library (Rewired: ReInput, Player): a player's buttons and axes
// read what the host fed the engine for this frame (Engine.Feed with the action's name).
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players { get; } = new PlayerHelper();

        public class PlayerHelper
        {
            public Player GetPlayer(int playerId) => new Player(playerId);
        }
    }

    public class Player
    {
        public readonly int id;
        public Player(int id) { this.id = id; }
        public bool GetButtonDown(string actionName) => Engine.Down(actionName);
        public bool GetButton(string actionName) => Engine.Value(actionName) != 0f;
        public float GetAxisRaw(string actionName) => Engine.Value(actionName);
    }
}
