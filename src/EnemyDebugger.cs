/*
 * An editor aid that draws a 15-unit gizmo line from this object along the heading of the player
 * with the given id, colored by that player's aistate. The lookup runs one second after Start, and
 * nothing is drawn until it has found a player.
 */
using UnityEngine;
using System.Collections;

public class EnemyDebugger : MonoBehaviour
{
    public int id;

    private Player p;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        p = GameManager.instance.GetPlayerWithID(id);
    }

    private void OnDrawGizmos()
    {
        if (p == null)
            return;

        Gizmos.color = Color.white;

        // Any state without its own case stays white.
        switch (p.aistate)
        {
            case EnemyAIState.ArkadanTakipEdiyor:
                Gizmos.color = Color.blue;
                break;
            case EnemyAIState.ArkadanTakipEdiliyor:
                Gizmos.color = Color.red;
                break;
            case EnemyAIState.KafaKafayaGeliyor:
                Gizmos.color = Color.black;
                break; 
            case EnemyAIState.DikAciIleGeliyor:
                Gizmos.color = Color.yellow;
                break;
            case EnemyAIState.Bos:
                Gizmos.color = Color.white;
                break;
            default:
                break;
        }

        Gizmos.DrawLine(gameObject.transform.position, gameObject.transform.position + p.direction.normalized * 15f);
    }
}
