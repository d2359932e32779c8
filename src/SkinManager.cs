using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins: premium and XP (veteran) skin prefabs, whose SpriteRenderer colour is the skin's, and
/// the XP skins' sprites that the level-up popup shows. XP skin i comes with level 5 * (i + 1).
/// </summary>
public class SkinManager : MonoBehaviour
{
    public List<GameObject> premiumSkinPrefabs;
    public List<GameObject> xpSkinPrefabs;
    public List<Sprite> xpSkinSprites;

    /// <summary>
    /// The skin picked in the skin panel: Items.lastSelectedSkinTypeIndex names the list and
    /// Items.lastSelectedSkinIndex the skin in it.
    /// </summary>
    public GameObject selectedSkinPrefab
    {
        get
        {
            List<GameObject> skins = (SkinType)Items.lastSelectedSkinTypeIndex == SkinType.Veteran ? xpSkinPrefabs : premiumSkinPrefabs;
            return skins[Items.lastSelectedSkinIndex];
        }
    }

    public Color selectedSkinColor
    {
        get { return selectedSkinPrefab.GetComponent<SpriteRenderer>().color; }
    }

    public Skin GetRandomEnemySkin()
    {
        GameObject go = premiumSkinPrefabs[Random.Range(0, premiumSkinPrefabs.Count)];
        return new Skin(go, go.GetComponent<SpriteRenderer>().color);
    }
}
