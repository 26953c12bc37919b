/*
 * Runs a matching puzzle in which eleven controller inputs each get a random target that the
 * player must reproduce at once. Start picks the targets, then calls Initialize on each input so
 * it can find its scene widgets by name. Each frame until the win, Update asks every input to
 * score itself and averages the scores. A near-perfect average fills the static winAmount, and a
 * slipping match drains it. After the win, the static menuCountdown runs down and the menu is
 * loaded. MirerexDevice reads both statics.
 */
using UnityEngine;
using System;

public class InputCore : MonoBehaviour
{
   /// <summary>
   /// Base for each graded control: Initialize runs once from Start, Update runs every frame until
   /// the win, and correctness holds the latest score that the level averages.
   /// </summary>
   [Serializable]
   public class InputBase
   {
      /// <summary>
      /// Runtime-only score: SimpleButton writes 1 or -1, and DirectionalInput writes a value from
      /// -1 to 1.
      /// </summary>
      [NonSerializedAttribute]
      public float correctness = 0;

      public virtual void Initialize()
      {
      
      }

      public virtual void Update()
      {
      
      }
   
   }

   
   [Serializable]
   public class SimpleButton : InputBase
   {
      /// <summary>
      /// Picked at random in Start; the button scores 1 when its held state equals this, whether
      /// that means pressed or released.
      /// </summary>
      [NonSerializedAttribute]
      public bool targetState = false;

      /// <summary>
      /// Control name looked up on the active device each frame.
      /// </summary>
      public string button;


      /// <summary>
      /// Prefix for finding the " Target", " Current" and " Sound" scene objects.
      /// </summary>
      public string identifier;

      [NonSerializedAttribute]
      public IntSlider targetSlider = null;
      [NonSerializedAttribute]
      public IntSlider currentSlider = null;
      [NonSerializedAttribute]
      public IntSlider soundSlider = null;


      public override void Initialize()
      {
         // If an object is not found, the matching slider stays null and Update skips it.
         GameObject gameObject = GameObject.Find(identifier + " Target");
         if (gameObject != null)
         {
            targetSlider = gameObject.GetComponent<IntSlider>();
            
            // Shows the required state on the target widget: 0 for released, 1 for held.
            if (targetState == false)
            {
               targetSlider.SetSliderValue(0);
            }
            else
            {
               targetSlider.SetSliderValue(1);
            }
         }

         gameObject = GameObject.Find(identifier + " Current");
         if (gameObject != null)
         {
            currentSlider = gameObject.GetComponent<IntSlider>();
         }

         gameObject = GameObject.Find(identifier + " Sound");
         if (gameObject != null)
         {
            soundSlider = gameObject.GetComponent<IntSlider>();
         }

      }


      public override void Update()
      {
         InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;
         bool isDown = false;
        
         // The named control's implicit bool conversion decides whether it counts as down.
         if (inputDevice.GetControlByName(button))
         {
            isDown = true;
         }

         if (currentSlider != null)
         {
            if (isDown == false)
            {
               currentSlider.SetSliderValue(0);
            }
            else
            {
               currentSlider.SetSliderValue(1);
            }
         }

         // Released while the target is released also scores 1, so a button that should stay up is
         // correct at rest.
         if (isDown == targetState)
         {
            correctness = 1;
         }
         else
         {
            correctness = -1;
         }

         // Sound shows 0 while released, 1 while held correctly and -1 while held wrongly. A
         // released button that should be held therefore sounds 0 even though it scores -1.
         if (soundSlider != null)
         {
            if (isDown == false)
            {
               soundSlider.SetSliderValue(0);
            }
            else
            {
               if (correctness > 0)
               {
                  soundSlider.SetSliderValue(1);
               }
               else
               {
                  soundSlider.SetSliderValue(-1);
               }
            }
         }
      }
   }

   
   [Serializable]
   public class DirectionalInput : InputBase
   {

      /// <summary>
      /// Target direction in degrees, set in Start before Initialize shows it.
      /// </summary>
      [NonSerializedAttribute]
      public float targetAngle = 0;

      /// <summary>
      /// Chooses between reading two analog axes and reading four named buttons.
      /// </summary>
      public bool useButtons = false;

