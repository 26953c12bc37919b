/*
 * Waits on the title screen until any key other than escape is pressed, then loads "Level" one
 * second later. It exposes the remaining countdown through a port; escape quits.
 */
using UnityEngine;

public class Menu : NiModularBase {

   private bool isStarting = false;

   private float countdown = 1;

   public FloatSource countdownSource = new FloatSource();

   public override void SetPortNames()
   {
      countdownSource.portName = "Countdown Source";
   }

   public override NiModularBase.Port[] ListPorts()
   {
      return new NiModularBase.Port[] {countdownSource};
   }

   protected override void Awake()
   {
      base.Awake();

      // The source returns the live countdown: 1 until a key is pressed, then falling toward 0.
      countdownSource.onGetValue = OnGetValue;
   }

	// Use this for initialization
	void Start () {

      Screen.lockCursor = true;
	}
	
	// Update is called once per frame
	void Update () {

      if (Input.GetKeyDown("escape"))
      {
         Application.Quit();
      }

      if (Input.anyKeyDown && Input.GetKeyDown("escape") == false)
      {
         isStarting = true;
      }

      if (isStarting == true)
      {
         countdown -= Time.deltaTime;

         if (countdown <= 0)
         {
            Application.LoadLevel("Level");
         }
      }

	}

   private float? OnGetValue()
   {
      return countdown;
   }
}
