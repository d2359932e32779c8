using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's place by mass among all players, and the current mode's score text.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// Counted when read, so a mission check early in a frame never sees last round's place.
    /// </summary>
    public int playerRank
    {
        get
        {
            GameManager game = GameManager.instance;
            if (game.myPlayer == null)
                return 0;
            int rank = 1;
            foreach (Player p in game.allPlayers)
            {
                if (p.bodyMass > game.myPlayer.bodyMass)
                    rank++;
            }
            return rank;
        }
    }

    public void MyUpdate()
    {
        GameManager game = GameManager.instance;
        if (game.gameState != GameState.InGame)
            return;

        Text scoreText = game.mode == GameMode.Time ? game.guiManager.scoreTextInTimeMode : game.guiManager.scoreTextInClassicMode;
        scoreText.text = ((int)game.myPlayer.bodyMass).ToString();
    }
}
