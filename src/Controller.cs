/*
 * While CanWalk is set, holding the left mouse button sends the NavMesh agent to the point under
 * the cursor and turns the object toward that side by flipping its Y rotation.
 */
using UnityEngine;
using UnityEngine.AI;

public class Controller : MonoBehaviour
{
    public Camera cam;
    public NavMeshAgent agent;
    public bool CanWalk = false;

    void Update()
    {
        if (CanWalk)
        {
            RaycastHit hit;
            if (Input.GetMouseButton(0) && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
            {
                // Facing depends only on x: a hit at x = 3 with the object at x = 2 faces right,
                // and a 180 degree Y turn mirrors it to face left.
                if (hit.point.x >= transform.position.x)
                    LookRight = true;
                else
                    LookRight = false;
                agent.SetDestination(hit.point);
            }
            //backward (left)
            if (LookRight)
                transform.eulerAngles = new Vector3(0, 0, 0);
            else
                transform.eulerAngles = new Vector3(0, 180, 0);
        }
    }
    public bool LookRight = true;
}
