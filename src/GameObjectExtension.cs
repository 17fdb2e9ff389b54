/*
 * Collects components of type T breadth-first below a component's transform, starting with the
 * start object's own components when includeSelf is set, then going level by level. The shorter
 * overloads default to active children only and to including the start object. For root A with
 * children B and C, and D under B, the order is A, B, C, D.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameObjectExtension
{
    public static T[] GetComponentsInChildrenBFS<T>(this Component c) where T : Component
    {
        return GetComponentsInChildrenBFS<T>(c, false, true);
    }
    public static T[] GetComponentsInChildrenBFS<T>(this Component c, bool includeInactive) where T : Component
    {
        return GetComponentsInChildrenBFS<T>(c, includeInactive, true);
    }
    public static T[] GetComponentsInChildrenBFS<T>(this Component c, bool includeInactive, bool includeSelf) where T : Component
    {
        Queue<Transform> toCheck = new Queue<Transform>();

        var results = new List<T>();

        var current = c.transform;
        if (includeSelf)
            results.AddRange(current.GetComponents<T>());

        do
        {
            foreach (Transform child in current)
            {
                // Checks activeSelf, so an inactive child and its whole subtree are skipped unless
                // includeInactive is set; the start object itself is never checked.
                if (child.gameObject.activeSelf || includeInactive)
                    toCheck.Enqueue(child);
            }

            // Stops here when no queued object is left to search.
            if (toCheck.Count == 0)
                break;

            current = toCheck.Dequeue();
            results.AddRange(current.GetComponents<T>());
        } while (true);

        return results.ToArray();
    }
}
