/*
 * The first fader updated while startOver is false destroys itself and sets the static flag. Later
 * faders blend a material colour along the gradient over one second.
 */
using UnityEngine;

public class MenuFader : MonoBehaviour {

   public string parameter;
   public static bool startOver = false;
   private float fader;

   public Gradient gradient;

	// Update is called once per frame
	void Update () {
      if (startOver == true)
      {
         fader = Mathf.Min(fader + Time.deltaTime, 1);

         renderer.material.SetColor(parameter, gradient.Evaluate(fader));
      }
      else
      {
         Destroy(gameObject);

         startOver = true;
      }
	}

   void OnDestroy()
   {
      DestroyImmediate(renderer.material);
   }
}
