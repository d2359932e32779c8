using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's place by mass among all players, and the current mode's score text.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
    public int playerRank;

    public void MyUpdate()
    {
        GameManager game = GameManager.instance;
        if (game.gameState != GameState.InGame)
            return;

        playerRank = 1;
        foreach (Player p in game.allPlayers)
        {
            if (p.bodyMass > game.myPlayer.bodyMass)
                playerRank++;
        }

        Text scoreText = game.mode == GameMode.Time ? game.guiManager.scoreTextInTimeMode : game.guiManager.scoreTextInClassicMode;
        scoreText.text = ((int)game.myPlayer.bodyMass).ToString();
    }
}
