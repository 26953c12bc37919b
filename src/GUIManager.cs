/*
 * Holds the shared GUI visibility flag and the thumbstick textures, registered under the name
 * NiModular GUI.
 */
using UnityEngine;

public class GUIManager : NiManagerBase {
    public bool showGUI = true;
    public Texture2D thumbstickBackground;
    public Texture2D thumbstickIndicator;

    public static string GetName() {
        return "NiModular GUI";
    }
}
