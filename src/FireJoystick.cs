/*
 * An on-screen fire button: pressing starts the local player's shooting and sets the static isDown
 * flag, and releasing stops the shooting and clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireJoystick : MonoBehaviour, IPointerUpHandler , IPointerDownHandler
{
    public static bool isDown;

    private void Start()
    {
        isDown = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        GameManager.instance.myPlayer.StartShooting();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        GameManager.instance.myPlayer.EndShooting();
    }
}
