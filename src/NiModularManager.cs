/*
 * Holds the showConnections flag that gates connection gizmos, registered as NiModular.
 */
using UnityEngine;

public class NiModularManager : NiManagerBase {
    public bool showConnections = true;

    public static string GetName() {
        return "NiModular";
    }
}
