using UnityEngine;

/// <summary>
/// A model shown apart from the battle units (the hero on the revive view): what to show (the
/// slot) and, once loaded, its object.
/// </summary>
public class UIEntityModel
{
    public enum SlotType
    {
        Hero = 1,
    }

    public class UIEntityModelSlot
    {
        public int type;
        public Vector3 pos;
        public Vector3 face;
        public string model;
        public bool isShowModel;
        public bool isLoaded;
        public string animation;
    }

    public UIEntityModelSlot slot;
    public GameObject gameObject;
}
