/*
 * AbstractStruct is an empty base with only a protected constructor; AttackVerifyData holds a box
 * size and position, a time and a method name as settable properties.
 */
using System;


public abstract class AbstractStruct
{
    protected AbstractStruct()
    {
    }
}

public class AttackVerifyData
{
    //编号
    public int _id { get; set; }

    public float boxSizeX_f { get; set; }

    public float boxSizeY_f { get; set; }

    public float boxSizeZ_f { get; set; }

    public float boxPosX_f { get; set; }

    public float boxPosY_f { get; set; }

    public float boxPosZ_f { get; set; }

    public float time_f { get; set; }

    public String animMethodName_s { get; set; }
}