      public string xAxis;
      public string yAxis;

      public string buttonLeft;
      public string buttonRight;
      public string buttonUp;
      public string buttonDown;

      public string identifier;

      [NonSerializedAttribute]
      public Thumbstick targetThumbstick = null;
      [NonSerializedAttribute]
      public Thumbstick currentThumbstick = null;
      [NonSerializedAttribute]
      public FloatSlider soundSlider = null;

      public override void Initialize()
      {
         GameObject gameObject = GameObject.Find(identifier + " Target");
         if (gameObject != null)
         {
            targetThumbstick = gameObject.GetComponent<Thumbstick>();
            // The target is always drawn at full magnitude.
            targetThumbstick.SetThumbstick(targetAngle, 1);
         }

         gameObject = GameObject.Find(identifier + " Current");
         if (gameObject != null)
         {
            currentThumbstick = gameObject.GetComponent<Thumbstick>();
         }

         gameObject = GameObject.Find(identifier + " Sound");
         if (gameObject != null)
         {
            soundSlider = gameObject.GetComponent<FloatSlider>();
         }
      }

      public override void Update()
      {
         InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;
         float x;
         float y;

         // In button mode each axis is -1, 0 or +1, and opposite buttons cancel. Up gives y = +1
         // and down gives -1, as on the sticks.
         if (useButtons == false)
         {
            // Here the controls are read through their float conversion.
            x = inputDevice.GetControlByName(xAxis);
            y = inputDevice.GetControlByName(yAxis);
         }
         else
         {
            x = (inputDevice.GetControlByName(buttonLeft)) ? -1 : 0;
            x += (inputDevice.GetControlByName(buttonRight)) ? 1 : 0;

            y = (inputDevice.GetControlByName(buttonUp)) ? 1 : 0;
            y -= (inputDevice.GetControlByName(buttonDown)) ? 1 : 0;
         }

         // Atan2 yields degrees from -180 to 180, with 0 along +x. With no input, both x and y are
         // 0, giving angle 0 and magnitude 0, so correctness is 0.
         float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
         // Scaling by 1.4 and capping at 1 lets a stick pushed about 0.72 of the way count as
         // full. Any single or diagonal button press also counts as full.
         float magnitude = Mathf.Min((new Vector2(x,y)).magnitude*1.4f, 1);

         // Directions within 15 degrees are snapped onto the target, so close enough scores full
         // marks and the current thumbstick shows the exact target.
         if (Mathf.Abs(Mathf.DeltaAngle(targetAngle, angle)) < 15f)
         {
            angle = targetAngle;
         }

         if (currentThumbstick != null)
         {
            currentThumbstick.SetThumbstick(angle, magnitude); 
         }

         float deltaAngle = Mathf.Abs(Mathf.DeltaAngle(targetAngle, angle));   // 0-180

         // Maps 0 degrees to 1, 90 degrees to 0 and 180 degrees to -1, then weights by magnitude.
         // For example, target 90 with a full push at 135 gives 1 - 45/90 = 0.5.
         deltaAngle *= 1/90f;
         deltaAngle = 1-deltaAngle;
         deltaAngle *= magnitude;

         correctness = deltaAngle;

         if (soundSlider != null)
         {
            soundSlider.SetSliderValue(correctness);
         }
      }
      
   }

   public SimpleButton x = new SimpleButton();
   public SimpleButton y = new SimpleButton();
   public SimpleButton a = new SimpleButton();
   public SimpleButton b = new SimpleButton();

   public DirectionalInput leftThumb = new DirectionalInput();
   public DirectionalInput rightThumb  = new DirectionalInput();
   public DirectionalInput dPad  = new DirectionalInput();

   public SimpleButton leftBumper = new SimpleButton();
   public SimpleButton rightBumper = new SimpleButton();
   public SimpleButton leftTrigger = new SimpleButton();
   public SimpleButton rightTrigger = new SimpleButton();

   /// <summary>
   /// Static so MirerexDevice can read it; it rises toward 1 while the match holds and drops when
   /// it slips.
   /// </summary>
   public static float winAmount = 0;
   private bool hasWon = false;

