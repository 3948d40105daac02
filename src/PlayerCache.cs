using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The players' tokens; a token is active while its player is in the game.
/// </summary>
public class PlayerCache : MonoBehaviour
{
    public List<PlayerToken> playerTokens = new List<PlayerToken>();

    public int GetActiveTokenCount()
    {
        return playerTokens.Count(__token => __token.gameObject.activeSelf);
    }
}
