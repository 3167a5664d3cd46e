/*
 * Builds the legs skin list from parallel inspector arrays at Start, giving each entry its array
 * index as ID, which Constants.Equip looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockablePants : MonoBehaviour
{
    public string[] Name_;

    public Sprite[] LegL_;

    public Sprite[] LegR_;

    private int num = -1;

    public List<AddLegs> _AddLegs = new List<AddLegs>();
    
    public class AddLegs
    {
        public int id { get; set; }
        public string name { get; set; }
        public Sprite LegL { get; set; }
        public Sprite LegR { get; set; }
    }
    public void Start()
    {
        num = -1;
        foreach (string l in Name_)
        {
            num++;
            // Name_[0] becomes ID 0, so IDs run from 0 to Name_.Length - 1, and LegL_ and LegR_
            // need at least that many entries.
            _AddLegs.Add(new AddLegs() { id = num, name = Name_[num], LegL = LegL_[num], LegR = LegR_[num] });
        }
    }
}
