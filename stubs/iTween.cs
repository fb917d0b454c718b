// Stand-in for iTween, the asset-store tween library: Hash, and MoveTo in a straight line over the
// given time, with Stop, as the game's scripts call them.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float length, elapsed;
    bool local, running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Moves the object's position (local with "islocal") from where it is to "position" over "time" seconds.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.local = args["islocal"] is true;
        tween.from = tween.local ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.length = (float)args["time"];
        tween.elapsed = 0;
        tween.running = true;
    }

    public static void Stop(GameObject target)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween)
        {
            tween.running = false;
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        Vector3 now = Vector3.Lerp(from, to, elapsed / length);
        if (local)
        {
            transform.localPosition = now;
        }
        else
        {
            transform.position = now;
        }
        running = elapsed < length;
    }
}
