/*
 * Wraps a float, vector, int or bool so that each read and write goes through VertificateUtil
 * under an id made for each object, keeping its checksum up to date.
 */
using UnityEngine;

public class VtfObject
{
    private string uniqueId;

    public VtfObject()
    {
        // The id is a random number from 0 to 999999 followed by the object's hash code, both
        // written as text.
        uniqueId = UnityEngine.Random.Range(0, 1000000).ToString() + GetHashCode();
    }

    protected string id
    {
        get
        {
            return uniqueId;
        }
    }
}

public class VtfFloatCls : VtfObject
{
    public float val
    {
        get
        {
            // Reading before any write registers a default entry and returns 0.
            return (float)(EptFloat)VertificateUtil.GetValue<EptFloat>(id);
        }
        set
        {
            VertificateUtil.SetValue(id, (EptFloat)(float)value);
        }
    }
}

public class VtfVector3Cls : VtfObject
{
    public Vector3 val
    {
        get
        {
            return (Vector3)VertificateUtil.GetValue<EptVector3>(id);
        }
        set
        {
            VertificateUtil.SetValue(id, (EptVector3)value);
        }
    }

    public void SetPos(Vector3 data)
    {
        // debug is true, so the value changes without a checksum update; the sum that GetCode
        // finds moves by the change while code does not.
        VertificateUtil.SetValue(id, (EptVector3)data, true);
    }
}

public class VtfIntCls : VtfObject
{
    public int val
    {
        get
        {
            return (int)VertificateUtil.GetValue<EptInt>(id);
        }
        set
        {
            VertificateUtil.SetValue(id, (EptInt)value);
        }
    }
}

public class VtfBoolCls : VtfObject
{
    public bool val
    {
        get
        {
            // The value is stored as an EptInt of 1 or 0, so any stored number other than 1 reads
            // false.
            return (int)VertificateUtil.GetValue<EptInt>(id) == 1;
        }
        set
        {
            VertificateUtil.SetValue(id, (EptInt)(value ? 1 : 0));
        }
    }
}
