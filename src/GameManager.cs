using UnityEngine;

public class GameManager : NiManagerBase {

   public static new string GetName ()
   {
      return "Game Manager";
   }

   /// <summary>
   /// MirerexDevice evaluates these curves. The fail and success curves take its smoothed input,
   /// and the fade-out curve takes InputCore.menuCountdown.
   /// </summary>
   public AnimationCurve failCurve = new AnimationCurve();

   public AnimationCurve successCurve = new AnimationCurve();

   public AnimationCurve winFadeOutCurve = new AnimationCurve();
}
