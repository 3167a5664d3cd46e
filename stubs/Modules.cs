// A plain stand-in for the Unity modules that the scripts call (UI, navigation, TextMesh Pro and the
// post-processing stack); it is not Unity. The UI parts only hold what a screen would show, and the
// agent walks straight to its destination, with no navigation mesh.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool moving;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        // Run by the engine after LateUpdate.
        internal void Move(float seconds)
        {
            if (!moving || !enabled)
                return;
            Vector3 way = destination - transform.position;
            transform.position = way.magnitude <= speed * seconds ? destination : transform.position + way * (speed * seconds / way.magnitude);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
        public Color32 color = new Color32(255, 255, 255, 255);
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : Behaviour { }
}
