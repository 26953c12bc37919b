/*
 * Places a set of spawned objects around this transform. The objects are driven by three pulled
 * input ports. Start instantiates each floater's prefab as a child. Each frame, Update smooths the
 * angle, magnitude and sub inputs over 0.2 seconds and hands them to every floater. Each floater
 * then sets its own position on a circle and its Z rotation.
 */
using UnityEngine;
using System;

public class JalribexDevice : NiModularBase {

   [Serializable]
   public class Floater
   {
      public GameObject prefab;
      [NonSerializedAttribute]
      public GameObject instance;

      public float distance;
      public float angleOffset;

      public float inputToAngleOffset;
      public float subToAngle;

      public Vector3 scale = Vector3.one;

      public void Initialize(Transform parent)
      {
         instance =  (GameObject)Instantiate(prefab);

         // Parenting makes the localPosition set in Update relative to this device.
         instance.transform.parent = parent;

         // Multiplies the prefab's own scale rather than replacing it.
         instance.transform.localScale = Vector3.Scale(instance.transform.localScale, scale);
      }

      public void Update(float inputAngle, float inputMagnitude, float subInput)
      {
         // For example, angleOffset 90, inputToAngleOffset 0.5 and input 60 give 120 degrees.
         float angle = angleOffset + (inputToAngleOffset * inputAngle);

         Vector2 position = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));

         // Radius is distance times magnitude, so a magnitude of 0 pulls every floater to the
         // centre.
         position = Vector2.Scale(position, Vector2.one * distance * inputMagnitude);

         instance.transform.localPosition = position;
         // Faces the floater along its placement angle, turned further by subInput times
         // subToAngle degrees.
         instance.transform.rotation = Quaternion.Euler(Vector3.forward * (angle + subInput*subToAngle));
      }
   }
   
   public Floater[] floaters;
   public FloatPuller angleInput = new FloatPuller();
   public FloatPuller magnitudeInput = new FloatPuller();
   public FloatPuller subInput = new FloatPuller();


   private float smoothAngleInput = 0;
   private float smoothAngleInputVelocity = 0;
   private float smoothMagnitudeInput = 0;
   private float smoothMagnitudeInputVelocity = 0;

   private float smoothSubInput = 0;
   private float smoothSubInputVelocity = 0;

   public override void SetPortNames()
   {
      angleInput.portName = "Angle Input";
      magnitudeInput.portName = "Magnitude Input";
      subInput.portName = "Sub Input";
   }

   public override Port[] ListPorts()
   {
      return new Port[] {angleInput, magnitudeInput, subInput};
   }

	// Use this for initialization
	void Start () {

      for (int i = 0; i < floaters.Length; i++)
      {
         floaters[i].Initialize(transform);
      }
	
	}
	
	// Update is called once per frame
	void Update () {

      // SmoothDampAngle takes the short way around, so moving from 170 to -170 travels 20 degrees,
      // not 340.
      smoothAngleInput = Mathf.SmoothDampAngle(smoothAngleInput, angleInput.GetValue(), ref smoothAngleInputVelocity, 0.2f);

      smoothMagnitudeInput = Mathf.SmoothDamp(smoothMagnitudeInput, magnitudeInput.GetValue(), ref smoothMagnitudeInputVelocity, 0.2f);

      smoothSubInput = Mathf.SmoothDamp(smoothSubInput, subInput.GetValue(), ref smoothSubInputVelocity, 0.2f);

      for (int i = 0; i < floaters.Length; i++)
      {

         floaters[i].Update(smoothAngleInput, smoothMagnitudeInput, smoothSubInput);

      }
	}
}
