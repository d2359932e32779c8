using UnityEngine;

/// <summary>
/// The local player: turns with the Horizontal axis as deneme does, at up to 140 degrees per
/// second, and dashes while FireJoystick is held.
/// </summary>
public class PlayerController : Player
{
    public override void MyUpdate()
    {
        SetPlayerDirection(Quaternion.AngleAxis(Input.GetAxis("Horizontal") * Time.deltaTime * (-140f), Vector3.forward) * direction);
        base.MyUpdate();
    }

    public override bool IsPlayer()
    {
        return true;
    }
}