   /// <summary>
   /// Static; after the win it counts from 1 down to 0. MirerexDevice fades volume with it, and the
   /// title slider shows 1 minus it.
   /// </summary>
   public static float menuCountdown = 1;


   public FloatSlider winSlider = null;
   private float winProgress = 0;

   public FloatSlider titleSlider = null;

   public FloatSlider completenessSlider = null;

   private InputBase[] inputList;

   private InputBase[] ListInputs()
   {
      // The eleven graded inputs, so the average in Update divides by 11.
      return new InputBase[] {x, y, a, b, leftThumb, rightThumb, dPad, leftBumper, rightBumper, leftTrigger, rightTrigger};

   }

   /// <summary>
   /// winAmount is static and read by MirerexDevice. It is reset so a reloaded level does not
   /// start partly won.
   /// </summary>
   void Awake()
   {
      winAmount = 0;
   }

   void Start()
   {
      // Statics keep their value across level loads, so the countdown must be restored for a fresh
      // round.
      menuCountdown = 1;

      inputList = ListInputs();

      // Both arguments are ints, so the int overload picks whole degrees from -180 to 179.
      leftThumb.targetAngle = UnityEngine.Random.Range(-180,180);
      rightThumb.targetAngle = UnityEngine.Random.Range(-180,180);

      // The integer range -4 to 3 times 45 gives one of eight directions, from -180 to 135.
      dPad.targetAngle = UnityEngine.Random.Range(-4, 4)*45;

      x.targetState = UnityEngine.Random.value < 0.5f;
      y.targetState = UnityEngine.Random.value < 0.5f;
      a.targetState = UnityEngine.Random.value < 0.5f;
      b.targetState = UnityEngine.Random.value < 0.5f;

      leftBumper.targetState = UnityEngine.Random.value < 0.5f;
      rightBumper.targetState = UnityEngine.Random.value < 0.5f;
      // A single roll splits three ways: below 0.33 needs the left trigger, below 0.67 the right,
      // otherwise neither. Both triggers are never required together.
      float f = UnityEngine.Random.value;

      if (f < 0.33f)
      {
         leftTrigger.targetState = true;
      }
      else if (f < 0.67f)
      {
         rightTrigger.targetState = true;
      }

      // Must run after the targets are picked so Initialize can draw them on the target widgets.
      for (int i = 0; i < inputList.Length; i++)
      {
         inputList[i].Initialize();
      }

   }
	
	// Update is called once per frame
	void Update () {

      if (Input.GetKeyDown("escape"))
      {
         Application.LoadLevel("Menu");
      }

      if (hasWon == false)
      {
         // Each score is at most 1, so reaching 0.99 allows a total shortfall of only 0.11. Any
         // wrong button costs 2/11 and blocks the win, as does a direction off target by 15
         // degrees or more (at least 0.17 short).
         float completeness = 0;
         for (int i = 0; i < inputList.Length; i++)
         {
            inputList[i].Update();
            completeness += inputList[i].correctness / inputList.Length;
         }

         // Progress fills in 2.5 s while the controls match and drains at 1 per second when the
         // match slips.
         if (completeness >= 0.99f)
         {
            winAmount = Mathf.Min(winAmount + Time.deltaTime * 0.4f, 1);
         }
         else
         {
            winAmount = Mathf.Max(winAmount - Time.deltaTime * 1, 0);
         }

         if (completenessSlider != null)
         {
            completenessSlider.SetSliderValue(completeness);
         }

         if (winSlider != null)
         {
            winSlider.SetSliderValue(winAmount);
         }

         // The exact comparison works because Mathf.Min clamps the sum to exactly 1.
         if (winAmount == 1)
         {
            hasWon = true;
            // Plays once, since hasWon keeps this branch from running again.
            audio.Play();
         }

      }
      else
      {
         // At 0.15 per second, the countdown reaches 0 about 6.7 seconds after the win and returns
         // to the menu.
         menuCountdown = Mathf.Max(menuCountdown - Time.deltaTime * 0.15f, 0);

         if (titleSlider != null)
         {
            titleSlider.SetSliderValue(1 - menuCountdown);
         }

         if (menuCountdown == 0)
         {
            Application.LoadLevel("Menu");
         }
      }

	}

   

	
}
