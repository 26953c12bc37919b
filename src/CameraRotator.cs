/*
 * Rolls this transform, and an optional second camera, about Z toward a random angle from -12 to
 * 12 degrees. The target is re-picked every 0.2 to 0.6 seconds.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour
{
    public Transform subCamera;
    private float countdown;
    private float targetAngle;
    private float smoothAngle;
    private float smoothAngleVelocity;

    void Update()
    {
       // A 6 second smooth time means the roll never reaches one target before the next is picked,
       // so it drifts instead of snapping.
       smoothAngle = Mathf.SmoothDamp(smoothAngle, targetAngle, ref smoothAngleVelocity, 6.0f);

       Quaternion quaternion = Quaternion.Euler(0, 0, smoothAngle);
       transform.rotation = quaternion;

       if (subCamera != null)
       {
          subCamera.transform.rotation = quaternion;
       }
       

       if (countdown <= 0)
       {
          targetAngle = Random.Range(-12f, 12f);
          countdown = Random.Range(0.2f, 0.6f);
       }

       countdown -= Time.deltaTime;
    }
}
