using UnityEngine;

/// <summary>
/// Example wheel controller used in our example scenes.
/// This script serves no other purpose than to get the example
/// wheels spinning nicely, and as a nice-to-have, drives the motion vectors
/// shader while the wheel is in motion (local position move amount effect).
/// </summary>
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;
    private Rigidbody m_Rigidbody;

    private static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        this.m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the spin cap to 100 so held torque can keep speeding the wheel up.
        this.m_Rigidbody.maxAngularVelocity = 100.0f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // The motion amount passed to the material follows the wheel's angular velocity.
        float motionAmount = -(m_Rigidbody.angularVelocity.x) / 100.0f;
        // The value is angular velocity x over 100, negated, then clamped to ±0.25; e.g. 50 gives
        // -0.5, sent as -0.25.
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
        }
    }
}
