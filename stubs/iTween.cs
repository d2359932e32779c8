// Stand-in for the iTween tweening plug-in: moves or scales an object to a target, evenly over the
// given time, through the engine stand-in's frames. Only the two calls the game makes.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private bool scale;

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Add(target, target.transform.localScale, scale, time, true);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Add(target, target.transform.position, position, time, false);
    }

    private static void Add(GameObject target, Vector3 from, Vector3 to, float time, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = from;
        tween.to = to;
        tween.duration = time;
        tween.scale = scale;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 value = Vector3.Lerp(from, to, elapsed / duration);
        if (scale)
            transform.localScale = value;
        else
            transform.position = value;
        if (elapsed >= duration)
            Destroy(this);
    }
}
