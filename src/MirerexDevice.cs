/*
 * Plays success and fail sounds whose volumes follow GameManager curves of the smoothed input. The
 * sounds fade in over time and fade out as InputCore's win progresses.
 */
using UnityEngine;

public class MirerexDevice : NiModularBase {

   private float fadeIn = 0;
   public AudioSource successSound;
   public AudioSource failSound;
   public FloatPuller input = new FloatPuller();
   public float successMultiplier = 1;
   public float failMultiplier = 1;

   private float smoothInput = 0;
   private float smoothInputVelocity;

   public override void SetPortNames()
   {
      input.portName = "Input";
   }

   public override Port[] ListPorts()
   {
      return new Port[] {input};
   }

	// Update is called once per frame
	void Update () {

      float inputValue = input.GetValue();

      GameManager gameManager = NiOctopus.GetManager<GameManager>();
      smoothInput = Mathf.SmoothDamp(smoothInput, inputValue, ref smoothInputVelocity, 0.1f);

      float successValue = gameManager.successCurve.Evaluate(smoothInput);
      float failValue = gameManager.failCurve.Evaluate(smoothInput);

      // At 0.3 per second, the fade-in reaches full after about 3.3 seconds.
      fadeIn = Mathf.Min(fadeIn + (Time.deltaTime * 0.3f), 1);

      float volume = fadeIn;
      volume *= gameManager.winFadeOutCurve.Evaluate(InputCore.menuCountdown);


      // A full win halves the volume: 1 - 1/2 = 0.5.
      volume *= 1-InputCore.winAmount/2;

      successSound.volume = successValue * successMultiplier * volume;
      failSound.volume = failValue * failMultiplier * volume;

      // Pitch rises while the smoothed input climbs and drops while it falls. A velocity of 10 per
      // second gives pitch 1.3.
      successSound.pitch = 1 + (smoothInputVelocity * 0.03f);
      failSound.pitch = 1 + (smoothInputVelocity * 0.03f);


      // Each sound is paused while its curve value is exactly 0 and started again once that value
      // is positive.
      if (successSound.isPlaying == true && successValue == 0)
      {
         successSound.Pause();
      }

      if (successSound.isPlaying == false && successValue > 0)
      {
         successSound.Play();
      }

      if (failSound.isPlaying == true && failValue == 0)
      {
         failSound.Pause();
      }

      if (failSound.isPlaying == false && failValue > 0)
      {
         failSound.Play();
      }
	}
}
