/*
 * Steers and moves this object every frame from the horizontal axis. For the main player only, it
 * also keeps the main camera centred on the object and switches between two speeds while the left
 * mouse button is held. Each B press then grows the body, trail widths and camera views and raises
 * all speeds slightly.
 */
using UnityEngine;

public class deneme : MonoBehaviour
{
    public TrailRenderer altKuyruk;
    public TrailRenderer ustKuyruk;
    public Camera mainCam;
    public Camera tailCam;
    public bool mainPlayer;
    private float moveSpeed = 5f;
    private float attackSpeed = 10f;
    private float speed = 5;


    // Start is called before the first frame update
    void Start()
    {
        speed = moveSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // The negative factor turns a positive axis into clockwise rotation, at up to 140 degrees
        // per second.
        transform.eulerAngles += new Vector3(0, 0, Input.GetAxis("Horizontal") * Time.deltaTime * (-140f));
        transform.Translate(Vector3.up * Time.deltaTime * (speed));

        if (mainPlayer)
        {
            // A z of -10 keeps the camera behind the 2D plane.
            Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, -10);

            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("attck");
                speed = attackSpeed;

                // Trail time scales by the inverse speed ratio, 5/10 halving it, so trail length
                // stays roughly constant; both trails copy the lower trail's value.
                ustKuyruk.time = altKuyruk.time = altKuyruk.time * (moveSpeed / attackSpeed);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Debug.Log("move");
                speed = moveSpeed;

                // Multiplying by 10/5 restores the time halved on press.
                ustKuyruk.time = altKuyruk.time = altKuyruk.time * (attackSpeed / moveSpeed);
            }
            float buyumeKatsayisi = 1.1f;

            if (Input.GetKeyDown(KeyCode.B))
            {
                transform.localScale *= buyumeKatsayisi;
                altKuyruk.startWidth *= buyumeKatsayisi;
                ustKuyruk.startWidth *= buyumeKatsayisi;

                altKuyruk.time *= buyumeKatsayisi;
                ustKuyruk.time *= buyumeKatsayisi;

                // Camera views grow by a fixed step, not by the 1.1 factor.
                mainCam.orthographicSize += 1.15f;
                tailCam.orthographicSize += 1.15f;

                // All three speeds share one factor, so the attack-to-move ratio stays at 2.
                moveSpeed *= 1.02f;
                attackSpeed *= 1.02f;
                speed *= 1.02f;

                // Combined with the 1.1 above, each press multiplies trail time by 1.1 × 0.96 =
                // 1.056.
                altKuyruk.time *= 0.96f;
                ustKuyruk.time *= 0.96f;

            }


        }



    }
}
