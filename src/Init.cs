using UnityEngine;

public class Init : MonoBehaviour {

   // Use this for initialization
   void Start () {

      // This boot scene only redirects. The Menu scene must be included in the build.
      Application.LoadLevel("Menu");
   }


}
