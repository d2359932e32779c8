using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nicknames: the one typed in the menu for the local player, random ones for everyone else.
/// </summary>
public class nameScript : MonoBehaviour
{
    public InputField nickNameInput;

    private string playerName;

    private string[] nicknames =
    {
        "Shark", "Bubble", "Nemo", "Kraken", "Minnow", "Orca", "Squid", "Marlin", "Coral", "Pike",
        "Barracuda", "Jelly", "Moray", "Tuna", "Sprat", "Wave", "Reef", "Eel", "Puffer", "Manta"
    };

    /// <summary>
    /// The typed name, or a random one with a number when the field is empty.
    /// </summary>
    public void setPlayerName()
    {
        string typed = nickNameInput.text.Trim();
        playerName = typed.Length > 0 ? typed : getRandomName(true);
    }

    public string getPlayerName()
    {
        return playerName;
    }

    public string getRandomName(bool withNumber)
    {
        string name = nicknames[Random.Range(0, nicknames.Length)];
        return withNumber ? name + Random.Range(10, 100) : name;
    }
}
