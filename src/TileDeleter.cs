/*
 * Removes a tile behaviour component from its object through Object.Destroy.
 */
using UnityEngine;

public class TileDeleter
{
    public static void deleteScript(TileBehaviour behaviour)
    {
        Object.Destroy(behaviour);
    }
}
