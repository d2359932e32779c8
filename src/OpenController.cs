using UnityEngine;

/// <summary>
/// Opens the game-over screen when a round ends.
/// </summary>
public class OpenController : MonoBehaviour
{
    public static OpenController instance;

    public GameObject gameOverPanel;

    private void Awake()
    {
        instance = this;
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
