/*
 * Spins a rigidbody about its local X axis with the arrow keys and passes its spin rate to a
 * material property as a motion amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;                  // Acceleration as force.
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once and reused each frame instead of passing the name
        /// string.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular speed cap; the shader value below is scaled by the same 100.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up is checked first, so it wins when both arrows are held.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Example: an angular velocity x of -40 gives 0.4, which the clamp below cuts to 0.25.
        float val = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(val, -.25f, .25f));
    }
}
