// Plain stand-in for the EVP (Edy's Vehicle Physics) package: only the members this game calls.
// VehicleController integrates a forward speed from its inputs each FixedUpdate and moves the transform
// along its forward axis; the host sets how many wheels touch the ground (groundedWheels, "ground N").
using System;
using UnityEngine;

namespace EVP
{
    public class WheelData
    {
        public bool grounded;
    }

    public class VehicleController : MonoBehaviour
    {
        public float throttleInput, brakeInput, steerInput;     // throttle -1..1 (negative: reverse), brake 0..1, steer -1..1
        public float maxDriveForce = 2000f, maxBrakeForce = 3000f, forceCurveShape = 0.5f;
        public float tireFriction = 1f, maxSteerAngle = 35f, maxSpeedForward = 30f;
        public int groundedWheels = 4;                          // set by the host; wheelData reports it
        public float speed;                                     // m/s along transform.forward

        WheelData[] wheels;

        /// <summary>Four wheels; the first groundedWheels of them are grounded.</summary>
        public WheelData[] wheelData
        {
            get
            {
                wheels ??= new[] { new WheelData(), new WheelData(), new WheelData(), new WheelData() };
                for (int i = 0; i < wheels.Length; i++) wheels[i].grounded = i < groundedWheels;
                return wheels;
            }
        }

        public void ResetVehicle(Vector3 position, Vector3 eulerAngles)
        {
            transform.position = position;
            transform.eulerAngles = eulerAngles;
            speed = 0f;
        }

        void FixedUpdate()
        {
            float dt = Time.deltaTime;
            var body = GetComponent<Rigidbody>();
            float mass = body != null && body.mass > 0f ? body.mass : 1f;
            float onGround = Math.Clamp(groundedWheels, 0, 4) / 4f;
            // Drive force fades toward top speed by forceCurveShape; tire grip caps the acceleration.
            float drive = throttleInput * maxDriveForce * (1f - forceCurveShape * Math.Abs(speed) / maxSpeedForward);
            float accel = Math.Clamp(drive * onGround / mass, -tireFriction * 9.81f, tireFriction * 9.81f);
            speed = Math.Clamp(speed + accel * dt, -maxSpeedForward, maxSpeedForward);
            float braking = brakeInput * maxBrakeForce * onGround / mass * dt;
            speed = Math.Abs(speed) <= braking ? 0f : speed - Math.Sign(speed) * braking;
            if (speed == 0f) return;
            // Yaw rate of a 2.5 m wheelbase at the steered angle (small-angle approximation, degrees).
            transform.eulerAngles += new Vector3(0f, steerInput * maxSteerAngle * speed / 2.5f * dt * onGround, 0f);
            transform.position += transform.forward * (speed * dt);
        }
    }

    public class VehicleAudio : MonoBehaviour { }

    public class VehicleStandardInput : MonoBehaviour { }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { AttachTo, SmoothFollow }

        [Serializable]
        public class SmoothFollowSettings
        {
            public float distance = 10f, height = 5f, viewHeightRatio = 0.5f;
        }

        [Serializable]
        public class AttachToSettings
        {
            public Transform attachTarget;
        }

        public Mode mode = Mode.SmoothFollow;
        public Transform target;
        public SmoothFollowSettings smoothFollow = new SmoothFollowSettings();
        public AttachToSettings attachTo = new AttachToSettings();

        void LateUpdate()
        {
            if (mode == Mode.AttachTo)
            {
                if (attachTo.attachTarget == null) return;
                transform.position = attachTo.attachTarget.position;
                transform.rotation = attachTo.attachTarget.rotation;
            }
            else if (target != null)
            {
                var s = smoothFollow;
                transform.position = target.position - target.forward * s.distance + Vector3.up * s.height;
                transform.LookAt(target.position + Vector3.up * (s.height * s.viewHeightRatio));
            }
        }
    }
}
