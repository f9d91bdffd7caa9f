// Stand-in for iTween: MoveTo along a path at an even speed, and the iTweenPath component that
// holds a named path of the loaded level. Only movement along a path is done.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3[] path;
    float time;
    double elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // A new move replaces the one that the object is making.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.time = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= time) return;
        elapsed += Time.deltaTime;
        float length = 0;
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        float left = length * Mathf.Lerp(0, 1, (float)(elapsed / time));
        Vector3 point = path[path.Length - 1];
        for (int i = 1; i < path.Length && elapsed < time; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment)
            {
                point = path[i - 1] + (path[i] - path[i - 1]) * (segment > 0 ? left / segment : 0);
                break;
            }
            left -= segment;
        }
        transform.position = point;
    }
}

public class iTweenPath : MonoBehaviour
{
    public string pathName;
    public Vector3[] nodes;

    // The points of the named path on an active object of the loaded level, else null.
    public static Vector3[] GetPath(string requestedName)
    {
        var found = Engine.Active<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName);
        return found != null ? found.nodes : null;
    }
}
