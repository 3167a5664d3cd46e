using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the body skin list from parallel inspector arrays at Start, giving each entry its array
/// index as ID, which Constants.Equip looks up.
/// </summary>
public class UnlockableShirts : MonoBehaviour
{
    public string[] id;

    public Sprite[] Arm_;

    public Sprite[] Body;

    private int num = -1;

    public List<AddBody> _AddBody = new List<AddBody>();

    public class AddBody
    {
        public int id { get; set; }
        public string name { get; set; }
        public Sprite Arm { get; set; }
        public Sprite Body { get; set; }

    }
    public void Start()
    {
        num = -1;
        foreach (string l in id)
        {
            num++;
            // id[0] becomes ID 0, so IDs run from 0 to id.Length - 1, and Arm_ and Body need at
            // least that many entries.
            _AddBody.Add(new AddBody() { id = num, name = id[num], Arm = Arm_[num], Body = Body[num] });
        }
    }
}
